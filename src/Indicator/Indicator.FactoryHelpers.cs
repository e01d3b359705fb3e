using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Threading;
using System.Xml.Serialization;
using NinjaTrader.Data;
using NinjaTrader.Gui.Chart;

#region NinjaTrader indicator implementation
namespace NinjaTrader.Indicator
{
    public abstract partial class Indicator : IndicatorBase
    {
        static Indicator()
        {
            adxIndicator		= new ADX();
            jurikDmxIndicator	= new JurikDMX();
            jurikJmaIndicator	= new JurikJMA();
            jurikRsxIndicator	= new JurikRSX();
            jurikVelIndicator	= new JurikVEL();
            defaultCci			= new WoodiesCCI();
            defaultPivots		= new WoodiesPivots();
            gLVWandManager		= new LVWandManager();
            sharedVolumeWand	= new WelvaVio();
            gLVWandManagerHD	= new LVWandManagerHD();
            sharedVolumeWandHd	= new WelvaVioHD();
        }

        protected Indicator() : base()
        {
        }

        // Indicator base helpers

        internal static object GetIndicatorInput(object o)
        {
            return ((IndicatorBase)o).Input;
        }

        internal static int GetAdxPeriod(object o)
        {
            return ((ADX)o).Period;
        }

        internal static bool AreInputsEqual(object o, object s)
        {
            return ((IndicatorBase)o).EqualsInput((IDataSeries)s);
        }

        internal static void LockObject(object o)
        {
            Monitor.Enter(o);
        }

        internal static void SetAdxPeriod(object o, int value)
        {
            ((ADX)o).Period = value;
        }

        internal static int GetBarsRequired(object o)
        {
            return ((IndicatorBase)o).BarsRequired;
        }

        internal static void SetBarsRequired(object o, int s)
        {
            ((IndicatorBase)o).BarsRequired = s;
        }

        internal static bool GetCalculateOnBarClose(object o)
        {
            return ((IndicatorBase)o).CalculateOnBarClose;
        }

        internal static void SetCalculateOnBarClose(object o, bool s)
        {
            ((IndicatorBase)o).CalculateOnBarClose = s;
        }

        internal static bool GetForceMaximumBarsLookBack256(object o)
        {
            return ((IndicatorBase)o).ForceMaximumBarsLookBack256;
        }

        internal static void SetForceMaximumBarsLookBack256(object o, bool s)
        {
            ((IndicatorBase)o).ForceMaximumBarsLookBack256 = s;
        }

        internal static MaximumBarsLookBack GetMaximumBarsLookBack(object o)
        {
            return ((IndicatorBase)o).MaximumBarsLookBack;
        }

        internal static void SetMaximumBarsLookBack(object o, MaximumBarsLookBack s)
        {
            ((IndicatorBase)o).MaximumBarsLookBack = s;
        }

        internal static void SetInput(object o, object s)
        {
            ((IndicatorBase)o).Input = (IDataSeries)s;
        }

        internal static object GetIndicators(object o)
        {
            return ((IndicatorBase)o).Indicators;
        }

        internal static void AddIndicator(object o, object s)
        {
            ((IndicatorCollection)o).Add((IndicatorBase)s);
        }

        internal static void RunSetUp(object o)
        {
            ((IndicatorBase)o).SetUp();
        }

        internal static void CopyArrayTo(object o, object s, int t)
        {
            ((Array)o).CopyTo((Array)s, t);
        }

        internal static void UnlockObject(object o)
        {
            Monitor.Exit(o);
        }

        // Jurik helpers

        internal static void SetJurikDmxSmoothing(object o, int s)
        {
            ((JurikDMX)o).Smoothing = s;
        }

        internal static int GetJurikDmxSmoothing(object o)
        {
            return ((JurikDMX)o).Smoothing;
        }

        internal static void SetJurikJmaPhase(object o, double s)
        {
            ((JurikJMA)o).Phase = s;
        }

        internal static double GetJurikJmaPhase(object o)
        {
            return ((JurikJMA)o).Phase;
        }

        internal static void SetJurikJmaSmoothing(object o, double s)
        {
            ((JurikJMA)o).Smoothing = s;
        }

        internal static double GetJurikJmaSmoothing(object o)
        {
            return ((JurikJMA)o).Smoothing;
        }

        internal static double AbsoluteValue(double o)
        {
            return Math.Abs(o);
        }

        internal static void SetJurikRsxSmooth(object o, double s)
        {
            ((JurikRSX)o).Smooth = s;
        }

        internal static double GetJurikRsxSmooth(object o)
        {
            return ((JurikRSX)o).Smooth;
        }

        internal static void SetJurikVelDepth(object o, int s)
        {
            ((JurikVEL)o).Depth = s;
        }

        internal static int GetJurikVelDepth(object o)
        {
            return ((JurikVEL)o).Depth;
        }

        // Woodies helpers

        internal static void SetChopIndicatorWidth(object o, int s)
        {
            ((WoodiesCCI)o).ChopIndicatorWidth = s;
        }

        internal static int GetChopIndicatorWidth(object o)
        {
            return ((WoodiesCCI)o).ChopIndicatorWidth;
        }

        internal static void SetNeutralBars(object o, int s)
        {
            ((WoodiesCCI)o).NeutralBars = s;
        }

        internal static int GetNeutralBars(object o)
        {
            return ((WoodiesCCI)o).NeutralBars;
        }

        internal static void SetWoodiesPeriod(object o, int s)
        {
            ((WoodiesCCI)o).Period = s;
        }

        internal static int GetWoodiesPeriod(object o)
        {
            return ((WoodiesCCI)o).Period;
        }

        internal static void SetPeriodEma(object o, int s)
        {
            ((WoodiesCCI)o).PeriodEma = s;
        }

        internal static int GetPeriodEma(object o)
        {
            return ((WoodiesCCI)o).PeriodEma;
        }

        internal static void SetPeriodLinReg(object o, int s)
        {
            ((WoodiesCCI)o).PeriodLinReg = s;
        }

        internal static int GetPeriodLinReg(object o)
        {
            return ((WoodiesCCI)o).PeriodLinReg;
        }

        internal static void SetPeriodTurbo(object o, int s)
        {
            ((WoodiesCCI)o).PeriodTurbo = s;
        }

        internal static int GetPeriodTurbo(object o)
        {
            return ((WoodiesCCI)o).PeriodTurbo;
        }

        internal static void SetSideWinderLimit0(object o, int s)
        {
            ((WoodiesCCI)o).SideWinderLimit0 = s;
        }

        internal static int GetSideWinderLimit0(object o)
        {
            return ((WoodiesCCI)o).SideWinderLimit0;
        }

        internal static void SetSideWinderLimit1(object o, int s)
        {
            ((WoodiesCCI)o).SideWinderLimit1 = s;
        }

        internal static int GetSideWinderLimit1(object o)
        {
            return ((WoodiesCCI)o).SideWinderLimit1;
        }

        internal static void SetSideWinderWidth(object o, int s)
        {
            ((WoodiesCCI)o).SideWinderWidth = s;
        }

        internal static int GetSideWinderWidth(object o)
        {
            return ((WoodiesCCI)o).SideWinderWidth;
        }

        internal static void SetPriorDayHlc(object o, HLCCalculationMode s)
        {
            ((WoodiesPivots)o).PriorDayHLC = s;
        }

        internal static HLCCalculationMode GetPriorDayHlc(object o)
        {
            return ((WoodiesPivots)o).PriorDayHLC;
        }

        internal static void SetPivotsWidth(object o, int s)
        {
            ((WoodiesPivots)o).Width = s;
        }

        internal static int GetPivotsWidth(object o)
        {
            return ((WoodiesPivots)o).Width;
        }

        // WelvaVio helpers

        internal static bool GetAllowShiftKey(object o)
        {
            return ((WelvaVio)o).AllowShiftKey;
        }

        internal static Color GetAltAreaColor(object o)
        {
            return ((WelvaVio)o).AltAreaColor;
        }

        internal static bool AreColorsEqual(Color o, Color s)
        {
            return o == s;
        }

        internal static Color GetAreaColor(object o)
        {
            return ((WelvaVio)o).AreaColor;
        }

        internal static WelvaVioOpacity GetAreaOpacity(object o)
        {
            return ((WelvaVio)o).AreaOpacity;
        }

        internal static bool GetAutoHide(object o)
        {
            return ((WelvaVio)o).AutoHide;
        }

        internal static bool GetCensorCpuWarning(object o)
        {
            return ((WelvaVio)o).CensorCPUWarning;
        }

        internal static WelvaVioColorMode GetColorMode(object o)
        {
            return ((WelvaVio)o).ColorMode;
        }

        internal static bool GetDisplayControls(object o)
        {
            return ((WelvaVio)o).DisplayControls;
        }

        internal static Color GetDownColor(object o)
        {
            return ((WelvaVio)o).DownColor;
        }

        internal static WelvaVioHistExpToggle GetHistExpandMode(object o)
        {
            return ((WelvaVio)o).HistExpandMode;
        }

        internal static WelvaVioDataSourceType GetHistogramDataSource(object o)
        {
            return ((WelvaVio)o).iLV_HistogramDataSource;
        }

        internal static WelvaVioDisplayToggle GetInfoDisplay(object o)
        {
            return ((WelvaVio)o).InfoDisplay;
        }

        internal static bool GetUseSecondarySd(object o)
        {
            return ((WelvaVio)o).LV_UseSecondarySD;
        }

        internal static bool GetOneWandOnly(object o)
        {
            return ((WelvaVio)o).OneWandOnly;
        }

        internal static double GetPercentOfVolumeInVA(object o)
        {
            return ((WelvaVio)o).PctOfVolumeInVA;
        }

        internal static Color GetPocColor(object o)
        {
            return ((WelvaVio)o).POCColor;
        }

        internal static DashStyle GetPocDashStyle(object o)
        {
            return ((WelvaVio)o).POCDashStyle;
        }

        internal static Color GetPocHistColor(object o)
        {
            return ((WelvaVio)o).POCHistColor;
        }

        internal static Color GetPocTextColor(object o)
        {
            return ((WelvaVio)o).POCTextColor;
        }

        internal static int GetPocWidth(object o)
        {
            return ((WelvaVio)o).POCWidth;
        }

        internal static WelvaVioDisplayToggle GetRatioDisplay(object o)
        {
            return ((WelvaVio)o).RatioDisplay;
        }

        internal static WelvaVioRemovePlacement GetRemovePlacement(object o)
        {
            return ((WelvaVio)o).RemovePlacement;
        }

        internal static Color GetTextColor(object o)
        {
            return ((WelvaVio)o).TextColor;
        }

        internal static object GetTextFont(object o)
        {
            return ((WelvaVio)o).TextFont;
        }

        internal static int GetTicksPerBin(object o)
        {
            return ((WelvaVio)o).TicksPerBin;
        }

        internal static WelvaVioDisplayToggle GetTracerDisplay(object o)
        {
            return ((WelvaVio)o).TracerDisplay;
        }

        internal static Color GetUpColor(object o)
        {
            return ((WelvaVio)o).UpColor;
        }

        internal static WelvaVioVAExpToggle GetVaExpMode(object o)
        {
            return ((WelvaVio)o).VAExpMode;
        }

        internal static Color GetValueAreaHighColor(object o)
        {
            return ((WelvaVio)o).VAHColor;
        }

        internal static DashStyle GetValueAreaHighDashStyle(object o)
        {
            return ((WelvaVio)o).VAHDashStyle;
        }

        internal static Color GetValueAreaHighHistColor(object o)
        {
            return ((WelvaVio)o).VAHHistColor;
        }

        internal static Color GetValueAreaHighTextColor(object o)
        {
            return ((WelvaVio)o).VAHTextColor;
        }

        internal static int GetValueAreaHighWidth(object o)
        {
            return ((WelvaVio)o).VAHWidth;
        }

        internal static Color GetValueAreaLowColor(object o)
        {
            return ((WelvaVio)o).VALColor;
        }

        internal static DashStyle GetValueAreaLowDashStyle(object o)
        {
            return ((WelvaVio)o).VALDashStyle;
        }

        internal static Color GetValueAreaLowHistColor(object o)
        {
            return ((WelvaVio)o).VALHistColor;
        }

        internal static Color GetValueAreaLowTextColor(object o)
        {
            return ((WelvaVio)o).VALTextColor;
        }

        internal static int GetValueAreaLowWidth(object o)
        {
            return ((WelvaVio)o).VALWidth;
        }

        internal static Color GetWandHighlightColor(object o)
        {
            return ((WelvaVio)o).WandHighlightColor;
        }

        internal static bool GetWandLockHeight(object o)
        {
            return ((WelvaVio)o).WandLockHeight;
        }

        internal static bool GetWandLockWidth(object o)
        {
            return ((WelvaVio)o).WandLockWidth;
        }

        internal static Color GetWandMainColor(object o)
        {
            return ((WelvaVio)o).WandMainColor;
        }

        internal static bool GetWeightSdUpDown(object o)
        {
            return ((WelvaVio)o).WeightSDUpDown;
        }

        internal static void SetAllowShiftKey(object o, bool value)
        {
            ((WelvaVio)o).AllowShiftKey = value;
        }

        internal static void SetAltAreaColor(object o, Color value)
        {
            ((WelvaVio)o).AltAreaColor = value;
        }

        internal static void SetAreaColor(object o, Color value)
        {
            ((WelvaVio)o).AreaColor = value;
        }

        internal static void SetAreaOpacity(object o, WelvaVioOpacity value)
        {
            ((WelvaVio)o).AreaOpacity = value;
        }

        internal static void SetAutoHide(object o, bool value)
        {
            ((WelvaVio)o).AutoHide = value;
        }

        internal static void SetCensorCpuWarning(object o, bool value)
        {
            ((WelvaVio)o).CensorCPUWarning = value;
        }

        internal static void SetColorMode(object o, WelvaVioColorMode value)
        {
            ((WelvaVio)o).ColorMode = value;
        }

        internal static void SetDisplayControls(object o, bool value)
        {
            ((WelvaVio)o).DisplayControls = value;
        }

        internal static void SetDownColor(object o, Color value)
        {
            ((WelvaVio)o).DownColor = value;
        }

        internal static void SetHistExpandMode(object o, WelvaVioHistExpToggle value)
        {
            ((WelvaVio)o).HistExpandMode = value;
        }

        internal static void SetHistogramDataSource(object o, WelvaVioDataSourceType value)
        {
            ((WelvaVio)o).iLV_HistogramDataSource = value;
        }

        internal static void SetInfoDisplay(object o, WelvaVioDisplayToggle value)
        {
            ((WelvaVio)o).InfoDisplay = value;
        }

        internal static void SetUseSecondarySd(object o, bool value)
        {
            ((WelvaVio)o).LV_UseSecondarySD = value;
        }

        internal static void SetOneWandOnly(object o, bool value)
        {
            ((WelvaVio)o).OneWandOnly = value;
        }

        internal static void SetPctOfVolumeInVa(object o, double value)
        {
            ((WelvaVio)o).PctOfVolumeInVA = value;
        }

        internal static void SetPocColor(object o, Color value)
        {
            ((WelvaVio)o).POCColor = value;
        }

        internal static void SetPocDashStyle(object o, DashStyle value)
        {
            ((WelvaVio)o).POCDashStyle = value;
        }

        internal static void SetPocHistColor(object o, Color value)
        {
            ((WelvaVio)o).POCHistColor = value;
        }

        internal static void SetPocTextColor(object o, Color value)
        {
            ((WelvaVio)o).POCTextColor = value;
        }

        internal static void SetPocWidth(object o, int value)
        {
            ((WelvaVio)o).POCWidth = value;
        }

        internal static void SetRatioDisplay(object o, WelvaVioDisplayToggle value)
        {
            ((WelvaVio)o).RatioDisplay = value;
        }

        internal static void SetRemovePlacement(object o, WelvaVioRemovePlacement value)
        {
            ((WelvaVio)o).RemovePlacement = value;
        }

        internal static void SetTextColor(object o, Color value)
        {
            ((WelvaVio)o).TextColor = value;
        }

        internal static void SetTextFont(object o, Font value)
        {
            ((WelvaVio)o).TextFont = value;
        }

        internal static void SetTicksPerBin(object o, int value)
        {
            ((WelvaVio)o).TicksPerBin = value;
        }

        internal static void SetTracerDisplay(object o, WelvaVioDisplayToggle value)
        {
            ((WelvaVio)o).TracerDisplay = value;
        }

        internal static void SetUpColor(object o, Color value)
        {
            ((WelvaVio)o).UpColor = value;
        }

        internal static void SetVaExpMode(object o, WelvaVioVAExpToggle value)
        {
            ((WelvaVio)o).VAExpMode = value;
        }

        internal static void SetVahColor(object o, Color value)
        {
            ((WelvaVio)o).VAHColor = value;
        }

        internal static void SetVahDashStyle(object o, DashStyle value)
        {
            ((WelvaVio)o).VAHDashStyle = value;
        }

        internal static void SetVahHistColor(object o, Color value)
        {
            ((WelvaVio)o).VAHHistColor = value;
        }

        internal static void SetVahTextColor(object o, Color value)
        {
            ((WelvaVio)o).VAHTextColor = value;
        }

        internal static void SetVahWidth(object o, int value)
        {
            ((WelvaVio)o).VAHWidth = value;
        }

        internal static void SetValColor(object o, Color value)
        {
            ((WelvaVio)o).VALColor = value;
        }

        internal static void SetValDashStyle(object o, DashStyle value)
        {
            ((WelvaVio)o).VALDashStyle = value;
        }

        internal static void SetValHistColor(object o, Color value)
        {
            ((WelvaVio)o).VALHistColor = value;
        }

        internal static void SetValTextColor(object o, Color value)
        {
            ((WelvaVio)o).VALTextColor = value;
        }

        internal static void SetValWidth(object o, int value)
        {
            ((WelvaVio)o).VALWidth = value;
        }

        internal static void SetWandHighlightColor(object o, Color value)
        {
            ((WelvaVio)o).WandHighlightColor = value;
        }

        internal static void SetWandLockHeight(object o, bool value)
        {
            ((WelvaVio)o).WandLockHeight = value;
        }

        internal static void SetWandLockWidth(object o, bool value)
        {
            ((WelvaVio)o).WandLockWidth = value;
        }

        internal static void SetWandMainColor(object o, Color value)
        {
            ((WelvaVio)o).WandMainColor = value;
        }

        internal static void SetWeightSdUpDown(object o, bool value)
        {
            ((WelvaVio)o).WeightSDUpDown = value;
        }
    }
}
#endregion
