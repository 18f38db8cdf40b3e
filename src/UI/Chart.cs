/*
 * Shows one instrument's bars as a live stock chart, with its trading plans drawn as labelled
 * horizontal price lines. On load, the designer's six plan series become templates that are cloned
 * per plan, the form subscribes to the workspace, and a one-second UI timer starts. Each tick
 * trims the Price series to a sliding time window, adds or refreshes bars from the instrument, and
 * sets both axis ranges. Workspace reload events switch a flag that blanks the price series until
 * the data is loaded again, and zooming changes pixels per bar, which sets how wide the next
 * window is.
 */
#region Using directives


using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Linq.Expressions;
using System.Threading;
using System.Windows.Forms;
using ApexInvesting.Platform.GlobalModels.Market;
using DevExpress.Charts.Native;
using DevExpress.Utils;
using DevExpress.XtraCharts;
using DevExpress.XtraCharts.Native;
using ApexSolid;
using MetaStock.DataAPI;


#endregion

namespace Solid.Metastock.UI
{
	[SuppressMessage("ReSharper", "AccessToStaticMemberViaDerivedType")]
	public partial class Chart : Form
	{
		readonly WorkSpace Workspace;
		readonly InstrumentEntry InstrumentEntry;
		readonly SolidInstrument_New Instrument;
		readonly Thread DrawThread;

		readonly ConcurrentQueue<ApexSolid.SolidBar> PendingBars = new ConcurrentQueue<ApexSolid.SolidBar>();
		readonly ConcurrentDictionary<ApexSolid.SolidBar, ISeriesPoint> BarReference = new ConcurrentDictionary<ApexSolid.SolidBar, ISeriesPoint>();

		/// <summary>
		/// Template series taken from the designer by name in SetupTradingPlanSeriesTemplates;
		/// AddTradingPlans clones them, so they must be set before it runs.
		/// </summary>
		Series LongEntryFormat;
		Series LongTargetFormat;
		Series LongStopFormat;

		Series ShortEntryFormat;
		Series ShortTargetFormat;
		Series ShortStopFormat;

		/// <summary>
		/// A Windows Forms timer raises Tick on the UI thread, so Timer_Tick can touch the chart
		/// and status label directly.
		/// </summary>
		readonly System.Windows.Forms.Timer UpdateTimer = new System.Windows.Forms.Timer();

		/// <summary>
		/// Set from the data status after subscribing, cleared by a reload and set again when bars
		/// finish loading; while false each tick empties the Price series.
		/// </summary>
		bool canShowPrice = false;
		/// <summary>
		/// Screen width of one 10-minute bar slot, changed by c_Zoom and read by Timer_Tick to size
		/// the visible window; 10 px on a 433 px chart gives 43 slots.
		/// </summary>
		int pixelsPerBar = 10;

		public Chart(WorkSpace workspace, InstrumentEntry instrumentEntry)
		{
			InitializeComponent();
			Workspace = workspace;
			InstrumentEntry = instrumentEntry;
			Instrument = instrumentEntry.Instrument;
			// The window title is the instrument's standard symbol.
			Text = InstrumentEntry.Instrument.GetSymbol(SymbolProviderType.Standard);
		}

		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);

			// The scrolling range lets the user pan from 30 days before to 5 days after the moment
			// the form loads.
			c.SuspendLayout();
			(c.Diagram as XYDiagram).AxisX.Range.ScrollingRange.MaxValue = DateTime.Now.AddDays(5);
			(c.Diagram as XYDiagram).AxisX.Range.ScrollingRange.MinValue = DateTime.Now.AddDays(-30);

			// Must run before AddTradingPlans, which clones the template fields set here.
			SetupTradingPlanSeriesTemplates();
			AddTradingPlans();

			c.ResumeLayout();

			Resize += Chart_Resize;
			c.Zoom += c_Zoom;
			c.Scroll += c_Scroll;

			UpdateTimer.Interval = 1000;
			UpdateTimer.Tick += Timer_Tick;
			UpdateTimer.Start();

			Workspace.BarsDataLoaded += Workspace_BarsDataLoaded;
			Workspace.BarsDataReloading += workspace_BarsDataReloading;
			// canShowPrice is read only after subscribing, so a subscription that is already
			// complete shows prices on the first tick.
			Workspace.EnsureSubscribed(InstrumentEntry);
			canShowPrice = InstrumentEntry.DataStatus == DataStatus.Completed;
		}

		protected override void OnClosing(CancelEventArgs e)
		{
			base.OnClosing(e);
			UpdateTimer.Stop();
		}

		void workspace_BarsDataReloading(InstrumentEntry instrumentEntry)
		{
			// The workspace raises these events for every instrument, so events for other entries
			// are ignored.
			if (instrumentEntry != InstrumentEntry)
				return;

			canShowPrice = false;
		}

		void Workspace_BarsDataLoaded(InstrumentEntry instrumentEntry)
		{
			if (instrumentEntry != InstrumentEntry)
				return;

			canShowPrice = true;
		}

		void AddBarToChart(ApexSolid.SolidBar bar)
		{
			var point = new SeriesPoint(bar.TimestampLocal, bar.Low, bar.High, bar.Open, bar.Close);
			PriceSeries.Points.Add(point);
		}

		void UpdateBarToChart(ApexSolid.SolidBar bar)
		{
			var point = (ISeriesPointInfo)PriceSeries.Points.Last();
			point.OpenValue = bar.Open;
			point.HighValue = bar.High;
			point.LowValue = bar.Low;
			point.CloseValue = bar.Close;
		}

		void SetupTradingPlanSeriesTemplates()
		{
			// Single throws if a designer series with this name is missing or repeated.
			LongEntryFormat = c.Series.OfType<Series>().Single(s => s.Name == "LongEntryFormat");
			LongTargetFormat = c.Series.OfType<Series>().Single(s => s.Name == "LongTargetFormat");
			LongStopFormat = c.Series.OfType<Series>().Single(s => s.Name == "LongStopFormat");
			ShortEntryFormat = c.Series.OfType<Series>().Single(s => s.Name == "ShortEntryFormat");
			ShortTargetFormat = c.Series.OfType<Series>().Single(s => s.Name == "ShortTargetFormat");
			ShortStopFormat = c.Series.OfType<Series>().Single(s => s.Name == "ShortStopFormat");
			// Removing the templates leaves the Price series alone at index 0, which PriceSeries
			// relies on.
			c.Series.Remove(LongEntryFormat);
			c.Series.Remove(LongTargetFormat);
			c.Series.Remove(LongStopFormat);
			c.Series.Remove(ShortEntryFormat);
			c.Series.Remove(ShortTargetFormat);
			c.Series.Remove(ShortStopFormat);
		}

		void AddTradingPlans()
		{

			// Each plan becomes an entry line, a stop line and one line per target, each a series
			// of two points at the same price from StartAtLocal to EndAtLocal.
			foreach (var tradingPlan in ApexSolid.DayTradingPlanClient.GetBasicTradingPlans(Instrument))
			{
				if (tradingPlan.Direction.IsUp)
				{
					// The clone keeps the template's colour and dash style; its points are cleared
					// so only the plan's two points remain.
					var entrySeries = (Series)LongEntryFormat.Clone();
					var entryName = string.Format("Entry ({0}) {1}", tradingPlan.Name, Instrument.FormatPrice(tradingPlan.EntryPrice));
					entrySeries.Name = entryName;
					entrySeries.Points.Clear();
					entrySeries.Points.Add(new SeriesPoint(tradingPlan.StartAtLocal, tradingPlan.EntryPrice));
					entrySeries.Points.Add(new SeriesPoint(tradingPlan.EndAtLocal, tradingPlan.EntryPrice));
					// A new GUID gives each annotation a unique name while its text shows the
					// series name; the user may move, resize and rotate it.
					var entryAnnotation = entrySeries.Points[0].Annotations.AddTextAnnotation(Guid.NewGuid().ToString(), entryName);
					entryAnnotation.RuntimeMoving = true;
					entryAnnotation.RuntimeResizing = true;
					entryAnnotation.RuntimeRotation = true;
					
					var stopSeries = (Series)LongStopFormat.Clone();
					var stopName = string.Format("Stop ({0}) {1}", tradingPlan.Name, Instrument.FormatPrice(tradingPlan.StopPrice));
					stopSeries.Name = stopName;
					stopSeries.Points.Clear();
					stopSeries.Points.Add(new SeriesPoint(tradingPlan.StartAtLocal, tradingPlan.StopPrice));
					stopSeries.Points.Add(new SeriesPoint(tradingPlan.EndAtLocal, tradingPlan.StopPrice));
					var stopAnnotation = stopSeries.Points[0].Annotations.AddTextAnnotation(Guid.NewGuid().ToString(), stopName);
					stopAnnotation.RuntimeMoving = true;
					stopAnnotation.RuntimeResizing = true;
					stopAnnotation.RuntimeRotation = true;
					
					c.Series.Add(entrySeries);
					c.Series.Add(stopSeries);

					var num = 1;
					// Long targets are numbered from lowest price up, so Target1 is the lowest.
					foreach (double targetPrice in tradingPlan.Targets.OrderBy(t=>t))
					{
						var targetSeries = (Series)LongTargetFormat.Clone();
						var targetName = string.Format("Target{0} ({1}) {2}", num, tradingPlan.Name, Instrument.FormatPrice(targetPrice));
						targetSeries.Name = targetName;
						targetSeries.Points.Clear();
						targetSeries.Points.Add(new SeriesPoint(tradingPlan.StartAtLocal, targetPrice));
						targetSeries.Points.Add(new SeriesPoint(tradingPlan.EndAtLocal, targetPrice));
						var targetAnnotation = targetSeries.Points[0].Annotations.AddTextAnnotation(Guid.NewGuid().ToString(), targetName);
						targetAnnotation.RuntimeMoving = true;
						targetAnnotation.RuntimeResizing = true;
						targetAnnotation.RuntimeRotation = true;
						c.Series.Add(targetSeries);
						num++;
					}
				}
				else
				{
					var entrySeries = (Series)ShortEntryFormat.Clone();
					var entryName = string.Format("Entry ({0}) {1}", tradingPlan.Name, Instrument.FormatPrice(tradingPlan.EntryPrice));
					entrySeries.Name = entryName;
					entrySeries.Points.Clear();
					entrySeries.Points.Add(new SeriesPoint(tradingPlan.StartAtLocal, tradingPlan.EntryPrice));
					entrySeries.Points.Add(new SeriesPoint(tradingPlan.EndAtLocal, tradingPlan.EntryPrice));
					var entryAnnotation = entrySeries.Points[0].Annotations.AddTextAnnotation(Guid.NewGuid().ToString(), entryName);
					entryAnnotation.RuntimeMoving = true;
					entryAnnotation.RuntimeResizing = true;
					entryAnnotation.RuntimeRotation = true;

					var stopSeries = (Series)ShortStopFormat.Clone();
					var stopName = string.Format("Stop ({0}) {1}", tradingPlan.Name, Instrument.FormatPrice(tradingPlan.StopPrice));
					stopSeries.Name = stopName;
					stopSeries.Points.Clear();
					stopSeries.Points.Add(new SeriesPoint(tradingPlan.StartAtLocal, tradingPlan.StopPrice));
					stopSeries.Points.Add(new SeriesPoint(tradingPlan.EndAtLocal, tradingPlan.StopPrice));
					var stopAnnotation = stopSeries.Points[0].Annotations.AddTextAnnotation(Guid.NewGuid().ToString(), stopName);
					stopAnnotation.RuntimeMoving = true;
					stopAnnotation.RuntimeResizing = true;
					stopAnnotation.RuntimeRotation = true;

					c.Series.Add(entrySeries);
					c.Series.Add(stopSeries);

					var num = 1;
					// Short targets are numbered from highest price down, so Target1 is the
					// highest.
					foreach (double targetPrice in tradingPlan.Targets.OrderByDescending(t => t))
					{
						var targetSeries = (Series)ShortTargetFormat.Clone();
						var targetName = string.Format("Target{0} ({1}) {2}", num, tradingPlan.Name, Instrument.FormatPrice(targetPrice));
						targetSeries.Name = targetName;
						targetSeries.Points.Clear();
						targetSeries.Points.Add(new SeriesPoint(tradingPlan.StartAtLocal, targetPrice));
						targetSeries.Points.Add(new SeriesPoint(tradingPlan.EndAtLocal, targetPrice));
						var targetAnnotation = targetSeries.Points[0].Annotations.AddTextAnnotation(Guid.NewGuid().ToString(), targetName);
						targetAnnotation.RuntimeMoving = true;
						targetAnnotation.RuntimeResizing = true;
						targetAnnotation.RuntimeRotation = true;
						c.Series.Add(targetSeries);
						num++;
					}
				}
			}
		}

		void Timer_Tick(object sender, EventArgs e)
		{
			// Shows e.g. "<DataManagerState> (<SubscriptionState>, <DataStatus>)".
			lbSubscriptionState.Text = Workspace.DataManagerState + " (" + InstrumentEntry.SubscriptionState + ", " + InstrumentEntry.DataStatus + ")";

			c.SuspendLayout();

			// When this is true the OR short-circuits, so GetLastBar is read only when bars exist.
			var initialRendering = InstrumentEntry.Bars.Count == 0 || PriceSeries.Points.Count == 0;
			// The view follows new bars only while the axis maximum reaches the last bar; if the
			// user has scrolled back, the window stays where it is.
			var scrollingAtTheRightEdge = initialRendering || (DateTime)(c.Diagram as XYDiagram).AxisX.Range.MaxValue >= InstrumentEntry.Bars.GetLastBar().TimestampLocal;

			// A resubscribe empties the bars before the feed reports Loading, and a faulted one
			// never reports it, so the bars are checked as well.
			if (canShowPrice && InstrumentEntry.Bars.Count > 0)
			{
				PriceSeries.Points.BeginUpdate();

				// Following the edge leaves 10 minutes of space after the last bar.
				var upperBound = scrollingAtTheRightEdge ? InstrumentEntry.Bars.GetLastBar().TimestampLocal.AddMinutes(10) : (DateTime)(c.Diagram as XYDiagram).AxisX.Range.MaxValue;
				// Example: 433 px wide at 10 px per bar gives 43 bars, so 430 minutes; a chart
				// narrower than one bar still shows 10 minutes.
				var numBarsDisplay = c.Width / pixelsPerBar;
				var numMinutesDisplay = Math.Max(10, numBarsDisplay * 10);

				var lowerBound = upperBound.AddMinutes(-numMinutesDisplay);

				// Points stay in ascending time order because the Price series sorts them
				// ascending, so First and Last are the time extremes. The first trimming loop
				// always stops, because the first branch leaves a point at or after lowerBound. The
				// second can empty the series when the drawn points straddle the range with none
				// inside it.
				if (PriceSeries.Points.Count > 0)
				{
					if (PriceSeries.Points.Last().DateTimeArgument < lowerBound)
					{
						// all drawn bars are older than the visible range, so just remove them all
						PriceSeries.Points.Clear();
					}
					else if (PriceSeries.Points.First().DateTimeArgument > upperBound)
					{
						// all drawn bars are newer than the visible range, so remove them all
						PriceSeries.Points.Clear();
					}
					else
					{
						// some drawn bars are older, remove them
						while (PriceSeries.Points[0].DateTimeArgument < lowerBound)
						{
							PriceSeries.Points.RemoveAt(0);
						}

						// some drawn bars are newer, remove them
						while (PriceSeries.Points.Count > 0 && PriceSeries.Points[PriceSeries.Points.Count - 1].DateTimeArgument > upperBound)
						{
							PriceSeries.Points.RemoveAt(PriceSeries.Points.Count - 1);
						}
					}
				}

				// Seeds start inverted so the first bar sets both; with no bar in range they stay
				// inverted.
				var maxPrice = double.MinValue;
				var minPrice = double.MaxValue;

				// An empty series, on the first draw or after a full clear, is filled from every
				// bar in the window by index.
				if (PriceSeries.Points.Count == 0)
				{

					foreach (var index in InstrumentEntry.Bars.GetIndexesOfBarsFinishingBetween(lowerBound, upperBound))
					{

						var bar = InstrumentEntry.Bars.GetBar(index);
						maxPrice = Math.Max(maxPrice, bar.High);
						minPrice = Math.Min(minPrice, bar.Low);

						PriceSeries.Points.Add(new SeriesPoint(bar.TimestampLocal, bar.Low, bar.High, bar.Open, bar.Close));
					}
				}
				else
				{
					// Existing points are merged: older bars are inserted in front, the bar with
					// the latest drawn time is replaced so its candle reflects new prices, newer
					// bars are appended, and bars between are left as drawn.
					var earliestTimestampDrawn = PriceSeries.Points.First().DateTimeArgument;
					var latestTimestampDrawn = PriceSeries.Points.Last().DateTimeArgument;

					#region Add visible bars
					var insertPosition = 0;
					foreach (var bar in InstrumentEntry.Bars.GetBarsFinishingBetween(lowerBound, upperBound))
					{
						maxPrice = Math.Max(maxPrice, bar.High);
						minPrice = Math.Min(minPrice, bar.Low);

						if (bar.TimestampLocal < earliestTimestampDrawn)
						{
							// need insert before
							PriceSeries.Points.Insert(insertPosition, new SeriesPoint(bar.TimestampLocal, bar.Low, bar.High, bar.Open, bar.Close));
						}
						else if (bar.TimestampLocal == latestTimestampDrawn)
						{
							// need update
							PriceSeries.Points.RemoveAt(PriceSeries.Points.Count - 1);
							PriceSeries.Points.Add(new SeriesPoint(bar.TimestampLocal, bar.Low, bar.High, bar.Open, bar.Close));
						}
						else if (bar.TimestampLocal > latestTimestampDrawn)
						{
							// need add
							PriceSeries.Points.Add(new SeriesPoint(bar.TimestampLocal, bar.Low, bar.High, bar.Open, bar.Close));
						}

						// The position counts every bar seen, drawn or not, so inserted older bars
						// keep their order at the front.
						insertPosition++;
					}
					#endregion
				}

				// A range under 10 ticks is widened by 5 ticks on each side; with tick 0.25, low
				// 100 and high 100.5 the axis becomes 98.75 to 101.75.
				if (maxPrice - minPrice < Instrument.TickSize*10)
				{
					maxPrice += Instrument.TickSize*5;
					minPrice -= Instrument.TickSize*5;
				}

				// Clamped to between 0 and 1,000,000.
				maxPrice = Math.Min(maxPrice, 1000000);
				minPrice = Math.Max(0, minPrice);

				(c.Diagram as XYDiagram).AxisX.Range.SetMinMaxValues(lowerBound, upperBound);
				// With no bar in the visible range the prices are still inverted, so the price axis
				// keeps its last range.
				if (minPrice <= maxPrice)
					(c.Diagram as XYDiagram).AxisY.Range.SetMinMaxValues(minPrice, maxPrice);

				PriceSeries.Points.EndUpdate();
			}
			else
			{
				// Reloading or no bars: the chart shows no candles until data returns.
				PriceSeries.Points.Clear();
			}

			c.ResumeLayout();
		}

		void Chart_Resize(object sender, EventArgs e)
		{
			
		}

		void c_Scroll(object sender, ChartScrollEventArgs e)
		{

		}

		void c_Zoom(object sender, ChartZoomEventArgs e)
		{
			// Converts the new X range into pixels per 10-minute bar: 600 minutes on a 433 px
			// chart gives 60 bars and 7 px; under 10 minutes counts as one bar, filling the width.
			var max = (DateTime)e.NewAxisXRange.MaxValue;
			var min = (DateTime)e.NewAxisXRange.MinValue;

			var totalMinutes = (int)(max - min).TotalMinutes;
			var numBars = Math.Max(1, totalMinutes / 10);

			pixelsPerBar = Math.Max(1, c.Width / numBars);
		}

		/// <summary>
		/// The designer lists Price first and plan series are appended after it, so index 0 is
		/// always the Price series.
		/// </summary>
		private Series PriceSeries { get { return c.Series[0]; } }

		private void TryInvoke(Action action)
		{
			if (this.InvokeRequired)
				this.Invoke(action);
			else
				action();
		}
	}
}
