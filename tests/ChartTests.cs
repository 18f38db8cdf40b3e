/*
 * Drives the chart window that the day trading plan form opens from its toolbar, and checks what
 * its chart control shows: the newest bars that fit, one series per plan line, the feed status, an
 * empty chart while a resubscribe is faulted, and the time span after a mouse-wheel zoom. Each
 * test first writes bar and plan files into a fresh folder through Data. It then opens the plan
 * form, which hides the forms of earlier tests. Every check waits with Data.Until while Windows
 * Forms messages are pumped, because points and axis ranges appear only after queued work has run.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using DevExpress.XtraCharts;
using Solid.Metastock.UI;
using Xunit;

namespace Solid.Metastock.Tests
{
    public class ChartTests
    {
        /// <summary>
        /// Clicks the form's bShowChart button and returns the one visible Chart among the open
        /// forms; Single throws if none or more than one is visible, so each test closes its chart
        /// at the end.
        /// </summary>
        private static Chart ShowChart(DayTradingPlan form)
        {
            DayTradingPlanTests.Item(form, "bShowChart").PerformClick();
            return Application.OpenForms.OfType<Chart>().Single(c => c.Visible);
        }

        /// <summary>
        /// Finds the chart control named c and waits, up to Until's default 15 seconds, until
        /// series 0, the prices, holds at least one point.
        /// </summary>
        private static ChartControl PricesShown(Chart chart)
        {
            var c = DayTradingPlanTests.Find<ChartControl>(chart, "c");
            Data.Until(() => c.Series[0].Points.Count > 0);
            return c;
        }

        /// <summary>
        /// With bars ten minutes apart, a span of 900 minutes covers 90 bars.
        /// </summary>
        private static double SpanInMinutes(ChartControl c)
        {
            var range = ((XYDiagram)c.Diagram).AxisX.Range;
            return ((DateTime)range.MaxValue - (DateTime)range.MinValue).TotalMinutes;
        }

        /// <summary>
        /// OnMouseWheel is protected, so it is invoked by reflection; a delta of 120 is one notch
        /// turned away from the user, at point (450, 150).
        /// </summary>
        private static void TurnTheWheelAway(ChartControl c)
        {
            typeof(Control).GetMethod("OnMouseWheel", BindingFlags.Instance | BindingFlags.NonPublic)
                           .Invoke(c, new object[] { new MouseEventArgs(MouseButtons.None, 0, 450, 150, 120) });
        }

        [Fact]
        public void ShowsTheNewestBarsThePlanLinesAndTheFeedStatusAgainAfterItIsClosed()
        {
            var folder = Data.NewFolder();
            Data.Bars(folder, "AUD=", 100);
            // Two AUDUSD plans and one EURUSD plan; the EURUSD plan must not show on the AUD/USD
            // chart.
            Data.Write(Path.Combine(folder, "plans.tsv"), new[]
                {
                    Data.Plan("AUDUSD", "Breakout", "Long", Data.FirstBar, "0.663", "0.6615", "0.666,0.6645", ""),
                    Data.Plan("AUDUSD", "Fade", "Short", Data.FirstBar, "0.666", "0.6672", "0.6635,0.6645", "Notes"),
                    Data.Plan("EURUSD", "Other pair", "Long", Data.FirstBar, "1.054", "1.0525", "1.056", ""),
                });

            var form = DayTradingPlanTests.Open(new WorkSpace());
            var chart = ShowChart(form);
            Assert.Equal("AUD/USD", chart.Text);
            var c = PricesShown(chart);
            var status = DayTradingPlanTests.Find<StatusStrip>(chart, "statusStrip1").Items["lbSubscriptionState"];
            // The status label joins the subscription state and the data status.
            Data.Until(() => status.Text == "Connected (Ready, Completed)");

            // The newest bar is the 100th; the chart follows it and shows as many bars as fit at
            // ten pixels a bar.
            var shown = c.Series[0].Points.Select(p => p.DateTimeArgument).ToArray();
            var fit = c.Width / 10;
            // For example, a 600-pixel-wide control fits 60 bars, expected as indexes 40 to 99,
            // each at FirstBar plus ten minutes times its index.
            Assert.Equal(Enumerable.Range(100 - fit, fit).Select(i => Data.FirstBar.AddMinutes(10 * i)), shown);
            // Four series per plan follow the price series; targets are numbered nearest the entry
            // first, so the short's "0.6635,0.6645" becomes Target1 0.6645 and Target2 0.6635, and
            // prices show four decimals.
            Assert.Equal(new[]
                {
                    "Entry (Breakout) 0.6630", "Stop (Breakout) 0.6615", "Target1 (Breakout) 0.6645", "Target2 (Breakout) 0.6660",
                    "Entry (Fade) 0.6660", "Stop (Fade) 0.6672", "Target1 (Fade) 0.6645", "Target2 (Fade) 0.6635",
                }, c.Series.Skip(1).Select(s => s.Name));
            // A line's label is a single annotation on its first point, with the same text as the
            // series name; series 7 is the Fade plan's Target1.
            Assert.Equal("Target1 (Fade) 0.6645", c.Series[7].Points[0].Annotations.Single().Text);

            chart.Close();
            var reopened = ShowChart(form);
            // Reopening builds a new Chart window, which must fill again with as many bars as
            // before.
            Assert.NotSame(chart, reopened);
            Assert.Equal(shown.Length, PricesShown(reopened).Series[0].Points.Count);
            reopened.Close();
        }

        [Fact]
        public void AResubscribeThatFaultsEmptiesTheChartUntilTheBarsAreBack()
        {
            var folder = Data.NewFolder();
            Data.Bars(folder, "AUD=", 30);
            var workspace = new WorkSpace();
            var form = DayTradingPlanTests.Open(workspace);
            var c = PricesShown(ShowChart(form));

            // Another logon makes the workspace resubscribe, with the pair's file gone.
            File.Move(Path.Combine(folder, "AUD=.csv"), Path.Combine(folder, "AUD.bak"));
            // The returned workspace is not kept; only its connecting matters.
            Data.ConnectedWorkSpace();
            // Entry 0 is the AUD pair; its resubscribe faults because the file is missing.
            Data.Until(() => workspace.InstrumentEntries[0].SubscriptionState == MetaStock.DataAPI.SubscriptionState.Fault);
            Data.Until(() => c.Series[0].Points.Count == 0);
            // Lets over a second pass and pumps messages once while the file is still missing, so
            // the chart stays empty past that point before the file returns.
            Thread.Sleep(1200);
            Application.DoEvents();

            // Once the file is back, the faulted subscription is retried and the chart refills
            // with all 30 bars.
            File.Move(Path.Combine(folder, "AUD.bak"), Path.Combine(folder, "AUD=.csv"));
            Data.Until(() => c.Series[0].Points.Count == 30);
            // The chart itself was not kept, so it is reached through its control's form.
            c.FindForm().Close();
        }

        [Fact]
        public void AZoomSetsHowManyBarsTheNextTickSpans()
        {
            var folder = Data.NewFolder();
            Data.Bars(folder, "AUD=", 200);
            var form = DayTradingPlanTests.Open(new WorkSpace());
            var chart = ShowChart(form);
            // A 900-pixel-wide client area gives the 900 minutes awaited next: 90 bars at ten
            // pixels and ten minutes each.
            chart.ClientSize = new Size(900, 300);
            var c = PricesShown(chart);
            Data.Until(() => SpanInMinutes(c) == 900);

            // A wheel turn away from the user narrows the 900 minutes shown to 450.
            TurnTheWheelAway(c);
            Data.Until(() => SpanInMinutes(c) == 450);
            // After the zoom the price series is reloaded with only the 45 ten-minute bars in 450
            // minutes.
            Assert.Equal(45, c.Series[0].Points.Count);
            chart.Close();
        }

        [Fact]
        public void AZoomIntoAGapBetweenBarsEmptiesThePricesAndKeepsThePriceAxis()
        {
            // Bars 0 to 39, then none for eight hours, then bars 88 to 97: the 900 minutes shown
            // hold bars on both sides of the gap.
            var folder = Data.NewFolder();
            // Row puts index i at FirstBar plus 10·i minutes, so bar 39 stands at minute 390 and
            // bar 88 at minute 880; every close is 0.6600.
            Data.Write(Path.Combine(folder, "AUD=.csv"), Enumerable.Range(0, 40).Concat(Enumerable.Range(88, 10)).Select(i => Data.Row(i, 0.6600)));
            var form = DayTradingPlanTests.Open(new WorkSpace());
            var chart = ShowChart(form);
            chart.ClientSize = new Size(900, 300);
            var c = PricesShown(chart);
            Data.Until(() => SpanInMinutes(c) == 900);
            var axisY = ((XYDiagram)c.Diagram).AxisY.Range;
            // The Y range is read before the zoom, to compare afterwards.
            var priceAxis = new[] { axisY.MinValue, axisY.MaxValue };

            // Scrolled back (as the chart control does; its stand-in can't) to end inside the gap,
            // then zoomed in to 450 minutes, which hold no bar.
            ((XYDiagram)c.Diagram).AxisX.Range.SetMinMaxValues(Data.FirstBar.AddMinutes(-40), Data.FirstBar.AddMinutes(860));
            TurnTheWheelAway(c);
            Data.Until(() => SpanInMinutes(c) == 450);
            Assert.Equal(0, c.Series[0].Points.Count);
            // With no prices left to fit, the Y axis keeps its earlier minimum and maximum.
            Assert.Equal(priceAxis, new[] { axisY.MinValue, axisY.MaxValue });
            chart.Close();
        }
    }
}
