using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using NinjaTrader.Indicator;
using Xunit;

namespace WelvaVio.Tests
{
    // WelvaVioHD's jobs, each through its own code as the stand-in host drives it, behind the licence check.
    public class WelvaVioHDJobs
    {
        private static readonly double[] Prices = { 100, 100.25, 100.5, 100.75, 101 };

        // bars 1 and 3: open 100.5, high 101, low 100, close 100.75, volume 12; the trades go up, up, down, up
        private static readonly double[] FourBars =
        {
            100, 5, 100.5, 5, 100.25, 5, 100.5, 5,
            100.5, 1, 101, 2, 100, 4, 100.75, 5,
            100, 5, 100.5, 5, 100.25, 5, 100.5, 5,
            100.5, 1, 101, 2, 100, 4, 100.75, 5,
        };

        private static List<LVWandHD> Wands(WelvaVioHD wand)
        {
            return Host.Get<List<LVWandHD>>(wand, "wandBars");
        }

        private static IEnumerable<long> At(WelvaVioHD wand, int bar, string volumes)
        {
            object sample = Host.Get<IList>(wand, "samples")[bar - 1];
            return Prices.Select(price => (long)Host.Call(sample, volumes, price));
        }

        [Theory]
        [InlineData(WelvaVioDataSourceTypeHD.VOLUME, false, new long[] { 4, 0, 1, 5, 2 }, new long[] { 0, 0, 1, 1, 1 })]
        [InlineData(WelvaVioDataSourceTypeHD.TRADES, false, new long[] { 1, 0, 1, 1, 1 }, new long[] { 0, 0, 1, 1, 1 })]
        [InlineData(WelvaVioDataSourceTypeHD.VOLUME, true, new long[] { 4, 0, 1, 5, 2 }, new long[] { 0, 0, 1, 5, 2 })]
        public void LiveTicksFillTheBarsBinsAndDirections(WelvaVioDataSourceTypeHD source, bool weight, long[] volumes, long[] buyers)
        {
            using (Host host = new Host(Host.Trades(FourBars), 0.7))
            {
                WelvaVioHD wand = new WelvaVioHD();
                wand.iLV_HistogramDataSource = source;
                wand.WeightSDUpDown = weight;
                host.Add(wand);
                while (host.Replay.NextTick())
                {
                }

                Assert.Equal(volumes, At(wand, 3, "GetVolumeAtPrice"));
                Assert.Equal(buyers, At(wand, 3, "GetBuyVolumeAtPrice"));
                Assert.Equal(weight ? 4 : 1, At(wand, 3, "GetSellVolumeAtPrice").Sum());
                Assert.Empty(At(wand, 1, "GetVolumeAtPrice").Where(volume => volume != 0));
            }
        }

        [Fact]
        public void HistoricalTicksFillTheBarsBinsWithHistoricalDataOn()
        {
            using (Host host = new Host(Host.Trades(FourBars), 1))
            {
                WelvaVioHD wand = new WelvaVioHD();
                wand.iLV_UseHistorical = true;
                host.Add(wand);

                Assert.Equal(new long[] { 4, 0, 1, 5, 2 }, At(wand, 3, "GetVolumeAtPrice"));
                Assert.Equal(1, At(wand, 3, "GetSellVolumeAtPrice").Sum());
            }
        }

        [Fact]
        public void ToolbarButtonAndShiftWSwitchDrawingOnAndEscapeOff()
        {
            using (Host host = new Host(Host.Swing(30), 1))
            {
                WelvaVioHD wand = host.Add(new WelvaVioHD());
                ToolStripItem button = ((ToolStrip)host.Chart.Controls["tsMain"]).Items.OfType<ToolStripButton>().Single();

                Assert.Equal(-1, Host.Get<int>(wand, "drawStep"));
                button.PerformClick();
                Assert.Equal(0, Host.Get<int>(wand, "drawStep"));
                host.Key(Keys.Escape);
                Assert.Equal(-1, Host.Get<int>(wand, "drawStep"));
                host.Key(Keys.Shift | Keys.W);
                Assert.Equal(0, Host.Get<int>(wand, "drawStep"));
                host.Key(Keys.Shift | Keys.W);
                Assert.Equal(-1, Host.Get<int>(wand, "drawStep"));
            }
        }

        [Fact]
        public void TwoClicksDrawAWandWithTheDefaultModesAndOneWandOnlyReplacesIt()
        {
            using (Host host = new Host(Host.Swing(30), 1))
            {
                WelvaVioHD wand = host.Add(new WelvaVioHD());
                host.Draw(Keys.Shift | Keys.W, 10, 101, 4, 100);

                LVWandHD drawn = Wands(wand).Single();
                Assert.Equal(new[] { 10, 4 }, new[] { drawn.StartBarsAgo, drawn.EndBarsAgo });
                Assert.InRange(drawn.StartY, 101, 101.25);
                Assert.InRange(drawn.EndY, 99.75, 100);
                Assert.Equal(new[] { 0, 0, 0, 1, 1, 0 }, new[] { drawn.ColorModeInUse, drawn.OpacityModeInUse, drawn.ExpandRightInUse, drawn.InformationInUse, drawn.TraceAllowedInUse, drawn.ExpandDownInUse });
                host.Draw(Keys.Shift | Keys.W, 20, 101, 15, 100);
                Assert.Equal(2, Wands(wand).Count);

                wand.OneWandOnly = true;
                host.Draw(Keys.Shift | Keys.W, 25, 101, 22, 100);
                Assert.Equal(25, Wands(wand).Single().StartBarsAgo);
            }
        }

        [Fact]
        public void EachControlCyclesItsModeAndRemoveDeletesTheWand()
        {
            using (Host host = new Host(Host.Swing(60), 1))
            {
                WelvaVioHD wand = host.Add(new WelvaVioHD());
                host.Draw(Keys.Shift | Keys.W, 40, 101, 5, 100);
                LVWandHD drawn = Wands(wand).Single();

                host.Click(Host.Center(drawn.ExpandRightRect));
                host.Click(Host.Center(drawn.ColorModeRect));
                host.Click(Host.Center(drawn.OpacityModeRect));
                host.Click(Host.Center(drawn.ExpandDownRect));
                host.Click(Host.Center(drawn.TracerAllowedRect));
                host.Click(Host.Center(drawn.InformationToggleRect));
                Assert.Equal(new[] { 1, 1, 2, 1, 0, 0 }, new[] { drawn.ExpandRightInUse, drawn.ColorModeInUse, drawn.OpacityModeInUse, drawn.ExpandDownInUse, drawn.TraceAllowedInUse, drawn.InformationInUse });

                host.Mouse("MouseMove", Host.Center(drawn.HistRectangle), MouseButtons.None);
                host.Mouse("MouseMove", Host.Center(drawn.HistRectangle), MouseButtons.None);
                host.Click(Host.Center(drawn.GrowRect));
                Assert.Equal(1, drawn.GrowInUse);

                host.Click(Host.Center(drawn.RemoveRect));
                Assert.Empty(Wands(wand));
            }
        }

        [Fact]
        public void DraggingAHandleMovesOrResizesTheWandHoveringMarksItAndAutoHideHidesIt()
        {
            using (Host host = new Host(Host.Swing(60), 1))
            {
                WelvaVioHD wand = new WelvaVioHD();
                wand.AutoHide = true;
                host.Add(wand);
                host.Draw(Keys.Shift | Keys.W, 40, 101, 5, 100);
                LVWandHD drawn = Wands(wand).Single();
                int pricePixels = host.Chart.GetYByValue(null, 100) - host.Chart.GetYByValue(null, 101);

                Assert.True(drawn.HideAll);
                host.Mouse("MouseMove", Host.Center(drawn.HistRectangle), MouseButtons.None);
                Assert.False(drawn.HideAll);

                Point handle = Host.Center(drawn.MoveRects[0]);
                host.Mouse("MouseMove", handle, MouseButtons.None);
                Assert.Equal(drawn.MoveRects[0], Host.Get<Rectangle>(wand, "activeRect"));
                host.Mouse("MouseDown", handle);
                host.Mouse("MouseMove", new Point(handle.X - 3 * host.Chart.BarSpace, handle.Y - pricePixels));
                host.Mouse("MouseUp", new Point(handle.X - 3 * host.Chart.BarSpace, handle.Y - pricePixels));
                Assert.False(drawn.Dragging);
                Assert.Equal(new[] { 43, 8 }, new[] { drawn.StartBarsAgo, drawn.EndBarsAgo });
                Assert.InRange(drawn.StartY, 101.75, 102.25);

                Point corner = Host.Center(drawn.SizeRects[2]);
                host.Mouse("MouseMove", corner, MouseButtons.None);
                Assert.Equal(drawn.SizeRects[2], Host.Get<Rectangle>(wand, "activeRect"));
                host.Mouse("MouseDown", corner);
                host.Mouse("MouseMove", new Point(corner.X + 2 * host.Chart.BarSpace, corner.Y + pricePixels));
                host.Mouse("MouseUp", new Point(corner.X + 2 * host.Chart.BarSpace, corner.Y + pricePixels));
                Assert.False(drawn.Sizing);
                Assert.Equal(new[] { 43, 6 }, new[] { drawn.StartBarsAgo, drawn.EndBarsAgo });
                Assert.InRange(drawn.StartY - drawn.EndY, 1.99, 2.51);

                host.Mouse("MouseMove", new Point(drawn.HistRectangle.Left - 50, drawn.HistRectangle.Top), MouseButtons.None);
                Assert.True(drawn.HideAll);
            }
        }

        [Fact]
        public void ShiftBCyclesTheBuyerSellerDisplayMode()
        {
            using (Host host = new Host(Host.Swing(30), 1))
            {
                WelvaVioHD wand = host.Add(new WelvaVioHD());
                List<WelvaVioBSDisplayModeHD> modes = new List<WelvaVioBSDisplayModeHD>();
                for (int i = 0; i < 5; i++)
                {
                    host.Key(Keys.Shift | Keys.B);
                    modes.Add(wand.BuyerSellerDisplayMode);
                }
                Assert.Equal(new[] { 1, 2, 3, 4, 0 }, modes.Select(mode => (int)mode));

                wand.AllowShiftKey = false;
                host.Key(Keys.Shift | Keys.B);
                Assert.Equal(WelvaVioBSDisplayModeHD.HORIZONTAL, wand.BuyerSellerDisplayMode);
            }
        }

        [Fact]
        public void RemovedAndAddedAgainItBringsItsWandsBack()
        {
            using (Host host = new Host(Host.Swing(60), 1, instrument: "NQ 03-27"))
            {
                WelvaVioHD wand = host.Add(new WelvaVioHD());
                host.Draw(Keys.Shift | Keys.W, 40, 101, 5, 100);
                LVWandHD drawn = Wands(wand).Single();
                host.Replay.Remove(wand);

                Assert.DoesNotContain(Start.Handlers(host.Chart.ChartPanel), handler => handler.Target == wand);
                Assert.Empty(((ToolStrip)host.Chart.Controls["tsMain"]).Items);
                // the stored list handed back to the store keeps its wands
                Indicator.gLVWandManagerHD.SetWands("NQ 03-27", Indicator.gLVWandManagerHD.GetWands("NQ 03-27"));

                WelvaVioHD again = host.Add(new WelvaVioHD());
                LVWandHD back = Wands(again).Single();
                Assert.Equal(new object[] { drawn.StartY, drawn.EndY, drawn.StartTime, drawn.EndTime, 40, 5 }, new object[] { back.StartY, back.EndY, back.StartTime, back.EndTime, back.StartBarsAgo, back.EndBarsAgo });
            }
        }
    }
}
