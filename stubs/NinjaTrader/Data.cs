// Stand-in for NinjaTrader 7 (NinjaTrader.Data): periods, bars and series. Not NinjaTrader's code.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using NinjaTrader.Cbi;
using NinjaTrader.Gui.Chart;
using NinjaTrader.Indicator;

namespace NinjaTrader.Data
{
    public enum PeriodType { Tick, Volume, Range, Second, Minute, Day, Week, Month, Year }

    public enum MarketDataType { Ask, Bid, Last }

    public enum MaximumBarsLookBack { TwoHundredFiftySix, Infinite }

    public enum HLCCalculationMode { CalcFromIntradayData, DailyBars, UserDefinedValues }

    public interface IDataSeries
    {
        double this[int barsAgo] { get; }
    }

    public class Period
    {
        public Period(PeriodType id, int value)
        {
            Id = id;
            Value = value;
        }

        public PeriodType Id { get; private set; }

        public int Value { get; private set; }
    }

    /// <summary>One trade of the replayed data.</summary>
    public struct Trade
    {
        public DateTime Time;
        public double Price;
        public long Volume;

        /// <summary>Reads a data file: one trade a line, "yyyy-MM-dd HH:mm:ss;price;volume"; '#' starts a comment.</summary>
        public static List<Trade> Load(string path)
        {
            List<Trade> trades = new List<Trade>();
            foreach (string line in File.ReadAllLines(path))
            {
                if (line.Trim().Length == 0 || line.TrimStart().StartsWith("#"))
                    continue;
                string[] fields = line.Split(';');
                trades.Add(new Trade
                {
                    Time = DateTime.ParseExact(fields[0].Trim(), "yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture),
                    Price = double.Parse(fields[1], CultureInfo.InvariantCulture),
                    Volume = long.Parse(fields[2], CultureInfo.InvariantCulture)
                });
            }
            return trades;
        }
    }

    public class BarsData
    {
        public BarsData()
        {
            ChartStyle = new ChartStyle();
        }

        public ChartStyle ChartStyle { get; private set; }
    }

    /// <summary>The bars of one series, each time-stamped with its close, as NinjaTrader does.</summary>
    public class Bars
    {
        private readonly List<DateTime> times = new List<DateTime>();
        private readonly List<double> opens = new List<double>();
        private readonly List<double> highs = new List<double>();
        private readonly List<double> lows = new List<double>();
        private readonly List<double> closes = new List<double>();
        private readonly List<double> volumes = new List<double>();

        public Bars(Instrument instrument, Period period)
        {
            Instrument = instrument;
            Period = period;
            BarsData = new BarsData();
        }

        public Instrument Instrument { get; private set; }

        public Period Period { get; private set; }

        public BarsData BarsData { get; private set; }

        public int Count { get { return times.Count; } }

        public DateTime GetTime(int index) { return times[index]; }

        public double GetOpen(int index) { return opens[index]; }

        public double GetHigh(int index) { return highs[index]; }

        public double GetLow(int index) { return lows[index]; }

        public double GetClose(int index) { return closes[index]; }

        public double GetVolume(int index) { return volumes[index]; }

        /// <summary>The index of the first bar at or after the time, the last bar if none is.</summary>
        public int GetBar(DateTime time)
        {
            int index = times.BinarySearch(time);
            if (index < 0)
                index = ~index;
            return Math.Max(0, Math.Min(Count - 1, index));
        }

        /// <summary>Adds a trade: starts a new bar when the trade falls after the last one (1-tick bars: always); true if it did.</summary>
        public bool AddTrade(Trade trade)
        {
            DateTime barTime = BarTime(trade.Time);
            if (Count == 0 || barTime > times[Count - 1] || Period.Id == PeriodType.Tick)
            {
                times.Add(barTime);
                opens.Add(trade.Price);
                highs.Add(trade.Price);
                lows.Add(trade.Price);
                closes.Add(trade.Price);
                volumes.Add(trade.Volume);
                return true;
            }
            int last = Count - 1;
            highs[last] = Math.Max(highs[last], trade.Price);
            lows[last] = Math.Min(lows[last], trade.Price);
            closes[last] = trade.Price;
            volumes[last] += trade.Volume;
            return false;
        }

        /// <summary>The close time of the bar that holds a trade made at this time.</summary>
        public DateTime BarTime(DateTime time)
        {
            switch (Period.Id)
            {
                case PeriodType.Minute:
                    long span = TimeSpan.FromMinutes(Period.Value).Ticks;
                    return new DateTime((time.Ticks + span - 1) / span * span);
                case PeriodType.Day:
                    return time.Date;
                case PeriodType.Tick:
                    return time;
                default:
                    throw new NotSupportedException("the stand-in builds 1-tick, minute and daily bars only");
            }
        }
    }

    /// <summary>A series of values, one per bar of the indicator's primary series, indexed by bars ago.</summary>
    public class DataSeries : IDataSeries
    {
        private readonly IndicatorBase owner;
        private readonly List<double> values = new List<double>();

        public DataSeries(IndicatorBase indicator, MaximumBarsLookBack lookBack)
        {
            owner = indicator;
        }

        public void Set(double value)
        {
            int bar = owner.CurrentBars[0];
            while (values.Count <= bar)
                values.Add(0d);
            values[bar] = value;
        }

        public double this[int barsAgo]
        {
            get
            {
                int bar = owner.CurrentBars[0] - barsAgo;
                return bar >= 0 && bar < values.Count ? values[bar] : 0d;
            }
        }
    }

    /// <summary>One field of a bars series, indexed by bars ago from the bar in progress.</summary>
    public class BarSeries : IDataSeries
    {
        private readonly IndicatorBase owner;
        private readonly int series;
        private readonly Func<Bars, int, double> field;

        public BarSeries(IndicatorBase owner, int series, Func<Bars, int, double> field)
        {
            this.owner = owner;
            this.series = series;
            this.field = field;
        }

        public double this[int barsAgo]
        {
            get { return field(owner.BarsArray[series], owner.CurrentBars[series] - barsAgo); }
        }
    }

    /// <summary>The bar times of a bars series, indexed by bars ago from the bar in progress.</summary>
    public class TimeSeries
    {
        private readonly IndicatorBase owner;
        private readonly int series;

        public TimeSeries(IndicatorBase owner, int series)
        {
            this.owner = owner;
            this.series = series;
        }

        public DateTime this[int barsAgo]
        {
            get { return owner.BarsArray[series].GetTime(owner.CurrentBars[series] - barsAgo); }
        }
    }
}
