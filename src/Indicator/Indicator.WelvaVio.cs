/*
 * Returns a WelvaVio indicator for the given input and settings, reusing a cached one when every
 * setting matches and creating one otherwise. The cache is the volumeWandInstances array, and a
 * first scan runs over it without any lock. If that scan finds nothing, the method locks
 * sharedVolumeWand and passes each argument through it, setting the value and reading it back, so
 * later steps use what the getter returns. It then scans the cache again with those values. If
 * there is still no match, it builds a new instance from the host's bar settings and the
 * arguments, registers it, runs its setup and appends it to the cache.
 */
#region NameSpaces
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using NinjaTrader.Data;
#endregion

#region Indicator Extensions
namespace NinjaTrader.Indicator
{
	public abstract partial class Indicator : IndicatorBase
	{
		/// <summary>
		/// Every argument except input is part of the cache key along with the input series, so two
		/// calls that differ in any one setting, even a colour, get separate indicator instances. A
		/// null cache array skips the first scan.
		/// </summary>
		public WelvaVio WelvaVio(Data.IDataSeries input, bool allowShiftKey
			, Color altAreaColor
			, Color areaColor, WelvaVioOpacity areaOpacity
			, bool autoHide, bool censorCPUWarning
			, WelvaVioColorMode colorMode
			, bool displayControls, Color downColor
			, WelvaVioHistExpToggle histExpandMode, WelvaVioDataSourceType iLV_HistogramDataSource
			, WelvaVioDisplayToggle infoDisplay
			, bool lV_UseSecondarySD
			, bool oneWandOnly, double pctOfVolumeInVA
			, Color pOCColor, DashStyle pOCDashStyle, Color pOCHistColor, Color pOCTextColor, int pOCWidth
			, WelvaVioDisplayToggle ratioDisplay
			, WelvaVioRemovePlacement removePlacement
			, Color textColor
			, Font textFont
			, int ticksPerBin, WelvaVioDisplayToggle tracerDisplay
			, Color upColor, WelvaVioVAExpToggle vAExpMode
			, Color vAHColor, DashStyle vAHDashStyle, Color vAHHistColor, Color vAHTextColor, int vAHWidth
			, Color vALColor, DashStyle vALDashStyle, Color vALHistColor, Color vALTextColor, int vALWidth
			, Color wandHighlightColor, bool wandLockHeight, bool wandLockWidth, Color wandMainColor
			, bool weightSDUpDown)
		{
			int i;
			WelvaVio temp;
			// Fast path: returns an existing instance before any lock is taken or the shared
			// instance is touched.
			if (volumeWandInstances != null)
			{
				for (i = 0; i < volumeWandInstances.Length; ++i)
				{
					// One chained test per setting, ending with the input series. Any single
					// mismatch sends the loop on to the next instance, so only an instance equal
					// on all of them is returned. Colours go through AreColorsEqual rather than
					// !=. The percentage is compared against double.Epsilon, the smallest positive
					// double, so in practice it must match exactly: 70 against 70.0000001 counts
					// as a mismatch.
					if (GetAllowShiftKey(volumeWandInstances[i]) != allowShiftKey
						|| !AreColorsEqual(GetAltAreaColor(volumeWandInstances[i]), altAreaColor)
						|| !AreColorsEqual(GetAreaColor(volumeWandInstances[i]), areaColor)
						|| GetAreaOpacity(volumeWandInstances[i]) != areaOpacity
						|| GetAutoHide(volumeWandInstances[i]) != autoHide
						|| GetCensorCpuWarning(volumeWandInstances[i]) != censorCPUWarning
						|| GetColorMode(volumeWandInstances[i]) != colorMode
						|| GetDisplayControls(volumeWandInstances[i]) != displayControls
						|| !AreColorsEqual(GetDownColor(volumeWandInstances[i]), downColor)
						|| GetHistExpandMode(volumeWandInstances[i]) != histExpandMode
						|| GetHistogramDataSource(volumeWandInstances[i]) != iLV_HistogramDataSource
						|| GetInfoDisplay(volumeWandInstances[i]) != infoDisplay
						|| GetUseSecondarySd(volumeWandInstances[i]) != lV_UseSecondarySD
						|| GetOneWandOnly(volumeWandInstances[i]) != oneWandOnly
						|| !(AbsoluteValue(GetPercentOfVolumeInVA(volumeWandInstances[i]) - pctOfVolumeInVA) <= double.Epsilon)
						|| !AreColorsEqual(GetPocColor(volumeWandInstances[i]), pOCColor)
						|| GetPocDashStyle(volumeWandInstances[i]) != pOCDashStyle
						|| !AreColorsEqual(GetPocHistColor(volumeWandInstances[i]), pOCHistColor)
						|| !AreColorsEqual(GetPocTextColor(volumeWandInstances[i]), pOCTextColor)
						|| GetPocWidth(volumeWandInstances[i]) != pOCWidth
						|| GetRatioDisplay(volumeWandInstances[i]) != ratioDisplay
						|| GetRemovePlacement(volumeWandInstances[i]) != removePlacement
						|| !AreColorsEqual(GetTextColor(volumeWandInstances[i]), textColor)
						|| GetTextFont(volumeWandInstances[i]) != textFont
						|| GetTicksPerBin(volumeWandInstances[i]) != ticksPerBin
						|| GetTracerDisplay(volumeWandInstances[i]) != tracerDisplay
						|| !AreColorsEqual(GetUpColor(volumeWandInstances[i]), upColor)
						|| GetVaExpMode(volumeWandInstances[i]) != vAExpMode
						|| !AreColorsEqual(GetValueAreaHighColor(volumeWandInstances[i]), vAHColor)
						|| GetValueAreaHighDashStyle(volumeWandInstances[i]) != vAHDashStyle
						|| !AreColorsEqual(GetValueAreaHighHistColor(volumeWandInstances[i]), vAHHistColor)
						|| !AreColorsEqual(GetValueAreaHighTextColor(volumeWandInstances[i]), vAHTextColor)
						|| GetValueAreaHighWidth(volumeWandInstances[i]) != vAHWidth
						|| !AreColorsEqual(GetValueAreaLowColor(volumeWandInstances[i]), vALColor)
						|| GetValueAreaLowDashStyle(volumeWandInstances[i]) != vALDashStyle
						|| !AreColorsEqual(GetValueAreaLowHistColor(volumeWandInstances[i]), vALHistColor)
						|| !AreColorsEqual(GetValueAreaLowTextColor(volumeWandInstances[i]), vALTextColor)
						|| GetValueAreaLowWidth(volumeWandInstances[i]) != vALWidth
						|| !AreColorsEqual(GetWandHighlightColor(volumeWandInstances[i]), wandHighlightColor)
						|| GetWandLockHeight(volumeWandInstances[i]) != wandLockHeight
						|| GetWandLockWidth(volumeWandInstances[i]) != wandLockWidth
						|| !AreColorsEqual(GetWandMainColor(volumeWandInstances[i]), wandMainColor)
						|| GetWeightSdUpDown(volumeWandInstances[i]) != weightSDUpDown
						|| !AreInputsEqual(volumeWandInstances[i], input))
					{
						// Skips this cached instance; if none matches, control falls through to
						// the locked path below.
						continue;
					}
					// The first match in array order wins, so with duplicates the earliest
					// instance is returned.
					return volumeWandInstances[i];
				}
			}
			// The lock covers the whole normalize, rescan and create sequence. Without it,
			// concurrent callers would overwrite each other's values on the shared instance and
			// could both append an instance for the same settings.
			lock (sharedVolumeWand)
			{
				// Each pair sets a value on the shared instance and replaces the argument with
				// what the getter then returns. The rescan and the new instance therefore use the
				// stored form of each value, not the raw one the caller passed. The order of the
				// pairs does not affect the result, since each pair touches only its own setting.
				SetAllowShiftKey(sharedVolumeWand, allowShiftKey);
				allowShiftKey = GetAllowShiftKey(sharedVolumeWand);
				SetAltAreaColor(sharedVolumeWand, altAreaColor);
				altAreaColor = GetAltAreaColor(sharedVolumeWand);
				SetAreaColor(sharedVolumeWand, areaColor);
				areaColor = GetAreaColor(sharedVolumeWand);
				SetAreaOpacity(sharedVolumeWand, areaOpacity);
				areaOpacity = GetAreaOpacity(sharedVolumeWand);
				SetAutoHide(sharedVolumeWand, autoHide);
				autoHide = GetAutoHide(sharedVolumeWand);
				SetCensorCpuWarning(sharedVolumeWand, censorCPUWarning);
				censorCPUWarning = GetCensorCpuWarning(sharedVolumeWand);
				SetColorMode(sharedVolumeWand, colorMode);
				colorMode = GetColorMode(sharedVolumeWand);
				SetDisplayControls(sharedVolumeWand, displayControls);
				displayControls = GetDisplayControls(sharedVolumeWand);
				SetDownColor(sharedVolumeWand, downColor);
				downColor = GetDownColor(sharedVolumeWand);
				SetHistExpandMode(sharedVolumeWand, histExpandMode);
				histExpandMode = GetHistExpandMode(sharedVolumeWand);
				SetHistogramDataSource(sharedVolumeWand, iLV_HistogramDataSource);
				iLV_HistogramDataSource = GetHistogramDataSource(sharedVolumeWand);
				SetInfoDisplay(sharedVolumeWand, infoDisplay);
				infoDisplay = GetInfoDisplay(sharedVolumeWand);
				SetUseSecondarySd(sharedVolumeWand, lV_UseSecondarySD);
				lV_UseSecondarySD = GetUseSecondarySd(sharedVolumeWand);
				SetOneWandOnly(sharedVolumeWand, oneWandOnly);
				oneWandOnly = GetOneWandOnly(sharedVolumeWand);
				// The setter and getter names differ here (SetPctOfVolumeInVa and
				// GetPercentOfVolumeInVA), but they form the same set-then-read pair as the other
				// settings.
				SetPctOfVolumeInVa(sharedVolumeWand, pctOfVolumeInVA);
				pctOfVolumeInVA = GetPercentOfVolumeInVA(sharedVolumeWand);
				SetPocColor(sharedVolumeWand, pOCColor);
				pOCColor = GetPocColor(sharedVolumeWand);
				SetPocDashStyle(sharedVolumeWand, pOCDashStyle);
				pOCDashStyle = GetPocDashStyle(sharedVolumeWand);
				SetPocHistColor(sharedVolumeWand, pOCHistColor);
				pOCHistColor = GetPocHistColor(sharedVolumeWand);
				SetPocTextColor(sharedVolumeWand, pOCTextColor);
				pOCTextColor = GetPocTextColor(sharedVolumeWand);
				SetPocWidth(sharedVolumeWand, pOCWidth);
				pOCWidth = GetPocWidth(sharedVolumeWand);
				SetRatioDisplay(sharedVolumeWand, ratioDisplay);
				ratioDisplay = GetRatioDisplay(sharedVolumeWand);
				SetRemovePlacement(sharedVolumeWand, removePlacement);
				removePlacement = GetRemovePlacement(sharedVolumeWand);
				SetTextColor(sharedVolumeWand, textColor);
				textColor = GetTextColor(sharedVolumeWand);
				SetTextFont(sharedVolumeWand, textFont);
				// The getter's result needs a cast to Font before it can be assigned back to the
				// Font argument, unlike the other settings.
				textFont = (Font)GetTextFont(sharedVolumeWand);
				SetTicksPerBin(sharedVolumeWand, ticksPerBin);
				ticksPerBin = GetTicksPerBin(sharedVolumeWand);
				SetTracerDisplay(sharedVolumeWand, tracerDisplay);
				tracerDisplay = GetTracerDisplay(sharedVolumeWand);
				SetUpColor(sharedVolumeWand, upColor);
				upColor = GetUpColor(sharedVolumeWand);
				SetVaExpMode(sharedVolumeWand, vAExpMode);
				vAExpMode = GetVaExpMode(sharedVolumeWand);
				SetVahColor(sharedVolumeWand, vAHColor);
				vAHColor = GetValueAreaHighColor(sharedVolumeWand);
				SetVahDashStyle(sharedVolumeWand, vAHDashStyle);
				vAHDashStyle = GetValueAreaHighDashStyle(sharedVolumeWand);
				SetVahHistColor(sharedVolumeWand, vAHHistColor);
				vAHHistColor = GetValueAreaHighHistColor(sharedVolumeWand);
				SetVahTextColor(sharedVolumeWand, vAHTextColor);
				vAHTextColor = GetValueAreaHighTextColor(sharedVolumeWand);
				SetVahWidth(sharedVolumeWand, vAHWidth);
				vAHWidth = GetValueAreaHighWidth(sharedVolumeWand);
				SetValColor(sharedVolumeWand, vALColor);
				vALColor = GetValueAreaLowColor(sharedVolumeWand);
				SetValDashStyle(sharedVolumeWand, vALDashStyle);
				vALDashStyle = GetValueAreaLowDashStyle(sharedVolumeWand);
				SetValHistColor(sharedVolumeWand, vALHistColor);
				vALHistColor = GetValueAreaLowHistColor(sharedVolumeWand);
				SetValTextColor(sharedVolumeWand, vALTextColor);
				vALTextColor = GetValueAreaLowTextColor(sharedVolumeWand);
				SetValWidth(sharedVolumeWand, vALWidth);
				vALWidth = GetValueAreaLowWidth(sharedVolumeWand);
				SetWandHighlightColor(sharedVolumeWand, wandHighlightColor);
				wandHighlightColor = GetWandHighlightColor(sharedVolumeWand);
				SetWandLockHeight(sharedVolumeWand, wandLockHeight);
				wandLockHeight = GetWandLockHeight(sharedVolumeWand);
				SetWandLockWidth(sharedVolumeWand, wandLockWidth);
				wandLockWidth = GetWandLockWidth(sharedVolumeWand);
				SetWandMainColor(sharedVolumeWand, wandMainColor);
				wandMainColor = GetWandMainColor(sharedVolumeWand);
				SetWeightSdUpDown(sharedVolumeWand, weightSDUpDown);
				weightSDUpDown = GetWeightSdUpDown(sharedVolumeWand);

				// This second scan repeats the first test with the values read back from the
				// shared instance. It can match where the first scan did not, when the stored form
				// of an argument differs from the raw one. It also sees any instance another
				// caller appended while this one waited for the lock.
				if (volumeWandInstances != null)
				{
					for (i = 0; i < volumeWandInstances.Length; ++i)
					{
						// This must stay identical to the first scan's condition. If a setting is
						// added to one test and not the other, the two scans disagree about which
						// instances match.
						if (GetAllowShiftKey(volumeWandInstances[i]) != allowShiftKey
							|| !AreColorsEqual(GetAltAreaColor(volumeWandInstances[i]), altAreaColor)
							|| !AreColorsEqual(GetAreaColor(volumeWandInstances[i]), areaColor)
							|| GetAreaOpacity(volumeWandInstances[i]) != areaOpacity
							|| GetAutoHide(volumeWandInstances[i]) != autoHide
							|| GetCensorCpuWarning(volumeWandInstances[i]) != censorCPUWarning
							|| GetColorMode(volumeWandInstances[i]) != colorMode
							|| GetDisplayControls(volumeWandInstances[i]) != displayControls
							|| !AreColorsEqual(GetDownColor(volumeWandInstances[i]), downColor)
							|| GetHistExpandMode(volumeWandInstances[i]) != histExpandMode
							|| GetHistogramDataSource(volumeWandInstances[i]) != iLV_HistogramDataSource
							|| GetInfoDisplay(volumeWandInstances[i]) != infoDisplay
							|| GetUseSecondarySd(volumeWandInstances[i]) != lV_UseSecondarySD
							|| GetOneWandOnly(volumeWandInstances[i]) != oneWandOnly
							|| !(AbsoluteValue(GetPercentOfVolumeInVA(volumeWandInstances[i]) - pctOfVolumeInVA) <= double.Epsilon)
							|| !AreColorsEqual(GetPocColor(volumeWandInstances[i]), pOCColor)
							|| GetPocDashStyle(volumeWandInstances[i]) != pOCDashStyle
							|| !AreColorsEqual(GetPocHistColor(volumeWandInstances[i]), pOCHistColor)
							|| !AreColorsEqual(GetPocTextColor(volumeWandInstances[i]), pOCTextColor)
							|| GetPocWidth(volumeWandInstances[i]) != pOCWidth
							|| GetRatioDisplay(volumeWandInstances[i]) != ratioDisplay
							|| GetRemovePlacement(volumeWandInstances[i]) != removePlacement
							|| !AreColorsEqual(GetTextColor(volumeWandInstances[i]), textColor)
							|| GetTextFont(volumeWandInstances[i]) != textFont
							|| GetTicksPerBin(volumeWandInstances[i]) != ticksPerBin
							|| GetTracerDisplay(volumeWandInstances[i]) != tracerDisplay
							|| !AreColorsEqual(GetUpColor(volumeWandInstances[i]), upColor)
							|| GetVaExpMode(volumeWandInstances[i]) != vAExpMode
							|| !AreColorsEqual(GetValueAreaHighColor(volumeWandInstances[i]), vAHColor)
							|| GetValueAreaHighDashStyle(volumeWandInstances[i]) != vAHDashStyle
							|| !AreColorsEqual(GetValueAreaHighHistColor(volumeWandInstances[i]), vAHHistColor)
							|| !AreColorsEqual(GetValueAreaHighTextColor(volumeWandInstances[i]), vAHTextColor)
							|| GetValueAreaHighWidth(volumeWandInstances[i]) != vAHWidth
							|| !AreColorsEqual(GetValueAreaLowColor(volumeWandInstances[i]), vALColor)
							|| GetValueAreaLowDashStyle(volumeWandInstances[i]) != vALDashStyle
							|| !AreColorsEqual(GetValueAreaLowHistColor(volumeWandInstances[i]), vALHistColor)
							|| !AreColorsEqual(GetValueAreaLowTextColor(volumeWandInstances[i]), vALTextColor)
							|| GetValueAreaLowWidth(volumeWandInstances[i]) != vALWidth
							|| !AreColorsEqual(GetWandHighlightColor(volumeWandInstances[i]), wandHighlightColor)
							|| GetWandLockHeight(volumeWandInstances[i]) != wandLockHeight
							|| GetWandLockWidth(volumeWandInstances[i]) != wandLockWidth
							|| !AreColorsEqual(GetWandMainColor(volumeWandInstances[i]), wandMainColor)
							|| GetWeightSdUpDown(volumeWandInstances[i]) != weightSDUpDown
							|| !AreInputsEqual(volumeWandInstances[i], input))
						{
							// Moves on to the next cached instance; if none matches, a new
							// instance is built below.
							continue;
						}
						// Returns the match while still inside the lock, so no new instance is
						// created.
						return volumeWandInstances[i];
					}
				}

				// Only reached when neither scan matched, so each distinct combination of settings
				// and input gets one new instance here.
				temp = new WelvaVio();
				// Copies this indicator's bars-required, calculate-on-bar-close and look-back
				// settings onto the new instance, so the child uses the same values as its host.
				SetBarsRequired(temp, GetBarsRequired(this));
				SetCalculateOnBarClose(temp, GetCalculateOnBarClose(this));
				SetForceMaximumBarsLookBack256(temp, GetForceMaximumBarsLookBack256(this));
				SetMaximumBarsLookBack(temp, GetMaximumBarsLookBack(this));
				// The input series is set before the display settings and before setup.
				// AreInputsEqual compares it on later lookups, so it is part of the cache key.
				SetInput(temp, input);
				// The values applied from here on are the ones read back from the shared instance,
				// so a later call with the same arguments produces the same values and matches
				// this instance.
				SetAllowShiftKey(temp, allowShiftKey);
				SetAltAreaColor(temp, altAreaColor);
				SetAreaColor(temp, areaColor);
				SetAreaOpacity(temp, areaOpacity);
				SetAutoHide(temp, autoHide);
				SetCensorCpuWarning(temp, censorCPUWarning);
				SetColorMode(temp, colorMode);
				SetDisplayControls(temp, displayControls);
				SetDownColor(temp, downColor);
				SetHistExpandMode(temp, histExpandMode);
				SetHistogramDataSource(temp, iLV_HistogramDataSource);
				SetInfoDisplay(temp, infoDisplay);
				SetUseSecondarySd(temp, lV_UseSecondarySD);
				SetOneWandOnly(temp, oneWandOnly);
				SetPctOfVolumeInVa(temp, pctOfVolumeInVA);
				SetPocColor(temp, pOCColor);
				SetPocDashStyle(temp, pOCDashStyle);
				SetPocHistColor(temp, pOCHistColor);
				SetPocTextColor(temp, pOCTextColor);
				SetPocWidth(temp, pOCWidth);
				SetRatioDisplay(temp, ratioDisplay);
				SetRemovePlacement(temp, removePlacement);
				SetTextColor(temp, textColor);
				SetTextFont(temp, textFont);
				SetTicksPerBin(temp, ticksPerBin);
				SetTracerDisplay(temp, tracerDisplay);
				SetUpColor(temp, upColor);
				SetVaExpMode(temp, vAExpMode);
				SetVahColor(temp, vAHColor);
				SetVahDashStyle(temp, vAHDashStyle);
				SetVahHistColor(temp, vAHHistColor);
				SetVahTextColor(temp, vAHTextColor);
				SetVahWidth(temp, vAHWidth);
				SetValColor(temp, vALColor);
				SetValDashStyle(temp, vALDashStyle);
				SetValHistColor(temp, vALHistColor);
				SetValTextColor(temp, vALTextColor);
				SetValWidth(temp, vALWidth);
				SetWandHighlightColor(temp, wandHighlightColor);
				SetWandLockHeight(temp, wandLockHeight);
				SetWandLockWidth(temp, wandLockWidth);
				SetWandMainColor(temp, wandMainColor);
				SetWeightSdUpDown(temp, weightSDUpDown);
				// Adds the new instance to this indicator's own collection of indicators before
				// its setup runs.
				AddIndicator(GetIndicators(this), temp);
				// Setup runs only after the input and every setting have been applied, so it sees
				// the final configuration. Moving this call above any of the setters would let
				// setup run on defaults for that setting.
				RunSetUp(temp);

				// On the first creation the cache array is null, so it starts as a single empty
				// slot.
				if (volumeWandInstances == null)
				{
					volumeWandInstances = new WelvaVio[1];
				}
				else
				{
					// The array grows by exactly one slot each time, copying every existing entry.
					// For example, a cache of 2 becomes a new array of length 3 with the old
					// entries at indexes 0 and 1.
					WelvaVio[] tmpSet = new WelvaVio[volumeWandInstances.Length + 1];
					Array.Copy(volumeWandInstances, tmpSet, volumeWandInstances.Length);
					// The larger copy replaces the cache reference only after every entry has been
					// copied into it.
					volumeWandInstances = tmpSet;
				}
				// The new instance goes in the last slot, which is the empty one just added in
				// either branch: index 0 for a new array, or index 2 in the example above.
				volumeWandInstances[volumeWandInstances.Length - 1] = temp;
				// Once appended, the instance is found by the first, lock-free scan on any later
				// call with the same arguments and input.
				return temp;
			}
		}
	}
}
#endregion
