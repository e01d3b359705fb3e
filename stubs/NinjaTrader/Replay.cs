// Stand-in for NinjaTrader 7's data feed: replays trades from a data file to the chart and its indicators,
// in the order NinjaTrader runs an indicator (SetUp/Initialize, OnStartUp, history, then live ticks,
// OnTermination). Not NinjaTrader's code.
using System;
using System.Collections.Generic;
using System.Linq;
using NinjaTrader.Data;
using NinjaTrader.Indicator;

namespace NinjaTrader.Gui.Chart
{
    public class Replay
    {
        private readonly ChartControl chart;
        private readonly IList<Trade> trades;
        private int position;

        /// <summary>Loads the history (the trades up to the chart bar that holds the given share of them).</summary>
        public Replay(ChartControl chart, IList<Trade> trades, double historicalShare)
        {
            this.chart = chart;
            this.trades = trades;
            int split = (int)(trades.Count * historicalShare);
            while (split > 0 && split < trades.Count && chart.Bars.BarTime(trades[split].Time) == chart.Bars.BarTime(trades[split - 1].Time))
                split++;
            for (position = 0; position < split; position++)
                chart.Bars.AddTrade(trades[position]);
        }

        /// <summary>Trades not replayed yet.</summary>
        public int Remaining { get { return trades.Count - position; } }

        /// <summary>Adds an indicator to the chart and runs it over the bars so far, as historical bars.</summary>
        public void Add(IndicatorBase indicator)
        {
            Attach(indicator);
            RunHistory(indicator);
        }

        /// <summary>Sets the indicator up (Initialize), builds the series it asked for, and starts it on the chart.</summary>
        public void Attach(IndicatorBase indicator)
        {
            indicator.Instrument = chart.Instrument;
            indicator.AttachBars(chart.Bars);
            indicator.SetUp();
            foreach (Period period in indicator.AddedSeries)
            {
                Bars bars = new Bars(chart.Instrument, period);
                for (int i = 0; i < position; i++)
                    bars.AddTrade(trades[i]);
                indicator.AttachBars(bars);
            }
            indicator.ChartControl = chart;
            indicator.OnStartUp();
            chart.Indicators.Add(indicator);
        }

        /// <summary>Runs the indicator over every bar of its series so far, in time order, as historical bars.</summary>
        public void RunHistory(IndicatorBase indicator)
        {
            var history = Enumerable.Range(0, indicator.BarsArray.Length)
                .SelectMany(series => Enumerable.Range(0, indicator.BarsArray[series].Count).Select(index => new { series, index }))
                .OrderBy(bar => indicator.BarsArray[bar.series].GetTime(bar.index)).ThenBy(bar => bar.series);
            indicator.Historical = true;
            indicator.FirstTickOfBar = true;
            foreach (var bar in history)
            {
                indicator.BarsInProgress = bar.series;
                indicator.CurrentBars[bar.series] = bar.index;
                indicator.OnBarUpdate();
            }
            indicator.BarsInProgress = 0;
            indicator.Historical = false;
            chart.ChartPanel.Invalidate();
        }

        /// <summary>Removes an indicator from the chart.</summary>
        public void Remove(IndicatorBase indicator)
        {
            chart.Indicators.Remove(indicator);
            indicator.OnTermination();
            chart.ChartPanel.Invalidate();
        }

        /// <summary>Replays the next trade as a live tick to every series of every indicator; false at the end.</summary>
        public bool NextTick()
        {
            if (position >= trades.Count)
                return false;
            Trade trade = trades[position++];
            bool newBar = chart.Bars.AddTrade(trade);
            foreach (IndicatorBase indicator in chart.Indicators.ToList())
            {
                Feed(indicator, 0, newBar);
                for (int series = 1; series < indicator.BarsArray.Length; series++)
                    Feed(indicator, series, indicator.BarsArray[series].AddTrade(trade));
            }
            chart.ChartPanel.Invalidate();
            return true;
        }

        private static void Feed(IndicatorBase indicator, int series, bool newBar)
        {
            Bars bars = indicator.BarsArray[series];
            if (indicator.CalculateOnBarClose)
            {
                if (!newBar || bars.Count < 2)
                    return;
                indicator.CurrentBars[series] = bars.Count - 2;
                indicator.FirstTickOfBar = true;
            }
            else
            {
                indicator.CurrentBars[series] = bars.Count - 1;
                indicator.FirstTickOfBar = newBar;
            }
            indicator.Historical = false;
            indicator.BarsInProgress = series;
            indicator.OnBarUpdate();
            indicator.BarsInProgress = 0;
        }
    }
}
