// Stand-in for NinjaTrader 7's own indicators that the generated factory code creates (ADX, Jurik, Woodies).
// NinjaTrader compiles them with the custom indicators, so they are compiled into that assembly here too.
// Not NinjaTrader's code: they hold the settings the factories set and compute nothing.
using NinjaTrader.Data;

namespace NinjaTrader.Indicator
{
    public class ADX : Indicator
    {
        public ADX() { Period = 14; }

        public int Period { get; set; }
    }

    public class JurikDMX : Indicator
    {
        public int Smoothing { get; set; }
    }

    public class JurikJMA : Indicator
    {
        public double Phase { get; set; }

        public double Smoothing { get; set; }
    }

    public class JurikRSX : Indicator
    {
        public double Smooth { get; set; }
    }

    public class JurikVEL : Indicator
    {
        public int Depth { get; set; }
    }

    public class WoodiesCCI : Indicator
    {
        public int ChopIndicatorWidth { get; set; }

        public int NeutralBars { get; set; }

        public int Period { get; set; }

        public int PeriodEma { get; set; }

        public int PeriodLinReg { get; set; }

        public int PeriodTurbo { get; set; }

        public int SideWinderLimit0 { get; set; }

        public int SideWinderLimit1 { get; set; }

        public int SideWinderWidth { get; set; }
    }

    public class WoodiesPivots : Indicator
    {
        public HLCCalculationMode PriorDayHLC { get; set; }

        public int Width { get; set; }
    }
}
