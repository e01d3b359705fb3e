/*
 * Keeps per-price volume records for the indicator and the state of a selectable chart region.
 * Each TickEntry holds a price, a total volume, up and down volumes split by tick direction, a
 * counter that cycles through 0, 1 and 2, and a ratio of its total to a volume passed in by the
 * caller. Code outside reaches entries only through the static BucketAccessors methods. These take
 * plain object references and cast them to TickEntry or List<TickEntry>, so any other object
 * passed in throws InvalidCastException. The ratio is stored, not derived, and changes only when
 * UpdateVolumeRatio or ResetVolumeRatio runs. LVWand holds a region's price span, bar offsets,
 * times and on-screen hit rectangles, and Update puts its endpoints in a fixed order.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Xml.Serialization;
using NinjaTrader.Gui.Chart;

namespace NinjaTrader.Indicator
{
    public partial class WelvaVio : Indicator
    {
        private partial class BucketAccessors
        {
            /// <summary>
            /// Empties the list in place, so every holder of this same list reference sees it empty
            /// afterwards.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static void ClearBuckets(object buckets)
            {
                ((List<TickEntry>)buckets).Clear();
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static long ReadTotalVolume(object entry)
            {
                return ((TickEntry)entry).GetTotalVolume();
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static void AddToTotalVolume(object entry, long volume)
            {
                ((TickEntry)entry).AddTotalVolume(volume);
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static long ReadUpVolume(object entry)
            {
                return ((TickEntry)entry).GetUpVolume();
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static void AddToUpVolume(object entry, long volume)
            {
                ((TickEntry)entry).AddUpVolume(volume);
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static long ReadDownVolume(object entry)
            {
                return ((TickEntry)entry).GetDownVolume();
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static void AddToDownVolume(object entry, long volume)
            {
                ((TickEntry)entry).AddDownVolume(volume);
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static void RemoveBucketAt(object buckets, int index)
            {
                ((List<TickEntry>)buckets).RemoveAt(index);
            }

            /// <summary>
            /// Adds volume to the entry's total and tickVolume to only one side. The two amounts
            /// are separate arguments, so the total need not equal up plus down.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static void AddTradeVolume(object entry, long volume, WelvaVioTickDirection direction, long tickVolume)
            {
                ((TickEntry)entry).RecordTrade(volume, direction, tickVolume);
            }

            /// <summary>
            /// Overwrites the total and one side and leaves the other side as it was. For example,
            /// an entry with up 40 and down 25, given volume 90, DOWN and 30, ends with total 90,
            /// up 40 and down 30.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static void ReplaceTradeVolume(object entry, long volume, WelvaVioTickDirection direction, long tickVolume)
            {
                ((TickEntry)entry).ReplaceTrade(volume, direction, tickVolume);
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static float ReadVolumeRatio(object entry)
            {
                return ((TickEntry)entry).GetVolumeRatio();
            }

            /// <summary>
            /// The volume passed in is the divisor. For example, a total of 300 with 1200 passed in
            /// stores 0.25.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static void ApplyVolumeRatio(object entry, long volume)
            {
                ((TickEntry)entry).UpdateVolumeRatio(volume);
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static void ApplyTickCount(object entry, int count)
            {
                ((TickEntry)entry).SetTickCount(count);
            }

            /// <summary>
            /// Each call moves the counter one step through 0, 1, 2 and back to 0.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static void AdvanceTickCounter(object entry)
            {
                ((TickEntry)entry).AdvanceTickCount();
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static int ReadTickCount(object entry)
            {
                return ((TickEntry)entry).GetTickCount();
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static void ResetVolumeRatio(object entry)
            {
                ((TickEntry)entry).ResetVolumeRatio();
            }

            /// <summary>
            /// Holds one price level. The price is set only by a constructor and has no setter,
            /// while the volumes, counter and ratio change through the methods below.
            /// </summary>
            private class TickEntry
            {
                private double price;
                /// <summary>
                /// Changed by the trade and total methods independently of upVolume and downVolume,
                /// so it is not kept equal to their sum.
                /// </summary>
                private long totalVolume;
                private long upVolume;
                private long downVolume;
                /// <summary>
                /// Kept in 0..2 only by AdvanceTickCount. SetTickCount stores any value as given.
                /// </summary>
                private int tickCount;
                /// <summary>
                /// Holds the last value computed by UpdateVolumeRatio, or 0 after a reset or
                /// construction.
                /// </summary>
                private float volumeRatio;

                [MethodImpl(MethodImplOptions.NoInlining)]
                public TickEntry(double price, long totalVolume)
                {
                    this.price = price;
                    this.totalVolume = totalVolume;
                    tickCount = 0;
                    volumeRatio = 0f;
                    upVolume = 0L;
                    downVolume = 0L;
                }

                /// <summary>
                /// Same as the two-argument constructor, then seeds one side with tickVolume. This
                /// mirrors RecordTrade on a fresh entry, except that totalVolume is set rather than
                /// added to.
                /// </summary>
                [MethodImpl(MethodImplOptions.NoInlining)]
                public TickEntry(double price, long totalVolume, WelvaVioTickDirection direction, long tickVolume)
                {
                    this.price = price;
                    this.totalVolume = totalVolume;
                    tickCount = 0;
                    volumeRatio = 0f;
                    upVolume = 0L;
                    downVolume = 0L;
                    AddTickVolume(direction, tickVolume);
                }

                [MethodImpl(MethodImplOptions.NoInlining)]
                public double GetPrice()
                {
                    return price;
                }

                [MethodImpl(MethodImplOptions.NoInlining)]
                public void AddTickVolume(WelvaVioTickDirection direction, long volume)
                {
                    // Any direction other than DOWN counts as up, so every non-DOWN enum value
                    // adds to upVolume.
                    if (direction != WelvaVioTickDirection.DOWN)
                    {
                        upVolume += volume;
                    }
                    else
                    {
                        downVolume += volume;
                    }
                }

                [MethodImpl(MethodImplOptions.NoInlining)]
                public void RecordTrade(long volume, WelvaVioTickDirection direction, long tickVolume)
                {
                    totalVolume += volume;
                    AddTickVolume(direction, tickVolume);
                }

                [MethodImpl(MethodImplOptions.NoInlining)]
                public void SetTickVolume(WelvaVioTickDirection direction, long volume)
                {
                    // Uses the same split as AddTickVolume, but assigns instead of adding.
                    if (direction != WelvaVioTickDirection.DOWN)
                    {
                        upVolume = volume;
                    }
                    else
                    {
                        downVolume = volume;
                    }
                }

                [MethodImpl(MethodImplOptions.NoInlining)]
                public void ReplaceTrade(long volume, WelvaVioTickDirection direction, long tickVolume)
                {
                    totalVolume = volume;
                    SetTickVolume(direction, tickVolume);
                }

                [MethodImpl(MethodImplOptions.NoInlining)]
                public void AddTotalVolume(long volume)
                {
                    totalVolume += volume;
                }

                [MethodImpl(MethodImplOptions.NoInlining)]
                public void AddUpVolume(long volume)
                {
                    upVolume += volume;
                }

                [MethodImpl(MethodImplOptions.NoInlining)]
                public void AddDownVolume(long volume)
                {
                    downVolume += volume;
                }

                [MethodImpl(MethodImplOptions.NoInlining)]
                public void UpdateVolumeRatio(long volume)
                {
                    // Returns 0 when either side is zero, so no division by zero happens and an
                    // empty entry never shows a ratio. Negative values are not checked and produce
                    // negative ratios.
                    if (totalVolume == 0 || volume == 0)
                    {
                        volumeRatio = 0f;
                        return;
                    }
                    // Both longs are converted to float before dividing, so very large volumes can
                    // lose precision in the result.
                    volumeRatio = (float)totalVolume / (float)volume;
                }

                [MethodImpl(MethodImplOptions.NoInlining)]
                public void AdvanceTickCount()
                {
                    // For example, a count of 2 becomes 3, then fails the check and becomes 0. A
                    // value stored by SetTickCount above 2, such as 5, becomes 6 and is also reset
                    // to 0.
                    tickCount++;
                    if (tickCount > 2)
                    {
                        tickCount = 0;
                    }
                }

                [MethodImpl(MethodImplOptions.NoInlining)]
                public void SetTickCount(int count)
                {
                    // No range check is done here. Callers that depend on the 0..2 cycle must pass
                    // a value in that range.
                    tickCount = count;
                }

                [MethodImpl(MethodImplOptions.NoInlining)]
                public int GetTickCount()
                {
                    return tickCount;
                }

                [MethodImpl(MethodImplOptions.NoInlining)]
                public float GetVolumeRatio()
                {
                    return volumeRatio;
                }

                [MethodImpl(MethodImplOptions.NoInlining)]
                public void ResetVolumeRatio()
                {
                    volumeRatio = 0f;
                }

                [MethodImpl(MethodImplOptions.NoInlining)]
                public long GetTotalVolume()
                {
                    return totalVolume;
                }

                [MethodImpl(MethodImplOptions.NoInlining)]
                public long GetUpVolume()
                {
                    return upVolume;
                }

                [MethodImpl(MethodImplOptions.NoInlining)]
                public long GetDownVolume()
                {
                    return downVolume;
                }
            }
        }
        /// <summary>
        /// Three byte channels, each from 0 to 255, with no alpha channel.
        /// </summary>
        private struct RgbColor
        {
            public byte Red;

            public byte Green;

            public byte Blue;
        }
    }
    /// <summary>
    /// Describes one rectangular chart region by two price levels and two bar offsets with their
    /// times, plus the screen rectangles and flags used to interact with it.
    /// </summary>
    public class LVWand
    {
        public double StartY;
        public double EndY;
        public int StartBarsAgo;
        public int EndBarsAgo;
        public DateTime StartTime;
        public DateTime EndTime;
        /// <summary>
        /// All single hit rectangles start as Rectangle.Empty in the constructor and stay so until
        /// other code assigns them.
        /// </summary>
        public Rectangle ColorModeRect;
        public Rectangle OpacityModeRect;
        public Rectangle ExpandRightRect;
        public Rectangle ExpandDownRect;
        public Rectangle HistRectangle;
        public Rectangle TracerAllowedRect;
        public Rectangle InformationToggleRect;
        public Rectangle ControlsRect;
        public Rectangle RemoveRect;
        public Rectangle GrowRect;
        /// <summary>
        /// Created by the constructor as four-element arrays whose elements are the default
        /// Rectangle, which equals Rectangle.Empty.
        /// </summary>
        public Rectangle[] MoveRects;
        public Rectangle[] SizeRects;
        public bool WithinWand;
        public int ColorModeInUse;
        public int OpacityModeInUse;
        public int ExpandRightInUse;
        public int ExpandDownInUse;
        public int MouseTracerXPx;
        public int TraceAllowedInUse;
        public int InformationInUse;
        public int GrowInUse;
        /// <summary>
        /// Sizing, Dragging and Growing are plain flags with no shared guard, so nothing here stops
        /// more than one from being true at once.
        /// </summary>
        public bool Sizing;
        public bool Dragging;
        public bool Growing;
        public int SizingMode;
        public bool HideAll;
        public bool Draw;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public LVWand(double StartY, double EndY, int StartBarsAgo, int EndBarsAgo, DateTime StartTime, DateTime EndTime)
        {
            ColorModeRect = Rectangle.Empty;
            OpacityModeRect = Rectangle.Empty;
            ExpandRightRect = Rectangle.Empty;
            ExpandDownRect = Rectangle.Empty;
            HistRectangle = Rectangle.Empty;
            TracerAllowedRect = Rectangle.Empty;
            InformationToggleRect = Rectangle.Empty;
            ControlsRect = Rectangle.Empty;
            RemoveRect = Rectangle.Empty;
            GrowRect = Rectangle.Empty;
            // The region starts visible. All other bool and int state starts at the language
            // default of false or 0.
            Draw = true;
            this.StartY = StartY;
            this.EndY = EndY;
            this.StartBarsAgo = StartBarsAgo;
            this.EndBarsAgo = EndBarsAgo;
            this.StartTime = StartTime;
            this.EndTime = EndTime;
            // The array length fixes four move areas and four size areas. Indexing past 3 throws
            // IndexOutOfRangeException.
            MoveRects = new Rectangle[4];
            SizeRects = new Rectangle[4];
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Update()
        {
            // Makes StartBarsAgo the larger offset, which is the older bar. The times are swapped
            // in the same step so each time stays paired with its bar offset. For example, start 3
            // and end 10 become start 10 and end 3.
            if (StartBarsAgo < EndBarsAgo)
            {
                int barsAgo = EndBarsAgo;
                EndBarsAgo = StartBarsAgo;
                StartBarsAgo = barsAgo;
                DateTime time = EndTime;
                EndTime = StartTime;
                StartTime = time;
            }
            // The prices are ordered on their own, so StartY always ends as the higher price,
            // whatever the bar order was. For example, StartY 100.5 and EndY 102 become 102 and
            // 100.5. Equal values are left unchanged.
            if (StartY < EndY)
            {
                double y = EndY;
                EndY = StartY;
                StartY = y;
            }
        }
    }
}
