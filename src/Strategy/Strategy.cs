/*
 * Lets a strategy call a set of indicators by handing every call to one private ADX helper
 * instance, which is also the strategy's lead indicator. The constructor ties that helper to the
 * strategy's Input and to the strategy itself. The settings properties write each new value to the
 * helper and then to the base, so the two agree after every assignment. Each indicator has two
 * overloads: one uses the strategy's own Input, and the other takes an explicit series and refuses
 * a null series while InInitialize is true. Dispose releases the helper before the base.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace NinjaTrader.Strategy
{
    /// <summary>
    /// Holds no indicator state of its own beyond the helper; every accessor returns whatever
    /// object the helper's matching method returns.
    /// </summary>
    public class Strategy : StrategyBase
    {
        /// <summary>
        /// Created with the strategy and never reassigned, so LeadIndicator and every accessor
        /// below work through this same object for the strategy's whole lifetime.
        /// </summary>
        private NinjaTrader.Indicator.ADX indicator = new NinjaTrader.Indicator.ADX();

        public Strategy()
        {
            // Links the helper to the strategy's input series and to the strategy before any
            // accessor can reach it through the helper.
            indicator.Input = Input;
            indicator.Strategy = this;
        }

        #region Properties
        /// <summary>
        /// Reads come only from the base, while writes go to both objects. For example, assigning
        /// 50 leaves the helper and the base both at 50, and the getter then returns the base's 50.
        /// </summary>
        public override int BarsRequired
        {
            get
            {
                return base.BarsRequired;
            }
            set
            {
                // The helper is written before the base, so both hold the new value once the
                // setter returns.
                indicator.BarsRequired = value;
                base.BarsRequired = value;
            }
        }

        /// <summary>
        /// Same pattern as BarsRequired: the getter reports the base value, and the setter copies
        /// the flag to the helper so both update on the same schedule.
        /// </summary>
        public override bool CalculateOnBarClose
        {
            get
            {
                return base.CalculateOnBarClose;
            }
            set
            {
                indicator.CalculateOnBarClose = value;
                base.CalculateOnBarClose = value;
            }
        }

        /// <summary>
        /// The helper is created by this class, so it is released here together with the base
        /// rather than left to the caller.
        /// </summary>
        public override void Dispose()
        {
            indicator.Dispose();
            base.Dispose();
        }

        /// <summary>
        /// The helper receives the flag before the base, so the helper and the strategy keep the
        /// same lookback setting.
        /// </summary>
        public override bool ForceMaximumBarsLookBack256
        {
            get
            {
                return base.ForceMaximumBarsLookBack256;
            }
            set
            {
                indicator.ForceMaximumBarsLookBack256 = value;
                base.ForceMaximumBarsLookBack256 = value;
            }
        }

        /// <summary>
        /// Read-only: there is no setter, so the lead indicator is always the helper built in the
        /// field initializer.
        /// </summary>
        public override NinjaTrader.Indicator.IndicatorBase LeadIndicator
        {
            get
            {
                return indicator;
            }
        }

        /// <summary>
        /// The getter returns the base value. The setter mirrors the mode onto the helper so its
        /// stored history matches the strategy's.
        /// </summary>
        public override NinjaTrader.Data.MaximumBarsLookBack MaximumBarsLookBack
        {
            get
            {
                return base.MaximumBarsLookBack;
            }
            set
            {
                indicator.MaximumBarsLookBack = value;
                base.MaximumBarsLookBack = value;
            }
        }
        #endregion

        #region ADX
        /// <summary>
        /// Directional Movement ADX (ADX)
        /// </summary>
        [NinjaTrader.Gui.Design.WizardCondition("Indicator")]
        public NinjaTrader.Indicator.ADX ADX(int period)
        {
            // Uses the strategy's own Input as the series. ADX(14) therefore behaves like
            // ADX(Input, 14) minus the null guard, which the default series does not need.
            return this.indicator.ADX(Input, period);
        }

        /// <summary>
        /// Directional Movement ADX (ADX)
        /// </summary>
        public NinjaTrader.Indicator.ADX ADX(NinjaTrader.Data.IDataSeries input, int period)
        {
            // Throws only when both conditions hold. A null series outside initialization is
            // passed on to the helper unchanged, and a non-null series during initialization is
            // accepted.
            if (InInitialize && input == null)
                throw new ArgumentException("You only can access an indicator with the default input/bar series from within the 'Initialize()' method");

            // Returns the helper's result directly, with no caching or wrapping here.
            return this.indicator.ADX(input, period);
        }
        #endregion

        #region JurikDMX
        /// <summary>
        /// JurikDMX (JurikDMX)
        /// </summary>
        [NinjaTrader.Gui.Design.WizardCondition("Indicator")]
        public NinjaTrader.Indicator.JurikDMX JurikDMX(int smoothing)
        {
            // Default-series form: the smoothing value goes unchanged to the helper together with
            // the strategy's Input.
            return this.indicator.JurikDMX(Input, smoothing);
        }

        /// <summary>
        /// JurikDMX (JurikDMX)
        /// </summary>
        public NinjaTrader.Indicator.JurikDMX JurikDMX(NinjaTrader.Data.IDataSeries input, int smoothing)
        {
            // Same guard as the ADX overload: the exception is raised only for a null series while
            // InInitialize is true.
            if (InInitialize && input == null)
                throw new ArgumentException("You only can access an indicator with the default input/bar series from within the 'Initialize()' method");

            // Both parameters go to the helper unchanged; no range check on smoothing happens in
            // this class.
            return this.indicator.JurikDMX(input, smoothing);
        }
        #endregion

        #region JurikJMA
        /// <summary>
        /// JurikJMA (JurikJMA)
        /// </summary>
        [NinjaTrader.Gui.Design.WizardCondition("Indicator")]
        public NinjaTrader.Indicator.JurikJMA JurikJMA(double phase, double smoothing)
        {
            // Passes phase and smoothing in that order, after the strategy's Input.
            return this.indicator.JurikJMA(Input, phase, smoothing);
        }

        /// <summary>
        /// JurikJMA (JurikJMA)
        /// </summary>
        public NinjaTrader.Indicator.JurikJMA JurikJMA(NinjaTrader.Data.IDataSeries input, double phase, double smoothing)
        {
            // Rejects a null series only during initialization; any other combination reaches the
            // helper.
            if (InInitialize && input == null)
                throw new ArgumentException("You only can access an indicator with the default input/bar series from within the 'Initialize()' method");

            // Argument order matches the helper's signature: series, phase, smoothing.
            return this.indicator.JurikJMA(input, phase, smoothing);
        }
        #endregion

        #region JurikRSX
        /// <summary>
        /// JurikRSX (JurikRSX)
        /// </summary>
        [NinjaTrader.Gui.Design.WizardCondition("Indicator")]
        public NinjaTrader.Indicator.JurikRSX JurikRSX(double smooth)
        {
            // Uses the strategy's Input, so no null check is needed on this path.
            return this.indicator.JurikRSX(Input, smooth);
        }

        /// <summary>
        /// JurikRSX (JurikRSX)
        /// </summary>
        public NinjaTrader.Indicator.JurikRSX JurikRSX(NinjaTrader.Data.IDataSeries input, double smooth)
        {
            // The same initialization-time null guard used by every explicit-series overload in
            // this class.
            if (InInitialize && input == null)
                throw new ArgumentException("You only can access an indicator with the default input/bar series from within the 'Initialize()' method");

            // The smooth value is forwarded as given; any validation is left to the helper.
            return this.indicator.JurikRSX(input, smooth);
        }
        #endregion

        #region JurikVEL
        /// <summary>
        /// JurikVEL (JurikVEL)
        /// </summary>
        [NinjaTrader.Gui.Design.WizardCondition("Indicator")]
        public NinjaTrader.Indicator.JurikVEL JurikVEL(int depth)
        {
            // Default-series form of JurikVEL; depth is forwarded unchanged.
            return this.indicator.JurikVEL(Input, depth);
        }

        /// <summary>
        /// JurikVEL (JurikVEL)
        /// </summary>
        public NinjaTrader.Indicator.JurikVEL JurikVEL(NinjaTrader.Data.IDataSeries input, int depth)
        {
            // Throws before the helper is reached when the series is null during initialization.
            if (InInitialize && input == null)
                throw new ArgumentException("You only can access an indicator with the default input/bar series from within the 'Initialize()' method");

            // The series and depth go straight to the helper.
            return this.indicator.JurikVEL(input, depth);
        }
        #endregion

        #region WoodiesCCI
        /// <summary>
        /// Woodies CCI (WoodiesCCI)
        /// </summary>
        [NinjaTrader.Gui.Design.WizardCondition("Indicator")]
        public NinjaTrader.Indicator.WoodiesCCI WoodiesCCI(int chopIndicatorWidth, int neutralBars, int period, int periodEma, int periodLinReg, int periodTurbo, int sideWinderLimit0, int sideWinderLimit1, int sideWinderWidth)
        {
            // All nine integer settings go to the helper in the declared order after Input.
            // Swapping two of them in either list would silently change which setting each value
            // controls, because all nine share the same type.
            return this.indicator.WoodiesCCI(Input, chopIndicatorWidth, neutralBars, period, periodEma, periodLinReg, periodTurbo, sideWinderLimit0, sideWinderLimit1, sideWinderWidth);
        }

        /// <summary>
        /// Woodies CCI (WoodiesCCI)
        /// </summary>
        public NinjaTrader.Indicator.WoodiesCCI WoodiesCCI(NinjaTrader.Data.IDataSeries input, int chopIndicatorWidth, int neutralBars, int period, int periodEma, int periodLinReg, int periodTurbo, int sideWinderLimit0, int sideWinderLimit1, int sideWinderWidth)
        {
            // Same guard as the other explicit-series overloads, so a null series is caught here
            // only during initialization.
            if (InInitialize && input == null)
                throw new ArgumentException("You only can access an indicator with the default input/bar series from within the 'Initialize()' method");

            // Keeps the same argument order as the default-series overload, with the caller's
            // series in place of Input.
            return this.indicator.WoodiesCCI(input, chopIndicatorWidth, neutralBars, period, periodEma, periodLinReg, periodTurbo, sideWinderLimit0, sideWinderLimit1, sideWinderWidth);
        }
        #endregion

        #region WoodiesPivots
        /// <summary>
        /// Woodies Pivots (WoodiesPivots)
        /// </summary>
        [NinjaTrader.Gui.Design.WizardCondition("Indicator")]
        public NinjaTrader.Indicator.WoodiesPivots WoodiesPivots(NinjaTrader.Data.HLCCalculationMode priorDayHLC, int width)
        {
            // Forwards the prior-day calculation mode and the width together with the strategy's
            // Input.
            return this.indicator.WoodiesPivots(Input, priorDayHLC, width);
        }

        /// <summary>
        /// Woodies Pivots (WoodiesPivots)
        /// </summary>
        public NinjaTrader.Indicator.WoodiesPivots WoodiesPivots(NinjaTrader.Data.IDataSeries input, NinjaTrader.Data.HLCCalculationMode priorDayHLC, int width)
        {
            // A null series passes this check outside initialization and reaches the helper
            // unchanged.
            if (InInitialize && input == null)
                throw new ArgumentException("You only can access an indicator with the default input/bar series from within the 'Initialize()' method");

            // The mode and width are not validated here before they reach the helper.
            return this.indicator.WoodiesPivots(input, priorDayHLC, width);
        }
        #endregion

        #region WelvaVio
        /// <summary>
        /// WelvaVio (WelvaVio)
        /// </summary>
        [NinjaTrader.Gui.Design.WizardCondition("Indicator")]
        public NinjaTrader.Indicator.WelvaVio WelvaVio(bool allowShiftKey, Color altAreaColor, Color areaColor, WelvaVioOpacity areaOpacity, bool autoHide, bool censorCPUWarning, WelvaVioColorMode colorMode, bool displayControls, Color downColor, WelvaVioHistExpToggle histExpandMode, WelvaVioDataSourceType iLV_HistogramDataSource, WelvaVioDisplayToggle infoDisplay, bool lV_UseSecondarySD, bool oneWandOnly, double pctOfVolumeInVA, Color pOCColor, DashStyle pOCDashStyle, Color pOCHistColor, Color pOCTextColor, int pOCWidth, WelvaVioDisplayToggle ratioDisplay, WelvaVioRemovePlacement removePlacement, Color textColor, Font textFont, int ticksPerBin, WelvaVioDisplayToggle tracerDisplay, Color upColor, WelvaVioVAExpToggle vAExpMode, Color vAHColor, DashStyle vAHDashStyle, Color vAHHistColor, Color vAHTextColor, int vAHWidth, Color vALColor, DashStyle vALDashStyle, Color vALHistColor, Color vALTextColor, int vALWidth, Color wandHighlightColor, bool wandLockHeight, bool wandLockWidth, Color wandMainColor, bool weightSDUpDown)
        {
            // Forwards every display and calculation option positionally after Input. Many
            // neighbouring parameters share a type (several Color, DashStyle and int values in a
            // row), so the compiler cannot catch a reordering and the order must match the
            // helper's signature exactly.
            return this.indicator.WelvaVio(Input, allowShiftKey, altAreaColor, areaColor, areaOpacity, autoHide, censorCPUWarning, colorMode, displayControls, downColor, histExpandMode, iLV_HistogramDataSource, infoDisplay, lV_UseSecondarySD, oneWandOnly, pctOfVolumeInVA, pOCColor, pOCDashStyle, pOCHistColor, pOCTextColor, pOCWidth, ratioDisplay, removePlacement, textColor, textFont, ticksPerBin, tracerDisplay, upColor, vAExpMode, vAHColor, vAHDashStyle, vAHHistColor, vAHTextColor, vAHWidth, vALColor, vALDashStyle, vALHistColor, vALTextColor, vALWidth, wandHighlightColor, wandLockHeight, wandLockWidth, wandMainColor, weightSDUpDown);
        }

        /// <summary>
        /// WelvaVio (WelvaVio)
        /// </summary>
        public NinjaTrader.Indicator.WelvaVio WelvaVio(NinjaTrader.Data.IDataSeries input, bool allowShiftKey, Color altAreaColor, Color areaColor, WelvaVioOpacity areaOpacity, bool autoHide, bool censorCPUWarning, WelvaVioColorMode colorMode, bool displayControls, Color downColor, WelvaVioHistExpToggle histExpandMode, WelvaVioDataSourceType iLV_HistogramDataSource, WelvaVioDisplayToggle infoDisplay, bool lV_UseSecondarySD, bool oneWandOnly, double pctOfVolumeInVA, Color pOCColor, DashStyle pOCDashStyle, Color pOCHistColor, Color pOCTextColor, int pOCWidth, WelvaVioDisplayToggle ratioDisplay, WelvaVioRemovePlacement removePlacement, Color textColor, Font textFont, int ticksPerBin, WelvaVioDisplayToggle tracerDisplay, Color upColor, WelvaVioVAExpToggle vAExpMode, Color vAHColor, DashStyle vAHDashStyle, Color vAHHistColor, Color vAHTextColor, int vAHWidth, Color vALColor, DashStyle vALDashStyle, Color vALHistColor, Color vALTextColor, int vALWidth, Color wandHighlightColor, bool wandLockHeight, bool wandLockWidth, Color wandMainColor, bool weightSDUpDown)
        {
            // Same initialization-time null guard as the other explicit-series overloads.
            if (InInitialize && input == null)
                throw new ArgumentException("You only can access an indicator with the default input/bar series from within the 'Initialize()' method");

            // Identical argument list to the default-series overload except for the leading
            // series. Changes to one list must be copied to the other.
            return this.indicator.WelvaVio(input, allowShiftKey, altAreaColor, areaColor, areaOpacity, autoHide, censorCPUWarning, colorMode, displayControls, downColor, histExpandMode, iLV_HistogramDataSource, infoDisplay, lV_UseSecondarySD, oneWandOnly, pctOfVolumeInVA, pOCColor, pOCDashStyle, pOCHistColor, pOCTextColor, pOCWidth, ratioDisplay, removePlacement, textColor, textFont, ticksPerBin, tracerDisplay, upColor, vAExpMode, vAHColor, vAHDashStyle, vAHHistColor, vAHTextColor, vAHWidth, vALColor, vALDashStyle, vALHistColor, vALTextColor, vALWidth, wandHighlightColor, wandLockHeight, wandLockWidth, wandMainColor, weightSDUpDown);
        }
        #endregion

        #region WelvaVioHD
        /// <summary>
        /// WelvaVio HD (WelvaVioHD)
        /// </summary>
        [NinjaTrader.Gui.Design.WizardCondition("Indicator")]
        public NinjaTrader.Indicator.WelvaVioHD WelvaVioHD(bool allowShiftKey, Color altAreaColor, Color areaColor, WelvaVioOpacityHD areaOpacity, bool autoHide, WelvaVioBSDisplayModeHD buyerSellerDisplayMode, bool censorCPUWarning, WelvaVioColorModeHD colorMode, bool displayControls, Color downColor, WelvaVioHistExpToggleHD histExpandMode, WelvaVioDataSourceTypeHD iLV_HistogramDataSource, bool iLV_UseHistorical, WelvaVioDisplayToggleHD infoDisplay, bool oneWandOnly, double pctOfVolumeInVA, Color pOCColor, DashStyle pOCDashStyle, Color pOCHistColor, Color pOCTextColor, int pOCWidth, WelvaVioDisplayToggleHD ratioDisplay, WelvaVioRemovePlacementHD removePlacement, Color textColor, Font textFont, int ticksPerBin, WelvaVioDisplayToggleHD tracerDisplay, Color upColor, WelvaVioVAExpToggleHD vAExpMode, Color vAHColor, DashStyle vAHDashStyle, Color vAHHistColor, Color vAHTextColor, int vAHWidth, Color vALColor, DashStyle vALDashStyle, Color vALHistColor, Color vALTextColor, int vALWidth, Color wandHighlightColor, bool wandLockHeight, bool wandLockWidth, Color wandMainColor, bool weightSDUpDown)
        {
            // Differs from WelvaVio by the buyer/seller display mode and the historical flag, and
            // it drops the secondary-deviation flag. Its enum parameters are the HD variants, so
            // values from the WelvaVio enums cannot be passed here.
            return this.indicator.WelvaVioHD(Input, allowShiftKey, altAreaColor, areaColor, areaOpacity, autoHide, buyerSellerDisplayMode, censorCPUWarning, colorMode, displayControls, downColor, histExpandMode, iLV_HistogramDataSource, iLV_UseHistorical, infoDisplay, oneWandOnly, pctOfVolumeInVA, pOCColor, pOCDashStyle, pOCHistColor, pOCTextColor, pOCWidth, ratioDisplay, removePlacement, textColor, textFont, ticksPerBin, tracerDisplay, upColor, vAExpMode, vAHColor, vAHDashStyle, vAHHistColor, vAHTextColor, vAHWidth, vALColor, vALDashStyle, vALHistColor, vALTextColor, vALWidth, wandHighlightColor, wandLockHeight, wandLockWidth, wandMainColor, weightSDUpDown);
        }

        /// <summary>
        /// WelvaVio HD (WelvaVioHD)
        /// </summary>
        public NinjaTrader.Indicator.WelvaVioHD WelvaVioHD(NinjaTrader.Data.IDataSeries input, bool allowShiftKey, Color altAreaColor, Color areaColor, WelvaVioOpacityHD areaOpacity, bool autoHide, WelvaVioBSDisplayModeHD buyerSellerDisplayMode, bool censorCPUWarning, WelvaVioColorModeHD colorMode, bool displayControls, Color downColor, WelvaVioHistExpToggleHD histExpandMode, WelvaVioDataSourceTypeHD iLV_HistogramDataSource, bool iLV_UseHistorical, WelvaVioDisplayToggleHD infoDisplay, bool oneWandOnly, double pctOfVolumeInVA, Color pOCColor, DashStyle pOCDashStyle, Color pOCHistColor, Color pOCTextColor, int pOCWidth, WelvaVioDisplayToggleHD ratioDisplay, WelvaVioRemovePlacementHD removePlacement, Color textColor, Font textFont, int ticksPerBin, WelvaVioDisplayToggleHD tracerDisplay, Color upColor, WelvaVioVAExpToggleHD vAExpMode, Color vAHColor, DashStyle vAHDashStyle, Color vAHHistColor, Color vAHTextColor, int vAHWidth, Color vALColor, DashStyle vALDashStyle, Color vALHistColor, Color vALTextColor, int vALWidth, Color wandHighlightColor, bool wandLockHeight, bool wandLockWidth, Color wandMainColor, bool weightSDUpDown)
        {
            // Rejects a null series only while InInitialize is true, as in every other
            // explicit-series overload.
            if (InInitialize && input == null)
                throw new ArgumentException("You only can access an indicator with the default input/bar series from within the 'Initialize()' method");

            // Positional forwarding again: the long runs of Color, DashStyle and int values rely
            // entirely on matching the helper's parameter order.
            return this.indicator.WelvaVioHD(input, allowShiftKey, altAreaColor, areaColor, areaOpacity, autoHide, buyerSellerDisplayMode, censorCPUWarning, colorMode, displayControls, downColor, histExpandMode, iLV_HistogramDataSource, iLV_UseHistorical, infoDisplay, oneWandOnly, pctOfVolumeInVA, pOCColor, pOCDashStyle, pOCHistColor, pOCTextColor, pOCWidth, ratioDisplay, removePlacement, textColor, textFont, ticksPerBin, tracerDisplay, upColor, vAExpMode, vAHColor, vAHDashStyle, vAHHistColor, vAHTextColor, vAHWidth, vALColor, vALDashStyle, vALHistColor, vALTextColor, vALWidth, wandHighlightColor, wandLockHeight, wandLockWidth, wandMainColor, weightSDUpDown);
        }
        #endregion
    }
}
