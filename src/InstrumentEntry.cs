/*
 * Holds one currency pair's MetaStock-side state: the instrument and its MetaStock symbol are
 * fixed at construction, while the subscription, its data and subscription states, and the bars
 * stay settable afterwards.
 */
using ApexInvesting.Platform.GlobalModels.Market;
using ApexSolid;
using MetaStock.DataAPI;

namespace Solid.Metastock
{
    /// <summary>
    /// One currency pair of the workspace with its feed subscription and its bars.
    /// </summary>
    public sealed class InstrumentEntry
    {
        public InstrumentEntry(SolidInstrument_New instrument, string metaStockSymbol)
        {
            Instrument = instrument;
            MetaStockSymbol = metaStockSymbol;
        }

        public SolidInstrument_New Instrument { get; private set; }

        public string MetaStockSymbol { get; private set; }

        public TimeSeriesSubscription Subscription { get; set; }

        public DataStatus DataStatus { get; set; }

        public SubscriptionState SubscriptionState { get; set; }

        /// <summary>
        /// Null until assigned; SolidBars takes its own lock on every member, so the feed thread
        /// and chart reader can share one instance.
        /// </summary>
        public SolidBars Bars { get; set; }
    }
}
