/*
 * Provides indicator factory methods for a market analyzer column by sending every call through
 * one privately held ADX instance, which builds and returns the requested indicator. Each
 * indicator has a pair of overloads. The short form fills in the column's own Input and calls the
 * long form, which passes all arguments unchanged to the same-named method on that ADX instance.
 * The column keeps that instance in step with itself: writes to CalculateOnBarClose and
 * MaximumBarsLookBack go to both objects, LeadIndicator returns it, and disposing the column
 * disposes it first.
 */
namespace NinjaTrader.MarketAnalyzer
{
    #region Using declarations
    using System.Drawing;
    using System.Drawing.Drawing2D;
    using NinjaTrader.Data;
    using NinjaTrader.Gui.MarketAnalyzer;
    using NinjaTrader.Indicator;
    #endregion
    
    /// <summary>
    /// This namespace holds indicators in MarketAnalyzer column format.
    /// </summary>
    public class Column : ColumnBase
    {
        /// <summary>
        /// Helper instance created along with the column and kept for the column's whole lifetime.
        /// Every factory method below returns what this one object's methods return.
        /// </summary>
        private ADX adx = new ADX();

        /// <summary>
        /// When this body runs, the field initializer has already created the helper and the base
        /// constructor has finished, so Input can be read here.
        /// </summary>
        public Column()
        {
            // Copies the column's input series to the helper once, at construction. Nothing in
            // this class copies a later change of Input, so the helper keeps the series it
            // received here.
            adx.Input = Input;
        }

		/// <summary>
		/// Gets Average Directional Movement index value.
		/// </summary>
		[Gui.Design.WizardCondition("Indicator")]
        public ADX ADX(int period)
        {
            // Short form that supplies the column's own series, so ADX(14) becomes ADX(Input, 14).
            return ADX(Input, period);
        }
		
		/// <summary>
		/// Gets Average Directional Movement index value.
		/// </summary>
        public ADX ADX(IDataSeries input, int period)
        {
            // Long form that passes the series and period to the helper untouched. No range check
            // happens here, so any limits on period are those of the helper's method.
            return adx.ADX(input, period);
        }

		/// <summary>
		/// Gets JurikDMXIndex Value 
		/// </summary>
		[Gui.Design.WizardCondition("Indicator")]
        public JurikDMX JurikDMX(int smoothing)
        {
            // Follows the ADX pattern: the int smoothing value is passed on together with the
            // column's Input.
            return JurikDMX(Input, smoothing);
        }
		
		/// <summary>
		/// Gets JurikDMXIndex Value 
		/// </summary>
        public JurikDMX JurikDMX(IDataSeries input, int smoothing)
        {
            // The caller's series is used instead of Input, so a column can base this indicator on
            // a different series.
            return adx.JurikDMX(input, smoothing);
        }

		/// <summary>
		/// Every short overload in this class carries this wizard attribute and no long overload
		/// does, so only the Input-based forms carry it.
		/// </summary>
		[Gui.Design.WizardCondition("Indicator")]
        public JurikJMA JurikJMA(double phase, double smoothing)
        {
            // Both arguments are doubles and go on in the same order, phase then smoothing.
            // Swapping them would still compile, so the order has to be kept by hand.
            return JurikJMA(Input, phase, smoothing);
        }
		
        /// <summary>
        /// Long form of the pair above: the caller's series replaces Input and both doubles pass
        /// through unchanged.
        /// </summary>
        public JurikJMA JurikJMA(IDataSeries input, double phase, double smoothing)
        {
            return adx.JurikJMA(input, phase, smoothing);
        }

		/// <summary>
		/// Gets JurikRSX Value 
		/// </summary>
		[Gui.Design.WizardCondition("Indicator")]
        public JurikRSX JurikRSX(double smooth)
        {
            // Unlike JurikDMX, which takes an int, this smoothing argument is a double, and it is
            // passed on with Input.
            return JurikRSX(Input, smooth);
        }
		
		/// <summary>
		/// Gets JurikRSX Value 
		/// </summary>
        public JurikRSX JurikRSX(IDataSeries input, double smooth)
        {
            // Delegates to the helper with the caller's series and the unchanged smooth value.
            return adx.JurikRSX(input, smooth);
        }

		/// <summary>
		/// Gets JurikVEL Value 
		/// </summary>
		[Gui.Design.WizardCondition("Indicator")]
        public JurikVEL JurikVEL(int depth)
        {
            // The int depth is passed on together with the column's Input.
            return JurikVEL(Input, depth);
        }
		
		/// <summary>
		/// Gets JurikVEL Value 
		/// </summary>
        public JurikVEL JurikVEL(IDataSeries input, int depth)
        {
            // Forwards to the helper without checking depth.
            return adx.JurikVEL(input, depth);
        }

		/// <summary>
		/// Gets WoodiesCCI value.
		/// </summary>
		[Gui.Design.WizardCondition("Indicator")]
        public WoodiesCCI WoodiesCCI(int chopIndicatorWidth, int neutralBars, int period, int periodEma, int periodLinReg, int periodTurbo, int sideWinderLimit0, int sideWinderLimit1, int sideWinderWidth)
        {
            // Nine int parameters of the same type are passed by position. A transposed pair would
            // still compile, so this order must match both the long overload and the helper's
            // method.
            return WoodiesCCI(Input, chopIndicatorWidth, neutralBars, period, periodEma, periodLinReg, periodTurbo, sideWinderLimit0, sideWinderLimit1, sideWinderWidth);
        }
		
		/// <summary>
		/// Gets WoodiesCCI value.
		/// </summary>
        public WoodiesCCI WoodiesCCI(IDataSeries input, int chopIndicatorWidth, int neutralBars, int period, int periodEma, int periodLinReg, int periodTurbo, int sideWinderLimit0, int sideWinderLimit1, int sideWinderWidth)
        {
            // Same order as the short form, with the caller's series placed first.
            return adx.WoodiesCCI(input, chopIndicatorWidth, neutralBars, period, periodEma, periodLinReg, periodTurbo, sideWinderLimit0, sideWinderLimit1, sideWinderWidth);
        }

		/// <summary>
		/// Woodies Pivots indicator value.
		/// </summary>
		[Gui.Design.WizardCondition("Indicator")]
        public WoodiesPivots WoodiesPivots(HLCCalculationMode priorDayHLC, int width)
        {
            // priorDayHLC is passed on as chosen. This class never inspects the calculation mode.
            return WoodiesPivots(Input, priorDayHLC, width);
        }
		
		/// <summary>
		/// Woodies Pivots indicator value.
		/// </summary>
        public WoodiesPivots WoodiesPivots(IDataSeries input, HLCCalculationMode priorDayHLC, int width)
        {
            // The series, mode and width reach the helper unchanged.
            return adx.WoodiesPivots(input, priorDayHLC, width);
        }

		/// <summary>
		/// Displays real time price levels based on Trading Volume.
		/// </summary>
		[Gui.Design.WizardCondition("Indicator")]
        public WelvaVio WelvaVio(bool allowShiftKey, System.Drawing.Color altAreaColor, System.Drawing.Color areaColor, WelvaVioOpacity areaOpacity, bool autoHide, bool censorCPUWarning, WelvaVioColorMode colorMode, bool displayControls, System.Drawing.Color downColor, WelvaVioHistExpToggle histExpandMode, WelvaVioDataSourceType iLV_HistogramDataSource, WelvaVioDisplayToggle infoDisplay, bool lV_UseSecondarySD, bool oneWandOnly, double pctOfVolumeInVA, System.Drawing.Color pOCColor, System.Drawing.Drawing2D.DashStyle pOCDashStyle, System.Drawing.Color pOCHistColor, System.Drawing.Color pOCTextColor, int pOCWidth, WelvaVioDisplayToggle ratioDisplay, WelvaVioRemovePlacement removePlacement, System.Drawing.Color textColor, System.Drawing.Font textFont, int ticksPerBin, WelvaVioDisplayToggle tracerDisplay, System.Drawing.Color upColor, WelvaVioVAExpToggle vAExpMode, System.Drawing.Color vAHColor, System.Drawing.Drawing2D.DashStyle vAHDashStyle, System.Drawing.Color vAHHistColor, System.Drawing.Color vAHTextColor, int vAHWidth, System.Drawing.Color vALColor, System.Drawing.Drawing2D.DashStyle vALDashStyle, System.Drawing.Color vALHistColor, System.Drawing.Color vALTextColor, int vALWidth, System.Drawing.Color wandHighlightColor, bool wandLockHeight, bool wandLockWidth, System.Drawing.Color wandMainColor, bool weightSDUpDown)
        {
            // The long settings list is passed in its declared order, with Input placed first.
            // Many neighbouring parameters share a type (Color, DashStyle, bool, int), so a
            // misplaced argument would compile and quietly change the display.
            return WelvaVio(Input, allowShiftKey, altAreaColor, areaColor, areaOpacity, autoHide, censorCPUWarning, colorMode, displayControls, downColor, histExpandMode, iLV_HistogramDataSource, infoDisplay, lV_UseSecondarySD, oneWandOnly, pctOfVolumeInVA, pOCColor, pOCDashStyle, pOCHistColor, pOCTextColor, pOCWidth, ratioDisplay, removePlacement, textColor, textFont, ticksPerBin, tracerDisplay, upColor, vAExpMode, vAHColor, vAHDashStyle, vAHHistColor, vAHTextColor, vAHWidth, vALColor, vALDashStyle, vALHistColor, vALTextColor, vALWidth, wandHighlightColor, wandLockHeight, wandLockWidth, wandMainColor, weightSDUpDown);
        }
		
		/// <summary>
		/// Displays real time price levels based on Trading Volume.
		/// </summary>
        public WelvaVio WelvaVio(IDataSeries input, bool allowShiftKey, System.Drawing.Color altAreaColor, System.Drawing.Color areaColor, WelvaVioOpacity areaOpacity, bool autoHide, bool censorCPUWarning, WelvaVioColorMode colorMode, bool displayControls, System.Drawing.Color downColor, WelvaVioHistExpToggle histExpandMode, WelvaVioDataSourceType iLV_HistogramDataSource, WelvaVioDisplayToggle infoDisplay, bool lV_UseSecondarySD, bool oneWandOnly, double pctOfVolumeInVA, System.Drawing.Color pOCColor, System.Drawing.Drawing2D.DashStyle pOCDashStyle, System.Drawing.Color pOCHistColor, System.Drawing.Color pOCTextColor, int pOCWidth, WelvaVioDisplayToggle ratioDisplay, WelvaVioRemovePlacement removePlacement, System.Drawing.Color textColor, System.Drawing.Font textFont, int ticksPerBin, WelvaVioDisplayToggle tracerDisplay, System.Drawing.Color upColor, WelvaVioVAExpToggle vAExpMode, System.Drawing.Color vAHColor, System.Drawing.Drawing2D.DashStyle vAHDashStyle, System.Drawing.Color vAHHistColor, System.Drawing.Color vAHTextColor, int vAHWidth, System.Drawing.Color vALColor, System.Drawing.Drawing2D.DashStyle vALDashStyle, System.Drawing.Color vALHistColor, System.Drawing.Color vALTextColor, int vALWidth, System.Drawing.Color wandHighlightColor, bool wandLockHeight, bool wandLockWidth, System.Drawing.Color wandMainColor, bool weightSDUpDown)
        {
            // Nothing is checked here, so values such as pctOfVolumeInVA or ticksPerBin reach the
            // helper exactly as the caller gave them.
            return adx.WelvaVio(input, allowShiftKey, altAreaColor, areaColor, areaOpacity, autoHide, censorCPUWarning, colorMode, displayControls, downColor, histExpandMode, iLV_HistogramDataSource, infoDisplay, lV_UseSecondarySD, oneWandOnly, pctOfVolumeInVA, pOCColor, pOCDashStyle, pOCHistColor, pOCTextColor, pOCWidth, ratioDisplay, removePlacement, textColor, textFont, ticksPerBin, tracerDisplay, upColor, vAExpMode, vAHColor, vAHDashStyle, vAHHistColor, vAHTextColor, vAHWidth, vALColor, vALDashStyle, vALHistColor, vALTextColor, vALWidth, wandHighlightColor, wandLockHeight, wandLockWidth, wandMainColor, weightSDUpDown);
        }

		/// <summary>
		/// Displays real time price levels based on Trading Volume.
		/// </summary>
		[Gui.Design.WizardCondition("Indicator")]
        public WelvaVioHD WelvaVioHD(bool allowShiftKey, System.Drawing.Color altAreaColor, System.Drawing.Color areaColor, WelvaVioOpacityHD areaOpacity, bool autoHide, WelvaVioBSDisplayModeHD buyerSellerDisplayMode, bool censorCPUWarning, WelvaVioColorModeHD colorMode, bool displayControls, System.Drawing.Color downColor, WelvaVioHistExpToggleHD histExpandMode, WelvaVioDataSourceTypeHD iLV_HistogramDataSource, bool iLV_UseHistorical, WelvaVioDisplayToggleHD infoDisplay, bool oneWandOnly, double pctOfVolumeInVA, System.Drawing.Color pOCColor, System.Drawing.Drawing2D.DashStyle pOCDashStyle, System.Drawing.Color pOCHistColor, System.Drawing.Color pOCTextColor, int pOCWidth, WelvaVioDisplayToggleHD ratioDisplay, WelvaVioRemovePlacementHD removePlacement, System.Drawing.Color textColor, System.Drawing.Font textFont, int ticksPerBin, WelvaVioDisplayToggleHD tracerDisplay, System.Drawing.Color upColor, WelvaVioVAExpToggleHD vAExpMode, System.Drawing.Color vAHColor, System.Drawing.Drawing2D.DashStyle vAHDashStyle, System.Drawing.Color vAHHistColor, System.Drawing.Color vAHTextColor, int vAHWidth, System.Drawing.Color vALColor, System.Drawing.Drawing2D.DashStyle vALDashStyle, System.Drawing.Color vALHistColor, System.Drawing.Color vALTextColor, int vALWidth, System.Drawing.Color wandHighlightColor, bool wandLockHeight, bool wandLockWidth, System.Drawing.Color wandMainColor, bool weightSDUpDown)
        {
            // The HD variant has its own HD enum types. It adds buyerSellerDisplayMode and
            // iLV_UseHistorical and drops lV_UseSecondarySD, so its list cannot be reused for
            // WelvaVio.
            return WelvaVioHD(Input, allowShiftKey, altAreaColor, areaColor, areaOpacity, autoHide, buyerSellerDisplayMode, censorCPUWarning, colorMode, displayControls, downColor, histExpandMode, iLV_HistogramDataSource, iLV_UseHistorical, infoDisplay, oneWandOnly, pctOfVolumeInVA, pOCColor, pOCDashStyle, pOCHistColor, pOCTextColor, pOCWidth, ratioDisplay, removePlacement, textColor, textFont, ticksPerBin, tracerDisplay, upColor, vAExpMode, vAHColor, vAHDashStyle, vAHHistColor, vAHTextColor, vAHWidth, vALColor, vALDashStyle, vALHistColor, vALTextColor, vALWidth, wandHighlightColor, wandLockHeight, wandLockWidth, wandMainColor, weightSDUpDown);
        }
		
		/// <summary>
		/// Displays real time price levels based on Trading Volume.
		/// </summary>
        public WelvaVioHD WelvaVioHD(IDataSeries input, bool allowShiftKey, System.Drawing.Color altAreaColor, System.Drawing.Color areaColor, WelvaVioOpacityHD areaOpacity, bool autoHide, WelvaVioBSDisplayModeHD buyerSellerDisplayMode, bool censorCPUWarning, WelvaVioColorModeHD colorMode, bool displayControls, System.Drawing.Color downColor, WelvaVioHistExpToggleHD histExpandMode, WelvaVioDataSourceTypeHD iLV_HistogramDataSource, bool iLV_UseHistorical, WelvaVioDisplayToggleHD infoDisplay, bool oneWandOnly, double pctOfVolumeInVA, System.Drawing.Color pOCColor, System.Drawing.Drawing2D.DashStyle pOCDashStyle, System.Drawing.Color pOCHistColor, System.Drawing.Color pOCTextColor, int pOCWidth, WelvaVioDisplayToggleHD ratioDisplay, WelvaVioRemovePlacementHD removePlacement, System.Drawing.Color textColor, System.Drawing.Font textFont, int ticksPerBin, WelvaVioDisplayToggleHD tracerDisplay, System.Drawing.Color upColor, WelvaVioVAExpToggleHD vAExpMode, System.Drawing.Color vAHColor, System.Drawing.Drawing2D.DashStyle vAHDashStyle, System.Drawing.Color vAHHistColor, System.Drawing.Color vAHTextColor, int vAHWidth, System.Drawing.Color vALColor, System.Drawing.Drawing2D.DashStyle vALDashStyle, System.Drawing.Color vALHistColor, System.Drawing.Color vALTextColor, int vALWidth, System.Drawing.Color wandHighlightColor, bool wandLockHeight, bool wandLockWidth, System.Drawing.Color wandMainColor, bool weightSDUpDown)
        {
            // Passes the list to the helper in the same order as the short form, with the caller's
            // series first.
            return adx.WelvaVioHD(input, allowShiftKey, altAreaColor, areaColor, areaOpacity, autoHide, buyerSellerDisplayMode, censorCPUWarning, colorMode, displayControls, downColor, histExpandMode, iLV_HistogramDataSource, iLV_UseHistorical, infoDisplay, oneWandOnly, pctOfVolumeInVA, pOCColor, pOCDashStyle, pOCHistColor, pOCTextColor, pOCWidth, ratioDisplay, removePlacement, textColor, textFont, ticksPerBin, tracerDisplay, upColor, vAExpMode, vAHColor, vAHDashStyle, vAHHistColor, vAHTextColor, vAHWidth, vALColor, vALDashStyle, vALHistColor, vALTextColor, vALWidth, wandHighlightColor, wandLockHeight, wandLockWidth, wandMainColor, weightSDUpDown);
        }

        /// <summary>
        /// Overridden so the column and its helper always share the same bar-close setting.
        /// </summary>
        public override bool CalculateOnBarClose
        {
            get
            {
                // Reads come only from the base. They match the helper because this setter is the
                // only place in this class that writes the helper's value.
                return base.CalculateOnBarClose;
            }
            set
            {
                // The helper is updated before the base. Setting only the base would leave the
                // helper on the old value.
                adx.CalculateOnBarClose = value;
                base.CalculateOnBarClose = value;
            }
        }

        /// <summary>
        /// Returns the helper rather than the column itself. Callers therefore get the same
        /// instance that every factory method goes through.
        /// </summary>
        public override NinjaTrader.Indicator.IndicatorBase LeadIndicator
        {
            get { return adx; }
        }

        public override void Dispose()
        {
            // The column created the helper, so it releases it here, before the base's own cleanup
            // runs.
            adx.Dispose();
            base.Dispose();
        }

        /// <summary>
        /// Mirrors the CalculateOnBarClose pattern: reads come from the base, writes go to both
        /// objects.
        /// </summary>
        public override MaximumBarsLookBack MaximumBarsLookBack
        {
            get { return base.MaximumBarsLookBack; }
            set
            {
                // The helper gets the same look-back limit as the column, so the indicators it
                // creates keep the same amount of history.
                adx.MaximumBarsLookBack = value;
                base.MaximumBarsLookBack = value;
            }
        }
    }
}
