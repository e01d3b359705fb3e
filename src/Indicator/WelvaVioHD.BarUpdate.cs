/*
 * Handles each bar update for two series: series 0 carries the chart's bars and series 1 is used
 * only when useHistorical is set. After the license gate, it copies the shared wands for the
 * instrument once, at the last loaded bar of series 0. It then re-anchors each copy by time and,
 * in real time, shifts or stretches the copies as bars and ticks arrive. It keeps one
 * AccumulatorHost per primary bar in samples and labels each tick up or down by comparing it with
 * the previous price. The tick's volume, or a count of one, is added at its binned price.
 * barVolumeSoFar carries the bar's running volume between calls, so real-time ticks add only new
 * volume.
 */
#region Using declarations
using System;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using System.Xml.Serialization;
using NinjaTrader.Cbi;
using NinjaTrader.Data;
using NinjaTrader.Gui.Chart;
using System.Collections.Generic;
using Security.Native;

using NinjaTrader.Indicator;
using static NinjaTrader.Indicator.WelvaVio;
#endregion
// This namespace holds all indicators and is required. Do not change it.
namespace NinjaTrader.Indicator
{
	/// <summary>
	/// WelvaVio
	/// </summary>	
	public partial class WelvaVioHD : Indicator
	{
		protected override void OnBarUpdate()
		{
			List<LVWandHD> curList;
			LVWandHD wand;
			int index;
			int startOffset;
			int endOffset;
			int sampleIndex;
			int cnt;

			if (!NativeCryptoHelper.TryDecodePayload(112))
				return;

			if (!LicenseChecker.GetRetryFlag())
				InvokeLicenseCheck(GetMachineId().ToString());

			// Without a valid license nothing is accumulated; the notice is drawn only once series
			// 0 is past its second bar.
			if (!IsLicenseValid())
			{
				if (CurrentBars[0] > 1)
					DrawTextFixed(NativeCryptoHelper.DecodeResourceString(366), NativeCryptoHelper.DecodeResourceString(376), TextPosition.BottomLeft);
				return;
			}

			if (BarsInProgress == 0)
				titleText = Bars.Period.Id.ToString() + Bars.Period.Value.ToString();

			if (BarsInProgress == 1)
				subtitleText = Bars.Period.Id.ToString() + Bars.Period.Value.ToString();

			// Updates from series 1 are dropped when its period type and value match series 0's.
			if (titleText == subtitleText && BarsInProgress == 1)
				return;

			if (BarsInProgress == 0)
			{
				// Built once, when series 0 reaches bar Count − 2 with CalculateOnBarClose or
				// Count − 1 otherwise; for example, 500 loaded bars on close triggers at bar 498.
				if (wandBars == null && CurrentBars[0] == BarsArray[0].Count - (CalculateOnBarClose ? 2 : 1))
				{
					curList = Indicator.gLVWandManagerHD.GetWands(Instrument.FullName);
					wandBars = new List<LVWandHD>();

					if (curList != null && curList.Count > 0)
					{
						for (index = 0; index < curList.Count; index++)
						{
							// Each shared wand is copied into a new LVWandHD, so later shifts and
							// stretches change only this indicator's list; WithinWand starts false
							// on every copy.
							wand = new LVWandHD(curList[index].StartY,
								curList[index].EndY,
								curList[index].StartBarsAgo,
								curList[index].EndBarsAgo,
								curList[index].StartTime,
								curList[index].EndTime);

							wand.ColorModeInUse = curList[index].ColorModeInUse;
							wand.ExpandDownInUse = curList[index].ExpandDownInUse;
							wand.ExpandRightInUse = curList[index].ExpandRightInUse;
							wand.InformationInUse = curList[index].InformationInUse;
							wand.OpacityModeInUse = curList[index].OpacityModeInUse;
							wand.TraceAllowedInUse = curList[index].TraceAllowedInUse;
							wand.GrowInUse = curList[index].GrowInUse;
							wand.WithinWand = false;
							wand.HideAll = curList[index].HideAll;

							wandBars.Add(wand);
						}

						for (index = 0; index < wandBars.Count; index++)
						{
							wandBars[index].Draw = true;

							// Offsets are rederived from the stored times against this chart; for
							// example, CurrentBars[0] = 498 and GetBar returning 490 gives 8 bars
							// ago.
							startOffset = CurrentBars[0] - BarsArray[0].GetBar(wandBars[index].StartTime);
							wandBars[index].StartBarsAgo = startOffset;

							endOffset = CurrentBars[0] - BarsArray[0].GetBar(wandBars[index].EndTime);
							wandBars[index].EndBarsAgo = endOffset;

							// At the edge offsets (0 is the newest bar, CurrentBars[0] the
							// oldest), the wand is hidden if its stored time is later, or earlier,
							// than the current bar's time; only the first matching case is checked
							// per wand.
							if (startOffset == 0)
							{
								if (wandBars[index].StartTime.CompareTo(Times[0][0]) > 0)
									wandBars[index].Draw = false;
							}
							else if (startOffset == CurrentBars[0])
							{
								if (wandBars[index].StartTime.CompareTo(Times[0][0]) < 0)
									wandBars[index].Draw = false;
							}
							else if (endOffset == 0)
							{
								if (wandBars[index].EndTime.CompareTo(Times[0][0]) > 0)
									wandBars[index].Draw = false;
							}
							else if (endOffset == CurrentBars[0])
							{
								if (wandBars[index].EndTime.CompareTo(Times[0][0]) < 0)
									wandBars[index].Draw = false;
							}
						}
					}
				}

				if (wandBars != null && !Historical)
				{
					for (index = 0; index < wandBars.Count; index++)
					{
						if (FirstTickOfBar)
						{
							// On a new bar, a wand ending on the newest bar keeps its right edge
							// there unless width is locked, widening by one bar at the start;
							// other wands shift back one bar at both edges so they stay over the
							// same bars, and their times are reread from the new offsets.
							if (!wandLockWidth && wandBars[index].EndBarsAgo == 0)
							{
								wandBars[index].StartBarsAgo++;
								wandBars[index].StartTime = Times[0][wandBars[index].StartBarsAgo];
								wandBars[index].EndBarsAgo = 0;
								wandBars[index].EndTime = Times[0][wandBars[index].EndBarsAgo];
							}
							else if (wandBars[index].EndBarsAgo != 0)
							{
								wandBars[index].StartBarsAgo++;
								wandBars[index].EndBarsAgo++;
								wandBars[index].StartTime = Times[0][wandBars[index].StartBarsAgo];
								wandBars[index].EndTime = Times[0][wandBars[index].EndBarsAgo];
							}
						}

						// Unless height is locked, a wand ending on the current bar grows to take
						// in that bar's high and low, with StartY as top and EndY as bottom.
						if (!wandLockHeight && wandBars[index].EndBarsAgo == 0)
						{
							if (wandBars[index].StartY < Highs[0][0])
								wandBars[index].StartY = Highs[0][0];

							if (wandBars[index].EndY > Lows[0][0])
								wandBars[index].EndY = Lows[0][0];
						}
					}
				}
			}

			if (samples == null)
				samples = new List<WelvaVioHD.AccumulatorHost>();

			// A slot is appended on every new primary bar, historical or not, so sample indexes
			// follow CurrentBars[0].
			if (BarsInProgress == 0 && FirstTickOfBar)
			{
				samples.Add(new WelvaVioHD.AccumulatorHost());
				currentSample = new WelvaVioHD.AccumulatorHost();

				// The guard keeps index CurrentBars − 1 inside samples and requires at least one
				// level before the range is set.
				if (useHistorical && Historical
					&& CurrentBars[BarsInProgress] > 2
					&& CurrentBars[BarsInProgress] <= samples.Count
					&& GetLevelCount(samples[CurrentBars[BarsInProgress] - 1]) > 0)
				{
					SetSampleRange(samples[CurrentBars[BarsInProgress] - 1],
						Instrument.MasterInstrument.Round2TickSize(Lows[BarsInProgress][0]),
						Instrument.MasterInstrument.Round2TickSize(Highs[BarsInProgress][0]));
				}
			}

			// Without useHistorical, historical bars accumulate nothing, yet slots were still
			// appended above.
			if (!useHistorical && Historical)
				return;

			if (BarsInProgress == 0 && FirstTickOfBar)
			{
				totalVolume = 0;
				downVolume = 0;
				barVolumeSoFar = 0;
			}

			if (useHistorical)
			{
				if (BarsInProgress == 1)
				{
					previousTickPrice = lastTickPrice;
					lastTickPrice = Closes[BarsInProgress][0];

					// An unchanged price keeps the previous direction; while tickDirection is
					// neither UP nor DOWN, an unchanged price adds nothing.
					if (lastTickPrice > previousTickPrice || (lastTickPrice == previousTickPrice && tickDirection == WelvaVioTickDirectionHD.UP))
					{
						totalVolume += (long)Volumes[BarsInProgress][0];
						tickDirection = WelvaVioTickDirectionHD.UP;
					}
					else if (lastTickPrice < previousTickPrice || (lastTickPrice == previousTickPrice && tickDirection == WelvaVioTickDirectionHD.DOWN))
					{
						downVolume += (long)Volumes[BarsInProgress][0];
						tickDirection = WelvaVioTickDirectionHD.DOWN;
					}
				}
			}
			else if (!Historical)
			{
				previousTickPrice = lastTickPrice;
				lastTickPrice = Close[0];

				if (lastTickPrice > previousTickPrice || (lastTickPrice == previousTickPrice && tickDirection == WelvaVioTickDirectionHD.UP))
				{
					// In real time Volume[0] is the bar's running total, so subtracting the last
					// stored total leaves this tick's share; for example, 1200 then 1250 adds 50.
					totalVolume += (long)(Volume[0] - barVolumeSoFar);
					tickDirection = WelvaVioTickDirectionHD.UP;
				}
				else if (lastTickPrice < previousTickPrice || (lastTickPrice == previousTickPrice && tickDirection == WelvaVioTickDirectionHD.DOWN))
				{
					downVolume += (long)(Volume[0] - barVolumeSoFar);
					tickDirection = WelvaVioTickDirectionHD.DOWN;
				}
			}

			if (useHistorical)
			{
				if (BarsInProgress == 1)
				{
					// Accumulation waits until series 0 has at least three bars.
					if (CurrentBars[0] < 2)
						return;

					sampleIndex = CurrentBars[0];

					// A series-1 bar stamped with the current primary bar's time goes into the
					// previous bar's sample; in real time the slot below CurrentBars[0] is used.
					if (Historical && Times[0][0] == Times[1][0])
						sampleIndex = CurrentBars[0] - 1;

					if (!Historical)
						sampleIndex--;

					// VOLUME mode adds the tick's volume to its bin, otherwise a count of one; the
					// last argument is the volume when weightSdUpDown is set, else 1.
					if (dataSourceType == WelvaVioDataSourceTypeHD.VOLUME)
						AddToSample(samples[sampleIndex], BinMidpoint(Closes[BarsInProgress][0], binSize), (long)Volumes[BarsInProgress][0], tickDirection, weightSdUpDown ? (long)Volumes[BarsInProgress][0] : 1L);
					else
						AddToSample(samples[sampleIndex], BinMidpoint(Closes[BarsInProgress][0], binSize), 1L, tickDirection, weightSdUpDown ? (long)Volumes[BarsInProgress][0] : 1L);
				}

				if (BarsInProgress == 0)
				{
					if (!Historical)
					{
						if (useTickDirection)
							useTickDirection = false;
					}
					else if (CurrentBars[BarsInProgress] > 2)
					{
						// The loop runs only for cnt = 1, giving the sample at CurrentBars − 1 the
						// current bar's low and high (offset cnt − 1 = 0).
						for (cnt = 1; cnt < 2; cnt++)
						{
							if (CurrentBars[BarsInProgress] - cnt < samples.Count
								&& GetLevelCount(samples[CurrentBars[BarsInProgress] - cnt]) > 0)
							{
								SetSampleRange(samples[CurrentBars[BarsInProgress] - cnt], Lows[BarsInProgress][cnt - 1], Highs[BarsInProgress][cnt - 1]);
							}
						}
					}
				}
			}
			else if (!Historical)
			{
				// samples[CurrentBar − 1] needs CurrentBar to be at least 1.
				if (CurrentBar < 1)
					return;

				if (dataSourceType == WelvaVioDataSourceTypeHD.VOLUME)
					AddToSample(samples[CurrentBar - 1], BinMidpoint(Close[0], binSize), (long)(Volume[0] - barVolumeSoFar), tickDirection, weightSdUpDown ? (long)(Volume[0] - barVolumeSoFar) : 1L);
				else
					AddToSample(samples[CurrentBar - 1], BinMidpoint(Close[0], binSize), 1L, tickDirection, weightSdUpDown ? (long)(Volume[0] - barVolumeSoFar) : 1L);
			}

			// Stored after accumulating, so the next tick of this bar subtracts it; it is reset to
			// 0 on each new bar above.
			if (BarsInProgress == 0)
				barVolumeSoFar = (long)Volume[0];
		}
	}
}
