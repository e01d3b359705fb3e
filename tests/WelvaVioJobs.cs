using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using NinjaTrader.Data;
using NinjaTrader.Indicator;
using Xunit;
using Wand = NinjaTrader.Indicator.WelvaVio;

namespace WelvaVio.Tests
{
    // WelvaVio's jobs, each through its own code as the stand-in host drives it, behind the licence check.
    public class WelvaVioJobs
    {
        private static List<LVWand> Wands(Wand wand)
        {
            return Host.Get<List<LVWand>>(wand, "wands");
        }

        private static IList VolumeBars(Wand wand)
        {
            return Host.Get<IList>(wand, "volumeBars");
        }

        private static long VolumeAt(Wand wand, int bar, double price)
        {
            return (long)Host.Call(VolumeBars(wand)[bar - 1], "GetVolumeAtPrice", price);
        }

        [Fact]
        public void ToolbarButtonAndControlWSwitchDrawingOnAndEscapeOff()
        {
            using (Host host = new Host(Host.Swing(30), 1))
            {
                Wand wand = host.Add(new Wand());
                ToolStripItem button = ((ToolStrip)host.Chart.Controls["tsMain"]).Items.OfType<ToolStripButton>().Single();

                Assert.Equal(-1, Host.Get<int>(wand, "drawStep"));
                button.PerformClick();
                Assert.Equal(0, Host.Get<int>(wand, "drawStep"));
                host.Key(Keys.Escape);
                Assert.Equal(-1, Host.Get<int>(wand, "drawStep"));
                host.Key(Keys.Control | Keys.W);
                Assert.Equal(0, Host.Get<int>(wand, "drawStep"));
                host.Key(Keys.Control | Keys.W);
                Assert.Equal(-1, Host.Get<int>(wand, "drawStep"));

                wand.AllowShiftKey = false;
                host.Key(Keys.Control | Keys.W);
                Assert.Equal(-1, Host.Get<int>(wand, "drawStep"));
            }
        }

        [Fact]
        public void TwoClicksDrawAWandWithTheDefaultModes()
        {
            using (Host host = new Host(Host.Swing(30), 1))
            {
                Wand wand = host.Add(new Wand());
                host.Paint().Dispose();
                host.Draw(Keys.Control | Keys.W, 10, 101, 4, 100);

                LVWand drawn = Wands(wand).Single();
                Assert.Equal(new[] { 10, 4 }, new[] { drawn.StartBarsAgo, drawn.EndBarsAgo });
                Assert.InRange(drawn.StartY, 101, 101.25);
                Assert.InRange(drawn.EndY, 99.75, 100);
                Assert.Equal(host.Chart.Bars.GetTime(host.Chart.Bars.Count - 1 - 10), drawn.StartTime);
                Assert.Equal(new[] { 0, 0, 0, 1, 1, 0 }, new[] { drawn.ColorModeInUse, drawn.OpacityModeInUse, drawn.ExpandRightInUse, drawn.InformationInUse, drawn.TraceAllowedInUse, drawn.ExpandDownInUse });
                Assert.Equal(-1, Host.Get<int>(wand, "drawStep"));

                host.Draw(Keys.Control | Keys.W, 20, 101, 15, 100);
                Assert.Equal(2, Wands(wand).Count);
            }
        }

        [Fact]
        public void OneWandOnlyReplacesThePreviousWand()
        {
            using (Host host = new Host(Host.Swing(30), 1))
            {
                Wand wand = new Wand();
                wand.OneWandOnly = true;
                host.Add(wand);
                host.Paint().Dispose();
                host.Draw(Keys.Control | Keys.W, 10, 101, 4, 100);
                host.Draw(Keys.Control | Keys.W, 20, 101, 15, 100);

                Assert.Equal(20, Wands(wand).Single().StartBarsAgo);
            }
        }

        [Theory]
        [InlineData(new long[] { 10, 25, 40, 20, 5 }, 100.75, 100.25)]
        // the value area needs every row: it reaches from the lowest to the highest
        [InlineData(new long[] { 35, 5, 40, 10, 10 }, 101, 100)]
        public void PlotFindsThePointOfControlTheValueAreaAndTheUpDownRatio(long[] volumes, double areaHigh, double areaLow)
        {
            using (Host host = new Host(Host.Swing(30), 1))
            {
                Wand wand = new Wand();
                wand.POCColor = Color.Magenta;
                wand.VAHColor = Color.Cyan;
                wand.VALColor = Color.Orange;
                wand.VAHWidth = 2;
                wand.VALWidth = 2;
                wand.VAHDashStyle = System.Drawing.Drawing2D.DashStyle.Solid;
                wand.VALDashStyle = System.Drawing.Drawing2D.DashStyle.Solid;
                wand.UpColor = Color.Lime;
                wand.DownColor = Color.Blue;
                host.Add(wand);
                host.Paint().Dispose();
                host.Draw(Keys.Control | Keys.W, 20, 101, 5, 100);

                // one bar of the wand holds these volumes; the others none
                int current = host.Chart.Bars.Count - 1;
                for (int bar = current - 20; bar <= current - 5; bar++)
                    Host.Call(VolumeBars(wand)[bar - 1], "ResetEntries");
                double[] prices = { 100, 100.25, 100.5, 100.75, 101 };
                for (int row = 0; row < prices.Length; row++)
                    Host.Call(VolumeBars(wand)[current - 12 - 1], "AddTick", prices[row], volumes[row], WelvaVioTickDirection.UP, 1L);

                using (Bitmap bitmap = host.Paint())
                {
                    Rectangle rect = Wands(wand).Single().HistRectangle;
                    Assert.InRange(Host.LineRow(bitmap, Color.Magenta, rect), host.Chart.GetYByValue(null, 100.5) - 2, host.Chart.GetYByValue(null, 100.5) + 1);
                    Assert.InRange(Host.LineRow(bitmap, Color.Cyan, rect), host.Chart.GetYByValue(null, areaHigh) - 2, host.Chart.GetYByValue(null, areaHigh) + 1);
                    Assert.InRange(Host.LineRow(bitmap, Color.Orange, rect), host.Chart.GetYByValue(null, areaLow) - 2, host.Chart.GetYByValue(null, areaLow) + 1);

                    // 16 bars: the swing closes up on every even bar
                    int down = Enumerable.Range(current - 20, 16).Count(bar => host.Chart.Bars.GetClose(bar) < host.Chart.Bars.GetOpen(bar));
                    int downWidth = (int)(rect.Width * (down / 16d));
                    int fontHeight = wand.TextFont.Height;
                    Assert.InRange(Host.Run(bitmap, Color.Blue, rect.Bottom + 15 + fontHeight / 2, rect.Left + 1), downWidth - 2, downWidth);
                    Assert.InRange(Host.Run(bitmap, Color.Lime, rect.Bottom + 15 + fontHeight + fontHeight / 2, rect.Left + 1), rect.Width - downWidth - 2, rect.Width - downWidth);
                }
            }
        }

        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        public void PlotWarnsOfOverFiveHundredPriceLevelsUnlessCensored(bool censor)
        {
            List<double> trades = new List<double>();
            for (int i = 0; i < 20; i++)
                trades.AddRange(new double[] { 103, 10, 106, 10, 100, 10, 103.5, 10 });
            using (Host host = new Host(Host.Trades(trades.ToArray()), 1, 0.01))
            {
                Wand wand = new Wand();
                wand.CensorCPUWarning = censor;
                host.Add(wand);
                host.Paint().Dispose();
                host.Draw(Keys.Control | Keys.W, 10, 106, 5, 100);

                using (Bitmap bitmap = host.Paint())
                {
                    bool red = false;
                    for (int x = bitmap.Width - 700; x < bitmap.Width; x++)
                        for (int y = bitmap.Height - 25; y < bitmap.Height; y++)
                            red |= bitmap.GetPixel(x, y).ToArgb() == Color.Red.ToArgb();
                    Assert.Equal(!censor, red);
                }
            }
        }

        // the second bar: open 100.5, high 101, low 100, close 100.75, volume 12; each trade a minute bar
        private static readonly double[] ThreeBars =
        {
            100, 5, 100.5, 5, 100.25, 5, 100.5, 5,
            100.5, 1, 101, 2, 100, 4, 100.75, 5,
            100.5, 1, 101, 2, 100, 4, 100.75, 5,
        };

        [Theory]
        [InlineData(WelvaVioDataSourceType.VOC, false, new long[] { 0, 0, 0, 12, 0 })]
        [InlineData(WelvaVioDataSourceType.TPO, false, new long[] { 1, 1, 1, 1, 1 })]
        [InlineData(WelvaVioDataSourceType.VWTPO, false, new long[] { 3, 3, 2, 2, 2 })]
        [InlineData(WelvaVioDataSourceType.VTPO, false, new long[] { 12, 12, 12, 12, 12 })]
        [InlineData(WelvaVioDataSourceType.VOC, true, new long[] { 4, 0, 1, 5, 2 })]
        [InlineData(WelvaVioDataSourceType.TPO, true, new long[] { 1, 0, 1, 1, 1 })]
        public void EachDataSourceFillsTheBarsBins(WelvaVioDataSourceType source, bool secondary, long[] expected)
        {
            using (Host host = new Host(Host.Trades(ThreeBars), 1))
            {
                Wand wand = new Wand();
                wand.iLV_HistogramDataSource = source;
                wand.LV_UseSecondarySD = secondary;
                host.Add(wand);

                Assert.Equal(secondary ? 2 : 1, wand.BarsArray.Length);
                Assert.Equal(expected, new[] { 100, 100.25, 100.5, 100.75, 101 }.Select(price => VolumeAt(wand, 1, price)));
            }
        }

        [Fact]
        public void LiveTicksAddTheirOwnVolumeAtTheirOwnPrice()
        {
            using (Host host = new Host(Host.Trades(ThreeBars), 0.5))
            {
                Wand wand = new Wand();
                wand.iLV_HistogramDataSource = WelvaVioDataSourceType.VTPO;
                host.Add(wand);
                while (host.Replay.NextTick())
                {
                }

                Assert.Equal(new long[] { 4, 0, 1, 5, 2 }, new[] { 100, 100.25, 100.5, 100.75, 101 }.Select(price => VolumeAt(wand, 2, price)));
            }
        }

        [Fact]
        public void EachControlCyclesItsModeAndRemoveDeletesTheWand()
        {
            using (Host host = new Host(Host.Swing(60), 1))
            {
                Wand wand = host.Add(new Wand());
                host.Paint().Dispose();
                host.Draw(Keys.Control | Keys.W, 40, 101, 5, 100);
                LVWand drawn = Wands(wand).Single();

                host.Click(Host.Center(drawn.ExpandRightRect));
                host.Click(Host.Center(drawn.ColorModeRect));
                host.Click(Host.Center(drawn.OpacityModeRect));
                host.Click(Host.Center(drawn.ExpandDownRect));
                host.Click(Host.Center(drawn.TracerAllowedRect));
                host.Click(Host.Center(drawn.InformationToggleRect));
                Assert.Equal(new[] { 1, 1, 2, 1, 0, 0 }, new[] { drawn.ExpandRightInUse, drawn.ColorModeInUse, drawn.OpacityModeInUse, drawn.ExpandDownInUse, drawn.TraceAllowedInUse, drawn.InformationInUse });

                host.Click(Host.Center(drawn.ExpandRightRect));
                host.Click(Host.Center(drawn.ExpandRightRect));
                Assert.Equal(0, drawn.ExpandRightInUse);

                host.Mouse("MouseMove", Host.Center(drawn.HistRectangle), MouseButtons.None);
                host.Mouse("MouseMove", Host.Center(drawn.HistRectangle), MouseButtons.None);
                Assert.True(drawn.WithinWand);
                host.Click(Host.Center(drawn.GrowRect));
                Assert.Equal(1, drawn.GrowInUse);

                host.Click(Host.Center(drawn.RemoveRect));
                Assert.Empty(Wands(wand));
            }
        }

        [Fact]
        public void DraggingAHandleMovesOrResizesTheWandAndHoveringMarksIt()
        {
            using (Host host = new Host(Host.Swing(60), 1))
            {
                Wand wand = host.Add(new Wand());
                host.Paint().Dispose();
                host.Draw(Keys.Control | Keys.W, 40, 101, 5, 100);
                LVWand drawn = Wands(wand).Single();
                int pricePixels = host.Chart.GetYByValue(null, 100) - host.Chart.GetYByValue(null, 101);

                Point handle = Host.Center(drawn.MoveRects[0]);
                host.Mouse("MouseMove", handle, MouseButtons.None);
                Assert.Equal(drawn.MoveRects[0], Host.Get<Rectangle>(wand, "activeRect"));
                host.Mouse("MouseDown", handle);
                host.Mouse("MouseMove", new Point(handle.X - 3 * host.Chart.BarSpace, handle.Y - pricePixels));
                host.Mouse("MouseUp", new Point(handle.X - 3 * host.Chart.BarSpace, handle.Y - pricePixels));
                Assert.False(drawn.Dragging);
                Assert.Equal(new[] { 43, 8 }, new[] { drawn.StartBarsAgo, drawn.EndBarsAgo });
                Assert.InRange(drawn.StartY, 101.75, 102.25);
                Assert.InRange(drawn.StartY - drawn.EndY, 0.99, 1.51);

                Point corner = Host.Center(drawn.SizeRects[2]);
                host.Mouse("MouseMove", corner, MouseButtons.None);
                Assert.Equal(drawn.SizeRects[2], Host.Get<Rectangle>(wand, "activeRect"));
                host.Mouse("MouseDown", corner);
                host.Mouse("MouseMove", new Point(corner.X + 2 * host.Chart.BarSpace, corner.Y + pricePixels));
                host.Mouse("MouseUp", new Point(corner.X + 2 * host.Chart.BarSpace, corner.Y + pricePixels));
                Assert.False(drawn.Sizing);
                Assert.Equal(new[] { 43, 6 }, new[] { drawn.StartBarsAgo, drawn.EndBarsAgo });
                Assert.InRange(drawn.StartY - drawn.EndY, 1.99, 2.51);
            }
        }

        [Fact]
        public void AutoHideHidesTheInformationWhileTheMouseIsOutside()
        {
            using (Host host = new Host(Host.Swing(60), 1))
            {
                Wand wand = new Wand();
                wand.AutoHide = true;
                host.Add(wand);
                host.Paint().Dispose();
                host.Draw(Keys.Control | Keys.W, 40, 101, 5, 100);
                LVWand drawn = Wands(wand).Single();
                Assert.True(drawn.HideAll);

                host.Mouse("MouseMove", Host.Center(drawn.HistRectangle), MouseButtons.None);
                Assert.False(drawn.HideAll);
                host.Mouse("MouseMove", new Point(drawn.HistRectangle.Left - 50, drawn.HistRectangle.Top), MouseButtons.None);
                Assert.True(drawn.HideAll);
            }
        }

        [Fact]
        public void RemovedAndAddedAgainItBringsItsWandsBack()
        {
            using (Host host = new Host(Host.Swing(60), 1, instrument: "NQ 03-27"))
            {
                Wand wand = host.Add(new Wand());
                host.Paint().Dispose();
                host.Draw(Keys.Control | Keys.W, 40, 101, 5, 100);
                LVWand drawn = Wands(wand).Single();
                host.Replay.Remove(wand);

                Assert.DoesNotContain(Start.Handlers(host.Chart.ChartPanel), handler => handler.Target == wand);
                Assert.Empty(((ToolStrip)host.Chart.Controls["tsMain"]).Items);
                // the stored list handed back to the store keeps its wands
                Indicator.gLVWandManager.SetWands("NQ 03-27", Indicator.gLVWandManager.GetWands("NQ 03-27"));

                Wand again = host.Add(new Wand());
                LVWand back = Wands(again).Single();
                Assert.Equal(new object[] { drawn.StartY, drawn.EndY, drawn.StartTime, drawn.EndTime, 40, 5 }, new object[] { back.StartY, back.EndY, back.StartTime, back.EndTime, back.StartBarsAgo, back.EndBarsAgo });
            }
        }
    }
}
