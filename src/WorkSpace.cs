/*
 * WorkSpace starts the ApexSolid platform on a background task, builds one InstrumentEntry per
 * pair in the symbol map, connects a MetaStock TimeSeriesDataManager and raises OnInitialized when
 * done. InstrumentEntries and the data manager stay null until then, so callers wait for
 * OnInitialized before calling EnsureSubscribed or Resubscribe. Each of those resets an entry,
 * gives it a fresh ten-minute time series subscription and routes that subscription's events back
 * through the handlers, with the entry captured in the lambdas. The handlers write historic and
 * live bars into the entry's SolidBars and signal Ready and Loading through BarsDataLoaded and
 * BarsDataReloading. An OverlappingLogon status or a Fault state leads to a resubscribe, which
 * drops the bars collected so far.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using ApexInvesting.Platform.GlobalModels.Market;
using ApexInvesting.Platform;
using ApexSolid;

using MetaStock.DataAPI;

namespace Solid.Metastock
{
    public sealed class WorkSpace
    {
        #region Constants

        /// <summary>
        /// These three values are read only when building the DataAPIConfiguration passed to
        /// Connect in Initialize.
        /// </summary>
        private static readonly int ChunkSize = 10000;
        private static readonly int SnapshotTimeout = 30000;
        private static readonly string ApplicationId = "YOUR_APPLICATION_ID";

        /// <summary>
        /// Keys are platform symbols resolved through InstrumentsService for the MetaStock
        /// provider; values are the symbols sent in each TimeSeriesRequest. Each pair becomes
        /// exactly one InstrumentEntry.
        /// </summary>
        private static readonly Dictionary<string, string> FocusSymbols = new Dictionary<string, string>
        {
            { "$AUDUSD", "AUD=" },
            { "$EURUSD", "EUR=" },
            { "$GBPUSD", "GBP=" },
            { "$USDJPY", "JPY=" },
        };

        #endregion

        #region Fields and Properties

        /// <summary>
        /// Null until Initialize has created and connected it; EnsureSubscribed and Resubscribe
        /// dereference it.
        /// </summary>
        private TimeSeriesDataManager dataManager = null;

        public event Action OnInitialized;

        public event Action<InstrumentEntry> BarsDataReloading;

        public event Action<InstrumentEntry> BarsDataLoaded;

        public List<InstrumentEntry> InstrumentEntries { get; private set; }

        public DataManagerState DataManagerState
        {
            get
            {
                // Copying the field to a local means one read decides both the null check and the
                // State lookup.
                var localDm = this.dataManager;
                if (null == localDm)
                {
                    return DataManagerState.Disconnected;
                }

                return localDm.State;
            }
        }

        #endregion

        #region Construction and Initialization

        public WorkSpace()
        {
            // Bootstrap and Connect run on a thread-pool task, so the constructor returns before
            // InstrumentEntries or the data manager exist.
            Task.Factory.StartNew(this.Initialize);
        }

        private void Initialize()
        {
            // Both flags are set before Run.
            ApexSolid.Bootstrap.IsNinjaTrader = false;
            ApexSolid.Bootstrap.IsMetaStock = true;
            ApexSolid.Bootstrap.Run();

            // Entry order follows the enumeration of FocusSymbols.
            this.InstrumentEntries = (from kvp in FocusSymbols
                                      let apexSymbol = kvp.Key
                                      let metaStockSymbol = kvp.Value
                                      let currencyPair = InstrumentsService.GetCurrencyPairBySymbol(SymbolProviderType.MetaStock, apexSymbol)
                                      select new InstrumentEntry(currencyPair, metaStockSymbol)).ToList();

            this.dataManager = new TimeSeriesDataManager();
            this.dataManager.Connect(new DataAPIConfiguration
                {
                    ChunkSize = ChunkSize,
                    SnapshotTimeout = SnapshotTimeout,
                    ApplicationId = ApplicationId,
                    EnableUpdatesOnDelayedSymbols = true,
                });

            // Raised on the background task, after Connect has returned.
            this.OnInitialized.TryInvoke();
        }

        #endregion


        /// <summary>
        /// Does nothing when the entry already has a subscription; otherwise it discards the
        /// entry's bars and subscribes from scratch.
        /// </summary>
        public void EnsureSubscribed(InstrumentEntry instrumentEntry)
        {
            if (null != instrumentEntry.Subscription)
            {
                return;
            }

            // Clears the subscription, statuses and bars before the new subscription is created,
            // so the handlers compare against fresh values.
            ResetInstrumentEntry(instrumentEntry);

            instrumentEntry.Subscription = this.dataManager.SubscriptionService.CreateTimeSeriesSubscription();
            instrumentEntry.Subscription.DataStatusChanged += (o, e) => this.OnDataStatusChanged(instrumentEntry, e);
            instrumentEntry.Subscription.StateChanged += (o, e) => this.OnStateChanged(instrumentEntry, e);
            instrumentEntry.Subscription.DataLoaded += (o, e) => this.OnDataLoaded(instrumentEntry, e);
            instrumentEntry.Subscription.Subscribe(CreateSubscriptionRequest(instrumentEntry));
        }

        /// <summary>
        /// Unlike EnsureSubscribed, this always replaces the subscription, closing any existing one
        /// first; the overlapping-logon and fault paths call it.
        /// </summary>
        public void Resubscribe(InstrumentEntry instrumentEntry)
        {
            var localSub = instrumentEntry.Subscription;
            if (null != localSub)
            {
                localSub.Close();
            }

            ResetInstrumentEntry(instrumentEntry);

            instrumentEntry.Subscription = this.dataManager.SubscriptionService.CreateTimeSeriesSubscription();
            instrumentEntry.Subscription.DataStatusChanged += (o, e) => this.OnDataStatusChanged(instrumentEntry, e);
            instrumentEntry.Subscription.StateChanged += (o, e) => this.OnStateChanged(instrumentEntry, e);
            instrumentEntry.Subscription.DataLoaded += (o, e) => this.OnDataLoaded(instrumentEntry, e);
            instrumentEntry.Subscription.Subscribe(CreateSubscriptionRequest(instrumentEntry));
        }

        #region Events

        private void OnDataStatusChanged(InstrumentEntry instrumentEntry, IDataStatusChangedEventArgs e)
        {
            // Repeats of the same status are dropped. Because ResetInstrumentEntry sets Undefined,
            // a later OverlappingLogon on the new subscription is still acted on.
            if (instrumentEntry.DataStatus == e.Status)
            {
                return;
            }

            instrumentEntry.DataStatus = e.Status;
            switch (e.Status)
            {
                case DataStatus.StatusOk:
                case DataStatus.InvalidIn:
                case DataStatus.InvalidOut:
                case DataStatus.QuotesNotAvailable:
                case DataStatus.Maintenance:
                case DataStatus.Undefined:
                default:
                    break;

                case DataStatus.OverlappingLogon:
                    // Runs synchronously inside the old subscription's event handler, which closes
                    // that subscription and opens a new one.
                    this.Resubscribe(instrumentEntry);
                    break;
            }
        }

        private void OnStateChanged(InstrumentEntry instrumentEntry, ISubscriptionStateChangedEventArgs e)
        {
            // Same duplicate filter as for data status; a reset sets Unknown, so the new
            // subscription's first state always gets through.
            if (instrumentEntry.SubscriptionState == e.State)
            {
                return;
            }

            instrumentEntry.SubscriptionState = e.State;
            switch (e.State)
            {
                case SubscriptionState.Ready:
                    this.BarsDataLoaded.TryInvoke(instrumentEntry);
                    break;

                case SubscriptionState.Loading:
                    this.BarsDataReloading.TryInvoke(instrumentEntry);
                    break;

                case SubscriptionState.Fault:
                    // Waits one second on a separate task before resubscribing, so the event
                    // handler returns at once.
                    Task.Factory.StartNew(() =>
                                              {
                                                  Thread.Sleep(1000);
                                                  this.Resubscribe(instrumentEntry);
                                              });
                    break;

                case SubscriptionState.New:
                case SubscriptionState.Subscribing:
                case SubscriptionState.Subscribed:
                case SubscriptionState.Cancelled:
                default:
                    break;
            }
        }

        private void OnDataLoaded(InstrumentEntry instrumentEntry, ITimeSeriesDataLoadEventArgs e)
        {
            // Historic data arrives as parallel arrays indexed together, and the first
            // DateTime.MinValue date ends the loop. For example, with dates [t0, t1, MinValue, t3]
            // only two bars are added. Volume is always passed as 0.0.
            if (e.EventType == TimeSeriesDataLoadEventType.Historic)
            {
                for (int i = 0; i < e.Data.Date.Length; i++)
                {
                    if (e.Data.Date[i].Equals(DateTime.MinValue))
                    {
                        break;
                    }

                    instrumentEntry.Bars.AddNewBar(e.Data.Open[i],
                                                   e.Data.High[i],
                                                   e.Data.Low[i],
                                                   e.Data.Last[i],
                                                   0.0,
                                                   e.Data.Date[i]);
                }
            }
            else if (e.EventType == TimeSeriesDataLoadEventType.LiveUpdate)
            {
                foreach (ITimeSeriesUpdate update in e.Updates)
                {
                    // A live update with the same timestamp as the last bar amends that bar; any
                    // other timestamp appends a new bar. For example, with a last bar at 10:20, an
                    // update dated 10:20 is applied in place, while 10:30 starts a new bar.
                    if (instrumentEntry.Bars.Count > 0 &&
                        instrumentEntry.Bars.GetLastBar().TimestampLocal == update.Date)
                    {
                        instrumentEntry.Bars.UpdateBar(update.Open, update.High, update.Low, update.Last, 0.0, update.Date);
                    }
                    else
                    {
                        instrumentEntry.Bars.AddNewBar(update.Open, update.High, update.Low, update.Last, 0.0, update.Date);
                    }
                }
            }
        }

        #endregion

        #region Helper Methods

        private static TimeSeriesRequest CreateSubscriptionRequest(InstrumentEntry instrumentEntry)
        {
            // IsSnapshot false keeps the subscription open for live updates after the historic
            // load, which is limited to 1000 points. Volume is not among the requested facts,
            // which matches the 0.0 volume in OnDataLoaded.
            return new TimeSeriesRequest
                {
                    Interval = Interval.TenMinute,
                    Symbol = instrumentEntry.MetaStockSymbol,
                    Facts = TimeSeriesFact.Low | TimeSeriesFact.Open | TimeSeriesFact.High | TimeSeriesFact.Last,
                    RequestRange = new RequestRange
                        {
                            MaxPoints = 1000,
                        },
                    TimeZone = new MetaStock.DataAPI.TimeZone(),
                    IsSnapshot = false,
                };
        }

        private static void ResetInstrumentEntry(InstrumentEntry instrumentEntry)
        {
            // Left null here; both callers assign a new subscription right after the reset.
            instrumentEntry.Subscription = null;
            instrumentEntry.DataStatus = DataStatus.Undefined;
            instrumentEntry.SubscriptionState = SubscriptionState.Unknown;
            // The new empty SolidBars replaces the old collection, so bars from any previous
            // subscription are discarded.
            instrumentEntry.Bars = CreateSolidBars(instrumentEntry.Instrument);
        }

        private static SolidBars CreateSolidBars(SolidInstrument_New instrument)
        {
            var configuration = new SolidBarsConfiguration
            {
                DaysBack = 30
            };

            // A ten-minute period matching Interval.TenMinute in the request, so each incoming
            // point maps to one bar.
            var period = new SolidPeriod
            {
                UseClarityPrice = false,
                Type = SolidPeriodType.Minute,
                Value = 10,
            };

            return new SolidBars(configuration, instrument, period);
        }

        #endregion
    }
}
