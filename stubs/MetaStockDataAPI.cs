// Working replacement of the MetaStock data feed's client library (namespace MetaStock.DataAPI):
// the feed server can't be had and no registry serves the library. It serves bars from local
// files, <Symbol>.csv in the folder that METASTOCK_DATA_FOLDER names, one bar a line
// "yyyy-MM-dd HH:mm,open,high,low,last", oldest first, and sends rows appended later as live
// updates. Only the members that the program calls.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;

namespace MetaStock.DataAPI
{
    public enum DataManagerState
    {
        Disconnected,
        Connected,
    }

    public enum DataStatus
    {
        Undefined,
        StatusOk,
        InvalidIn,
        InvalidOut,
        QuotesNotAvailable,
        Maintenance,
        OverlappingLogon,
        Completed,
    }

    public enum SubscriptionState
    {
        Unknown,
        New,
        Subscribing,
        Subscribed,
        Loading,
        Ready,
        Fault,
        Cancelled,
    }

    public enum Interval
    {
        TenMinute,
    }

    [Flags]
    public enum TimeSeriesFact
    {
        Open = 1,
        High = 2,
        Low = 4,
        Last = 8,
    }

    public enum TimeSeriesDataLoadEventType
    {
        Historic,
        LiveUpdate,
    }

    public sealed class DataAPIConfiguration
    {
        public int ChunkSize { get; set; }
        public int SnapshotTimeout { get; set; }
        public string ApplicationId { get; set; }
        public bool EnableUpdatesOnDelayedSymbols { get; set; }
    }

    public sealed class RequestRange
    {
        public int MaxPoints { get; set; }
    }

    public sealed class TimeZone
    {
    }

    public sealed class TimeSeriesRequest
    {
        public Interval Interval { get; set; }
        public string Symbol { get; set; }
        public TimeSeriesFact Facts { get; set; }
        public RequestRange RequestRange { get; set; }
        public TimeZone TimeZone { get; set; }
        public bool IsSnapshot { get; set; }
    }

    public interface IDataStatusChangedEventArgs
    {
        DataStatus Status { get; }
    }

    public interface ISubscriptionStateChangedEventArgs
    {
        SubscriptionState State { get; }
    }

    public interface ITimeSeriesUpdate
    {
        DateTime Date { get; }
        double Open { get; }
        double High { get; }
        double Low { get; }
        double Last { get; }
    }

    public interface ITimeSeriesDataLoadEventArgs
    {
        TimeSeriesDataLoadEventType EventType { get; }
        TimeSeriesData Data { get; }
        IEnumerable<ITimeSeriesUpdate> Updates { get; }
    }

    public sealed class TimeSeriesData
    {
        public DateTime[] Date { get; internal set; }
        public double[] Open { get; internal set; }
        public double[] High { get; internal set; }
        public double[] Low { get; internal set; }
        public double[] Last { get; internal set; }
    }

    internal sealed class FeedEventArgs : EventArgs, IDataStatusChangedEventArgs, ISubscriptionStateChangedEventArgs, ITimeSeriesDataLoadEventArgs
    {
        public DataStatus Status { get; set; }
        public SubscriptionState State { get; set; }
        public TimeSeriesDataLoadEventType EventType { get; set; }
        public TimeSeriesData Data { get; set; }
        public IEnumerable<ITimeSeriesUpdate> Updates { get; set; }
    }

    internal sealed class Row : ITimeSeriesUpdate
    {
        public DateTime Date { get; private set; }
        public double Open { get; private set; }
        public double High { get; private set; }
        public double Low { get; private set; }
        public double Last { get; private set; }

        internal static List<Row> ReadAll(string path)
        {
            if (!File.Exists(path))
            {
                return new List<Row>();
            }

            return (from line in File.ReadAllLines(path)
                    where line.Trim().Length > 0
                    let f = line.Split(',')
                    select new Row
                        {
                            Date = DateTime.ParseExact(f[0].Trim(), "yyyy-MM-dd HH:mm", CultureInfo.InvariantCulture),
                            Open = double.Parse(f[1], CultureInfo.InvariantCulture),
                            High = double.Parse(f[2], CultureInfo.InvariantCulture),
                            Low = double.Parse(f[3], CultureInfo.InvariantCulture),
                            Last = double.Parse(f[4], CultureInfo.InvariantCulture),
                        }).ToList();
        }
    }

    public sealed class TimeSeriesDataManager
    {
        public const string DataFolderVariable = "METASTOCK_DATA_FOLDER";

        private readonly string logon = Guid.NewGuid().ToString();

        public TimeSeriesDataManager()
        {
            SubscriptionService = new SubscriptionService();
        }

        public DataManagerState State { get; private set; }

        public SubscriptionService SubscriptionService { get; private set; }

        /// <summary>
        /// The newest manager connected with an application id to a data folder holds the logon,
        /// written in that folder. When a later one takes it, each open subscription of this
        /// manager reports OverlappingLogon once.
        /// </summary>
        public void Connect(DataAPIConfiguration configuration)
        {
            var folder = Environment.GetEnvironmentVariable(DataFolderVariable) ?? ".";
            Directory.CreateDirectory(folder);
            SubscriptionService.Folder = folder;

            var logonFile = Path.Combine(folder, configuration.ApplicationId + ".logon");
            File.WriteAllText(logonFile, logon);
            State = DataManagerState.Connected;

            new Thread(() =>
                           {
                               var holder = logon;
                               while (true)
                               {
                                   Thread.Sleep(1000);
                                   var current = File.Exists(logonFile) ? File.ReadAllText(logonFile) : "";
                                   // An empty read is a logon being written.
                                   if (current.Length == 0 || current == holder)
                                   {
                                       continue;
                                   }

                                   holder = current;
                                   if (current != logon)
                                   {
                                       SubscriptionService.ReportOverlappingLogon();
                                   }
                               }
                           }) { IsBackground = true }.Start();
        }
    }

    public sealed class SubscriptionService
    {
        private readonly List<TimeSeriesSubscription> open = new List<TimeSeriesSubscription>();

        internal string Folder { get; set; }

        public TimeSeriesSubscription CreateTimeSeriesSubscription()
        {
            return new TimeSeriesSubscription(this);
        }

        internal void Opened(TimeSeriesSubscription subscription)
        {
            lock (open) open.Add(subscription);
        }

        internal void Ended(TimeSeriesSubscription subscription)
        {
            lock (open) open.Remove(subscription);
        }

        internal void ReportOverlappingLogon()
        {
            TimeSeriesSubscription[] subscriptions;
            lock (open) subscriptions = open.ToArray();
            foreach (var subscription in subscriptions)
            {
                subscription.SendStatus(DataStatus.OverlappingLogon);
            }
        }
    }

    public sealed class TimeSeriesSubscription
    {
        private readonly SubscriptionService service;
        private volatile bool closed;

        internal TimeSeriesSubscription(SubscriptionService service)
        {
            this.service = service;
        }

        public event EventHandler<IDataStatusChangedEventArgs> DataStatusChanged;

        public event EventHandler<ISubscriptionStateChangedEventArgs> StateChanged;

        public event EventHandler<ITimeSeriesDataLoadEventArgs> DataLoaded;

        /// <summary>
        /// Loads and then follows the symbol's file on the subscription's own thread.
        /// </summary>
        public void Subscribe(TimeSeriesRequest request)
        {
            var path = Path.Combine(service.Folder, request.Symbol + ".csv");
            service.Opened(this);
            new Thread(() => Feed(path, request.RequestRange.MaxPoints)) { IsBackground = true }.Start();
        }

        public void Close()
        {
            lock (this)
            {
                closed = true;
                service.Ended(this);
                StateChanged(this, new FeedEventArgs { State = SubscriptionState.Cancelled });
            }
        }

        /// <summary>
        /// Events go out one at a time, and none after Close.
        /// </summary>
        private void Send(Action send)
        {
            lock (this)
            {
                if (!closed)
                {
                    send();
                }
            }
        }

        private void SendState(SubscriptionState state)
        {
            Send(() => StateChanged(this, new FeedEventArgs { State = state }));
        }

        internal void SendStatus(DataStatus status)
        {
            Send(() => DataStatusChanged(this, new FeedEventArgs { Status = status }));
        }

        private void Feed(string path, int maxPoints)
        {
            SendState(SubscriptionState.Subscribing);
            var rows = Row.ReadAll(path);
            if (rows.Count == 0)
            {
                service.Ended(this);
                SendStatus(DataStatus.QuotesNotAvailable);
                SendState(SubscriptionState.Fault);
                return;
            }

            SendState(SubscriptionState.Loading);
            var history = rows.Skip(Math.Max(0, rows.Count - maxPoints)).ToList();
            var data = new TimeSeriesData
                {
                    Date = history.Select(r => r.Date).ToArray(),
                    Open = history.Select(r => r.Open).ToArray(),
                    High = history.Select(r => r.High).ToArray(),
                    Low = history.Select(r => r.Low).ToArray(),
                    Last = history.Select(r => r.Last).ToArray(),
                };
            Send(() => DataLoaded(this, new FeedEventArgs { EventType = TimeSeriesDataLoadEventType.Historic, Data = data }));
            SendStatus(DataStatus.Completed);
            SendState(SubscriptionState.Ready);

            var sent = rows.Count;
            while (!closed)
            {
                Thread.Sleep(1000);
                rows = Row.ReadAll(path);
                if (rows.Count > sent)
                {
                    var updates = rows.Skip(sent).ToList<ITimeSeriesUpdate>();
                    sent = rows.Count;
                    Send(() => DataLoaded(this, new FeedEventArgs { EventType = TimeSeriesDataLoadEventType.LiveUpdate, Updates = updates }));
                }
            }
        }
    }
}
