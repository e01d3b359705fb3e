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
		[MethodImpl(MethodImplOptions.NoInlining)]
		public WoodiesCCI WoodiesCCI(Data.IDataSeries input, int chopIndicatorWidth, int neutralBars, int period, int periodEma, int periodLinReg, int periodTurbo, int sideWinderLimit0, int sideWinderLimit1, int sideWinderWidth)
		{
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

			if (cciHistory != null)
				for (int idx = 0; idx < cciHistory.Length; idx++)
					if (cciHistory[idx].ChopIndicatorWidth == chopIndicatorWidth && cciHistory[idx].NeutralBars == neutralBars && cciHistory[idx].Period == period && cciHistory[idx].PeriodEma == periodEma && cciHistory[idx].PeriodLinReg == periodLinReg && cciHistory[idx].PeriodTurbo == periodTurbo && cciHistory[idx].SideWinderLimit0 == sideWinderLimit0 && cciHistory[idx].SideWinderLimit1 == sideWinderLimit1 && cciHistory[idx].SideWinderWidth == sideWinderWidth && cciHistory[idx].EqualsInput(input))
						return cciHistory[idx];

			WoodiesCCI indicator = new WoodiesCCI();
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
			indicator.SetUp();

			WoodiesCCI[] tmp = new WoodiesCCI[cciHistory == null ? 1 : cciHistory.Length + 1];
			if (cciHistory != null)
				cciHistory.CopyTo(tmp, 0);
			tmp[tmp.Length - 1] = indicator;
			cciHistory = tmp;
			Indicators.Add(indicator);
			return indicator;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public WoodiesPivots WoodiesPivots(NinjaTrader.Data.HLCCalculationMode priorDayHLC, int width)
		{
			return WoodiesPivots(Input, priorDayHLC, width);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public WoodiesPivots WoodiesPivots(Data.IDataSeries input, NinjaTrader.Data.HLCCalculationMode priorDayHLC, int width)
		{
			defaultPivots.PriorDayHLC = priorDayHLC;
			priorDayHLC = defaultPivots.PriorDayHLC;
			defaultPivots.Width = width;
			width = defaultPivots.Width;

			if (pivotHistory != null)
				for (int idx = 0; idx < pivotHistory.Length; idx++)
					if (pivotHistory[idx].PriorDayHLC == priorDayHLC && pivotHistory[idx].Width == width && pivotHistory[idx].EqualsInput(input))
						return pivotHistory[idx];

			WoodiesPivots indicator = new WoodiesPivots();
			indicator.BarsRequired = BarsRequired;
			indicator.CalculateOnBarClose = CalculateOnBarClose;
			indicator.Input = input;
			indicator.PriorDayHLC = priorDayHLC;
			indicator.Width = width;
			indicator.SetUp();

			WoodiesPivots[] tmp = new WoodiesPivots[pivotHistory == null ? 1 : pivotHistory.Length + 1];
			if (pivotHistory != null)
				pivotHistory.CopyTo(tmp, 0);
			tmp[tmp.Length - 1] = indicator;
			pivotHistory = tmp;
			Indicators.Add(indicator);
			return indicator;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public WelvaVio WelvaVio(bool allowShiftKey, Color altAreaColor, Color areaColor, WelvaVioOpacity areaOpacity, bool autoHide, bool censorCPUWarning, WelvaVioColorMode colorMode, bool displayControls, Color downColor, WelvaVioHistExpToggle histExpandMode, WelvaVioDataSourceType iLV_HistogramDataSource, WelvaVioDisplayToggle infoDisplay, bool lV_UseSecondarySD, bool oneWandOnly, double pctOfVolumeInVA, Color pOCColor, DashStyle pOCDashStyle, Color pOCHistColor, Color pOCTextColor, int pOCWidth, WelvaVioDisplayToggle ratioDisplay, WelvaVioRemovePlacement removePlacement, Color textColor, Font textFont, int ticksPerBin, WelvaVioDisplayToggle tracerDisplay, Color upColor, WelvaVioVAExpToggle vAExpMode, Color vAHColor, DashStyle vAHDashStyle, Color vAHHistColor, Color vAHTextColor, int vAHWidth, Color vALColor, DashStyle vALDashStyle, Color vALHistColor, Color vALTextColor, int vALWidth, Color wandHighlightColor, bool wandLockHeight, bool wandLockWidth, Color wandMainColor, bool weightSDUpDown)
		{
			return WelvaVio(Input, allowShiftKey, altAreaColor, areaColor, areaOpacity, autoHide, censorCPUWarning, colorMode, displayControls, downColor, histExpandMode, iLV_HistogramDataSource, infoDisplay, lV_UseSecondarySD, oneWandOnly, pctOfVolumeInVA, pOCColor, pOCDashStyle, pOCHistColor, pOCTextColor, pOCWidth, ratioDisplay, removePlacement, textColor, textFont, ticksPerBin, tracerDisplay, upColor, vAExpMode, vAHColor, vAHDashStyle, vAHHistColor, vAHTextColor, vAHWidth, vALColor, vALDashStyle, vALHistColor, vALTextColor, vALWidth, wandHighlightColor, wandLockHeight, wandLockWidth, wandMainColor, weightSDUpDown);
		}
	}
}
