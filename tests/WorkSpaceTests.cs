/*
 * Tests the workspace's subscriptions to the pairs' bar files without any window: loading once,
 * rows appended live, retrying a faulted subscription and resubscribing after another logon.
 * Listened adds the reloading and loaded events to a per-test list under a lock, and Count tallies
 * one kind of event. The tests use entries 0 to 3 with the AUD=, EUR=, GBP= and JPY= files.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using MetaStock.DataAPI;
using Xunit;

namespace Solid.Metastock.Tests
{
    public class WorkSpaceTests
    {
        /// <summary>
        /// xUnit creates a new instance for each test, so this list starts empty every time.
        /// </summary>
        private readonly List<string> events = new List<string>();

        private WorkSpace Listened(WorkSpace workspace)
        {
            // The lock guards the list because the handlers may run off the test thread.
            workspace.BarsDataReloading += e => { lock (events) events.Add("reloading " + e.MetaStockSymbol); };
            workspace.BarsDataLoaded += e => { lock (events) events.Add("loaded " + e.MetaStockSymbol); };
            return workspace;
        }

        private int Count(string name)
        {
            lock (events) return events.Count(e => e == name);
        }

        [Fact]
        public void EnsureSubscribedLoadsThePairsBarsOnce()
        {
            var folder = Data.NewFolder();
            Data.Bars(folder, "EUR=", 5);
            var workspace = Listened(Data.ConnectedWorkSpace());
            var entry = workspace.InstrumentEntries[1];

            workspace.EnsureSubscribed(entry);
            Data.Until(() => Count("loaded EUR=") == 1);

            // Exactly one reloading and then one loaded event.
            Assert.Equal(new[] { "reloading EUR=", "loaded EUR=" }, events);
            Assert.Equal(SubscriptionState.Ready, entry.SubscriptionState);
            Assert.Equal(DataStatus.Completed, entry.DataStatus);
            // Each bar, turned back into a CSV line with its local timestamp, must equal the
            // file's line.
            Assert.Equal(File.ReadAllLines(Path.Combine(folder, "EUR=.csv")),
                         Enumerable.Range(0, entry.Bars.Count).Select(entry.Bars.GetBar).Select(b => Data.Line(b.TimestampLocal, b.Open, b.High, b.Low, b.Close)));

            var subscription = entry.Subscription;
            // A second call keeps the same subscription object and the same five bars.
            workspace.EnsureSubscribed(entry);
            Assert.Same(subscription, entry.Subscription);
            Assert.Equal(5, entry.Bars.Count);
        }

        [Fact]
        public void LiveRowsReviseTheNewestBarOrAddBars()
        {
            var folder = Data.NewFolder();
            Data.Bars(folder, "AUD=", 3);
            var workspace = Listened(Data.ConnectedWorkSpace());
            var entry = workspace.InstrumentEntries[0];
            workspace.EnsureSubscribed(entry);
            Data.Until(() => Count("loaded AUD=") == 1);

            // Row 2 again with a new close revises the third bar in place: the count stays 3 and
            // the time stays FirstBar plus 20 minutes.
            File.AppendAllText(Path.Combine(folder, "AUD=.csv"), Data.Row(2, 0.6640) + "\n");
            Data.Until(() => entry.Bars.GetLastBar().Close == 0.6640);
            Assert.Equal(3, entry.Bars.Count);
            Assert.Equal(Data.FirstBar.AddMinutes(20), entry.Bars.GetLastBar().TimestampLocal);

            // A row with a new time adds a fourth bar and leaves the third bar's close as it was.
            File.AppendAllText(Path.Combine(folder, "AUD=.csv"), Data.Row(3, 0.6645) + "\n");
            Data.Until(() => entry.Bars.Count == 4);
            Assert.Equal(0.6640, entry.Bars.GetBar(2).Close);
            Assert.Equal(0.6645, entry.Bars.GetLastBar().Close);
        }

        [Fact]
        public void AFaultedSubscriptionIsRetriedUntilTheFileAppears()
        {
            var folder = Data.NewFolder();
            // No GBP= file exists yet, so the subscription faults with no quotes.
            var workspace = Listened(Data.ConnectedWorkSpace());
            var entry = workspace.InstrumentEntries[2];
            workspace.EnsureSubscribed(entry);
            Data.Until(() => entry.SubscriptionState == SubscriptionState.Fault);
            Assert.Equal(DataStatus.QuotesNotAvailable, entry.DataStatus);

            // Writing the file later is enough; the faulted subscription is retried and loads its
            // 4 bars.
            Data.Bars(folder, "GBP=", 4);
            Data.Until(() => Count("loaded GBP=") == 1);
            Assert.Equal(4, entry.Bars.Count);
        }

        [Fact]
        public void AnOverlappingLogonResubscribesOnceWithFreshBars()
        {
            var folder = Data.NewFolder();
            Data.Bars(folder, "JPY=", 6);
            var workspace = Listened(Data.ConnectedWorkSpace());
            var entry = workspace.InstrumentEntries[3];
            workspace.EnsureSubscribed(entry);
            Data.Until(() => Count("loaded JPY=") == 1);
            var bars = entry.Bars;

            // A second connected workspace brings a second reloading and loaded for JPY=, with a
            // new bars object that again holds 6 bars.
            Data.ConnectedWorkSpace();
            Data.Until(() => Count("loaded JPY=") == 2);
            Assert.Equal(2, Count("reloading JPY="));
            Assert.NotSame(bars, entry.Bars);
            Assert.Equal(6, entry.Bars.Count);

            // Waits 2.5 seconds to check that no further reload follows.
            Thread.Sleep(2500);
            Assert.Equal(2, Count("loaded JPY="));
        }
    }
}
