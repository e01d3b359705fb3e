/*
 * Returns a WelvaVioHD indicator configured with the given input series and 45 display and
 * calculation settings, reusing an instance already held in volumeWandHdInstances when every
 * setting and the input match. A quick search runs first without locking. On a miss, the method
 * locks sharedVolumeWandHd and passes each argument through that object's property setters,
 * reading it back. It then searches again with the read-back values, and only if that also misses
 * does it build, register and set up a new indicator. The new indicator is appended to the cache
 * array so later calls with the same arguments get the same object.
 */
#region Using declarations
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Xml.Serialization;
using NinjaTrader.Cbi;
using NinjaTrader.Data;
using System.Windows.Forms;
#endregion

namespace NinjaTrader.Indicator
{
	public abstract partial class Indicator : IndicatorBase
	{
		/// <summary>
		/// Factory overload for the indicator's full parameter set. Callers get either a cached
		/// instance or a fresh one, never a copy. The comparison covers the 45 settings plus the
		/// input series only. BarsRequired, CalculateOnBarClose and the lookback options are not
		/// compared, so a later caller whose own values for those differ still receives the
		/// instance built with the first caller's values.
		/// </summary>
		public WelvaVioHD WelvaVioHD(Data.IDataSeries input, bool allowShiftKey, Color altAreaColor, Color areaColor, WelvaVioOpacityHD areaOpacity, bool autoHide, WelvaVioBSDisplayModeHD buyerSellerDisplayMode, bool censorCPUWarning, WelvaVioColorModeHD colorMode, bool displayControls, Color downColor, WelvaVioHistExpToggleHD histExpandMode, WelvaVioDataSourceTypeHD iLV_HistogramDataSource, bool iLV_UseHistorical, WelvaVioDisplayToggleHD infoDisplay, bool oneWandOnly, double pctOfVolumeInVA, Color pOCColor, DashStyle pOCDashStyle, Color pOCHistColor, Color pOCTextColor, int pOCWidth, WelvaVioDisplayToggleHD ratioDisplay, WelvaVioRemovePlacementHD removePlacement, Color textColor, Font textFont, int ticksPerBin, WelvaVioDisplayToggleHD tracerDisplay, Color upColor, WelvaVioVAExpToggleHD vAExpMode, Color vAHColor, DashStyle vAHDashStyle, Color vAHHistColor, Color vAHTextColor, int vAHWidth, Color vALColor, DashStyle vALDashStyle, Color vALHistColor, Color vALTextColor, int vALWidth, Color wandHighlightColor, bool wandLockHeight, bool wandLockWidth, Color wandMainColor, bool weightSDUpDown)
		{
			// Fast path without the lock: walk the cache and return the first instance whose
			// settings all equal the raw arguments and whose input matches via EqualsInput. If the
			// cache array is still null, nothing is found and control falls through to the locked
			// path.
			if (volumeWandHdInstances != null)
				for (int idx = 0; idx < volumeWandHdInstances.Length; idx++)
					if (volumeWandHdInstances[idx].AllowShiftKey == allowShiftKey
						&& volumeWandHdInstances[idx].AltAreaColor == altAreaColor
						&& volumeWandHdInstances[idx].AreaColor == areaColor
						&& volumeWandHdInstances[idx].AreaOpacity == areaOpacity
						&& volumeWandHdInstances[idx].AutoHide == autoHide
						&& volumeWandHdInstances[idx].BuyerSellerDisplayMode == buyerSellerDisplayMode
						&& volumeWandHdInstances[idx].CensorCPUWarning == censorCPUWarning
						&& volumeWandHdInstances[idx].ColorMode == colorMode
						&& volumeWandHdInstances[idx].DisplayControls == displayControls
						&& volumeWandHdInstances[idx].DownColor == downColor
						&& volumeWandHdInstances[idx].HistExpandMode == histExpandMode
						&& volumeWandHdInstances[idx].iLV_HistogramDataSource == iLV_HistogramDataSource
						&& volumeWandHdInstances[idx].iLV_UseHistorical == iLV_UseHistorical
						&& volumeWandHdInstances[idx].InfoDisplay == infoDisplay
						&& volumeWandHdInstances[idx].OneWandOnly == oneWandOnly
						&& Math.Abs(volumeWandHdInstances[idx].PctOfVolumeInVA - pctOfVolumeInVA) <= double.Epsilon
						&& volumeWandHdInstances[idx].POCColor == pOCColor
						&& volumeWandHdInstances[idx].POCDashStyle == pOCDashStyle
						&& volumeWandHdInstances[idx].POCHistColor == pOCHistColor
						&& volumeWandHdInstances[idx].POCTextColor == pOCTextColor
						&& volumeWandHdInstances[idx].POCWidth == pOCWidth
						&& volumeWandHdInstances[idx].RatioDisplay == ratioDisplay
						&& volumeWandHdInstances[idx].RemovePlacement == removePlacement
						&& volumeWandHdInstances[idx].TextColor == textColor
						&& volumeWandHdInstances[idx].TextFont == textFont
						&& volumeWandHdInstances[idx].TicksPerBin == ticksPerBin
						&& volumeWandHdInstances[idx].TracerDisplay == tracerDisplay
						&& volumeWandHdInstances[idx].UpColor == upColor
						&& volumeWandHdInstances[idx].VAExpMode == vAExpMode
						&& volumeWandHdInstances[idx].VAHColor == vAHColor
						&& volumeWandHdInstances[idx].VAHDashStyle == vAHDashStyle
						&& volumeWandHdInstances[idx].VAHHistColor == vAHHistColor
						&& volumeWandHdInstances[idx].VAHTextColor == vAHTextColor
						&& volumeWandHdInstances[idx].VAHWidth == vAHWidth
						&& volumeWandHdInstances[idx].VALColor == vALColor
						&& volumeWandHdInstances[idx].VALDashStyle == vALDashStyle
						&& volumeWandHdInstances[idx].VALHistColor == vALHistColor
						&& volumeWandHdInstances[idx].VALTextColor == vALTextColor
						&& volumeWandHdInstances[idx].VALWidth == vALWidth
						&& volumeWandHdInstances[idx].WandHighlightColor == wandHighlightColor
						&& volumeWandHdInstances[idx].WandLockHeight == wandLockHeight
						&& volumeWandHdInstances[idx].WandLockWidth == wandLockWidth
						&& volumeWandHdInstances[idx].WandMainColor == wandMainColor
						&& volumeWandHdInstances[idx].WeightSDUpDown == weightSDUpDown
						&& volumeWandHdInstances[idx].EqualsInput(input))
						return volumeWandHdInstances[idx];

			// Everything from here runs under one lock on the shared template object. This
			// serializes the setter round trip, the second search and the cache append, so
			// concurrent callers with the same arguments cannot each add their own instance.
			lock (sharedVolumeWandHd)
			{
				// Each argument is written to the shared template and immediately read back into
				// the parameter. Whatever value the property getter returns after the setter runs
				// is what gets compared and assigned below. The values compared in the second
				// search can therefore differ from the raw arguments used in the first search.
				sharedVolumeWandHd.AllowShiftKey = allowShiftKey;
				allowShiftKey = sharedVolumeWandHd.AllowShiftKey;
				sharedVolumeWandHd.AltAreaColor = altAreaColor;
				altAreaColor = sharedVolumeWandHd.AltAreaColor;
				sharedVolumeWandHd.AreaColor = areaColor;
				areaColor = sharedVolumeWandHd.AreaColor;
				sharedVolumeWandHd.AreaOpacity = areaOpacity;
				areaOpacity = sharedVolumeWandHd.AreaOpacity;
				sharedVolumeWandHd.AutoHide = autoHide;
				autoHide = sharedVolumeWandHd.AutoHide;
				sharedVolumeWandHd.BuyerSellerDisplayMode = buyerSellerDisplayMode;
				buyerSellerDisplayMode = sharedVolumeWandHd.BuyerSellerDisplayMode;
				sharedVolumeWandHd.CensorCPUWarning = censorCPUWarning;
				censorCPUWarning = sharedVolumeWandHd.CensorCPUWarning;
				sharedVolumeWandHd.ColorMode = colorMode;
				colorMode = sharedVolumeWandHd.ColorMode;
				sharedVolumeWandHd.DisplayControls = displayControls;
				displayControls = sharedVolumeWandHd.DisplayControls;
				sharedVolumeWandHd.DownColor = downColor;
				downColor = sharedVolumeWandHd.DownColor;
				sharedVolumeWandHd.HistExpandMode = histExpandMode;
				histExpandMode = sharedVolumeWandHd.HistExpandMode;
				sharedVolumeWandHd.iLV_HistogramDataSource = iLV_HistogramDataSource;
				iLV_HistogramDataSource = sharedVolumeWandHd.iLV_HistogramDataSource;
				sharedVolumeWandHd.iLV_UseHistorical = iLV_UseHistorical;
				iLV_UseHistorical = sharedVolumeWandHd.iLV_UseHistorical;
				sharedVolumeWandHd.InfoDisplay = infoDisplay;
				infoDisplay = sharedVolumeWandHd.InfoDisplay;
				sharedVolumeWandHd.OneWandOnly = oneWandOnly;
				oneWandOnly = sharedVolumeWandHd.OneWandOnly;
				// The percentage goes through the same write and read-back as the other settings.
				// The read-back value is the one both the second search and the new indicator use.
				sharedVolumeWandHd.PctOfVolumeInVA = pctOfVolumeInVA;
				pctOfVolumeInVA = sharedVolumeWandHd.PctOfVolumeInVA;
				sharedVolumeWandHd.POCColor = pOCColor;
				pOCColor = sharedVolumeWandHd.POCColor;
				sharedVolumeWandHd.POCDashStyle = pOCDashStyle;
				pOCDashStyle = sharedVolumeWandHd.POCDashStyle;
				sharedVolumeWandHd.POCHistColor = pOCHistColor;
				pOCHistColor = sharedVolumeWandHd.POCHistColor;
				sharedVolumeWandHd.POCTextColor = pOCTextColor;
				pOCTextColor = sharedVolumeWandHd.POCTextColor;
				sharedVolumeWandHd.POCWidth = pOCWidth;
				pOCWidth = sharedVolumeWandHd.POCWidth;
				sharedVolumeWandHd.RatioDisplay = ratioDisplay;
				ratioDisplay = sharedVolumeWandHd.RatioDisplay;
				sharedVolumeWandHd.RemovePlacement = removePlacement;
				removePlacement = sharedVolumeWandHd.RemovePlacement;
				sharedVolumeWandHd.TextColor = textColor;
				textColor = sharedVolumeWandHd.TextColor;
				// The font reference goes through the template like the other settings. The
				// reference read back is the one compared against cached instances and handed to a
				// new indicator.
				sharedVolumeWandHd.TextFont = textFont;
				textFont = sharedVolumeWandHd.TextFont;
				sharedVolumeWandHd.TicksPerBin = ticksPerBin;
				ticksPerBin = sharedVolumeWandHd.TicksPerBin;
				sharedVolumeWandHd.TracerDisplay = tracerDisplay;
				tracerDisplay = sharedVolumeWandHd.TracerDisplay;
				sharedVolumeWandHd.UpColor = upColor;
				upColor = sharedVolumeWandHd.UpColor;
				sharedVolumeWandHd.VAExpMode = vAExpMode;
				vAExpMode = sharedVolumeWandHd.VAExpMode;
				sharedVolumeWandHd.VAHColor = vAHColor;
				vAHColor = sharedVolumeWandHd.VAHColor;
				sharedVolumeWandHd.VAHDashStyle = vAHDashStyle;
				vAHDashStyle = sharedVolumeWandHd.VAHDashStyle;
				sharedVolumeWandHd.VAHHistColor = vAHHistColor;
				vAHHistColor = sharedVolumeWandHd.VAHHistColor;
				sharedVolumeWandHd.VAHTextColor = vAHTextColor;
				vAHTextColor = sharedVolumeWandHd.VAHTextColor;
				sharedVolumeWandHd.VAHWidth = vAHWidth;
				vAHWidth = sharedVolumeWandHd.VAHWidth;
				sharedVolumeWandHd.VALColor = vALColor;
				vALColor = sharedVolumeWandHd.VALColor;
				sharedVolumeWandHd.VALDashStyle = vALDashStyle;
				vALDashStyle = sharedVolumeWandHd.VALDashStyle;
				sharedVolumeWandHd.VALHistColor = vALHistColor;
				vALHistColor = sharedVolumeWandHd.VALHistColor;
				sharedVolumeWandHd.VALTextColor = vALTextColor;
				vALTextColor = sharedVolumeWandHd.VALTextColor;
				sharedVolumeWandHd.VALWidth = vALWidth;
				vALWidth = sharedVolumeWandHd.VALWidth;
				sharedVolumeWandHd.WandHighlightColor = wandHighlightColor;
				wandHighlightColor = sharedVolumeWandHd.WandHighlightColor;
				sharedVolumeWandHd.WandLockHeight = wandLockHeight;
				wandLockHeight = sharedVolumeWandHd.WandLockHeight;
				sharedVolumeWandHd.WandLockWidth = wandLockWidth;
				wandLockWidth = sharedVolumeWandHd.WandLockWidth;
				sharedVolumeWandHd.WandMainColor = wandMainColor;
				wandMainColor = sharedVolumeWandHd.WandMainColor;
				sharedVolumeWandHd.WeightSDUpDown = weightSDUpDown;
				weightSDUpDown = sharedVolumeWandHd.WeightSDUpDown;

				// Second search, now inside the lock, using the read-back values. It finds
				// instances added by another caller since the fast path ran. It also finds
				// arguments that missed earlier only because the setters changed them into values
				// an existing instance already holds.
				if (volumeWandHdInstances != null)
					for (int idx = 0; idx < volumeWandHdInstances.Length; idx++)
						if (volumeWandHdInstances[idx].AllowShiftKey == allowShiftKey
							&& volumeWandHdInstances[idx].AltAreaColor == altAreaColor
							&& volumeWandHdInstances[idx].AreaColor == areaColor
							&& volumeWandHdInstances[idx].AreaOpacity == areaOpacity
							&& volumeWandHdInstances[idx].AutoHide == autoHide
							&& volumeWandHdInstances[idx].BuyerSellerDisplayMode == buyerSellerDisplayMode
							&& volumeWandHdInstances[idx].CensorCPUWarning == censorCPUWarning
							&& volumeWandHdInstances[idx].ColorMode == colorMode
							&& volumeWandHdInstances[idx].DisplayControls == displayControls
							&& volumeWandHdInstances[idx].DownColor == downColor
							&& volumeWandHdInstances[idx].HistExpandMode == histExpandMode
							&& volumeWandHdInstances[idx].iLV_HistogramDataSource == iLV_HistogramDataSource
							&& volumeWandHdInstances[idx].iLV_UseHistorical == iLV_UseHistorical
							&& volumeWandHdInstances[idx].InfoDisplay == infoDisplay
							&& volumeWandHdInstances[idx].OneWandOnly == oneWandOnly
							&& Math.Abs(volumeWandHdInstances[idx].PctOfVolumeInVA - pctOfVolumeInVA) <= double.Epsilon
							&& volumeWandHdInstances[idx].POCColor == pOCColor
							&& volumeWandHdInstances[idx].POCDashStyle == pOCDashStyle
							&& volumeWandHdInstances[idx].POCHistColor == pOCHistColor
							&& volumeWandHdInstances[idx].POCTextColor == pOCTextColor
							&& volumeWandHdInstances[idx].POCWidth == pOCWidth
							&& volumeWandHdInstances[idx].RatioDisplay == ratioDisplay
							&& volumeWandHdInstances[idx].RemovePlacement == removePlacement
							&& volumeWandHdInstances[idx].TextColor == textColor
							&& volumeWandHdInstances[idx].TextFont == textFont
							&& volumeWandHdInstances[idx].TicksPerBin == ticksPerBin
							&& volumeWandHdInstances[idx].TracerDisplay == tracerDisplay
							&& volumeWandHdInstances[idx].UpColor == upColor
							&& volumeWandHdInstances[idx].VAExpMode == vAExpMode
							&& volumeWandHdInstances[idx].VAHColor == vAHColor
							&& volumeWandHdInstances[idx].VAHDashStyle == vAHDashStyle
							&& volumeWandHdInstances[idx].VAHHistColor == vAHHistColor
							&& volumeWandHdInstances[idx].VAHTextColor == vAHTextColor
							&& volumeWandHdInstances[idx].VAHWidth == vAHWidth
							&& volumeWandHdInstances[idx].VALColor == vALColor
							&& volumeWandHdInstances[idx].VALDashStyle == vALDashStyle
							&& volumeWandHdInstances[idx].VALHistColor == vALHistColor
							&& volumeWandHdInstances[idx].VALTextColor == vALTextColor
							&& volumeWandHdInstances[idx].VALWidth == vALWidth
							&& volumeWandHdInstances[idx].WandHighlightColor == wandHighlightColor
							&& volumeWandHdInstances[idx].WandLockHeight == wandLockHeight
							&& volumeWandHdInstances[idx].WandLockWidth == wandLockWidth
							&& volumeWandHdInstances[idx].WandMainColor == wandMainColor
							&& volumeWandHdInstances[idx].WeightSDUpDown == weightSDUpDown
							&& volumeWandHdInstances[idx].EqualsInput(input))
							return volumeWandHdInstances[idx];

				// Cache miss: build a new indicator. Its engine options come from the calling
				// indicator, and its 45 settings come from the read-back parameters, so it matches
				// exactly what a later search will compare against.
				WelvaVioHD indicator = new WelvaVioHD();
				// These four engine options are copied from this calling indicator rather than
				// passed in. They take effect only on the instance created here and are not part
				// of the cache key.
				indicator.BarsRequired = BarsRequired;
				indicator.CalculateOnBarClose = CalculateOnBarClose;
				indicator.ForceMaximumBarsLookBack256 = ForceMaximumBarsLookBack256;
				indicator.MaximumBarsLookBack = MaximumBarsLookBack;
				// The input series is assigned before the settings. It is the value EqualsInput
				// later checks when this instance is found in the cache.
				indicator.Input = input;
				indicator.AllowShiftKey = allowShiftKey;
				indicator.AltAreaColor = altAreaColor;
				indicator.AreaColor = areaColor;
				indicator.AreaOpacity = areaOpacity;
				indicator.AutoHide = autoHide;
				indicator.BuyerSellerDisplayMode = buyerSellerDisplayMode;
				indicator.CensorCPUWarning = censorCPUWarning;
				indicator.ColorMode = colorMode;
				indicator.DisplayControls = displayControls;
				indicator.DownColor = downColor;
				indicator.HistExpandMode = histExpandMode;
				indicator.iLV_HistogramDataSource = iLV_HistogramDataSource;
				indicator.iLV_UseHistorical = iLV_UseHistorical;
				indicator.InfoDisplay = infoDisplay;
				indicator.OneWandOnly = oneWandOnly;
				indicator.PctOfVolumeInVA = pctOfVolumeInVA;
				indicator.POCColor = pOCColor;
				indicator.POCDashStyle = pOCDashStyle;
				indicator.POCHistColor = pOCHistColor;
				indicator.POCTextColor = pOCTextColor;
				indicator.POCWidth = pOCWidth;
				indicator.RatioDisplay = ratioDisplay;
				indicator.RemovePlacement = removePlacement;
				indicator.TextColor = textColor;
				indicator.TextFont = textFont;
				indicator.TicksPerBin = ticksPerBin;
				indicator.TracerDisplay = tracerDisplay;
				indicator.UpColor = upColor;
				indicator.VAExpMode = vAExpMode;
				indicator.VAHColor = vAHColor;
				indicator.VAHDashStyle = vAHDashStyle;
				indicator.VAHHistColor = vAHHistColor;
				indicator.VAHTextColor = vAHTextColor;
				indicator.VAHWidth = vAHWidth;
				indicator.VALColor = vALColor;
				indicator.VALDashStyle = vALDashStyle;
				indicator.VALHistColor = vALHistColor;
				indicator.VALTextColor = vALTextColor;
				indicator.VALWidth = vALWidth;
				indicator.WandHighlightColor = wandHighlightColor;
				indicator.WandLockHeight = wandLockHeight;
				indicator.WandLockWidth = wandLockWidth;
				indicator.WandMainColor = wandMainColor;
				indicator.WeightSDUpDown = weightSDUpDown;
				// The new indicator is registered in this calling indicator's Indicators
				// collection and only then has SetUp called. Keep that order when changing this
				// method.
				Indicators.Add(indicator);
				indicator.SetUp();

				// Grow the cache by exactly one slot. With no cache the array has length 1. With
				// two cached instances it has length 3: CopyTo fills indexes 0 and 1, and the new
				// indicator goes in index 2.
				WelvaVioHD[] tmp = new WelvaVioHD[volumeWandHdInstances == null ? 1 : volumeWandHdInstances.Length + 1];
				if (volumeWandHdInstances != null)
					volumeWandHdInstances.CopyTo(tmp, 0);
				// The new indicator always takes the last slot, so cached instances stay in
				// creation order. The first search therefore returns the oldest match.
				tmp[tmp.Length - 1] = indicator;
				// The field is switched to the fully filled array only after every slot is set. A
				// lock-free reader in the fast path iterates either the previous array or the
				// complete new one, never a partly filled array.
				volumeWandHdInstances = tmp;
				// Returned while still holding the lock. The caller receives the same object that
				// now sits in the cache, so a repeat call with equal arguments and input returns
				// this exact instance.
				return indicator;
			}
		}
	}
}
