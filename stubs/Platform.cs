// Working replacement of the maker's platform libraries (namespaces ApexSolid and
// ApexInvesting.Platform), which no registry serves: only the members that the program calls.
// Instruments are the currency pairs that their symbols name; the day trading plans come from a
// plain file that SOLID_PLANS_FILE names (format in README) instead of the maker's plan server.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using ApexInvesting.Platform.GlobalModels.Market;

namespace ApexInvesting.Platform
{
    public static class ActionExtensions
    {
        public static void TryInvoke(this Action action)
        {
            if (null != action)
            {
                action();
            }
        }

        public static void TryInvoke<T>(this Action<T> action, T argument)
        {
            if (null != action)
            {
                action(argument);
            }
        }
    }
}

namespace ApexInvesting.Platform.GlobalModels.Market
{
    public enum SymbolProviderType
    {
        Standard,
        MetaStock,
        File,
    }

    public sealed class SolidInstrument_New
    {
        private readonly string baseCurrency;
        private readonly string quoteCurrency;

        internal SolidInstrument_New(string baseCurrency, string quoteCurrency)
        {
            this.baseCurrency = baseCurrency;
            this.quoteCurrency = quoteCurrency;
            Id = Guid.NewGuid();
            // A pair quoted in yen moves in hundredths, the others in ten-thousandths.
            TickSize = quoteCurrency == "JPY" ? 0.01 : 0.0001;
        }

        public Guid Id { get; private set; }

        public double TickSize { get; private set; }

        public string GetSymbol(SymbolProviderType type)
        {
            switch (type)
            {
                case SymbolProviderType.MetaStock:
                    return "$" + baseCurrency + quoteCurrency;
                case SymbolProviderType.Standard:
                    return baseCurrency + "/" + quoteCurrency;
                default:
                    return baseCurrency + quoteCurrency;
            }
        }

        public string FormatPrice(double price)
        {
            return price.ToString("F" + (int)Math.Round(-Math.Log10(TickSize)));
        }
    }

    public static class InstrumentsService
    {
        private static readonly Dictionary<string, SolidInstrument_New> CurrencyPairs = new Dictionary<string, SolidInstrument_New>();

        /// <summary>
        /// Every provider's form ($AUDUSD, AUD/USD, AUDUSD) holds the two currencies' six letters;
        /// one instrument is kept per pair.
        /// </summary>
        public static SolidInstrument_New GetCurrencyPairBySymbol(SymbolProviderType type, string symbol)
        {
            var letters = new string(symbol.Where(char.IsLetter).ToArray()).ToUpperInvariant();
            lock (CurrencyPairs)
            {
                SolidInstrument_New pair;
                if (!CurrencyPairs.TryGetValue(letters, out pair))
                {
                    pair = new SolidInstrument_New(letters.Substring(0, 3), letters.Substring(3));
                    CurrencyPairs[letters] = pair;
                }

                return pair;
            }
        }
    }
}

namespace ApexSolid
{
    public static class Bootstrap
    {
        public static bool IsNinjaTrader { get; set; }

        public static bool IsMetaStock { get; set; }

        /// <summary>
        /// The platform starts its services here; this replacement has none to start.
        /// </summary>
        public static void Run()
        {
        }
    }

    public sealed class SolidBar
    {
        internal SolidBar(DateTime timestampLocal, double open, double high, double low, double close)
        {
            TimestampLocal = timestampLocal;
            Open = open;
            High = high;
            Low = low;
            Close = close;
        }

        public DateTime TimestampLocal { get; private set; }
        public double Open { get; private set; }
        public double High { get; private set; }
        public double Low { get; private set; }
        public double Close { get; private set; }
    }

    public sealed class SolidBarsConfiguration
    {
        public int DaysBack { get; set; }
    }

    public enum SolidPeriodType
    {
        Minute,
    }

    public sealed class SolidPeriod
    {
        public bool UseClarityPrice { get; set; }
        public SolidPeriodType Type { get; set; }
        public int Value { get; set; }
    }

    /// <summary>
    /// Bars in time order. The feed adds bars on its own thread while the chart reads them, so
    /// every member takes the lock and the range queries return copies.
    /// </summary>
    public sealed class SolidBars
    {
        private readonly List<SolidBar> bars = new List<SolidBar>();

        public SolidBars(SolidBarsConfiguration configuration, SolidInstrument_New instrument, SolidPeriod period)
        {
        }

        public int Count
        {
            get { lock (bars) return bars.Count; }
        }

        public SolidBar GetBar(int index)
        {
            lock (bars) return bars[index];
        }

        public SolidBar GetLastBar()
        {
            lock (bars) return bars[bars.Count - 1];
        }

        public void AddNewBar(double open, double high, double low, double close, double volume, DateTime time)
        {
            lock (bars) bars.Add(new SolidBar(time, open, high, low, close));
        }

        /// <summary>
        /// Revises the newest bar.
        /// </summary>
        public void UpdateBar(double open, double high, double low, double close, double volume, DateTime time)
        {
            lock (bars) bars[bars.Count - 1] = new SolidBar(time, open, high, low, close);
        }

        /// <summary>
        /// The bars whose time lies within from..to, both bounds included.
        /// </summary>
        public IEnumerable<int> GetIndexesOfBarsFinishingBetween(DateTime from, DateTime to)
        {
            lock (bars) return Enumerable.Range(0, bars.Count).Where(i => bars[i].TimestampLocal >= from && bars[i].TimestampLocal <= to).ToList();
        }

        public IEnumerable<SolidBar> GetBarsFinishingBetween(DateTime from, DateTime to)
        {
            lock (bars) return bars.Where(b => b.TimestampLocal >= from && b.TimestampLocal <= to).ToList();
        }
    }

    public sealed class TradeDirection
    {
        public bool IsUp { get; internal set; }
    }

    public sealed class BasicTradingPlan
    {
        public Guid Id { get; internal set; }
        public string Name { get; internal set; }
        public TradeDirection Direction { get; internal set; }
        public DateTime StartAt { get; internal set; }
        public DateTime StartAtLocal { get { return StartAt.ToLocalTime(); } }
        public DateTime EndAt { get; internal set; }
        public DateTime EndAtLocal { get { return EndAt.ToLocalTime(); } }
        public double EntryPrice { get; internal set; }
        public double StopPrice { get; internal set; }
        public double[] Targets { get; internal set; }
        public string Annotation { get; internal set; }
    }

    public static class DayTradingPlanClient
    {
        public const string PlansFileVariable = "SOLID_PLANS_FILE";

        /// <summary>
        /// Reads the plans file at every call, one plan a line with the tab-separated fields Id,
        /// symbol (AUDUSD), name, Long or Short, start and end (UTC, yyyy-MM-dd HH:mm), entry,
        /// stop, comma-separated targets and notes (may be left out). No file: no plans.
        /// </summary>
        public static IEnumerable<BasicTradingPlan> GetBasicTradingPlans(SolidInstrument_New instrument)
        {
            var path = Environment.GetEnvironmentVariable(PlansFileVariable);
            if (string.IsNullOrEmpty(path) || !File.Exists(path))
            {
                return new BasicTradingPlan[0];
            }

            var symbol = instrument.GetSymbol(SymbolProviderType.File);
            return (from line in File.ReadAllLines(path)
                    let f = line.Split('\t')
                    where f.Length >= 9 && f[1] == symbol
                    select new BasicTradingPlan
                        {
                            Id = Guid.Parse(f[0]),
                            Name = f[2],
                            Direction = new TradeDirection { IsUp = f[3] == "Long" },
                            StartAt = ParseUtc(f[4]),
                            EndAt = ParseUtc(f[5]),
                            EntryPrice = double.Parse(f[6], CultureInfo.InvariantCulture),
                            StopPrice = double.Parse(f[7], CultureInfo.InvariantCulture),
                            Targets = f[8].Split(',').Select(t => double.Parse(t, CultureInfo.InvariantCulture)).ToArray(),
                            Annotation = f.Length > 9 ? f[9] : "",
                        }).ToList();
        }

        private static DateTime ParseUtc(string text)
        {
            return DateTime.ParseExact(text, "yyyy-MM-dd HH:mm", CultureInfo.InvariantCulture,
                                       DateTimeStyles.AssumeUniversal | DateTimeStyles.AdjustToUniversal);
        }
    }
}
