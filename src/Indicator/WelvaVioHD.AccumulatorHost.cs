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
            private List<TradeRecord> levels;

            private long minimumVolume;

            public AccumulatorHost()
            {
                levels = new List<TradeRecord>();
                minimumVolume = 0L;
            }

            public int GetEntryCount()
            {
                return levels.Count;
            }

            public void AddTick(double value, long volume, WelvaVioTickDirectionHD td, long iiVol)
            {
                int index = IndexOfPrice(value);
                if (index != -1)
                {
                    levels[index].AddAndAccumulate(volume, td, iiVol);
                }
                else
                {
                    AddTrade(value, volume, td, iiVol);
                }
                minimumVolume += volume;
                SortTrades();
                ApplyVolumeThreshold();
            }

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

            public double FindFirstPriceAtOrAbove(double value, double iethreshold)
            {
                int bestIndex = -1;
                float bestRatio = 0f;
                for (int t = 0; t < levels.Count; t++)
                {
                    if (levels[t].GetPrice() > iethreshold)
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

            public float GetVolumeAtPrice(double value)
            {
                int index = IndexOfPrice(value);
                if (index == -1)
                {
                    return 0f;
                }
                return levels[index].GetRatio();
            }

            private void AddTrade(double value, long volume, WelvaVioTickDirectionHD td, long iiVol)
            {
                TradeRecord item = new TradeRecord(value, volume, td, iiVol);
                levels.Add(item);
            }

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

            public void ApplyVolumeThreshold()
            {
                for (int t = 0; t < levels.Count; t++)
                {
                    levels[t].ComputeRatio(minimumVolume);
                }
            }

            public void ClearTradeCounts()
            {
                for (int i = 0; i < levels.Count; i++)
                {
                    levels[i].SetCounter(0);
                }
            }

            public void ResetPriceBucket(double value)
            {
                int index = IndexOfPrice(value);
                if (index != -1)
                {
                    levels[index].AdvanceCounter();
                }
            }

            public void SetCountAtPrice(double value, int iewgt)
            {
                int index = IndexOfPrice(value);
                if (index != -1)
                {
                    levels[index].SetCounter(iewgt);
                }
            }

            public int GetCountAtPrice(double value)
            {
                int index = IndexOfPrice(value);
                if (index == -1)
                {
                    return 0;
                }
                return levels[index].GetCounter();
            }

            private void SortTrades()
            {
                levels.Sort((TradeRecord left, TradeRecord right) => left.GetPrice().CompareTo(right.GetPrice()));
            }

            public long GetTimestampAtPrice(double value)
            {
                int index = IndexOfPrice(value);
                if (index == -1)
                {
                    return 0L;
                }
                return levels[index].GetTotal();
            }

            public long GetTotalVolumeAtPrice(double value)
            {
                int index = IndexOfPrice(value);
                if (index == -1)
                {
                    return 0L;
                }
                return levels[index].GetTradeCount();
            }

            public long GetBuyVolumeAtPrice(double value)
            {
                int index = IndexOfPrice(value);
                if (index == -1)
                {
                    return 0L;
                }
                return levels[index].GetDownVolume();
            }

            public long GetSellVolumeAtPrice(double value)
            {
                int index = IndexOfPrice(value);
                if (index == -1)
                {
                    return 0L;
                }
                return levels[index].GetUpVolume();
            }

            public float GetBuyVolumeShare()
            {
                long buyVolume = 0L, sellVolume = 0L;
                for (int t = 0; t < levels.Count; t++)
                {
                    buyVolume += levels[t].GetDownVolume();
                    sellVolume += levels[t].GetUpVolume();
                }
                return (float)buyVolume / (buyVolume + sellVolume);
            }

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
                    buyVolume += levels[t].GetDownVolume();
                    sellVolume += levels[t].GetUpVolume();
                }
                return (float)buyVolume / (buyVolume + sellVolume);
            }

            public void SetVolumeInRange(double lower, double upper)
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
                    vol += levels[w].GetTotal();
                }
                for (int w = 0; w < levels.Count; w++)
                {
                    levels[w].ResetRatio();
                }
                for (int w = firstIndex; w <= lastIndex; w++)
                {
                    if (levels[w].GetPrice() <= upper && levels[w].GetPrice() >= lower)
                    {
                        levels[w].ComputeRatio(vol);
                    }
                }
            }

            private partial class TradeRecord
            {
                private double price;
                private long buyVolume;
                private long downVolume;
                private long timestamp;
                private int count;
                private float ratio;
                private long total;
            }
        }
    }
}
