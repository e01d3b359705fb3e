// Stand-in for NinjaTrader 7's chart (NinjaTrader.Gui.Chart.ChartControl): a WinForms control with the
// toolbar "tsMain" and a chart panel that paints the bars, then each indicator's Plot. Not NinjaTrader's code.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using NinjaTrader.Cbi;
using NinjaTrader.Data;
using NinjaTrader.Indicator;

namespace NinjaTrader.Gui.Chart
{
    public class ChartControl : UserControl
    {
        private readonly List<IndicatorBase> indicators = new List<IndicatorBase>();
        private Rectangle scaleBounds;
        private double scaleMin;
        private double scaleMax;

        public ChartControl(Instrument instrument, Period period)
        {
            Instrument = instrument;
            Bars = new Bars(instrument, period);
            BarSpace = 8;
            BarMarginRight = 8;
            ChartMargin = 60;
            BackColor = Color.Black;
            ForeColor = Color.Silver;

            ChartPanel = new ChartPanelControl();
            ChartPanel.Dock = DockStyle.Fill;
            ChartPanel.Paint += (sender, e) => Render(e.Graphics, ChartPanel.ClientRectangle);
            ChartPanel.MouseDown += (sender, e) => ChartPanel.Focus();
            ChartPanel.Resize += (sender, e) => ChartPanel.Invalidate();
            Controls.Add(ChartPanel);

            ToolStrip toolStrip = new ToolStrip();
            toolStrip.Name = "tsMain";
            toolStrip.Dock = DockStyle.Top;
            Controls.Add(toolStrip);
        }

        public Instrument Instrument { get; private set; }

        /// <summary>The chart's bars: every indicator's primary series.</summary>
        public Bars Bars { get; private set; }

        public IList<IndicatorBase> Indicators { get { return indicators; } }

        public Panel ChartPanel { get; private set; }

        /// <summary>Pixels from one bar to the next.</summary>
        public int BarSpace { get; set; }

        /// <summary>Pixels between the last bar and the price axis.</summary>
        public int BarMarginRight { get; set; }

        /// <summary>Width of the price axis on the right, in pixels.</summary>
        public int ChartMargin { get; set; }

        public Font ChartFont { get { return Font; } }

        /// <summary>Bars ago of the right-most bar shown: the chart always shows the latest bar.</summary>
        public int LastVisibleBar { get { return 0; } }

        public int FirstBarPainted
        {
            get { return Bars.Count == 0 ? -1 : Math.Max(0, Bars.Count - VisibleBars(ChartPanel.ClientRectangle)); }
        }

        public int GetXByBarIdx(Bars bars, int barIndex)
        {
            return scaleBounds.Right - BarMarginRight - ChartMargin - (bars.Count - 1 - barIndex - LastVisibleBar) * BarSpace;
        }

        public int GetYByValue(IndicatorBase indicator, double value)
        {
            if (scaleMax <= scaleMin)
                return scaleBounds.Bottom;
            return scaleBounds.Bottom - (int)Math.Round((value - scaleMin) * scaleBounds.Height / (scaleMax - scaleMin));
        }

        /// <summary>Paints the bars, then each indicator's Plot, into the bounds.</summary>
        public void Render(Graphics graphics, Rectangle bounds)
        {
            scaleBounds = bounds;
            graphics.Clear(BackColor);
            if (Bars.Count == 0)
                return;

            int first = Math.Max(0, Bars.Count - VisibleBars(bounds));
            double min = double.MaxValue;
            double max = double.MinValue;
            for (int i = first; i < Bars.Count; i++)
            {
                min = Math.Min(min, Bars.GetLow(i));
                max = Math.Max(max, Bars.GetHigh(i));
            }
            double padding = Math.Max((max - min) * 0.05, Instrument.MasterInstrument.TickSize * 2);
            scaleMin = min - padding;
            scaleMax = max + padding;

            int halfWidth = Bars.BarsData.ChartStyle.BarWidth;
            using (Pen wick = new Pen(ForeColor))
            using (Brush up = new SolidBrush(Color.ForestGreen))
            using (Brush down = new SolidBrush(Color.IndianRed))
            using (Brush text = new SolidBrush(ForeColor))
            {
                for (int i = first; i < Bars.Count; i++)
                {
                    int x = GetXByBarIdx(Bars, i);
                    graphics.DrawLine(wick, x, GetYByValue(null, Bars.GetHigh(i)), x, GetYByValue(null, Bars.GetLow(i)));
                    int open = GetYByValue(null, Bars.GetOpen(i));
                    int close = GetYByValue(null, Bars.GetClose(i));
                    graphics.FillRectangle(Bars.GetClose(i) >= Bars.GetOpen(i) ? up : down, x - halfWidth, Math.Min(open, close), halfWidth * 2, Math.Max(1, Math.Abs(open - close)));
                }
                for (int step = 0; step <= 4; step++)
                {
                    double price = scaleMin + (scaleMax - scaleMin) * step / 4;
                    graphics.DrawString(Instrument.MasterInstrument.FormatPrice(price), ChartFont, text, bounds.Right - ChartMargin + 4, GetYByValue(null, price) - ChartFont.Height / 2);
                }

                int line = 0;
                foreach (IndicatorBase indicator in indicators)
                {
                    indicator.Plot(graphics, bounds, scaleMin, scaleMax);
                    foreach (string fixedText in indicator.FixedTexts.Values)
                        graphics.DrawString(fixedText, ChartFont, text, bounds.Left + 4, bounds.Bottom - (++line) * (ChartFont.Height + 2));
                }
            }
        }

        private int VisibleBars(Rectangle bounds)
        {
            return Math.Max(1, (bounds.Width - BarMarginRight - ChartMargin) / BarSpace + 1);
        }

        /// <summary>The chart panel: double-buffered, and takes the keyboard focus.</summary>
        private class ChartPanelControl : Panel
        {
            public ChartPanelControl()
            {
                DoubleBuffered = true;
                SetStyle(ControlStyles.Selectable, true);
                TabStop = true;
            }
        }
    }
}
