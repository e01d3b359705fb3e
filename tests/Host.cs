using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Reflection;
using System.Windows.Forms;
using NinjaTrader.Cbi;
using NinjaTrader.Chart;
using NinjaTrader.Data;
using NinjaTrader.Gui.Chart;
using NinjaTrader.Indicator;

namespace WelvaVio.Tests
{
    // A stand-in chart (5-minute bars) with the licence-list server stand-in, running indicators behind the
    // licence check: the check refuses, then the test sets the state that OnStartUp leaves when it passes.
    internal sealed class Host : IDisposable
    {
        internal const BindingFlags Any = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static;
        internal static readonly DateTime Start = new DateTime(2026, 12, 7, 9, 30, 0);

        private readonly LicenseListServer server = LicenseListServer.StartOrExpect();
        internal readonly Form Window = new Form();
        internal readonly ChartControl Chart;
        internal readonly Replay Replay;

        internal Host(IList<Trade> trades, double historicalShare, double tickSize = 0.25, string instrument = "ES 03-27")
        {
            Chart = new ChartControl(new Instrument(instrument, new MasterInstrument("ES", tickSize)), new Period(PeriodType.Minute, 5));
            Chart.Dock = DockStyle.Fill;
            Window.Size = new Size(1000, 600);
            Window.Controls.Add(Chart);
            Window.Show();
            Application.DoEvents();
            Replay = new Replay(Chart, trades, historicalShare);
        }

        /// <summary>Trades of 5-minute bars, four a bar, given as price, volume pairs; each trade makes its own minute bar.</summary>
        internal static List<Trade> Trades(params double[] priceVolume)
        {
            List<Trade> trades = new List<Trade>();
            for (int i = 0; i < priceVolume.Length / 2; i++)
                trades.Add(new Trade { Time = Start.AddMinutes(i / 4 * 5 + i % 4 + 0.5), Price = priceVolume[2 * i], Volume = (long)priceVolume[2 * i + 1] });
            return trades;
        }

        /// <summary>Bars swinging between 100 and 101, 10 contracts a trade.</summary>
        internal static List<Trade> Swing(int bars)
        {
            List<double> trades = new List<double>();
            for (int i = 0; i < bars; i++)
                trades.AddRange(new double[] { 100.5, 10, 101, 10, 100, 10, i % 2 == 0 ? 100.75 : 100.25, 10 });
            return Trades(trades.ToArray());
        }

        internal T Add<T>(T indicator) where T : IndicatorBase
        {
            Replay.Attach(indicator);
            Grant();
            if (indicator is NinjaTrader.Indicator.WelvaVio)
                StartUp((NinjaTrader.Indicator.WelvaVio)(object)indicator);
            else
                StartUp((WelvaVioHD)(object)indicator);
            Replay.RunHistory(indicator);
            return indicator;
        }

        /// <summary>The flags the licence check leaves when the list grants this machine.</summary>
        internal static void Grant()
        {
            Type checker = typeof(NinjaTrader.Indicator.WelvaVio).GetNestedType("LicenseChecker", Any);
            checker.GetMethod("SetLoadingFlag").Invoke(null, new object[] { true });
            checker.GetMethod("SetRetryFlag").Invoke(null, new object[] { true });
        }

        /// <summary>The fields WelvaVio's OnStartUp sets after its licence check, for the indicator's settings.</summary>
        private void StartUp(NinjaTrader.Indicator.WelvaVio wand)
        {
            List<Color> gradient = new List<Color>();
            for (int i = 0; i <= 100; i++)
                gradient.Add(Color.FromArgb(255, 2 * i, 255 - 2 * i, 128));
            Set(wand, "gradientColors", gradient);
            Set(wand, "onIcon", new Bitmap(150, 20));
            Set(wand, "buttonImage", new Bitmap(150, 20));
            ToolStrip toolStrip = (ToolStrip)Chart.Controls["tsMain"];
            ToolStripButton button = new ToolStripButton("&Wand");
            button.Click += (EventHandler)Delegate.CreateDelegate(typeof(EventHandler), wand, "UpdateWandButton");
            toolStrip.Items.Add(button);
            Set(wand, "toolStrip", toolStrip);
            Set(wand, "toolButton", button);
            Set(wand, "volumeBars", Activator.CreateInstance(typeof(List<>).MakeGenericType(typeof(NinjaTrader.Indicator.WelvaVio).GetNestedType("BucketAccessors", Any))));
            Attach(wand, "KeyUp", "OnWandKeyDown");
            Attach(wand, "MouseUp", "OnWandMouseUp");
            Attach(wand, "MouseDown", "OnWandMouseMove");
            Attach(wand, "MouseMove", "OnWandMouseDown");

            Set(wand, "defaultOpacityMode", 2 * (int)wand.AreaOpacity);
            Set(wand, "defaultColorMode", (int)wand.ColorMode);
            Set(wand, "defaultTraceAllowed", wand.TracerDisplay == WelvaVioDisplayToggle.DISPLAYED ? 1 : 0);
            Set(wand, "defaultInformation", wand.InfoDisplay == WelvaVioDisplayToggle.DISPLAYED ? 1 : 0);
            Set(wand, "defaultExpandDown", (int)wand.RatioDisplay);
            Set(wand, "colorModeIndex", wand.VAExpMode == WelvaVioVAExpToggle.HIDDEN ? 2 : (int)wand.VAExpMode - 1);
            Set(wand, "defaultGrow", (int)wand.HistExpandMode);
            Set(wand, "hideAll", wand.AutoHide);
            Set(wand, "neutralAlpha", 255);
            Set(wand, "brushBright", new SolidBrush(wand.AreaColor));
            Set(wand, "brushDim", new SolidBrush(wand.UpColor));
            Set(wand, "alternateBrush", new SolidBrush(wand.DownColor));
            Set(wand, "brushShadow", new SolidBrush(wand.TextColor));
            Set(wand, "centerFormat", new StringFormat(StringFormatFlags.NoClip) { Alignment = StringAlignment.Center });
            Set(wand, "nearFormat", new StringFormat(StringFormatFlags.NoClip) { Alignment = StringAlignment.Near });
            Set(wand, "outlinePen", new Pen(wand.WandMainColor, 1f));
            Set(wand, "highlightPen", new Pen(wand.WandHighlightColor, 3f));
            Set(wand, "borderPen", new Pen(wand.POCColor, 1f));
            Set(wand, "gridPen", new Pen(wand.VAHColor, 1f));
            Set(wand, "priceOffset", wand.Instrument.MasterInstrument.Round2TickSize(wand.TicksPerBin * wand.TickSize));
            Set(wand, "volumeSeries", new DataSeries(wand, MaximumBarsLookBack.Infinite));
        }

        /// <summary>The fields WelvaVioHD's OnStartUp sets after its licence check, for the indicator's settings.</summary>
        private void StartUp(WelvaVioHD wand)
        {
            List<Color> gradient = new List<Color>();
            for (int i = 0; i <= 100; i++)
                gradient.Add(Color.FromArgb(255, 2 * i, 255 - 2 * i, 128));
            Set(wand, "gradientColors", gradient);
            Set(wand, "ActiveImage", new Bitmap(150, 20));
            Set(wand, "InactiveImage", new Bitmap(150, 20));
            ToolStrip toolStrip = (ToolStrip)Chart.Controls["tsMain"];
            ToolStripButton button = new ToolStripButton("&WandHD");
            button.Click += (EventHandler)Delegate.CreateDelegate(typeof(EventHandler), wand, "OnToggleClick");
            toolStrip.Items.Add(button);
            Set(wand, "toolStrip", toolStrip);
            Set(wand, "toggleButton", button);
            Set(wand, "samples", Activator.CreateInstance(typeof(List<>).MakeGenericType(typeof(WelvaVioHD).GetNestedType("AccumulatorHost", Any))));
            Attach(wand, "KeyUp", "RaiseKeyDown");
            Attach(wand, "MouseUp", "RaiseMouseDoubleClick");
            Attach(wand, "MouseDown", "RaiseMouseMove");
            Attach(wand, "MouseMove", "RaiseMouseClick");

            Set(wand, "opacityModeDefault", 2 * (int)wand.AreaOpacity);
            Set(wand, "colorModeDefault", (int)wand.ColorMode);
            Set(wand, "traceAllowedDefault", wand.TracerDisplay == WelvaVioDisplayToggleHD.DISPLAYED ? 1 : 0);
            Set(wand, "infoDisplayState", wand.InfoDisplay == WelvaVioDisplayToggleHD.DISPLAYED ? 1 : 0);
            Set(wand, "displayState", (int)wand.RatioDisplay);
            Set(wand, "chartState", wand.VAExpMode == WelvaVioVAExpToggleHD.HIDDEN ? 2 : (int)wand.VAExpMode - 1);
            Set(wand, "growDefault", (int)wand.HistExpandMode);
            Set(wand, "hideAllFlag", wand.AutoHide);
            Set(wand, "highlightAlpha", 255);
            Set(wand, "highlightBrush2", new SolidBrush(wand.AreaColor));
            Set(wand, "fillBrush", new SolidBrush(wand.UpColor));
            Set(wand, "sizeBrush", new SolidBrush(wand.DownColor));
            Set(wand, "highlightBrush", new SolidBrush(wand.TextColor));
            Set(wand, "centerTextFormat", new StringFormat(StringFormatFlags.NoClip) { Alignment = StringAlignment.Center });
            Set(wand, "nearTextFormat", new StringFormat(StringFormatFlags.NoClip) { Alignment = StringAlignment.Near });
            Set(wand, "borderPen", new Pen(wand.WandMainColor, 1f));
            Set(wand, "thickPen", new Pen(wand.WandHighlightColor, 3f));
            Set(wand, "accentPen", new Pen(wand.POCColor, 1f));
            Set(wand, "gridPen", new Pen(wand.VAHColor, 1f));
            Set(wand, "cellSize", wand.Instrument.MasterInstrument.Round2TickSize(wand.TicksPerBin * wand.TickSize));
        }

        private void Attach(object indicator, string panelEvent, string handler)
        {
            EventInfo info = typeof(Control).GetEvent(panelEvent);
            info.AddEventHandler(Chart.ChartPanel, Delegate.CreateDelegate(info.EventHandlerType, indicator, handler));
        }

        internal static void Set(object o, string field, object value)
        {
            o.GetType().GetField(field, Any).SetValue(o, value);
        }

        internal static T Get<T>(object o, string field)
        {
            return (T)o.GetType().GetField(field, Any).GetValue(o);
        }

        internal static object Call(object o, string method, params object[] args)
        {
            return o.GetType().GetMethod(method, Any).Invoke(o, args);
        }

        /// <summary>Paints the chart, with each indicator's Plot, as the panel does.</summary>
        internal Bitmap Paint()
        {
            Bitmap bitmap = new Bitmap(Chart.ChartPanel.Width, Chart.ChartPanel.Height);
            using (Graphics graphics = Graphics.FromImage(bitmap))
                Chart.Render(graphics, Chart.ChartPanel.ClientRectangle);
            return bitmap;
        }

        /// <summary>Raises a mouse event (MouseMove, MouseDown, MouseUp) on the chart panel, then paints.</summary>
        internal void Mouse(string mouseEvent, Point at, MouseButtons button = MouseButtons.Left)
        {
            typeof(Control).GetMethod("On" + mouseEvent, Any).Invoke(Chart.ChartPanel, new object[] { new MouseEventArgs(button, 1, at.X, at.Y, 0) });
            Paint().Dispose();
        }

        /// <summary>Moves the mouse to a point and clicks there.</summary>
        internal void Click(Point at)
        {
            Mouse("MouseMove", at, MouseButtons.None);
            Mouse("MouseUp", at);
        }

        internal void Key(Keys keys)
        {
            typeof(Control).GetMethod("OnKeyUp", Any).Invoke(Chart.ChartPanel, new object[] { new KeyEventArgs(keys) });
        }

        /// <summary>Switches drawing on with the key, then clicks from the top-left to the bottom-right corner.</summary>
        internal void Draw(Keys drawKey, int fromBarsAgo, double top, int toBarsAgo, double bottom)
        {
            Paint().Dispose();
            Key(drawKey);
            Click(new Point(X(fromBarsAgo), Chart.GetYByValue(null, top)));
            Click(new Point(X(toBarsAgo), Chart.GetYByValue(null, bottom)));
        }

        internal int X(int barsAgo)
        {
            return Chart.GetXByBarIdx(Chart.Bars, Chart.Bars.Count - 1 - barsAgo);
        }

        /// <summary>The row where most pixels of the wand's width have the colour, -1 if none.</summary>
        internal static int LineRow(Bitmap bitmap, Color color, Rectangle wand)
        {
            for (int y = Math.Max(0, wand.Top - 5); y < Math.Min(bitmap.Height, wand.Bottom + 5); y++)
            {
                int count = 0;
                for (int x = wand.Left + 5; x < wand.Right - 5; x++)
                    if (bitmap.GetPixel(x, y).ToArgb() == color.ToArgb())
                        count++;
                if (count > (wand.Width - 10) / 2)
                    return y;
            }
            return -1;
        }

        internal static int Run(Bitmap bitmap, Color color, int y, int fromX)
        {
            int x = fromX;
            while (x < bitmap.Width && bitmap.GetPixel(x, y).ToArgb() == color.ToArgb())
                x++;
            return x - fromX;
        }

        internal static Point Center(Rectangle rectangle)
        {
            return new Point(rectangle.X + rectangle.Width / 2, rectangle.Y + rectangle.Height / 2);
        }

        public void Dispose()
        {
            Window.Dispose();
            if (server != null)
                server.Dispose();
        }
    }
}
