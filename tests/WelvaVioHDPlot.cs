using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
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

        [Theory]
        [InlineData(new long[] { 0, 5, 10, 10, 5 }, new long[] { 10, 20, 30, 10, 0 }, 100.75, 100.25)]
        // the value area needs every row: it reaches from the lowest to the highest
        [InlineData(new long[] { 0, 5, 10, 10, 5 }, new long[] { 35, 0, 30, 0, 5 }, 101, 100)]
        public void PlotGivesThePointOfControlTheValueAreaAndTheBuyerSellerShares(long[] buyers, long[] sellers, double areaHigh, double areaLow)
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
                // the point of control at 100.5; buyers 30 of 100
                WandOver(host, wand, buyers, sellers);

                using (Bitmap bitmap = host.Paint())
                {
                    Rectangle rect = Wands(wand).Single().HistRectangle;
                    Assert.InRange(Host.LineRow(bitmap, Color.Magenta, rect), host.Chart.GetYByValue(null, 100.5) - 2, host.Chart.GetYByValue(null, 100.5) + 1);
                    Assert.InRange(Host.LineRow(bitmap, Color.Cyan, rect), host.Chart.GetYByValue(null, areaHigh) - 2, host.Chart.GetYByValue(null, areaHigh) + 1);
                    Assert.InRange(Host.LineRow(bitmap, Color.Orange, rect), host.Chart.GetYByValue(null, areaLow) - 2, host.Chart.GetYByValue(null, areaLow) + 1);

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

        /// <summary>The first and last x of the colour on the row.</summary>
        private static int[] Span(Bitmap bitmap, Color color, int y)
        {
            IEnumerable<int> xs = Enumerable.Range(0, bitmap.Width).Where(x => bitmap.GetPixel(x, y).ToArgb() == color.ToArgb());
            return new[] { xs.Min(), xs.Max() };
        }

        [Fact]
        public void EachBuyerSellerDisplayModePutsBuyersAndSellersOnItsSideOfTheAxis()
        {
            using (Host host = new Host(Host.Swing(60), 1))
            {
                WelvaVioHD wand = new WelvaVioHD();
                wand.UpColor = Color.Lime;
                wand.DownColor = Color.Blue;
                // one row, 30 buyers and 10 sellers
                LVWandHD drawn = Wands(WandOver(host, wand, new long[] { 0, 0, 30, 0, 0 }, new long[] { 0, 0, 10, 0, 0 })).Single();
                drawn.ColorModeInUse = 4;
                drawn.OpacityModeInUse = 10;
                int y = host.Chart.GetYByValue(null, 100.5625);
                Dictionary<WelvaVioBSDisplayModeHD, int[][]> drawings = new Dictionary<WelvaVioBSDisplayModeHD, int[][]>();
                foreach (WelvaVioBSDisplayModeHD display in Enum.GetValues(typeof(WelvaVioBSDisplayModeHD)))
                {
                    Host.Set(wand, "bidAskDisplayMode", display);
                    using (Bitmap bitmap = host.Paint())
                        drawings[display] = new[] { Span(bitmap, Color.Lime, y), Span(bitmap, Color.Blue, y) };
                }

                // HORIZONTAL: one bar from the wand's left edge, buyers then sellers, 3 to 1
                int[] buyers = drawings[WelvaVioBSDisplayModeHD.HORIZONTAL][0], sellers = drawings[WelvaVioBSDisplayModeHD.HORIZONTAL][1];
                int left = buyers[0], length = sellers[1] - left + 1;
                Assert.Equal(buyers[1] + 1, sellers[0]);
                Assert.InRange(buyers[1] - buyers[0] + 1, length * 3 / 4 - 1, length * 3 / 4 + 1);
                int center = Host.Center(drawn.HistRectangle).X;
                foreach (WelvaVioBSDisplayModeHD display in Enum.GetValues(typeof(WelvaVioBSDisplayModeHD)).Cast<WelvaVioBSDisplayModeHD>().Skip(1))
                {
                    // the axis at the wand's left edge or centre, buyers (the larger side) right of it, at full or half length
                    bool atCenter = display == WelvaVioBSDisplayModeHD.VERTICAL_CENTER_BRSL || display == WelvaVioBSDisplayModeHD.VERTICAL_CENTER_WINR;
                    int axis = atCenter ? center : left, half = atCenter ? 2 : 1;
                    buyers = drawings[display][0];
                    sellers = drawings[display][1];
                    Assert.InRange(buyers[0] - axis, -1, 2);
                    Assert.InRange(buyers[1] - buyers[0] - length * 3 / 4 / half, -3, 1);
                    Assert.Equal(buyers[0] - 1, sellers[1] + (buyers[0] > axis ? 1 : 0));
                    Assert.InRange(sellers[1] - sellers[0] + 1 - length / 4 / half, -2, 2);
                }
            }
        }
    }
}
