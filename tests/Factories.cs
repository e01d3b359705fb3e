using System.Drawing;
using NinjaTrader.Data;
using NinjaTrader.Indicator;
using NinjaTrader.MarketAnalyzer;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace WelvaVio.Tests
{
    // The NinjaScript factories: one cached indicator per settings and input.
    public class Factories
    {
        private static readonly IDataSeries InputA = new DataSeries(new ADX(), MaximumBarsLookBack.Infinite);
        private static readonly IDataSeries InputB = new DataSeries(new ADX(), MaximumBarsLookBack.Infinite);
        private static readonly Font TextFont = new Font(FontFamily.GenericSansSerif, 9f);

        private static NinjaTrader.Indicator.WelvaVio Wand(Indicator host, IDataSeries input, int ticksPerBin)
        {
            NinjaTrader.Indicator.WelvaVio s = new NinjaTrader.Indicator.WelvaVio();
            return host.WelvaVio(input, s.AllowShiftKey, s.AltAreaColor, s.AreaColor, s.AreaOpacity, s.AutoHide, s.CensorCPUWarning, s.ColorMode, s.DisplayControls, s.DownColor,
                s.HistExpandMode, s.iLV_HistogramDataSource, s.InfoDisplay, s.LV_UseSecondarySD, s.OneWandOnly, s.PctOfVolumeInVA, s.POCColor, s.POCDashStyle, s.POCHistColor,
                s.POCTextColor, s.POCWidth, s.RatioDisplay, s.RemovePlacement, s.TextColor, TextFont, ticksPerBin, s.TracerDisplay, s.UpColor, s.VAExpMode, s.VAHColor,
                s.VAHDashStyle, s.VAHHistColor, s.VAHTextColor, s.VAHWidth, s.VALColor, s.VALDashStyle, s.VALHistColor, s.VALTextColor, s.VALWidth, s.WandHighlightColor,
                s.WandLockHeight, s.WandLockWidth, s.WandMainColor, s.WeightSDUpDown);
        }

        private static WelvaVioHD WandHD(Indicator host, IDataSeries input, int ticksPerBin)
        {
            WelvaVioHD s = new WelvaVioHD();
            return host.WelvaVioHD(input, s.AllowShiftKey, s.AltAreaColor, s.AreaColor, s.AreaOpacity, s.AutoHide, s.BuyerSellerDisplayMode, s.CensorCPUWarning, s.ColorMode,
                s.DisplayControls, s.DownColor, s.HistExpandMode, s.iLV_HistogramDataSource, s.iLV_UseHistorical, s.InfoDisplay, s.OneWandOnly, s.PctOfVolumeInVA, s.POCColor,
                s.POCDashStyle, s.POCHistColor, s.POCTextColor, s.POCWidth, s.RatioDisplay, s.RemovePlacement, s.TextColor, TextFont, ticksPerBin, s.TracerDisplay, s.UpColor,
                s.VAExpMode, s.VAHColor, s.VAHDashStyle, s.VAHHistColor, s.VAHTextColor, s.VAHWidth, s.VALColor, s.VALDashStyle, s.VALHistColor, s.VALTextColor, s.VALWidth,
                s.WandHighlightColor, s.WandLockHeight, s.WandLockWidth, s.WandMainColor, s.WeightSDUpDown);
        }

        [Fact]
        public void WelvaVioIsCachedPerSettingsAndInput()
        {
            ADX host = new ADX();
            var first = Wand(host, InputA, 2);

            Assert.Same(first, Wand(host, InputA, 2));
            Assert.Equal(2, first.TicksPerBin);
            Assert.Equal(new IndicatorBase[] { first }, host.Indicators);

            var otherSettings = Wand(host, InputA, 3);
            var otherInput = Wand(host, InputB, 2);
            Assert.NotSame(first, otherSettings);
            Assert.NotSame(first, otherInput);
            Assert.Equal(new IndicatorBase[] { first, otherSettings, otherInput }, host.Indicators);
        }

        [Fact]
        public void WelvaVioHDIsCachedPerSettingsAndInput()
        {
            ADX host = new ADX();
            var first = WandHD(host, InputA, 2);

            Assert.Same(first, WandHD(host, InputA, 2));
            Assert.Equal(2, first.TicksPerBin);

            var otherSettings = WandHD(host, InputA, 3);
            var otherInput = WandHD(host, InputB, 2);
            Assert.NotSame(first, otherSettings);
            Assert.NotSame(first, otherInput);
            Assert.Equal(new IndicatorBase[] { first, otherSettings, otherInput }, host.Indicators);
        }

        [Fact]
        public void GeneratedIndicatorIsCachedPerSettingsAndInput()
        {
            ADX host = new ADX();
            JurikJMA first = host.JurikJMA(InputA, 1.5, 7);

            Assert.Same(first, host.JurikJMA(InputA, 1.5, 7));
            Assert.Equal(1.5, first.Phase);
            Assert.Equal(7, first.Smoothing);
            Assert.NotSame(first, host.JurikJMA(InputA, 1.5, 8));
            Assert.NotSame(first, host.JurikJMA(InputB, 1.5, 7));
            Assert.Equal(3, host.Indicators.Count);
        }

        [Fact]
        public void StrategyHandsItsSettingsToItsLeadIndicatorAndFactories()
        {
            NinjaTrader.Strategy.Strategy strategy = new NinjaTrader.Strategy.Strategy();
            strategy.CalculateOnBarClose = false;
            strategy.MaximumBarsLookBack = MaximumBarsLookBack.Infinite;

            IndicatorBase lead = strategy.LeadIndicator;
            Assert.False(lead.CalculateOnBarClose);
            Assert.Equal(MaximumBarsLookBack.Infinite, lead.MaximumBarsLookBack);

            ADX adx = strategy.ADX(InputA, 9);
            Assert.Equal(9, adx.Period);
            Assert.Same(adx, strategy.ADX(InputA, 9));
            Assert.False(adx.CalculateOnBarClose);
            Assert.Equal(MaximumBarsLookBack.Infinite, adx.MaximumBarsLookBack);
            Assert.Contains(adx, lead.Indicators);
        }

        [Fact]
        public void ColumnHandsItsSettingsToItsLeadIndicatorAndFactories()
        {
            Column column = new Column();
            column.CalculateOnBarClose = false;
            column.MaximumBarsLookBack = MaximumBarsLookBack.Infinite;

            IndicatorBase lead = column.LeadIndicator;
            Assert.False(lead.CalculateOnBarClose);
            Assert.Equal(MaximumBarsLookBack.Infinite, lead.MaximumBarsLookBack);

            ADX adx = column.ADX(InputA, 9);
            Assert.Same(adx, column.ADX(InputA, 9));
            Assert.False(adx.CalculateOnBarClose);
            Assert.Equal(MaximumBarsLookBack.Infinite, adx.MaximumBarsLookBack);
            Assert.Contains(adx, lead.Indicators);
        }
    }
}
