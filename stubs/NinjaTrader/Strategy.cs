// Stand-in for NinjaTrader 7's strategy and Market Analyzer column bases. Not NinjaTrader's code.
using NinjaTrader.Data;
using NinjaTrader.Indicator;

namespace NinjaTrader.Strategy
{
    public abstract class StrategyBase
    {
        protected StrategyBase()
        {
            CalculateOnBarClose = true;
            BarsRequired = 20;
        }

        public IDataSeries Input { get; set; }

        /// <summary>True while NinjaTrader runs the strategy's Initialize.</summary>
        public bool InInitialize { get; set; }

        public virtual int BarsRequired { get; set; }

        public virtual bool CalculateOnBarClose { get; set; }

        public virtual bool ForceMaximumBarsLookBack256 { get; set; }

        public virtual MaximumBarsLookBack MaximumBarsLookBack { get; set; }

        /// <summary>The indicator through which the strategy's indicator methods run.</summary>
        public virtual IndicatorBase LeadIndicator { get { return null; } }

        public virtual void Dispose()
        {
        }
    }
}

namespace NinjaTrader.Gui.MarketAnalyzer
{
    public abstract class ColumnBase
    {
        protected ColumnBase()
        {
            CalculateOnBarClose = true;
        }

        public IDataSeries Input { get; set; }

        public virtual bool CalculateOnBarClose { get; set; }

        public virtual MaximumBarsLookBack MaximumBarsLookBack { get; set; }

        /// <summary>The indicator through which the column's indicator methods run.</summary>
        public virtual IndicatorBase LeadIndicator { get { return null; } }

        public virtual void Dispose()
        {
        }
    }
}
