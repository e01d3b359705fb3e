#region Using declarations
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using NinjaTrader.Cbi;
using NinjaTrader.Data;
using NinjaTrader.Gui.Chart;
#endregion

namespace NinjaTrader.Indicator
{
    public partial class WelvaVio : Indicator
	{
		internal static int GetCurrentBar(object o)
		{
			return ((IndicatorBase)o).CurrentBar;
		}

		internal static int GetFirstBarPainted(object o)
		{
			return ((IndicatorBase)o).FirstBarPainted;
		}

		internal static ScaleJustification GetScaleJustification(object o)
		{
			return ((IndicatorBase)o).ScaleJustification;
		}

		internal static bool GetOverlay(object o)
		{
			return ((IndicatorBase)o).Overlay;
		}

		private void CallBasePlot(object o, Graphics s, Rectangle t, double u, double v)
		{
			base.Plot(s, t, u, v);
		}

		internal static object GetBarsArray(object o)
		{
			return ((IndicatorBase)o).BarsArray;
		}

		internal static object GetCurrentBars(object o)
		{
			return ((IndicatorBase)o).CurrentBars;
		}

		internal static object GetTimes(object o)
		{
			return ((IndicatorBase)o).Times;
		}

		internal static DateTime GetTimeAt(object o, int s)
		{
			return ((TimeSeries)o)[s];
		}

		internal static object GetLows(object o)
		{
			return ((IndicatorBase)o).Lows;
		}

		internal static object GetHighs(object o)
		{
			return ((IndicatorBase)o).Highs;
		}

		internal static object GetVolume(object o)
		{
			return ((IndicatorBase)o).Volume;
		}

		internal static object GetVolumes(object o)
		{
			return ((IndicatorBase)o).Volumes;
		}

		internal static double GetSeriesValue(object o, int s)
		{
			return ((IDataSeries)o)[s];
		}

		internal static double GetDataSeriesValue(object o, int s)
		{
			return ((DataSeries)o)[s];
		}

		internal static int GetYByValue(object o, object s, double t)
		{
			return ((ChartControl)o).GetYByValue((IndicatorBase)s, t);
		}

		internal static int GetXByBarIndex(object o, object s, int t)
		{
			return ((ChartControl)o).GetXByBarIdx((Bars)s, t);
		}

		internal static object GetBarsData(object o)
		{
			return ((Bars)o).BarsData;
		}

		internal static object GetChartStyle(object o)
		{
			return ((BarsData)o).ChartStyle;
		}

		internal static int GetBarWidth(object o)
		{
			return ((ChartStyle)o).BarWidth;
		}

		internal static double RoundToTickSize(object o, double s)
		{
			return ((MasterInstrument)o).Round2TickSize(s);
		}

		internal static object GetMasterInstrument(object o)
		{
			return ((Instrument)o).MasterInstrument;
		}

		internal static double GetTickSize(object o)
		{
			return ((IndicatorBase)o).TickSize;
		}

		internal static int GetChartMargin(object o)
		{
			return ((ChartControl)o).ChartMargin;
		}

		internal static double MaxDouble(double o, double s)
		{
			return Math.Max(o, s);
		}

		internal static double MinDouble(double o, double s)
		{
			return Math.Min(o, s);
		}

		internal static int AbsInt(int o)
		{
			return Math.Abs(o);
		}

		internal static double AbsDouble(double o)
		{
			return Math.Abs(o);
		}

		internal static SmoothingMode GetSmoothingMode(object o)
		{
			return ((Graphics)o).SmoothingMode;
		}

		internal static void SetSmoothingMode(object o, SmoothingMode s)
		{
			((Graphics)o).SmoothingMode = s;
		}

		internal static void SetPenColor(object o, Color s)
		{
			((Pen)o).Color = s;
		}

		internal static void SetBrushColor(object o, Color s)
		{
			((SolidBrush)o).Color = s;
		}

		internal static object GetPenBrush(object o)
		{
			return ((Pen)o).Brush;
		}

		internal static void DrawLine(object o, object s, int t, int u, int v, int w)
		{
			((Graphics)o).DrawLine((Pen)s, t, u, v, w);
		}

		internal static void DrawRectangle(object o, object s, int t, int u, int v, int w)
		{
			((Graphics)o).DrawRectangle((Pen)s, t, u, v, w);
		}

		internal static void FillRectangle(object o, object s, int t, int u, int v, int w)
		{
			((Graphics)o).FillRectangle((Brush)s, t, u, v, w);
		}

		internal static void DrawRect(object o, object s, Rectangle t)
		{
			((Graphics)o).DrawRectangle((Pen)s, t);
		}

		internal static void FillRect(object o, object s, Rectangle t)
		{
			((Graphics)o).FillRectangle((Brush)s, t);
		}

		internal static SizeF MeasureString(object o, object s, object t)
		{
			return ((Graphics)o).MeasureString((string)s, (Font)t);
		}

		internal static object GetChartFont(object o)
		{
			return ((ChartControl)o).ChartFont;
		}

		internal static Color GetTransparentColor()
		{
			return Color.Transparent;
		}

		internal static Color GetMessageColor()
		{
			return Color.Red;
		}

		internal static bool IntersectsWith(Rectangle o, Rectangle s)
		{
			return o.IntersectsWith(s);
		}

		internal static bool RectangleContains(Rectangle o, Rectangle s)
		{
			return o.Contains(s);
		}

		internal static object Concat(object o, object s)
		{
			return string.Concat(o, s);
		}

		internal static object Concat(object o, object s, object t)
		{
			return string.Concat(o, s, t);
		}

		internal static object Concat(object o, object s, object t, object u)
		{
			return string.Concat(o, s, t, u);
		}

		internal static int GetWandCount(object o)
		{
			return ((List<LVWand>)o).Count;
		}

		internal static int GetColorCount(object o)
		{
			return ((List<Color>)o).Count;
		}

		private static long GetVolumeAtPrice(object o, double s)
		{
			return ((BucketAccessors)o).GetVolumeAtPrice(s);
		}

		private static long GetUpVolumeAtPrice(object o, double s)
		{
			return ((BucketAccessors)o).GetUpVolumeAtPrice(s);
		}

		private static long GetDownVolumeAtPrice(object o, double s)
		{
			return ((BucketAccessors)o).GetDownVolumeAtPrice(s);
		}

		internal static object GetDisplayName(object o)
		{
			return ((IndicatorBase)o).DisplayName;
		}
	}
}
