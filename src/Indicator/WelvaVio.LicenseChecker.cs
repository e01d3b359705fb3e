/*
 * Wraps chart, drawing, serialization and conversion calls in static helpers that take plain
 * object arguments and cast them to the real type. It also holds LicenseChecker, which fetches a
 * text list over HTTP with credentials, splits it on a separator character and sets a loading flag
 * when the given id is found with a positive integer four fields earlier. Part of BucketAccessors
 * is here too: it keeps one entry per price plus a running TotalVolume. Each tick re-sorts the
 * entries and refreshes their ratios.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;
using System.Text;
using NinjaTrader.Cbi;
using NinjaTrader.Gui.Chart;
using NinjaTrader.Gui.Design;
using System.Net;
using System.Net.Cache;
using Security.Native;
using Startup;

namespace NinjaTrader.Indicator
{
    public partial class WelvaVio : Indicator
    {
        internal static int GetFontHeight(object font)
        {
            // Font.Height is the font's line spacing in pixels.
            return ((Font)font).Height;
        }

        /// <summary>
        /// The string is drawn inside the layout rectangle, so it wraps and is clipped according to
        /// the StringFormat rather than drawn from a single point.
        /// </summary>
        internal static void DrawTextInRectangle(object graphics, object text, object font, object brush, RectangleF layout, object format)
        {
            ((Graphics)graphics).DrawString((string)text, (Font)font, (Brush)brush, layout, (StringFormat)format);
        }

        internal static object FormatInstrumentPrice(object instrument, double price)
        {
            return ((MasterInstrument)instrument).FormatPrice(price);
        }

        internal static void SetPenWidth(object pen, float width)
        {
            ((Pen)pen).Width = width;
        }

        internal static void SetPenDashStyle(object pen, DashStyle dashStyle)
        {
            ((Pen)pen).DashStyle = dashStyle;
        }

        internal static object FormatString(object format, object argument)
        {
            // Only one argument is supplied, so the format may refer to {0} only; a higher index
            // makes string.Format throw FormatException.
            return string.Format((string)format, argument);
        }

        internal static float MinFloat(float first, float second)
        {
            return Math.Min(first, second);
        }

        internal static float MaxFloat(float first, float second)
        {
            return Math.Max(first, second);
        }

        internal static bool IsInHitTest(object indicator)
        {
            return ((IndicatorBase)indicator).InHitTest;
        }

        internal static RectangleF RectangleToRectangleF(Rectangle rectangle)
        {
            // Rectangle converts implicitly to RectangleF, so the integer coordinates carry over
            // unchanged as floats.
            return rectangle;
        }

        internal static void DrawTextAt(object graphics, object text, object font, object brush, float x, float y)
        {
            ((Graphics)graphics).DrawString((string)text, (Font)font, (Brush)brush, x, y);
        }

        internal static void PrintToOutput(object indicator, object message)
        {
            ((IndicatorBase)indicator).Print((string)message);
        }

        internal static int GetBarMarginRight(object chartControl)
        {
            return ((ChartControl)chartControl).BarMarginRight;
        }

        internal static int GetBarSpace(object chartControl)
        {
            return ((ChartControl)chartControl).BarSpace;
        }

        internal static int GetLastVisibleBar(object indicator)
        {
            return ((IndicatorBase)indicator).LastVisibleBar;
        }

        internal static double RoundToNearest(double value)
        {
            // Math.Round without a mode rounds halves to the even neighbour: 2.5 gives 2, 3.5
            // gives 4.
            return Math.Round(value);
        }

        internal static byte ToByte(double value)
        {
            // Convert.ToByte rounds the double to the nearest whole number, halves to even. It
            // throws OverflowException when the result falls outside 0 to 255: 255.4 gives 255,
            // 255.6 throws.
            return Convert.ToByte(value);
        }

        internal static object SerializeColor(Color color)
        {
            return SerializableColor.ToString(color);
        }

        internal static Color DeserializeColor(object text)
        {
            return SerializableColor.FromString((string)text);
        }

        internal static object SerializeFont(object font)
        {
            return SerializableFont.ToString((Font)font);
        }

        internal static object DeserializeFont(object text)
        {
            return SerializableFont.FromString((string)text);
        }

        internal static void RunStartupTasks()
        {
            InitializationTrigger.Touch();
        }

        internal static Color GetDeepSkyBlue()
        {
            return Color.DeepSkyBlue;
        }

        internal static Color GetSilver()
        {
            return Color.Silver;
        }

        internal static Color GetDimGray()
        {
            return Color.DimGray;
        }

        internal static Color GetLightGray()
        {
            return Color.LightGray;
        }

        internal static Color GetYellow()
        {
            return Color.Yellow;
        }

        internal static Color GetGreen()
        {
            return Color.Green;
        }

        internal static Color GetFirebrick()
        {
            return Color.Firebrick;
        }

        internal static void RunCleanup()
        {
            ColumnStatics.Bootstrapper.Initialize();
        }

        internal static class LicenseChecker
        {
            /// <summary>
            /// Reset to false at the start of each DownloadRemoteList that passes its first check.
            /// It becomes true only when a matching id is found in the downloaded list.
            /// </summary>
            private static bool loadingFlag;
            /// <summary>
            /// In this file it is only ever set to true, by DownloadRemoteList, before the network
            /// request is made.
            /// </summary>
            private static bool retryFlag;

            public static bool GetLoadingFlag() {
                return loadingFlag;
            }

            public static void SetLoadingFlag(bool o) {
                loadingFlag = o;
            }

            public static bool GetRetryFlag() {
                return retryFlag;
            }

            public static void SetRetryFlag(bool o) {
                retryFlag = o;
            }

            public static void DownloadRemoteList(object id)
            {
                // When TryDecodePayload(72) returns true, the method returns at once and leaves
                // both flags as they were.
                if (NativeCryptoHelper.TryDecodePayload(72))
                {
                    return;
                }
                // The flags are set before any network call. If creating the request or getting
                // the response throws, the exception leaves loadingFlag false and retryFlag true.
                ApplyLoadingFlag(false);
                ApplyRetryFlag(true);
                // Stays empty when the status is not OK. An empty string splits into a single
                // empty field at index 0, which cannot pass the i - 4 check, so no match is
                // possible.
                string content = string.Empty;
                string url = NativeCryptoHelper.DecodeResourceString(1166);
                // WebRequest.Create picks the request type by URL scheme, and only http or https
                // yields an HttpWebRequest. Any other scheme makes this cast throw
                // InvalidCastException.
                HttpWebRequest httpWebRequest = (HttpWebRequest)CreateWebRequest(url);
                // Reload makes the request go to the server instead of being answered from a local
                // cache.
                SetCachePolicy(httpWebRequest, new HttpRequestCachePolicy(HttpRequestCacheLevel.Reload));
                SetCredentials(httpWebRequest, new NetworkCredential(NativeCryptoHelper.DecodeResourceString(1318), NativeCryptoHelper.DecodeResourceString(1360)));
                // The response is fetched outside the try block. If GetResponse throws, for
                // example WebException on a 4xx or 5xx status, there is no response for the
                // finally block to dispose.
                HttpWebResponse httpWebResponse = (HttpWebResponse)GetWebResponse(httpWebRequest);
                try
                {
                    if (httpWebResponse != null && GetStatusCode(httpWebResponse) == HttpStatusCode.OK)
                    {
                        Stream stream = (Stream)GetResponseStream2(httpWebResponse);
                        Encoding encoding = (Encoding)GetEncoding(NativeCryptoHelper.DecodeResourceString(1394));
                        StreamReader streamReader = new StreamReader(stream, encoding);
                        content = (string)ReadToEnd2(streamReader);
                    }
                }
                finally
                {
                    if (httpWebResponse != null)
                    {
                        DisposeObject(httpWebResponse);
                    }
                }
                // ToChar needs the decoded separator to be exactly one character, or
                // Convert.ToChar throws FormatException.
                string[] fields = (string[])SplitString(content, new char[]
                {
                    ToChar(NativeCryptoHelper.DecodeResourceString(1408))
                });
                for (int i = 0; i < fields.Length; i++)
                {
                    // The count field sits four places before the id. With fields
                    // "5","a","b","c","X" and id "X", i is 4 and fields[0] is 5, so the flag is
                    // set. The loop keeps going after a match, and a later entry with a zero count
                    // never clears it. The count field must parse as an integer or ToInt throws.
                    if (StringEquals(fields[i], id) && i - 4 >= 0 && ToInt(fields[i - 4]) > 0)
                    {
                        ApplyLoadingFlag(true);
                    }
                }
            }

            /// <summary>
            /// Runs once, before the first use of any static member, so Bootstrapper.Initialize has
            /// run before the flags or DownloadRemoteList are touched.
            /// </summary>
            static LicenseChecker()
            {
                InitializeDependencies();
            }

            internal static void ApplyLoadingFlag(bool o)
            {
                SetLoadingFlag(o);
            }

            internal static void ApplyRetryFlag(bool o)
            {
                SetRetryFlag(o);
            }

            internal static object CreateWebRequest(object url)
            {
                return WebRequest.Create((string)url);
            }

            internal static void SetCachePolicy(object request, object policy)
            {
                ((WebRequest)request).CachePolicy = (RequestCachePolicy)policy;
            }

            internal static void SetCredentials(object request, object credentials)
            {
                ((WebRequest)request).Credentials = (ICredentials)credentials;
            }

            internal static object GetWebResponse(object request)
            {
                return ((WebRequest)request).GetResponse();
            }

            internal static HttpStatusCode GetStatusCode(object response)
            {
                return ((HttpWebResponse)response).StatusCode;
            }

            internal static object GetResponseStream2(object response)
            {
                return ((WebResponse)response).GetResponseStream();
            }

            internal static object GetEncoding(object name)
            {
                return Encoding.GetEncoding((string)name);
            }

            internal static object ReadToEnd2(object reader)
            {
                return ((TextReader)reader).ReadToEnd();
            }

            internal static void DisposeObject(object disposable)
            {
                ((IDisposable)disposable).Dispose();
            }

            internal static char ToChar(object text)
            {
                return Convert.ToChar((string)text);
            }

            internal static object SplitString(object text, object separators)
            {
                return ((string)text).Split((char[])separators);
            }

            internal static bool StringEquals(object first, object second)
            {
                // The strings are compared by value with an ordinal, case-sensitive comparison.
                // Two nulls count as equal.
                return (string)first == (string)second;
            }

            internal static int ToInt(object text)
            {
                // Convert.ToInt32 returns 0 for a null string and throws FormatException for text
                // that is not an integer.
                return Convert.ToInt32((string)text);
            }

            internal static void InitializeDependencies()
            {
                ColumnStatics.Bootstrapper.Initialize();
            }
        }
        private partial class BucketAccessors
        {
			/// <summary>
			/// Sum of every volume passed to AddTick and UpdateTick since construction or the last
			/// ResetEntries.
			/// </summary>
			private long TotalVolume;

			private List<TickEntry> entries;

			private static Comparison<TickEntry> priceComparison;

            public BucketAccessors()
            {
                // Startup tasks run before the entry list exists, on every construction.
                RunStartupTasks();
                this.entries = new List<TickEntry>();
                this.TotalVolume = 0L;
            }

            public double GetEntryValue(int o)
            {
                // The index is not checked, so a value outside 0 to GetEntryCount() - 1 throws
                // from the list indexer. Indexes follow the sorted order and shift after every
                // tick.
                return GetPrice(this.entries[o]);
            }

            public int GetEntryCount()
            {
                return GetCount(this.entries);
            }

            public void ResetEntries()
            {
                ClearBuckets(this.entries);
                this.TotalVolume = 0L;
            }

            /// <summary>
            /// Moves the source entry's total, up and down volumes into the target entry, then
            /// removes the source. Entries after sourceIndex shift down by one, so a target beyond
            /// the source ends up one place lower. TotalVolume is left alone because the volume
            /// only moves between entries.
            /// </summary>
            private void MergeEntries(int sourceIndex, int targetIndex)
            {
                AddToTotalVolume(this.entries[targetIndex], ReadTotalVolume(this.entries[sourceIndex]));
                AddToUpVolume(this.entries[targetIndex], ReadUpVolume(this.entries[sourceIndex]));
                AddToDownVolume(this.entries[targetIndex], ReadDownVolume(this.entries[sourceIndex]));
                RemoveBucketAt(this.entries, sourceIndex);
            }

            public void AddTick(double price, long volume, WelvaVioTickDirection tickDirection, long directionVolume)
            {
                // A return of -1 means no entry has this price yet, so a new entry is created for
                // it.
                int i = this.IndexOfPrice(price);
                if (i != -1)
                {
                    AddTradeVolume(this.entries[i], volume, tickDirection, directionVolume);
                }
                else
                {
                    this.AddEntry(price, volume, tickDirection, directionVolume);
                }
                // TotalVolume grows by the full volume whether the price was new or already
                // present.
                this.TotalVolume += volume;
                // Sorting and refreshing ratios after every tick keeps the order and ratios
                // current for the next reader. It also means any index taken before this call may
                // now point to a different price.
                this.SortEntries();
                this.UpdateVolumeRatios();
            }

            public void UpdateTick(double price, long volume, WelvaVioTickDirection tickDirection, long directionVolume)
            {
                int i = this.IndexOfPrice(price);
                if (i != -1)
                {
                    // This differs from AddTick only in calling ReplaceTradeVolume rather than
                    // AddTradeVolume for a price already present. The new-entry path, the
                    // TotalVolume update, sorting and ratio refresh are the same.
                    ReplaceTradeVolume(this.entries[i], volume, tickDirection, directionVolume);
                }
                else
                {
                    this.AddEntry(price, volume, tickDirection, directionVolume);
                }
                this.TotalVolume += volume;
                this.SortEntries();
                this.UpdateVolumeRatios();
            }
        }
    }
}
