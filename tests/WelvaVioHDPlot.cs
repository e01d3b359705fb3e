using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.Linq;
using System.Windows.Forms;
using NinjaTrader.Indicator;
using Xunit;

namespace WelvaVio.Tests
{
    // WelvaVioHD's Plot, behind the licence check, on wands over bars whose buyers and sellers per price are set.
    public class WelvaVioHDPlot
    {
        private static readonly double[] Prices = { 100, 100.25, 100.5, 100.75, 101 };

        private static List<LVWandHD> Wands(WelvaVioHD wand)
        {
            return Host.Get<List<LVWandHD>>(wand, "wandBars");
        }

        /// <summary>A chart of swing bars with a wand over bars-ago 20 to 5; bar 12 bars ago holds these buyers and sellers.</summary>
        private static WelvaVioHD WandOver(Host host, WelvaVioHD wand, long[] buyers, long[] sellers)
        {
            host.Add(wand);
            host.Draw(Keys.Shift | Keys.W, 20, 101, 5, 100);
            IList samples = Host.Get<IList>(wand, "samples");
            int current = host.Chart.Bars.Count - 1;
            for (int row = 0; row < Prices.Length; row++)
            {
                Host.Call(samples[current - 12 - 1], "AddTick", Prices[row], buyers[row], WelvaVioTickDirectionHD.UP, buyers[row]);
                Host.Call(samples[current - 12 - 1], "AddTick", Prices[row], sellers[row], WelvaVioTickDirectionHD.DOWN, sellers[row]);
            }
            return wand;
        }

        [Fact]
        public void PlotGivesThePointOfControlTheValueAreaAndTheBuyerSellerShares()
        {
            using (Host host = new Host(Host.Swing(30), 1))
            {
                WelvaVioHD wand = new WelvaVioHD();
                wand.POCColor = Color.Magenta;
                wand.VAHColor = Color.Cyan;
                wand.VALColor = Color.Orange;
                wand.VAHWidth = 2;
                wand.VALWidth = 2;
                wand.VAHDashStyle = System.Drawing.Drawing2D.DashStyle.Solid;
                wand.VALDashStyle = System.Drawing.Drawing2D.DashStyle.Solid;
                wand.UpColor = Color.Lime;
                wand.DownColor = Color.Blue;
                // rows of 10, 25, 40, 20, 5: buyers 30 of 100
                WandOver(host, wand, new long[] { 0, 5, 10, 10, 5 }, new long[] { 10, 20, 30, 10, 0 });

                using (Bitmap bitmap = host.Paint())
                {
                    Rectangle rect = Wands(wand).Single().HistRectangle;
                    Assert.InRange(Host.LineRow(bitmap, Color.Magenta, rect), host.Chart.GetYByValue(null, 100.5) - 2, host.Chart.GetYByValue(null, 100.5) + 1);
                    Assert.InRange(Host.LineRow(bitmap, Color.Cyan, rect), host.Chart.GetYByValue(null, 100.75) - 2, host.Chart.GetYByValue(null, 100.75) + 1);
                    Assert.InRange(Host.LineRow(bitmap, Color.Orange, rect), host.Chart.GetYByValue(null, 100.25) - 2, host.Chart.GetYByValue(null, 100.25) + 1);

                    int sellersWidth = (int)(rect.Width * 0.7);
                    int fontHeight = wand.TextFont.Height;
                    Assert.InRange(Host.Run(bitmap, Color.Blue, rect.Bottom + 15 + fontHeight / 2, rect.Left + 1), sellersWidth - 2, sellersWidth);
                    Assert.InRange(Host.Run(bitmap, Color.Lime, rect.Bottom + 15 + fontHeight + fontHeight / 2, rect.Left + 1), rect.Width - sellersWidth - 2, rect.Width - sellersWidth);
                }
            }
        }

        [Fact]
        public void PlotLaysOutTheHandlesAndButtonsTheMouseHandlersUse()
        {
            using (Host host = new Host(Host.Swing(60), 1))
            {
                WelvaVioHD wand = WandOver(host, new WelvaVioHD(), new long[] { 1, 1, 1, 1, 1 }, new long[] { 1, 1, 1, 1, 1 });
                LVWandHD drawn = Wands(wand).Single();
                Rectangle hist = drawn.HistRectangle;

                Assert.InRange(hist.Left, host.X(20) - 5, host.X(20));
                Assert.InRange(hist.Right, host.X(5), host.X(5) + 5);
                Assert.True(drawn.MoveRects[0].Contains(hist.Left, hist.Top + hist.Height / 2));
                Assert.True(drawn.SizeRects[2].Contains(hist.Right, hist.Bottom));
                Rectangle[] buttons = { drawn.ExpandRightRect, drawn.ColorModeRect, drawn.OpacityModeRect, drawn.ExpandDownRect, drawn.TracerAllowedRect, drawn.InformationToggleRect };
                Assert.All(buttons, button => Assert.True(button.Bottom < hist.Top && button.Width > 0));

                host.Mouse("MouseMove", Host.Center(drawn.ColorModeRect), MouseButtons.None);
                Assert.Equal(drawn.ColorModeRect, Host.Get<Rectangle>(wand, "activeRect"));
                for (int mode = 1; mode <= 6; mode++)
                {
                    host.Click(Host.Center(drawn.ColorModeRect));
                    Assert.Equal(mode % 6, drawn.ColorModeInUse);
                }
            }
        }

        private static string Pixels(Bitmap bitmap)
        {
            BitmapData data = bitmap.LockBits(new Rectangle(Point.Empty, bitmap.Size), ImageLockMode.ReadOnly, PixelFormat.Format32bppArgb);
            byte[] bytes = new byte[data.Stride * data.Height];
            System.Runtime.InteropServices.Marshal.Copy(data.Scan0, bytes, 0, bytes.Length);
            bitmap.UnlockBits(data);
            return Convert.ToBase64String(System.Security.Cryptography.SHA1.Create().ComputeHash(bytes));
        }

        [Fact]
        public void EachColorModeAndEachBuyerSellerDisplayModeDrawsDifferently()
        {
            using (Host host = new Host(Host.Swing(60), 1))
            {
                WelvaVioHD wand = WandOver(host, new WelvaVioHD(), new long[] { 0, 5, 10, 15, 5 }, new long[] { 10, 20, 30, 5, 0 });
                LVWandHD drawn = Wands(wand).Single();
                List<string> drawings = new List<string>();
                for (int mode = 0; mode < 6; mode++)
                {
                    drawn.ColorModeInUse = mode;
                    using (Bitmap bitmap = host.Paint())
                        drawings.Add(Pixels(bitmap));
                }
                drawn.ColorModeInUse = 4;
                foreach (WelvaVioBSDisplayModeHD display in Enum.GetValues(typeof(WelvaVioBSDisplayModeHD)).Cast<WelvaVioBSDisplayModeHD>().Skip(1))
                {
                    Host.Set(wand, "bidAskDisplayMode", display);
                    using (Bitmap bitmap = host.Paint())
                        drawings.Add(Pixels(bitmap));
                }

                Assert.Equal(10, drawings.Distinct().Count());
            }
        }
    }
}
