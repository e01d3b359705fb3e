/*
 * Factory methods on the shared indicator base that hand out WoodiesCCI and WoodiesPivots
 * instances. Each reuses a cached instance when the settings and input match, and otherwise
 * builds, sets up and registers a new one. A call first passes its arguments through a default
 * instance's properties. It then scans a per-type cache array, and on a miss grows that array by
 * one and adds the new indicator to Indicators. The overloads that take no input forward with this
 * indicator's own Input.
 */
#region Using declarations
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Drawing.Text;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using System.Xml.Serialization;
using NinjaTrader.Data;
using NinjaTrader.Cbi;
using NinjaTrader.Gui.Chart;
#endregion
namespace NinjaTrader.Indicator
{
	public abstract partial class Indicator : IndicatorBase
	{
		/// <summary>
		/// Returns a WoodiesCCI for the given input and settings, shared across calls that pass
		/// identical arguments.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public WoodiesCCI WoodiesCCI(Data.IDataSeries input, int chopIndicatorWidth, int neutralBars, int period, int periodEma, int periodLinReg, int periodTurbo, int sideWinderLimit0, int sideWinderLimit1, int sideWinderWidth)
		{
			// Each argument is written to the default instance's property and read back. The value
			// compared and applied below is therefore whatever that property's setter keeps, not
			// the raw argument. Without this, an argument the setter changes would never match a
			// cached instance built from the stored value.
			defaultCci.ChopIndicatorWidth = chopIndicatorWidth;
			chopIndicatorWidth = defaultCci.ChopIndicatorWidth;
			defaultCci.NeutralBars = neutralBars;
			neutralBars = defaultCci.NeutralBars;
			defaultCci.Period = period;
			period = defaultCci.Period;
			defaultCci.PeriodEma = periodEma;
			periodEma = defaultCci.PeriodEma;
			defaultCci.PeriodLinReg = periodLinReg;
			periodLinReg = defaultCci.PeriodLinReg;
			defaultCci.PeriodTurbo = periodTurbo;
			periodTurbo = defaultCci.PeriodTurbo;
			defaultCci.SideWinderLimit0 = sideWinderLimit0;
			sideWinderLimit0 = defaultCci.SideWinderLimit0;
			defaultCci.SideWinderLimit1 = sideWinderLimit1;
			sideWinderLimit1 = defaultCci.SideWinderLimit1;
			defaultCci.SideWinderWidth = sideWinderWidth;
			sideWinderWidth = defaultCci.SideWinderWidth;

			// Linear scan of earlier instances. A hit needs all nine settings equal and
			// EqualsInput true for the input. A null array means no instance has been made yet.
			if (woodiesCciInstances != null)
				for (int idx = 0; idx < woodiesCciInstances.Length; idx++)
					if (woodiesCciInstances[idx].ChopIndicatorWidth == chopIndicatorWidth && woodiesCciInstances[idx].NeutralBars == neutralBars && woodiesCciInstances[idx].Period == period && woodiesCciInstances[idx].PeriodEma == periodEma && woodiesCciInstances[idx].PeriodLinReg == periodLinReg && woodiesCciInstances[idx].PeriodTurbo == periodTurbo && woodiesCciInstances[idx].SideWinderLimit0 == sideWinderLimit0 && woodiesCciInstances[idx].SideWinderLimit1 == sideWinderLimit1 && woodiesCciInstances[idx].SideWinderWidth == sideWinderWidth && woodiesCciInstances[idx].EqualsInput(input))
						return woodiesCciInstances[idx];

			WoodiesCCI indicator = new WoodiesCCI();
			// The new instance takes BarsRequired and CalculateOnBarClose from the calling
			// indicator, so it computes on the same terms as its host.
			indicator.BarsRequired = BarsRequired;
			indicator.CalculateOnBarClose = CalculateOnBarClose;
			indicator.Input = input;
			indicator.ChopIndicatorWidth = chopIndicatorWidth;
			indicator.NeutralBars = neutralBars;
			indicator.Period = period;
			indicator.PeriodEma = periodEma;
			indicator.PeriodLinReg = periodLinReg;
			indicator.PeriodTurbo = periodTurbo;
			indicator.SideWinderLimit0 = sideWinderLimit0;
			indicator.SideWinderLimit1 = sideWinderLimit1;
			indicator.SideWinderWidth = sideWinderWidth;
			// SetUp runs only after Input and every setting have been assigned.
			indicator.SetUp();

			// Arrays have a fixed size, so the cache grows by copying into a new array one element
			// longer. With 2 cached instances, tmp has length 3 and the new indicator lands at
			// index 2, after the old ones in their original order.
			WoodiesCCI[] tmp = new WoodiesCCI[woodiesCciInstances == null ? 1 : woodiesCciInstances.Length + 1];
			if (woodiesCciInstances != null)
				woodiesCciInstances.CopyTo(tmp, 0);
			tmp[tmp.Length - 1] = indicator;
			woodiesCciInstances = tmp;
			// Adding to Indicators registers the child with the host; the cache array on its own
			// only enables reuse.
			Indicators.Add(indicator);
			return indicator;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public WoodiesPivots WoodiesPivots(NinjaTrader.Data.HLCCalculationMode priorDayHLC, int width)
		{
			// Uses this indicator's own Input as the data series.
			return WoodiesPivots(Input, priorDayHLC, width);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public WoodiesPivots WoodiesPivots(Data.IDataSeries input, NinjaTrader.Data.HLCCalculationMode priorDayHLC, int width)
		{
			// Same read-back through the default instance as for WoodiesCCI, so the lookup and the
			// setup both use the stored values.
			defaultPivots.PriorDayHLC = priorDayHLC;
			priorDayHLC = defaultPivots.PriorDayHLC;
			defaultPivots.Width = width;
			width = defaultPivots.Width;

			// A match needs an equal PriorDayHLC, an equal Width and the same input.
			if (woodiesPivotsInstances != null)
				for (int idx = 0; idx < woodiesPivotsInstances.Length; idx++)
					if (woodiesPivotsInstances[idx].PriorDayHLC == priorDayHLC && woodiesPivotsInstances[idx].Width == width && woodiesPivotsInstances[idx].EqualsInput(input))
						return woodiesPivotsInstances[idx];

			WoodiesPivots indicator = new WoodiesPivots();
			indicator.BarsRequired = BarsRequired;
			indicator.CalculateOnBarClose = CalculateOnBarClose;
			indicator.Input = input;
			indicator.PriorDayHLC = priorDayHLC;
			indicator.Width = width;
			indicator.SetUp();

			WoodiesPivots[] tmp = new WoodiesPivots[woodiesPivotsInstances == null ? 1 : woodiesPivotsInstances.Length + 1];
			if (woodiesPivotsInstances != null)
				woodiesPivotsInstances.CopyTo(tmp, 0);
			tmp[tmp.Length - 1] = indicator;
			woodiesPivotsInstances = tmp;
			Indicators.Add(indicator);
			return indicator;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public WelvaVio WelvaVio(bool allowShiftKey, Color altAreaColor, Color areaColor, WelvaVioOpacity areaOpacity, bool autoHide, bool censorCPUWarning, WelvaVioColorMode colorMode, bool displayControls, Color downColor, WelvaVioHistExpToggle histExpandMode, WelvaVioDataSourceType iLV_HistogramDataSource, WelvaVioDisplayToggle infoDisplay, bool lV_UseSecondarySD, bool oneWandOnly, double pctOfVolumeInVA, Color pOCColor, DashStyle pOCDashStyle, Color pOCHistColor, Color pOCTextColor, int pOCWidth, WelvaVioDisplayToggle ratioDisplay, WelvaVioRemovePlacement removePlacement, Color textColor, Font textFont, int ticksPerBin, WelvaVioDisplayToggle tracerDisplay, Color upColor, WelvaVioVAExpToggle vAExpMode, Color vAHColor, DashStyle vAHDashStyle, Color vAHHistColor, Color vAHTextColor, int vAHWidth, Color vALColor, DashStyle vALDashStyle, Color vALHistColor, Color vALTextColor, int vALWidth, Color wandHighlightColor, bool wandLockHeight, bool wandLockWidth, Color wandMainColor, bool weightSDUpDown)
		{
			// Forwards every setting unchanged, adding this indicator's Input as the data series.
			return WelvaVio(Input, allowShiftKey, altAreaColor, areaColor, areaOpacity, autoHide, censorCPUWarning, colorMode, displayControls, downColor, histExpandMode, iLV_HistogramDataSource, infoDisplay, lV_UseSecondarySD, oneWandOnly, pctOfVolumeInVA, pOCColor, pOCDashStyle, pOCHistColor, pOCTextColor, pOCWidth, ratioDisplay, removePlacement, textColor, textFont, ticksPerBin, tracerDisplay, upColor, vAExpMode, vAHColor, vAHDashStyle, vAHHistColor, vAHTextColor, vAHWidth, vALColor, vALDashStyle, vALHistColor, vALTextColor, vALWidth, wandHighlightColor, wandLockHeight, wandLockWidth, wandMainColor, weightSDUpDown);
		}
	}
}
