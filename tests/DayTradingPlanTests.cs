/*
 * Tests the day trading plan form: its pair menu, the date label and day buttons, and the grid of
 * the selected pair's plans for the shown day together with the notes box. The same class holds
 * the lookups that ChartTests also uses. Find returns the one control with a given name in a
 * control tree, Item takes a toolbar item, and Open shows a new form and waits until the symbol
 * button has left its loading text. Each test writes its plans file through Data before it opens
 * the form.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Solid.Metastock.UI;
using Xunit;

namespace Solid.Metastock.Tests
{
    public class DayTradingPlanTests
    {
        internal static T Find<T>(Control form, string name) where T : Control
        {
            // Searches all descendants; Single throws if the name matches no control or more than
            // one, and the cast throws on a different type.
            return (T)form.Controls.Find(name, true).Single();
        }

        internal static ToolStripItem Item(Form form, string name)
        {
            return Find<ToolStrip>(form, "toolStrip1").Items[name];
        }

        /// <summary>
        /// Opened as Program opens it, and waited for until the first pair is selected. The
        /// windows of earlier tests are hidden, not disposed: their redraw timer goes on.
        /// </summary>
        internal static DayTradingPlan Open(WorkSpace workspace)
        {
            foreach (var earlier in Application.OpenForms.OfType<DayTradingPlan>().ToList())
            {
                earlier.Hide();
            }

            var form = new DayTradingPlan(workspace);
            form.Show();
            // bSymbol reads "Loading ..." until the pair list has arrived.
            Data.Until(() => Item(form, "bSymbol").Text != "Loading ...");
            return form;
        }

        private static string DateText(DateTime date)
        {
            // Formats with the current culture; the weekend test parses the label back with the
            // same pattern.
            return date.ToString("dddd dd MMM, yyyy");
        }

        [Fact]
        public void StartsWithTheFourPairsTheFirstPairAndTodayEvenWhenTheWorkSpaceIsReadyFirst()
        {
            Data.NewFolder();
            // The workspace is already connected before the form exists, and the form must still
            // load its pairs and date.
            var form = Open(Data.ConnectedWorkSpace());
            var symbol = (ToolStripDropDownButton)Item(form, "bSymbol");
            // The label reads "Date" until the form sets it.
            Data.Until(() => Item(form, "lbDate").Text != "Date");
            Assert.Equal(new[] { "AUDUSD", "EURUSD", "GBPUSD", "USDJPY" }, symbol.DropDownItems.Cast<ToolStripItem>().Select(i => i.Text));
            Assert.Equal("AUDUSD", symbol.Text);
            // Today is the UTC date, not the local one.
            Assert.Equal(DateText(DateTime.UtcNow.Date), Item(form, "lbDate").Text);
        }

        [Fact]
        public void ShowsThePairsPlansOfTheDayNewestFirstWithTheSelectedPlansNotes()
        {
            var folder = Data.NewFolder();
            var today = DateTime.UtcNow.Date;
            Data.Write(Path.Combine(folder, "plans.tsv"), new[]
                {
                    Data.Plan("AUDUSD", "Early long", "Long", today.AddHours(8), "0.663", "0.6615", "0.6645,0.666", "Buy the dip"),
                    Data.Plan("AUDUSD", "Late short", "Short", today.AddHours(13), "0.666", "0.6672", "0.6645", ""),
                    Data.Plan("AUDUSD", "Yesterday", "Long", today.AddDays(-1).AddHours(8), "0.663", "0.6615", "0.6645", ""),
                    Data.Plan("EURUSD", "Other pair", "Long", today.AddHours(9), "1.054", "1.0525", "1.056", ""),
                });

            var form = Open(new WorkSpace());
            var grid = Find<DataGridView>(form, "gv");
            var notes = Find<TextBox>(form, "txtAnnotation");
            // Two rows only: the plan from yesterday and the EURUSD plan are left out.
            Data.Until(() => grid.Rows.Count == 2);
            // The first two columns are skipped; each row then gives start, end three hours later,
            // name, direction, entry, stop and targets.
            var cells = grid.Rows.Cast<DataGridViewRow>().Select(r => r.Cells.Cast<DataGridViewCell>().Skip(2).Select(c => c.Value).ToArray()).ToArray();
            // Newest first, so the 13:00 plan is row 0; "0.666" is shown as "0.6660".
            Assert.Equal(new object[] { today.AddHours(13).ToString("dd MMM HH:mm"), today.AddHours(16).ToString("dd MMM HH:mm"), "Late short", "Short", "0.6660", "0.6672", "0.6645" }, cells[0]);
            Assert.Equal(new object[] { today.AddHours(8).ToString("dd MMM HH:mm"), today.AddHours(11).ToString("dd MMM HH:mm"), "Early long", "Long", "0.6630", "0.6615", "0.6645,0.6660" }, cells[1]);
            // Column 1 is empty for the plan without notes and filled for the plan with notes.
            Assert.Null(grid.Rows[0].Cells[1].Value);
            Assert.NotNull(grid.Rows[1].Cells[1].Value);

            // The notes box shows the plan's notes, then a text for a plan without notes, then a
            // prompt once nothing is selected.
            grid.Rows[1].Selected = true;
            Data.Until(() => notes.Text == "Buy the dip");
            grid.Rows[0].Selected = true;
            Data.Until(() => notes.Text == "No notes for this trading plan");
            grid.ClearSelection();
            Data.Until(() => notes.Text == "Select a trading plan to see notes");
        }

        [Fact]
        public void TheSymbolMenuSwitchesThePair()
        {
            var folder = Data.NewFolder();
            Data.Write(Path.Combine(folder, "plans.tsv"), new[]
                {
                    Data.Plan("AUDUSD", "Aussie", "Long", DateTime.UtcNow.Date, "0.663", "0.6615", "0.6645", ""),
                    Data.Plan("USDJPY", "Yen", "Short", DateTime.UtcNow.Date, "151.5", "152", "150.75", ""),
                });

            var form = Open(new WorkSpace());
            var grid = Find<DataGridView>(form, "gv");
            // Cell 4 holds the plan's name.
            Data.Until(() => grid.Rows.Count == 1 && (string)grid.Rows[0].Cells[4].Value == "Aussie");

            ((ToolStripDropDownButton)Item(form, "bSymbol")).DropDownItems[3].PerformClick();
            Data.Until(() => Item(form, "bSymbol").Text == "USDJPY");
            Assert.Equal(1, grid.Rows.Count);
            // Yen prices show two decimals, so "151.5" becomes "151.50", against four decimals for
            // AUDUSD.
            Assert.Equal(new object[] { "Yen", "Short", "151.50", "152.00", "150.75" },
                         grid.Rows[0].Cells.Cast<DataGridViewCell>().Skip(4).Select(c => c.Value));
        }

        [Fact]
        public void DaysStepOverWeekendsAndTodayComesBack()
        {
            Data.NewFolder();
            var form = Open(new WorkSpace());
            var date = Item(form, "lbDate");
            // Clicks a button and waits until the date label changes, then returns its new text; a
            // click that leaves the date alone fails after 15 seconds.
            Func<ToolStripItem, string> step = button =>
                {
                    var before = date.Text;
                    button.PerformClick();
                    Data.Until(() => date.Text != before);
                    return date.Text;
                };
            Data.Until(() => date.Text != "Date");
            // Steps forward from today until the label shows a Friday, which takes at most a week
            // of clicks.
            while (!step(Item(form, "bNextDay")).StartsWith("Friday"))
            {
            }

            // A null provider parses with the current culture, the same one DateText formats with.
            var friday = DateTime.ParseExact(date.Text, "dddd dd MMM, yyyy", null);
            // The next day after Friday is Monday, three days on; the previous day from there is
            // Friday again.
            Assert.Equal(DateText(friday.AddDays(3)), step(Item(form, "bNextDay")));
            Assert.Equal(DateText(friday), step(Item(form, "bPreviousDay")));
            Assert.Equal(DateText(DateTime.UtcNow.Date), step(Item(form, "bToday")));
        }
    }
}
