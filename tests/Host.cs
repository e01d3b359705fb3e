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
using Security.Native;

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

        /// <summary>What WelvaVio's OnStartUp sets after its licence check, line by line, with its own helpers.</summary>
        private void StartUp(NinjaTrader.Indicator.WelvaVio wand)
        {
            Set(wand, "gradientColors", Gradient(wand, "ConvertHslToRgb", "ColorFromArgb"));
            Set(wand, "onIcon", Call(wand, "CreateWandIcon", Color.Black, Get<Color>(wand, "borderColor")));
            Set(wand, "buttonImage", Call(wand, "CreateWandIcon", Color.Black, SystemColors.ControlDarkDark));
            Set(wand, "toolButton", Toolbar(wand, 268, "&Wand", 328, "buttonImage", "UpdateWandButton"));
            Set(wand, "volumeBars", Activator.CreateInstance(typeof(List<>).MakeGenericType(typeof(NinjaTrader.Indicator.WelvaVio).GetNestedType("BucketAccessors", Any))));
            Set(wand, "barTimes", new List<DateTime>());
            Attach(wand, "KeyUp", "OnWandKeyUp");
            Attach(wand, "MouseUp", "OnWandMouseUp");
            Attach(wand, "MouseDown", "OnWandMouseDown");
            Attach(wand, "MouseMove", "OnWandMouseMove");

            WelvaVioOpacity opacity = Get<WelvaVioOpacity>(wand, "areaOpacityValue");
            Set(wand, "defaultOpacityMode", opacity == WelvaVioOpacity.AUTO ? 0 : opacity == WelvaVioOpacity.LIGHTEST ? 2 : opacity == WelvaVioOpacity.LIGHT ? 4
                : opacity == WelvaVioOpacity.MEDIUM ? 6 : opacity == WelvaVioOpacity.HEAVY ? 8 : 10);
            int positiveAlpha = Alpha(wand, "positivePercent", "positiveAlpha"), negativeAlpha = Alpha(wand, "negativePercent", "negativeAlpha");
            int neutralAlpha = Alpha(wand, "neutralPercent", "neutralAlpha");
            Set(wand, "areaBrush", new SolidBrush(Color.FromArgb(positiveAlpha, Get<Color>(wand, "areaColor"))));
            Set(wand, "upBrush", new SolidBrush(Color.FromArgb(negativeAlpha, Get<Color>(wand, "upColor"))));
            Set(wand, "downBrush", new SolidBrush(Color.FromArgb(negativeAlpha, Get<Color>(wand, "downColor"))));
            Set(wand, "textBrush", new SolidBrush(Color.FromArgb(neutralAlpha, Get<Color>(wand, "textColor"))));
            Set(wand, "centerFormat", new StringFormat(StringFormatFlags.NoClip) { Alignment = StringAlignment.Center });
            Set(wand, "nearFormat", new StringFormat(StringFormatFlags.NoClip) { Alignment = StringAlignment.Near });
            Set(wand, "outlinePen", new Pen(Get<Color>(wand, "borderColor"), 1f));
            Set(wand, "highlightPen", new Pen(Get<Color>(wand, "highlightColor"), 3f));
            Set(wand, "pocPen", new Pen(Get<Color>(wand, "pocColor"), 1f));
            Set(wand, "valueAreaPen", new Pen(Get<Color>(wand, "vahColor"), 1f));

            WelvaVioColorMode color = Get<WelvaVioColorMode>(wand, "colorModeSetting");
            Set(wand, "defaultColorMode", color == WelvaVioColorMode.COLOR ? 0 : color == WelvaVioColorMode.ALTERNATE_COLOR ? 1 : color == WelvaVioColorMode.MULTI_COLORED ? 2 : 3);
            Set(wand, "defaultTraceAllowed", Get<WelvaVioDisplayToggle>(wand, "tracerDisplayValue") == WelvaVioDisplayToggle.DISPLAYED ? 1 : 0);
            Set(wand, "defaultInformation", Get<WelvaVioDisplayToggle>(wand, "infoDisplayValue") == WelvaVioDisplayToggle.DISPLAYED ? 1 : 0);
            Set(wand, "defaultExpandDown", Get<WelvaVioDisplayToggle>(wand, "ratioDisplayValue") == WelvaVioDisplayToggle.HIDDEN ? 1 : 0);
            WelvaVioVAExpToggle valueArea = Get<WelvaVioVAExpToggle>(wand, "valueAreaExpandMode");
            Set(wand, "defaultExpandRight", valueArea == WelvaVioVAExpToggle.STANDARD ? 0 : valueArea == WelvaVioVAExpToggle.EXTENDED ? 1 : 2);
            if (Get<bool>(wand, "autoHideOn"))
                Set(wand, "hideAll", true);
            WelvaVioHistExpToggle grow = Get<WelvaVioHistExpToggle>(wand, "histExpandModeValue");
            Set(wand, "defaultGrow", grow == WelvaVioHistExpToggle.STANDARD ? 0 : grow == WelvaVioHistExpToggle.LARGE ? 1 : grow == WelvaVioHistExpToggle.LARGER ? 2 : 3);
            Set(wand, "binSize", wand.Instrument.MasterInstrument.Round2TickSize(Get<int>(wand, "ticksPerBin") * wand.TickSize));
            Set(wand, "wands", null);
            Set(wand, "barDirections", new DataSeries(wand, MaximumBarsLookBack.Infinite));
        }

        /// <summary>What WelvaVioHD's OnStartUp sets after its licence check, line by line, with its own helpers.</summary>
        private void StartUp(WelvaVioHD wand)
        {
            Set(wand, "gradientColors", Gradient(wand, "ConvertHslToRgb", "MakeColorArgb"));
            Set(wand, "ActiveImage", Call(wand, "CreateWandIcon", Color.Black, Get<Color>(wand, "borderColor")));
            Set(wand, "InactiveImage", Call(wand, "CreateWandIcon", Color.Black, SystemColors.ControlDarkDark));
            Set(wand, "toggleButton", Toolbar(wand, 1414, "&WandHD", 1482, "InactiveImage", "OnToggleClick"));
            Set(wand, "samples", Activator.CreateInstance(typeof(List<>).MakeGenericType(typeof(WelvaVioHD).GetNestedType("AccumulatorHost", Any))));
            Set(wand, "barTimes", new List<DateTime>());
            Attach(wand, "KeyUp", "OnWandKeyUp");
            Attach(wand, "MouseUp", "OnWandMouseUp");
            Attach(wand, "MouseDown", "OnWandMouseDown");
            Attach(wand, "MouseMove", "OnWandMouseMove");

            WelvaVioOpacityHD opacity = Get<WelvaVioOpacityHD>(wand, "areaOpacity");
            Set(wand, "opacityModeDefault", opacity == WelvaVioOpacityHD.AUTO ? 0 : opacity == WelvaVioOpacityHD.LIGHTEST ? 2 : opacity == WelvaVioOpacityHD.LIGHT ? 4
                : opacity == WelvaVioOpacityHD.MEDIUM ? 6 : opacity == WelvaVioOpacityHD.HEAVY ? 8 : 10);
            int primaryAlpha = Alpha(wand, "primaryOpacityLevel", "primaryAlpha"), secondaryAlpha = Alpha(wand, "askOpacityLevel", "secondaryAlpha");
            int highlightAlpha = Alpha(wand, "bidOpacityLevel", "highlightAlpha");
            Set(wand, "areaBrush", new SolidBrush(Color.FromArgb(primaryAlpha, Get<Color>(wand, "areaColor"))));
            Set(wand, "upBrush", new SolidBrush(Color.FromArgb(secondaryAlpha, Get<Color>(wand, "upColor"))));
            Set(wand, "downBrush", new SolidBrush(Color.FromArgb(secondaryAlpha, Get<Color>(wand, "downColor"))));
            Set(wand, "textBrush", new SolidBrush(Color.FromArgb(highlightAlpha, Get<Color>(wand, "textColor"))));
            Set(wand, "centerTextFormat", new StringFormat(StringFormatFlags.NoClip) { Alignment = StringAlignment.Center });
            Set(wand, "nearTextFormat", new StringFormat(StringFormatFlags.NoClip) { Alignment = StringAlignment.Near });
            Set(wand, "outlinePen", new Pen(Get<Color>(wand, "borderColor"), 1f));
            Set(wand, "highlightPen", new Pen(Get<Color>(wand, "highlightColor"), 3f));
            Set(wand, "pocPen", new Pen(Get<Color>(wand, "pocColor"), 1f));
            Set(wand, "valueAreaPen", new Pen(Get<Color>(wand, "vahColor"), 1f));

            WelvaVioColorModeHD color = Get<WelvaVioColorModeHD>(wand, "colorMode");
            Set(wand, "colorModeDefault", color == WelvaVioColorModeHD.COLOR ? 0 : color == WelvaVioColorModeHD.ALTERNATE_COLOR ? 1 : color == WelvaVioColorModeHD.MULTI_COLORED ? 2
                : color == WelvaVioColorModeHD.VALUE_AREA ? 3 : color == WelvaVioColorModeHD.BUYERS_SELLERS ? 4 : 5);
            Set(wand, "traceAllowedDefault", Get<WelvaVioDisplayToggleHD>(wand, "tracerDisplayValue") != WelvaVioDisplayToggleHD.DISPLAYED ? 0 : 1);
            Set(wand, "defaultInformation", Get<WelvaVioDisplayToggleHD>(wand, "infoDisplay") != WelvaVioDisplayToggleHD.DISPLAYED ? 0 : 1);
            Set(wand, "defaultExpandDown", Get<WelvaVioDisplayToggleHD>(wand, "ratioDisplayValue") != WelvaVioDisplayToggleHD.HIDDEN ? 0 : 1);
            WelvaVioVAExpToggleHD valueArea = Get<WelvaVioVAExpToggleHD>(wand, "vaExpMode");
            Set(wand, "defaultExpandRight", valueArea == WelvaVioVAExpToggleHD.STANDARD ? 0 : valueArea == WelvaVioVAExpToggleHD.EXTENDED ? 1 : 2);
            if (Get<bool>(wand, "autoHide"))
                Set(wand, "hideAllFlag", true);
            WelvaVioHistExpToggleHD grow = Get<WelvaVioHistExpToggleHD>(wand, "histExpandMode");
            Set(wand, "growDefault", grow == WelvaVioHistExpToggleHD.STANDARD ? 0 : grow == WelvaVioHistExpToggleHD.LARGE ? 1 : grow == WelvaVioHistExpToggleHD.LARGER ? 2 : 3);
            Set(wand, "binSize", wand.Instrument.MasterInstrument.Round2TickSize(Get<int>(wand, "ticksPerBin") * wand.TickSize));
            Set(wand, "wandBars", null);
        }

        /// <summary>OnStartUp's gradient: hue 1 down to 0 in steps of 0.01, through the indicator's HSL and colour helpers.</summary>
        private List<Color> Gradient(object wand, string hslToRgb, string fromArgb)
        {
            List<Color> gradient = new List<Color>();
            for (double level = 1; level >= 0; level -= 0.01)
            {
                object rgb = Call(wand, hslToRgb, level, 0.5, level > 0.637 ? (Chart.BackColor == Color.Black ? 1.0 : 0.0) : 0.5);
                gradient.Add((Color)Call(wand, fromArgb, 255, (int)Get<byte>(rgb, "Red"), (int)Get<byte>(rgb, "Green"), (int)Get<byte>(rgb, "Blue")));
            }
            return gradient;
        }

        /// <summary>Sets the alpha OnStartUp makes of a tenths setting, and returns it.</summary>
        private static int Alpha(object wand, string tenths, string alpha)
        {
            int value = Math.Max(0, Math.Min(255, (int)(255f * Get<int>(wand, tenths) / 10f)));
            Set(wand, alpha, value);
            return value;
        }

        /// <summary>OnStartUp's separator and button on the chart toolbar, named by the indicator's resource texts.</summary>
        private ToolStripButton Toolbar(object wand, int separatorName, string buttonName, int buttonText, string image, string click)
        {
            ToolStrip toolStrip = (ToolStrip)Chart.Controls[NativeCryptoHelper.DecodeResourceString(250)];
            ToolStripSeparator separator = new ToolStripSeparator { Name = NativeCryptoHelper.DecodeResourceString(separatorName) };
            toolStrip.Items.Add(separator);
            ToolStripButton button = new ToolStripButton(buttonName) { Name = buttonName, AutoSize = false, ImageScaling = ToolStripItemImageScaling.None, Size = new Size(150, 22),
                Image = Get<Image>(wand, image), ImageAlign = ContentAlignment.TopLeft, Text = NativeCryptoHelper.DecodeResourceString(buttonText),
                TextImageRelation = TextImageRelation.Overlay, ForeColor = Color.White };
            button.Click += (EventHandler)Delegate.CreateDelegate(typeof(EventHandler), wand, click);
            toolStrip.Items.Add(button);
            Set(wand, "toolStrip", toolStrip);
            Set(wand, "toolSeparator", separator);
            return button;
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
