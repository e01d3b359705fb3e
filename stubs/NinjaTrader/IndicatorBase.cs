// Stand-in for NinjaTrader 7 (NinjaTrader.Indicator.IndicatorBase): the part of an indicator that
// NinjaTrader provides. Not NinjaTrader's code. The host (Replay, ChartControl) sets the bars context.
using System;
using System.Collections.Generic;
using System.Drawing;
using NinjaTrader.Cbi;
using NinjaTrader.Data;
using NinjaTrader.Gui.Chart;

namespace NinjaTrader.Indicator
{
    public delegate void CustomEvent(object state);

    public class IndicatorCollection : List<IndicatorBase>
    {
        private readonly IndicatorBase owner;

        internal IndicatorCollection(IndicatorBase owner)
        {
            this.owner = owner;
        }

        /// <summary>Adds an indicator its owner created: it runs on the owner's instrument and bars.</summary>
        public new void Add(IndicatorBase indicator)
        {
            indicator.Instrument = owner.Instrument;
            foreach (Bars bars in owner.BarsArray)
                indicator.AttachBars(bars);
            base.Add(indicator);
        }
    }

    public abstract class IndicatorBase
    {
        private Bars[] barsArray = new Bars[0];
        private int[] currentBars = new int[0];
        private TimeSeries[] times = new TimeSeries[0];
        private IDataSeries[] opens = new IDataSeries[0];
        private IDataSeries[] highs = new IDataSeries[0];
        private IDataSeries[] lows = new IDataSeries[0];
        private IDataSeries[] closes = new IDataSeries[0];
        private IDataSeries[] volumes = new IDataSeries[0];
        private readonly IndicatorCollection indicators;
        private readonly List<Period> addedSeries = new List<Period>();
        private readonly Dictionary<string, string> fixedTexts = new Dictionary<string, string>();

        protected IndicatorBase()
        {
            indicators = new IndicatorCollection(this);
            CalculateOnBarClose = true;
            BarsRequired = 20;
            MaximumBarsLookBack = MaximumBarsLookBack.TwoHundredFiftySix;
        }

        #region Settings
        public bool CalculateOnBarClose { get; set; }

        public bool Overlay { get; set; }

        public ScaleJustification ScaleJustification { get; set; }

        public int BarsRequired { get; set; }

        public bool ForceMaximumBarsLookBack256 { get; set; }

        public MaximumBarsLookBack MaximumBarsLookBack { get; set; }

        public IDataSeries Input { get; set; }

        public IndicatorCollection Indicators { get { return indicators; } }

        public NinjaTrader.Strategy.StrategyBase Strategy { get; set; }

        /// <summary>The name the chart shows for the indicator.</summary>
        public string DisplayName { get { return GetType().Name; } }
        #endregion

        #region Bars context
        public Instrument Instrument { get; internal set; }

        public ChartControl ChartControl { get; internal set; }

        public Bars[] BarsArray { get { return barsArray; } }

        public int[] CurrentBars { get { return currentBars; } }

        public int BarsInProgress { get; internal set; }

        public bool Historical { get; internal set; }

        public bool FirstTickOfBar { get; internal set; }

        public bool InHitTest { get; internal set; }

        public Bars Bars { get { return barsArray.Length == 0 ? null : barsArray[BarsInProgress]; } }

        public Period BarsPeriod { get { return barsArray.Length == 0 ? null : barsArray[0].Period; } }

        public int CurrentBar { get { return currentBars.Length == 0 ? -1 : currentBars[BarsInProgress]; } }

        public double TickSize { get { return Instrument.MasterInstrument.TickSize; } }

        /// <summary>Bars ago of the right-most bar the chart shows.</summary>
        public int LastVisibleBar { get { return ChartControl == null ? 0 : ChartControl.LastVisibleBar; } }

        /// <summary>Index of the first bar the chart paints, -1 when it paints none.</summary>
        public int FirstBarPainted { get { return ChartControl == null ? -1 : ChartControl.FirstBarPainted; } }

        public TimeSeries[] Times { get { return times; } }

        public IDataSeries[] Opens { get { return opens; } }

        public IDataSeries[] Highs { get { return highs; } }

        public IDataSeries[] Lows { get { return lows; } }

        public IDataSeries[] Closes { get { return closes; } }

        public IDataSeries[] Volumes { get { return volumes; } }

        public IDataSeries Close { get { return closes[BarsInProgress]; } }

        public IDataSeries Volume { get { return volumes[BarsInProgress]; } }

        /// <summary>The series that Initialize asked for with Add.</summary>
        public IList<Period> AddedSeries { get { return addedSeries; } }

        /// <summary>The texts drawn with DrawTextFixed, by tag.</summary>
        public IDictionary<string, string> FixedTexts { get { return fixedTexts; } }

        internal void AttachBars(Bars bars)
        {
            int index = barsArray.Length;
            Array.Resize(ref barsArray, index + 1);
            Array.Resize(ref currentBars, index + 1);
            Array.Resize(ref times, index + 1);
            Array.Resize(ref opens, index + 1);
            Array.Resize(ref highs, index + 1);
            Array.Resize(ref lows, index + 1);
            Array.Resize(ref closes, index + 1);
            Array.Resize(ref volumes, index + 1);
            barsArray[index] = bars;
            currentBars[index] = -1;
            times[index] = new TimeSeries(this, index);
            opens[index] = new BarSeries(this, index, (b, i) => b.GetOpen(i));
            highs[index] = new BarSeries(this, index, (b, i) => b.GetHigh(i));
            lows[index] = new BarSeries(this, index, (b, i) => b.GetLow(i));
            closes[index] = new BarSeries(this, index, (b, i) => b.GetClose(i));
            volumes[index] = new BarSeries(this, index, (b, i) => b.GetVolume(i));
            if (index == 0 && Input == null)
                Input = closes[0];
        }
        #endregion

        #region Life cycle, run by the host
        /// <summary>Sets the indicator up: runs Initialize.</summary>
        public void SetUp()
        {
            Initialize();
        }

        protected internal virtual void Initialize()
        {
        }

        protected internal virtual void OnStartUp()
        {
        }

        protected internal virtual void OnBarUpdate()
        {
        }

        protected internal virtual void OnTermination()
        {
        }

        public virtual void Plot(Graphics graphics, Rectangle bounds, double min, double max)
        {
        }

        public virtual void Dispose()
        {
        }

        public bool EqualsInput(IDataSeries input)
        {
            return ReferenceEquals(Input, input);
        }
        #endregion

        #region Services
        /// <summary>Asks for a secondary bars series of the same instrument; the host builds it after Initialize.</summary>
        public void Add(string instrumentName, PeriodType periodType, int period, MarketDataType marketDataType)
        {
            addedSeries.Add(new Period(periodType, period));
        }

        /// <summary>Runs a handler in the bars context of a series.</summary>
        public void TriggerCustomEvent(CustomEvent handler, int barsIndex, object state)
        {
            int saved = BarsInProgress;
            BarsInProgress = barsIndex;
            try
            {
                handler(state);
            }
            finally
            {
                BarsInProgress = saved;
            }
        }

        public void ForceRefresh()
        {
            if (ChartControl != null)
                ChartControl.ChartPanel.Invalidate();
        }

        /// <summary>Writes to NinjaTrader's output window: here, the standard output.</summary>
        public void Print(string message)
        {
            Console.WriteLine(message);
        }

        public void DrawTextFixed(string tag, string text, TextPosition position)
        {
            fixedTexts[tag] = text;
            ForceRefresh();
        }
        #endregion
    }
}
