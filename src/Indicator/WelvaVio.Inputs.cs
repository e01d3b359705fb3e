/*
 * Provides the indicator's user settings and a set of small static helpers that reach NinjaTrader
 * and WinForms objects through `object` parameters, casting each to its concrete type. Some
 * helpers are meant to be chained, feeding one result into the next: `GetBarsPeriod` into
 * `GetPeriodType`, `GetInstrument` into `GetInstrumentFullName`, `GetChartControl` into
 * `GetChartPanel`, and `GetControls` into `GetControlByName`. The settings region pairs each
 * `Color` property with a hidden string twin that carries the color through XML. The width setters
 * clamp their input, while the other setters store values unchecked in backing fields declared
 * elsewhere in the partial class.
 */
#region Using declarations
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using System.Xml.Serialization;
using NinjaTrader.Cbi;
using NinjaTrader.Data;
using NinjaTrader.Gui.Chart;
#endregion

namespace NinjaTrader.Indicator
{
    public partial class WelvaVio : Indicator
	{
		/// <summary>
		/// A static constructor runs once per process, before the first instance is created or any
		/// static member is used, so `RunCleanup` happens ahead of all other work on this type.
		/// </summary>
		static WelvaVio()
		{
			RunCleanup();
		}

		/// <summary>
		/// Each helper casts its `object` argument directly, so passing the wrong type throws
		/// `InvalidCastException`, and passing null fails when the member is accessed.
		/// </summary>
		internal static void SetOverlay(object o, bool s)
		{
			((IndicatorBase)o).Overlay = s;
		}

		internal static void SetScaleJustification(object o, ScaleJustification s)
		{
			((IndicatorBase)o).ScaleJustification = s;
		}

		internal static object GetBarsPeriod(object o)
		{
			return ((IndicatorBase)o).BarsPeriod;
		}

		/// <summary>
		/// Expects the `Period` returned by `GetBarsPeriod`, not the indicator itself; casting an
		/// indicator here would throw.
		/// </summary>
		internal static PeriodType GetPeriodType(object o)
		{
			return ((Period)o).Id;
		}

		internal static object GetInstrument(object o)
		{
			return ((IndicatorBase)o).Instrument;
		}

		/// <summary>
		/// Takes the `Instrument` produced by `GetInstrument`; a null instrument fails on the
		/// `FullName` access.
		/// </summary>
		internal static object GetInstrumentFullName(object o)
		{
			return ((Instrument)o).FullName;
		}

		/// <summary>
		/// Forwards to `IndicatorBase.Add` with the string as the instrument name, so the extra
		/// series is added to the indicator passed as `o`.
		/// </summary>
		internal static void AddDataSeries(object o, object s, PeriodType t, int u, MarketDataType v)
		{
			((IndicatorBase)o).Add((string)s, t, u, v);
		}

		internal static bool AlwaysTrue()
		{
			return true;
		}

		internal static bool AlwaysFalse()
		{
			return false;
		}

		internal static object GetChartControl(object o)
		{
			return ((IndicatorBase)o).ChartControl;
		}

		internal static object GetBars(object o)
		{
			return ((IndicatorBase)o).Bars;
		}

		internal static object GetMachineId()
		{
			return Cbi.License.MachineId;
		}

		/// <summary>
		/// Hands `o` to `LicenseChecker.DownloadRemoteList` unchanged; `IsLicenseValid` below reads
		/// its state only through `LicenseChecker.GetLoadingFlag`.
		/// </summary>
		internal static void ValidateLicense(object o)
		{
			LicenseChecker.DownloadRemoteList(o);
		}

		internal static bool IsLicenseValid()
		{
			return LicenseChecker.GetLoadingFlag();
		}

		internal static Color GetControlBackColor(object o)
		{
			return ((Control)o).BackColor;
		}

		internal static Color GetBlackColor()
		{
			return Color.Black;
		}

		/// <summary>
		/// `Color` equality compares name and state as well as ARGB, so `Color.Black` is not equal
		/// to `Color.FromArgb(255, 0, 0, 0)` even though they render alike.
		/// </summary>
		internal static bool ColorsEqual(Color o, Color s)
		{
			return o == s;
		}

		/// <summary>
		/// Passes the three HSL components straight to `HslToRgb` in the same order and returns its
		/// `RgbColor` unchanged.
		/// </summary>
		private static RgbColor ConvertHslToRgb(double o, double s, double t)
		{
			return HslToRgb(o, s, t);
		}

		/// <summary>
		/// `Color.FromArgb` throws `ArgumentException` if any of the four components lies outside
		/// 0–255.
		/// </summary>
		internal static Color ColorFromArgb(int o, int s, int t, int u)
		{
			return Color.FromArgb(o, s, t, u);
		}

		internal static Color GetControlDarkDarkColor()
		{
			return SystemColors.ControlDarkDark;
		}

		internal static object GetControls(object o)
		{
			return ((Control)o).Controls;
		}

		/// <summary>
		/// The string indexer of `ControlCollection` returns the first control whose `Name` matches
		/// and null when none does, so callers must check the result.
		/// </summary>
		internal static object GetControlByName(object o, object s)
		{
			return ((Control.ControlCollection)o)[(string)s];
		}

		internal static void SetToolStripItemName(object o, object s)
		{
			((ToolStripItem)o).Name = (string)s;
		}

		internal static object GetToolStripItems(object o)
		{
			return ((ToolStrip)o).Items;
		}

		/// <summary>
		/// Returns the index at which the item was placed in the collection.
		/// </summary>
		internal static int AddToolStripItem(object o, object s)
		{
			return ((ToolStripItemCollection)o).Add((ToolStripItem)s);
		}

		internal static void SetEnabled(object o, bool s)
		{
			((ToolStripItem)o).Enabled = s;
		}

		internal static void SetAutoSize(object o, bool s)
		{
			((ToolStripItem)o).AutoSize = s;
		}

		internal static void SetImageScaling(object o, ToolStripItemImageScaling s)
		{
			((ToolStripItem)o).ImageScaling = s;
		}

		internal static void SetSize(object o, Size s)
		{
			((ToolStripItem)o).Size = s;
		}

		internal static void SetImage(object o, object s)
		{
			((ToolStripItem)o).Image = (Image)s;
		}

		internal static void SetImageAlign(object o, ContentAlignment s)
		{
			((ToolStripItem)o).ImageAlign = s;
		}

		internal static void SetText(object o, object s)
		{
			((ToolStripItem)o).Text = (string)s;
		}

		internal static void SetTextImageRelation(object o, TextImageRelation s)
		{
			((ToolStripItem)o).TextImageRelation = s;
		}

		/// <summary>
		/// Event subscriptions accumulate, so calling this twice with the same handler makes it run
		/// twice per click; the mouse and key helpers below behave the same way.
		/// </summary>
		internal static void AddClickHandler(object o, object s)
		{
			((ToolStripItem)o).Click += (EventHandler)s;
		}

		internal static Color GetWhiteColor()
		{
			return Color.White;
		}

		internal static void SetForeColor(object o, Color s)
		{
			((ToolStripItem)o).ForeColor = s;
		}

		internal static object GetChartPanel(object o)
		{
			return ((ChartControl)o).ChartPanel;
		}

		/// <summary>
		/// Unlike the mouse helpers, which accept any `Control`, this casts to `Panel`, so it is
		/// meant for the chart panel from `GetChartPanel`.
		/// </summary>
		internal static void AddKeyUpHandler(object o, object s)
		{
			((Panel)o).KeyUp += (KeyEventHandler)s;
		}

		internal static void AddMouseUpHandler(object o, object s)
		{
			((Control)o).MouseUp += (MouseEventHandler)s;
		}

		internal static void AddMouseDownHandler(object o, object s)
		{
			((Control)o).MouseDown += (MouseEventHandler)s;
		}

		internal static void AddMouseMoveHandler(object o, object s)
		{
			((Control)o).MouseMove += (MouseEventHandler)s;
		}

		internal static int MinOf(int o, int s)
		{
			return Math.Min(o, s);
		}

		internal static int MaxOf(int o, int s)
		{
			return Math.Max(o, s);
		}

		/// <summary>
		/// Keeps the RGB of `s` and replaces only its alpha; for example, 128 with opaque red gives
		/// half-transparent red.
		/// </summary>
		internal static Color ColorFromArgbAlpha(int o, Color s)
		{
			return Color.FromArgb(o, s);
		}

		/// <summary>
		/// Sets horizontal alignment on a `StringFormat` used for text drawing.
		/// </summary>
		internal static void SetAlignment(object o, StringAlignment s)
		{
			((StringFormat)o).Alignment = s;
		}
		
                #region Input Variables
                /// <summary>
                /// The numeric prefixes in the display names ("08c.", "09a.", …) keep the grid's
                /// name-sorted order in line with the intended sequence.
                /// </summary>
                [GridCategory("Visuals")]
                [Description("Value Area High Text Color")]
                [Gui.Design.DisplayName("08c. Value Area High Text Color")]
       		[XmlIgnore()]
                public Color VAHTextColor
                {
                    get { return vahTextColor; }
                    set { vahTextColor = value; }
                }
                /// <summary>
                /// `Browsable(false)` keeps this string form out of the property grid, so users
                /// edit only the `Color` property while saved settings use this one.
                /// </summary>
                [Browsable(false)]
                public string VAHTextColorSerialize
                {
                    get { return (string)SerializeColor(vahTextColor); }
                    // Loading a saved setting writes the decoded color straight into the backing
                    // field, bypassing the public `Color` setter.
                    set { vahTextColor = DeserializeColor(value); }
                }
                
				[GridCategory("Visuals")]
                [Description("Value Area High Line Width (Pixels)")]
                [Gui.Design.DisplayName("08d. Value Area Line High Width")]
               	public int VAHWidth
                {
                    get { return vahWidth; }
                    // Clamps to at least one pixel, so 0 or -3 become 1 while 4 stays 4; this
                    // keeps lines drawable.
                    set { vahWidth = Math.Max(1, value); }
                }
                
                [GridCategory("Visuals")]
                [Description("Value Area High Line Dash Style")]
                [Gui.Design.DisplayName("08e. Value Area High Line Dash Style")]
               	public DashStyle VAHDashStyle
                {
                    get { return vahDashStyle; }
                    set { vahDashStyle = value; }
                }
            
                [GridCategory("Visuals")]
                [Description("Value Area Low Line Color")]
                [Gui.Design.DisplayName("09a. Value Area Low Line Color")]
       		[XmlIgnore()]
                public Color VALColor
                {
                    get { return valColor; }
                    set { valColor = value; }
                }
                [Browsable(false)]
                public string VALColorSerialize
                {
                    get { return (string)SerializeColor(valColor); }
                    set { valColor = DeserializeColor(value); }
                }
                
		[GridCategory("Visuals")]
                [Description("Value Area Low Hist Color")]
                [Gui.Design.DisplayName("09b. Value Area Low Hist Color")]
       		[XmlIgnore()]
                public Color VALHistColor
                {
                    get { return valHistColor; }
                    set { valHistColor = value; }
                }
                [Browsable(false)]
                public string VALHistColorSerialize
                {
                    get { return (string)SerializeColor(valHistColor); }
                    set { valHistColor = DeserializeColor(value); }
                }
                
                [GridCategory("Visuals")]
                [Description("Value Area Low Text Color")]
                [Gui.Design.DisplayName("09c. Value Area Low Text Color")]
       		[XmlIgnore()]
                public Color VALTextColor
                {
                    get { return valTextColor; }
                    set { valTextColor = value; }
                }
                [Browsable(false)]
                public string VALTextColorSerialize
                {
                    get { return (string)SerializeColor(valTextColor); }
                    set { valTextColor = DeserializeColor(value); }
                }
                
				[GridCategory("Visuals")]
                [Description("Value Area Low Line Width (Pixels)")]
                [Gui.Design.DisplayName("09d. Value Area Low Line Width")]
                public int VALWidth
                {
                    get { return valWidth; }
                    // Same one-pixel floor as `VAHWidth`: 0 becomes 1.
                    set { valWidth = Math.Max(1, value); }
                }
                
                [GridCategory("Visuals")]
                [Description("Value Area Low Line Dash Style")]
                [Gui.Design.DisplayName("09e. Value Area Low Line Dash Style")]
               	public DashStyle VALDashStyle
                {
                    get { return valDashStyle; }
                    set { valDashStyle = value; }
                }
                
                [GridCategory("Visuals")]
                [Description("Ratio Up Color")]
                [Gui.Design.DisplayName("10a. Bar Ratio Up Color")]
       		[XmlIgnore()]
                public Color UpColor
                {
                    get { return upColor; }
                    set { upColor = value; }
                }
                [Browsable(false)]
                public string iUpColorSerialize
                {
                    get { return (string)SerializeColor(upColor); }
                    set { upColor = DeserializeColor(value); }
                }
                
                [GridCategory("Visuals")]
                [Description("Ratio Down Color")]
                [Gui.Design.DisplayName("10b. Bar Ratio Down Color")]
       		[XmlIgnore()]
                public Color DownColor
                {
                    get { return downColor; }
                    set { downColor = value; }
                }
                [Browsable(false)]
                public string DownColorSerialize
                {
                    get { return (string)SerializeColor(downColor); }
                    set { downColor = DeserializeColor(value); }
                }
                
                /// <summary>
                /// The flag and enum settings from here on are stored as given, with no validation
                /// or clamping.
                /// </summary>
                [GridCategory("Controls")]
                [Description("Specifies if the indicator allows on-the-fly control of wand areas")]
                [Gui.Design.DisplayName("01. On-The-Fly Controls Enabled")]
                public bool DisplayControls
                {
                    get { return displayControlsOn; }
                    set { displayControlsOn = value; }
                }
                
                [GridCategory("Controls")]
                [Description("Specifies if the indicator automatically hides wand information when the cursor is not within the wand")]
                [Gui.Design.DisplayName("02. Auto-Hide Enabled")]
                public bool AutoHide
                {
                    get { return autoHideOn; }
                    set { autoHideOn = value; }
                }
                
                [GridCategory("Controls")]
                [Description("Indicates the opacity of the histogram area")]
                [Gui.Design.DisplayName("03. Default Histogram Area Opacity")]
                public WelvaVioOpacity AreaOpacity
                {
                    get { return areaOpacityValue; }
                    set { areaOpacityValue = value; }
                }
                
                [GridCategory("Controls")]
                [Description("Indicates the display mode of the Value Area and POC lines")]
                [Gui.Design.DisplayName("04. Default Value Area / POC Mode")]
                public WelvaVioVAExpToggle VAExpMode
                {
                    get { return valueAreaExpandMode; }
                    set { valueAreaExpandMode = value; }
                }
                
                [GridCategory("Controls")]
                [Description("Indicates the color mode of the histogram area")]
                [Gui.Design.DisplayName("05. Default Color Mode")]
                public WelvaVioColorMode ColorMode
                {
                    get { return colorModeSetting; }
                    set { colorModeSetting = value; }
                }
                
                [GridCategory("Controls")]
                [Description("Indicates all standard information will be displayed for each wand area")]
                [Gui.Design.DisplayName("06. Default Information Display Mode")]
                public WelvaVioDisplayToggle InfoDisplay
                {
                    get { return infoDisplayValue; }
                    set { infoDisplayValue = value; }
                }
                
                [GridCategory("Controls")]
                [Description("Indicates the ratio graphic will be displayed for each wand area")]
                [Gui.Design.DisplayName("07. Default Ratio Display Mode")]
                public WelvaVioDisplayToggle RatioDisplay
                {
                    get { return ratioDisplayValue; }
                    set { ratioDisplayValue = value; }
                }
                
                [GridCategory("Controls")]
                [Description("Indicates the percentage tracer feature will be displayed for each wand area")]
                [Gui.Design.DisplayName("08. Default Percentage Tracer Mode")]
                public WelvaVioDisplayToggle TracerDisplay
                {
                    get { return tracerDisplayValue; }
                    set { tracerDisplayValue = value; }
                }
                
                [GridCategory("Controls")]
                [Description("Indicates the histogram expansion mode of each wand area")]
                [Gui.Design.DisplayName("09. Default Histogram Expansion Mode")]
                public WelvaVioHistExpToggle HistExpandMode
                {
                    get { return histExpandModeValue; }
                    set { histExpandModeValue = value; }
                }
                
				[GridCategory("Controls")]
				[Description("Allows CONTROL + W Keyboard Combo Shortcut in order to draw a wand.")]
				[Gui.Design.DisplayName("10. Keyboard Shortcut Enabled")]
				public bool AllowShiftKey
				{
					get
					{
						return allowShiftKey;
					}
					set
					{
						allowShiftKey = value;
					}
				}		
            
				[GridCategory("Controls")]
                [Description("Places the remove button on the upper right or upper left corner of the wand area")]
                [Gui.Design.DisplayName("11. Remove Button Placement")]
				public WelvaVioRemovePlacement RemovePlacement
				{
					get
					{
						return removePlacement;
					}
					set
					{
						removePlacement = value;
					}
				}
           		#endregion
	} // End of Class
} // End of Namespace
