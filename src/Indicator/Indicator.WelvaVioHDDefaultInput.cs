/*
 * Adds to the partial Indicator class a WelvaVioHD overload that takes only the settings and no
 * data series. It hands every setting on, unchanged, to the WelvaVioHD overload that takes a
 * series first, using the calling indicator's own Input as that series.
 */
#region Using declarations
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Xml.Serialization;
using NinjaTrader.Cbi;
using NinjaTrader.Data;
using NinjaTrader.Gui.Chart;
#endregion
// This namespace holds Indicators in this folder and is required. Do not change it.
namespace NinjaTrader.Indicator
{
    public abstract partial class Indicator : IndicatorBase
    {
        /// <summary>
        /// The attribute tells the runtime never to inline this method, so every call runs in its
        /// own call frame.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public WelvaVioHD WelvaVioHD(bool allowShiftKey, Color altAreaColor, Color areaColor, WelvaVioOpacityHD areaOpacity, bool autoHide, WelvaVioBSDisplayModeHD buyerSellerDisplayMode, bool censorCPUWarning, WelvaVioColorModeHD colorMode, bool displayControls, Color downColor, WelvaVioHistExpToggleHD histExpandMode, WelvaVioDataSourceTypeHD iLV_HistogramDataSource, bool iLV_UseHistorical, WelvaVioDisplayToggleHD infoDisplay, bool oneWandOnly, double pctOfVolumeInVA, Color pOCColor, DashStyle pOCDashStyle, Color pOCHistColor, Color pOCTextColor, int pOCWidth, WelvaVioDisplayToggleHD ratioDisplay, WelvaVioRemovePlacementHD removePlacement, Color textColor, Font textFont, int ticksPerBin, WelvaVioDisplayToggleHD tracerDisplay, Color upColor, WelvaVioVAExpToggleHD vAExpMode, Color vAHColor, DashStyle vAHDashStyle, Color vAHHistColor, Color vAHTextColor, int vAHWidth, Color vALColor, DashStyle vALDashStyle, Color vALHistColor, Color vALTextColor, int vALWidth, Color wandHighlightColor, bool wandLockHeight, bool wandLockWidth, Color wandMainColor, bool weightSDUpDown)
        {
            // Arguments go on in the same order they arrive, behind Input. Many of them share a
            // type, such as the Color, int and DashStyle settings. Reordering either parameter
            // list without the other would still compile but would quietly move values into the
            // wrong settings.
            return WelvaVioHD(Input, allowShiftKey, altAreaColor, areaColor, areaOpacity, autoHide, buyerSellerDisplayMode, censorCPUWarning, colorMode, displayControls, downColor, histExpandMode, iLV_HistogramDataSource, iLV_UseHistorical, infoDisplay, oneWandOnly, pctOfVolumeInVA, pOCColor, pOCDashStyle, pOCHistColor, pOCTextColor, pOCWidth, ratioDisplay, removePlacement, textColor, textFont, ticksPerBin, tracerDisplay, upColor, vAExpMode, vAHColor, vAHDashStyle, vAHHistColor, vAHTextColor, vAHWidth, vALColor, vALDashStyle, vALHistColor, vALTextColor, vALWidth, wandHighlightColor, wandLockHeight, wandLockWidth, wandMainColor, weightSDUpDown);
        }

    }
}
