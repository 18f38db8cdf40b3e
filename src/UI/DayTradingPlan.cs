/*
 * A window that lists the selected instrument's day trading plans for one chosen date and shows
 * the selected plan's notes. Setup waits until the workspace reports it is connected. It then
 * fills the symbol drop-down, selects the first instrument and today's date, and starts a
 * one-second timer. Each toolbar action only changes the selected instrument or date. The timer's
 * Redraw then rebuilds the grid from those two fields, so a change shows up on the next tick. The
 * Show Chart button keeps one chart window per instrument.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using Solid.Metastock.Properties;
using ApexSolid;

namespace Solid.Metastock.UI
{
    public partial class DayTradingPlan : Form
    {
        private readonly WorkSpace Workspace;
        /// <summary>
        /// Keyed by instrument Id. A chart that the user closed stays in the dictionary until the
        /// next Show Chart click finds it disposed and replaces it.
        /// </summary>
        private readonly Dictionary<Guid, Chart> Charts = new Dictionary<Guid, Chart>();
        /// <summary>
        /// A Windows Forms timer, so its ticks run Redraw on the UI thread.
        /// </summary>
        private readonly Timer RedrawTimer = new Timer();
        /// <summary>
        /// Holds a date with no time part. Redraw compares it with each plan's StartAt.Date.
        /// </summary>
        private DateTime SelectedDate;
        /// <summary>
        /// Null until setup runs. Setup starts the timer only after setting this field, because
        /// Redraw and FormatPrice read it without a null check.
        /// </summary>
        private InstrumentEntry SelectedInstrumentEntry;

        public DayTradingPlan(WorkSpace workspace)
        {
            InitializeComponent();
            Workspace = workspace;
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            // The workspace initializes on a pool thread from its constructor, so it may have
            // finished already. Subscribing once the window has its handle lets TryInvoke reach
            // the UI thread.
            Workspace.OnInitialized += Workspace_OnInitialized;
            if (Workspace.DataManagerState == MetaStock.DataAPI.DataManagerState.Connected)
            {
                Workspace_OnInitialized();
            }
        }

        private void Workspace_OnInitialized()
        {
            // Invoke is synchronous, so the caller waits until setup has finished on the UI
            // thread.
            TryInvoke(() =>
                          {
                              // Both the event and OnLoad may get here; the first one sets up.
                              if (null != SelectedInstrumentEntry)
                              {
                                  return;
                              }

                              // Each drop-down item's handler captures its own entry, so clicking
                              // an item selects that item's instrument.
                              foreach (var instrumentEntry in Workspace.InstrumentEntries)
                              {
                                  var entry = instrumentEntry;
                                  var symbol =
                                      entry.Instrument.GetSymbol(
                                          ApexInvesting.Platform.GlobalModels.Market.SymbolProviderType.File);
                                  var instrumentMenuBarButton = new ToolStripMenuItem(symbol);
                                  instrumentMenuBarButton.Click += (sender, e) => SelectInstrument(entry);
                                  bSymbol.DropDownItems.Add(instrumentMenuBarButton);
                              }

                              // First() throws if the workspace has no instrument entries.
                              SelectInstrument(Workspace.InstrumentEntries.First());
                              SelectToday();

                              RedrawTimer.Tick += (o, e) => Redraw();
                              RedrawTimer.Interval = 1000;
                              RedrawTimer.Enabled = true;
                              RedrawTimer.Start();
                          });
        }

        private void SelectInstrument(InstrumentEntry instrumentEntry)
        {
            SelectedInstrumentEntry = instrumentEntry;
        }

        private void SelectDate(DateTime date)
        {
            SelectedDate = date;
        }

        private void SelectToday()
        {
            // Uses the UTC date and does not skip weekends, so today may be a Saturday or Sunday.
            SelectDate(DateTime.UtcNow.Date);
        }

        /// <summary>
        /// Steps back over weekends. From Monday, the day before is Sunday, so two more days are
        /// taken off and the result is Friday. From Sunday, the day before is Saturday, so one more
        /// day is taken off and the result is again Friday.
        /// </summary>
        private void SelectPreviousDay(object sender, EventArgs e)
        {
            var newDate = SelectedDate.AddDays(-1);
            if(newDate.DayOfWeek == DayOfWeek.Sunday)
            {
                newDate = newDate.AddDays(-2);
            }
            else if(newDate.DayOfWeek == DayOfWeek.Saturday)
            {
                newDate = newDate.AddDays(-1);
            }
            SelectDate(newDate);
        }

        /// <summary>
        /// Steps forward over weekends. From Friday, the next day is Saturday, so two days are
        /// added to reach Monday. From Saturday, the next day is Sunday, so one day is added to
        /// reach Monday.
        /// </summary>
        private void SelectNextDay(object sender, EventArgs e)
        {
            var newDate = SelectedDate.AddDays(1);
            if (newDate.DayOfWeek == DayOfWeek.Saturday)
            {
                newDate = newDate.AddDays(2);
            }
            else if (newDate.DayOfWeek == DayOfWeek.Sunday)
            {
                newDate = newDate.AddDays(1);
            }

            SelectDate(newDate);
        }

        private void bToday_Click(object sender, EventArgs e)
        {
            SelectToday();
        }

        private void Redraw()
        {
            var instrument = SelectedInstrumentEntry.Instrument;
            bSymbol.Text = instrument.GetSymbol(ApexInvesting.Platform.GlobalModels.Market.SymbolProviderType.File);
            lbDate.Text = SelectedDate.ToString("dddd dd MMM, yyyy");
            // The query runs lazily, so each enumeration below calls GetBasicTradingPlans again.
            var tradingPlans =
                DayTradingPlanClient.GetBasicTradingPlans(instrument).Where(tp => tp.StartAt.Date == SelectedDate);

            // The grid is matched to the plans by Id in hidden column 0 instead of being cleared.
            // Rows that stay keep their places, so the user's selection survives each tick.
            // ToArray takes a snapshot so rows can be removed while the loop runs.
            var rowsToRemove =
                gv.Rows.Cast<DataGridViewRow>().ToArray().Where(row => !tradingPlans.Any(tp => tp.Id == (Guid)row.Cells[0].Value));
            foreach (var row in rowsToRemove)
            {
                gv.Rows.Remove(row);
            }

            foreach (var tradingPlan in tradingPlans)
            {
                var row = gv.Rows.Cast<DataGridViewRow>().SingleOrDefault(r => (Guid)r.Cells[0].Value == tradingPlan.Id);
                if (null == row)
                {
                    var rowId = gv.Rows.Add();
                    row = gv.Rows[rowId];
                }

                // Cells are indexed by column creation order (Id, annotation icon, start, end,
                // name, direction, entry, stop, targets). This order holds even if the user drags
                // columns to a new display position.
                row.Cells[0].Value = tradingPlan.Id;
                // A null image leaves the icon cell blank when the plan has no annotation.
                row.Cells[1].Value = string.IsNullOrEmpty(tradingPlan.Annotation) ? null : Resources.Pencil;
                row.Cells[2].Value = tradingPlan.StartAtLocal.ToString("dd MMM HH:mm");
                row.Cells[3].Value = tradingPlan.EndAtLocal.ToString("dd MMM HH:mm");
                row.Cells[4].Value = tradingPlan.Name;
                row.Cells[5].Value = tradingPlan.Direction.IsUp ? "Long" : "Short";
                row.Cells[6].Value = FormatPrice(tradingPlan.EntryPrice);
                row.Cells[7].Value = FormatPrice(tradingPlan.StopPrice);
                // Multiple targets are shown comma-separated, for example "1.2500,1.2600".
                row.Cells[8].Value = string.Join(",", tradingPlan.Targets.Select(t => FormatPrice(t)).ToArray());
            }
            gv.Sort(cStartAt, ListSortDirection.Descending);

            if (gv.SelectedRows.Count == 0)
            {
                txtAnnotation.Text = "Select a trading plan to see notes";
            }
            else
            {
                var row = gv.SelectedRows.Cast<DataGridViewRow>().First();
                var tradingPlanId = (Guid) row.Cells[0].Value;
                var tradingPlan = tradingPlans.SingleOrDefault(p => p.Id == tradingPlanId);
                // If the selected row's plan no longer matches, the annotation is treated as empty
                // and the "no notes" message is shown.
                var annotation = (null == tradingPlan) ? "" : tradingPlan.Annotation;
                if (string.IsNullOrEmpty(annotation))
                {
                    txtAnnotation.Text = "No notes for this trading plan";
                }
                else
                {
                    txtAnnotation.Text = annotation;
                }
            }
        }

        private string FormatPrice(double price)
        {
            // Formats with the selected instrument's own rules, so it depends on
            // SelectedInstrumentEntry being set.
            return SelectedInstrumentEntry.Instrument.FormatPrice(price);
        }

        private void bShowChart_Click(object sender, EventArgs e)
        {
            Chart chart;
            var found = Charts.TryGetValue(SelectedInstrumentEntry.Instrument.Id, out chart);
            // A new chart is made if none exists for this instrument or the old one was closed.
            if (!found || chart.IsDisposed)
            {
                chart = new Chart(Workspace, SelectedInstrumentEntry);
                Charts[SelectedInstrumentEntry.Instrument.Id] = chart;
                chart.Show();
            }

            chart.Invoke(new Action(() =>
                                    {
                                        // Minimizing and then restoring the chart re-shows its
                                        // window. A chart that was minimized comes back Normal,
                                        // and any other state is kept.
                                        var windowState = chart.WindowState == FormWindowState.Minimized
                                                              ? FormWindowState.Normal
                                                              : chart.WindowState;
                                        chart.WindowState = FormWindowState.Minimized;
                                        chart.WindowState = windowState;
                                    }));
        }

        /// <summary>
        /// Runs the action on the UI thread, marshalling it there when the caller is on another
        /// thread.
        /// </summary>
        private void TryInvoke(Action action)
        {
            if (InvokeRequired)
            {
                Invoke(action);
            }
            else
            {
                action.Invoke();
            }
        }
    }
}
