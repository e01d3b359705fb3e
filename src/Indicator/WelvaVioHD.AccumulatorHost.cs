#region Using declarations
using System;
using System.Collections.Generic;
using System.Drawing.Drawing2D;
using System.Xml.Serialization;
using NinjaTrader.Cbi;
using NinjaTrader.Data;
using NinjaTrader.Gui.Chart;
#endregion

namespace NinjaTrader.Indicator
{
    public partial class WelvaVioHD : Indicator
    {
        private partial class AccumulatorHost
        {
            /// <summary>
            /// Price levels, kept in ascending price order by the re-sort in AddTick. Each exact
            /// price has at most one record, because AddTick merges into an existing match found by
            /// IndexOfPrice.
            /// </summary>
            private List<TradeRecord> levels;

            /// <summary>
            /// Running sum of every volume passed to AddTick. UpdateVolumeRatios hands it to each
            /// record's ComputeRatio.
            /// </summary>
            private long totalVolume;

            public AccumulatorHost()
            {
                levels = new List<TradeRecord>();
                totalVolume = 0L;
            }

            public int GetEntryCount()
            {
                return levels.Count;
            }

            /// <summary>
            /// Merges a tick into the record for its price, or appends a new record, then re-sorts
            /// and recomputes every ratio against the updated total. Sorting after each append
            /// keeps index order equal to price order, which the range methods rely on. Example:
            /// ticks at 10.5 (vol 3) then 10.25 (vol 2) leave levels [10.25, 10.5] and totalVolume
            /// 5.
            /// </summary>
            public void AddTick(double value, long volume, WelvaVioTickDirectionHD direction, long directionalVolume)
            {
                int index = IndexOfPrice(value);
                if (index != -1)
                {
                    levels[index].AddAndAccumulate(volume, direction, directionalVolume);
                }
                else
                {
                    AddTrade(value, volume, direction, directionalVolume);
                }
                // The total is raised before ratios are recomputed, so the new volume is already
                // in the figure passed to ComputeRatio.
                totalVolume += volume;
                SortTrades();
                UpdateVolumeRatios();
            }

            /// <summary>
            /// Picks the level with the highest ratio. Because the comparison is strict, ties keep
            /// the earlier, lower price, and if no ratio is above zero, index 0 (the lowest price)
            /// is returned. At least one level must exist, since levels[peakIndex] is always read.
            /// </summary>
            public double FindPeakPrice()
            {
                int peakIndex = 0;
                float peakRatio = 0f;
                for (int t = 0; t < levels.Count; t++)
                {
                    if (levels[t].GetRatio() > peakRatio)
                    {
                        peakIndex = t;
                        peakRatio = levels[t].GetRatio();
                    }
                }
                return levels[peakIndex].GetPrice();
            }

            /// <summary>
            /// Runs the same scan, limited to prices from value up to maxValue inclusive. It
            /// returns 0.0 when no level in that band has a ratio above zero.
            /// </summary>
            public double FindPeakPriceInRange(double value, double maxValue)
            {
                int bestIndex = -1;
                float bestRatio = 0f;
                for (int t = 0; t < levels.Count; t++)
                {
                    if (levels[t].GetPrice() > maxValue)
                        continue;
                    if (levels[t].GetPrice() >= value && levels[t].GetRatio() > bestRatio)
                    {
                        bestIndex = t;
                        bestRatio = levels[t].GetRatio();
                    }
                }
                if (bestIndex != -1)
                    return levels[bestIndex].GetPrice();
                return 0.0;
            }

            public float GetVolumeRatioAtPrice(double value)
            {
                int index = IndexOfPrice(value);
                if (index == -1)
                {
                    return 0f;
                }
                return levels[index].GetRatio();
            }

            private void AddTrade(double value, long volume, WelvaVioTickDirectionHD direction, long directionalVolume)
            {
                levels.Add(new TradeRecord(value, volume, direction, directionalVolume));
            }

            /// <summary>
            /// Linear search using exact double equality, so a price must match exactly to reach an
            /// existing record. A value that differs only by rounding becomes a separate level in
            /// AddTick.
            /// </summary>
            public int IndexOfPrice(double value)
            {
                for (int i = 0; i < levels.Count; i++)
                {
                    if (levels[i].GetPrice() == value)
                    {
                        return i;
                    }
                }
                return -1;
            }

            public void UpdateVolumeRatios()
            {
                for (int t = 0; t < levels.Count; t++)
                {
                    levels[t].ComputeRatio(totalVolume);
                }
            }

            /// <summary>
            /// Clears the counter on every level. The counters are changed only through this method
            /// and the two methods below; volumes and ratios are untouched.
            /// </summary>
            public void ResetTickCounts()
            {
                for (int i = 0; i < levels.Count; i++)
                {
                    levels[i].SetCounter(0);
                }
            }

            /// <summary>
            /// Does nothing when the price has no level, so counters exist only for prices already
            /// added through AddTick.
            /// </summary>
            public void AdvanceTickCountAtPrice(double value)
            {
                int index = IndexOfPrice(value);
                if (index != -1)
                {
                    levels[index].AdvanceCounter();
                }
            }

            public void SetTickCountAtPrice(double value, int count)
            {
                int index = IndexOfPrice(value);
                if (index != -1)
                {
                    levels[index].SetCounter(count);
                }
            }

            public int GetTickCountAtPrice(double value)
            {
                int index = IndexOfPrice(value);
                if (index == -1)
                {
                    return 0;
                }
                return levels[index].GetCounter();
            }

            /// <summary>
            /// Sorts ascending by price. List.Sort is not stable, but prices are unique here, so
            /// the resulting order is fully determined.
            /// </summary>
            private void SortTrades()
            {
                levels.Sort((TradeRecord left, TradeRecord right) => left.GetPrice().CompareTo(right.GetPrice()));
            }

            /// <summary>
            /// Like the other per-price getters, this returns zero for a price with no level
            /// instead of failing.
            /// </summary>
            public long GetVolumeAtPrice(double value)
            {
                int index = IndexOfPrice(value);
                if (index == -1)
                {
                    return 0L;
                }
                return levels[index].GetTotalVolume();
            }

            public long GetTradeCountAtPrice(double value)
            {
                int index = IndexOfPrice(value);
                if (index == -1)
                {
                    return 0L;
                }
                return levels[index].GetLevelCount();
            }

            public long GetBuyVolumeAtPrice(double value)
            {
                int index = IndexOfPrice(value);
                if (index == -1)
                {
                    return 0L;
                }
                return levels[index].GetUpVolume();
            }

            public long GetSellVolumeAtPrice(double value)
            {
                int index = IndexOfPrice(value);
                if (index == -1)
                {
                    return 0L;
                }
                return levels[index].GetDownVolume();
            }

            /// <summary>
            /// Share of buy volume within directional volume across all levels; only up and down
            /// volumes are counted, not total volume. Example: up 30 and down 10 give 30 / 40 =
            /// 0.75.
            /// </summary>
            public float GetBuyVolumeShare()
            {
                long buyVolume = 0L, sellVolume = 0L;
                for (int t = 0; t < levels.Count; t++)
                {
                    buyVolume += levels[t].GetUpVolume();
                    sellVolume += levels[t].GetDownVolume();
                }
                return (float)buyVolume / (buyVolume + sellVolume);
            }

            /// <summary>
            /// Sums directional volume from the level at value through the level at prevValue. A
            /// bound with no exact level falls back to the first or last index, widening the range
            /// to that end of the list. Because levels are ascending, value should be the lower
            /// price; if its index is above prevValue's, the loop sums nothing.
            /// </summary>
            public float GetBuyVolumeShareInRange(double value, double prevValue)
            {
                int firstIndex = -1;
                int lastIndex = levels.Count - 1;
                long buyVolume = 0L;
                long sellVolume = 0L;
                levels[0].GetPrice();
                levels[levels.Count - 1].GetPrice();
                firstIndex = IndexOfPrice(value);
                if (firstIndex == -1)
                {
                    firstIndex = 0;
                }
                lastIndex = IndexOfPrice(prevValue);
                if (lastIndex == -1)
                {
                    lastIndex = levels.Count - 1;
                }
                for (int t = firstIndex; t <= lastIndex; t++)
                {
                    buyVolume += levels[t].GetUpVolume();
                    sellVolume += levels[t].GetDownVolume();
                }
                return (float)buyVolume / (buyVolume + sellVolume);
            }

            /// <summary>
            /// Recomputes ratios against only the volume between lower and upper. All ratios are
            /// reset first, and then only levels priced inside the band get ComputeRatio with the
            /// band's summed volume. Example: levels 10 (vol 4), 11 (vol 6) and 12 (vol 10) with
            /// band 10..11 give vol 10, so 10 and 11 are rated against 10 while 12 stays reset.
            /// </summary>
            public void UpdateVolumeRatiosInRange(double lower, double upper)
            {
                int firstIndex = -1;
                int lastIndex = levels.Count - 1;
                long vol = 0L;
                levels[0].GetPrice();
                levels[levels.Count - 1].GetPrice();
                firstIndex = IndexOfPrice(lower);
                if (firstIndex == -1)
                {
                    firstIndex = 0;
                }
                lastIndex = IndexOfPrice(upper);
                if (lastIndex == -1)
                {
                    lastIndex = levels.Count - 1;
                }
                for (int w = firstIndex; w <= lastIndex; w++)
                {
                    vol += levels[w].GetTotalVolume();
                }
                // Resetting every level, not just the band, means levels outside the band keep no
                // ratio left over from an earlier computation.
                for (int w = 0; w < levels.Count; w++)
                {
                    levels[w].ResetRatio();
                }
                for (int w = firstIndex; w <= lastIndex; w++)
                {
                    // The index range can reach the list ends when a bound has no exact level.
                    // This price check keeps levels outside [lower, upper] from getting a ratio,
                    // even though their volume may already be in vol.
                    if (levels[w].GetPrice() <= upper && levels[w].GetPrice() >= lower)
                    {
                        levels[w].ComputeRatio(vol);
                    }
                }
            }

            private partial class TradeRecord
            {
                /// <summary>
                /// Per-price state read and updated only through the record's methods called above.
                /// AccumulatorHost never touches these fields directly.
                /// </summary>
                private double price;
                private long totalVolume;
                private long upVolume;
                private long downVolume;
                private int count;
                private float ratio;
                private long tradeCount;
            }
        }
    }
}
