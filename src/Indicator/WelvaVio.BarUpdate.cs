#region Using declarations
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using NinjaTrader.Cbi;
using NinjaTrader.Data;
using NinjaTrader.Gui.Chart;
#endregion

namespace NinjaTrader.Indicator
{
    public partial class WelvaVio : Indicator
    {
        public WelvaVio()
        {
            RunStartupTasks();

            useSecondarySd = false;
            dataSourceType = WelvaVioDataSourceType.VOC;
            ticksPerBin = 1;
            pctOfVolumeInVa = 70d;
            borderColor = GetDeepSkyBlue();
            highlightColor = GetYellow();
            areaColor = GetSilver();
            altAreaColor = GetDimGray();
            textColor = GetLightGray();
            textFont = new Font("Arial", 8f);
            labelFont = new Font("Arial", 7f);
            pocColor = GetFirebrick();
            pocHistColor = GetFirebrick();
            pocTextColor = GetFirebrick();
            pocWidth = 2;
            pocDashStyle = DashStyle.Solid;
            vahColor = GetYellow();
            vahHistColor = GetYellow();
            vahTextColor = GetYellow();
            vahWidth = 1;
            vahDashStyle = DashStyle.Dash;
            valColor = GetYellow();
            valHistColor = GetYellow();
            valTextColor = GetYellow();
            valWidth = 1;
            valDashStyle = DashStyle.Dash;
            upColor = GetGreen();
            downColor = GetFirebrick();
            displayControlsOn = true;
            areaOpacityValue = WelvaVioOpacity.AUTO;
            valueAreaExpandMode = WelvaVioVAExpToggle.STANDARD;
            colorModeSetting = WelvaVioColorMode.COLOR;
            infoDisplayValue = WelvaVioDisplayToggle.DISPLAYED;
            ratioDisplayValue = WelvaVioDisplayToggle.DISPLAYED;
            tracerDisplayValue = WelvaVioDisplayToggle.DISPLAYED;
            histExpandModeValue = WelvaVioHistExpToggle.STANDARD;
            allowShiftKey = true;
            removePlacement = WelvaVioRemovePlacement.UPPER_RIGHT;
            positivePercent = 10;
            negativePercent = 10;
            neutralPercent = 10;
            drawStep = -1;
        }

        protected override void OnBarUpdate()
        {
            List<LVWand> curList;
            LVWand wand;
            int index;

            if (!IsLicenseValid())
                return;

            if (BarsInProgress == 0)
            {
                if (wands == null && CurrentBars[0] == BarsArray[0].Count - (CalculateOnBarClose ? 2 : 1))
                {
                    curList = Indicator.gLVWandManager.GetWands(Instrument.FullName);
                    wands = new List<LVWand>();

                    if (curList != null && curList.Count > 0)
                    {
                        for (index = 0; index < curList.Count; index++)
                        {
                            wand = new LVWand(curList[index].StartY, curList[index].EndY, curList[index].StartBarsAgo, curList[index].EndBarsAgo, curList[index].StartTime, curList[index].EndTime);
                            wand.ColorModeInUse = curList[index].ColorModeInUse;
                            wand.ExpandDownInUse = curList[index].ExpandDownInUse;
                            wand.ExpandRightInUse = curList[index].ExpandRightInUse;
                            wand.InformationInUse = curList[index].InformationInUse;
                            wand.OpacityModeInUse = curList[index].OpacityModeInUse;
                            wand.TraceAllowedInUse = curList[index].TraceAllowedInUse;
                            wand.GrowInUse = curList[index].GrowInUse;
                            wand.WithinWand = false;
                            wand.HideAll = curList[index].HideAll;
                            wands.Add(wand);
                        }

                        for (index = 0; index < wands.Count; index++)
                        {
                            wands[index].StartBarsAgo = CurrentBars[0] - BarsArray[0].GetBar(wands[index].StartTime);
                            wands[index].EndBarsAgo = CurrentBars[0] - BarsArray[0].GetBar(wands[index].EndTime);

                        }
                    }
                }

                if (wands != null && !Historical)
                {
                    for (index = 0; index < wands.Count; index++)
                    {
                        if (FirstTickOfBar)
                        {
                            if (!wandLockWidth && wands[index].EndBarsAgo == 0)
                            {
                                wands[index].StartBarsAgo++;
                                wands[index].StartTime = Times[0][wands[index].StartBarsAgo];
                                wands[index].EndTime = Times[0][0];
                            }
                            else if (wands[index].EndBarsAgo != 0)
                            {
                                wands[index].StartBarsAgo++;
                                wands[index].EndBarsAgo++;
                                wands[index].StartTime = Times[0][wands[index].StartBarsAgo];
                                wands[index].EndTime = Times[0][wands[index].EndBarsAgo];
                            }
                        }

                        if (!wandLockHeight && wands[index].EndBarsAgo == 0)
                        {
                            wands[index].StartY = Math.Max(wands[index].StartY, Highs[0][0]);
                            wands[index].EndY = Math.Min(wands[index].EndY, Lows[0][0]);
                        }
                    }
                }

                if (FirstTickOfBar)
                {
                    volumeBars.Add(new BucketAccessors());
                    barVolumeSoFar = 0;
                }
                barDirections.Set(Closes[0][0] > Opens[0][0] ? 1d : Closes[0][0] < Opens[0][0] ? -1d : 0d);
            }

            if (!Historical)
            {
                // a live tick adds its own volume at its own price
                if (BarsInProgress != 0 || CurrentBar < 1)
                    return;
                previousTickPrice = lastTickPrice;
                lastTickPrice = Close[0];
                if (lastTickPrice > previousTickPrice)
                    tickDirection = WelvaVioTickDirection.UP;
                else if (lastTickPrice < previousTickPrice)
                    tickDirection = WelvaVioTickDirection.DOWN;
                long volume = (long)Volume[0] - barVolumeSoFar;
                volumeBars[CurrentBar - 1].AddTick(BinMidpoint(Close[0], binSize), volume, tickDirection, weightSdUpDown ? volume : 1L);
                barVolumeSoFar = (long)Volume[0];
                return;
            }

            // history: each bar of the series LV_UseSecondarySD selects fills its chart bar's bins
            bool secondary = useSecondarySd && BarsArray.Length > 1;
            if (BarsInProgress != (secondary ? 1 : 0) || CurrentBars[0] < 0)
                return;
            index = secondary ? CurrentBars[0] - (Times[0][0] == Times[1][0] ? 1 : 0) : CurrentBars[0] - 1;
            if (index >= 0)
                AddBarVolume(volumeBars[index]);
        }

        /// <summary>
        /// Adds the volume of the bar in progress to its bins, as the histogram data source says
        /// </summary>
        private void AddBarVolume(BucketAccessors bar)
        {
            double close = Closes[BarsInProgress][0];
            long volume = (long)Volumes[BarsInProgress][0];
            WelvaVioTickDirection direction = close >= Opens[BarsInProgress][0] ? WelvaVioTickDirection.UP : WelvaVioTickDirection.DOWN;

            if (dataSourceType == WelvaVioDataSourceType.VOC)
            {
                bar.AddTick(BinMidpoint(close, binSize), volume, direction, weightSdUpDown ? volume : 1L);
                return;
            }

            double low = BinMidpoint(Lows[BarsInProgress][0], binSize);
            double high = BinMidpoint(Highs[BarsInProgress][0], binSize);
            int bins = 0;
            for (double price = low; price <= high; price = RoundToTickSize(GetMasterInstrument(GetInstrument(this)), price + binSize))
                bins++;

            int bin = 0;
            for (double price = low; price <= high; price = RoundToTickSize(GetMasterInstrument(GetInstrument(this)), price + binSize), bin++)
            {
                long binVolume;
                if (dataSourceType == WelvaVioDataSourceType.TPO)
                    binVolume = 1L;
                else if (dataSourceType == WelvaVioDataSourceType.VTPO)
                    binVolume = volume;
                else
                    binVolume = volume / bins + (bin < volume % bins ? 1L : 0L);
                bar.AddTick(price, binVolume, direction, weightSdUpDown ? binVolume : 1L);
            }
        }
    }
}
