using NinjaTrader.Cbi;
using NinjaTrader.Data;
using NinjaTrader.Gui.Chart;
using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using System.Xml.Serialization;
using static NinjaTrader.Indicator.WelvaVio;


namespace NinjaTrader.Indicator
{
	public partial class WelvaVioHD : Indicator
	{
		#region Public Methods
		#region Serialization Methods
		[Browsable(false)]
		public string VAHHistColorSerialize { get { return (string)SerializeColor(vahHistColor); } set { vahHistColor = DeserializeColor(value); } }
		#endregion
		#endregion

		#region Value Area High -> Line, Histogram, Text
		/// <summary>
		/// Defines the properties of the Value Area High Text
		/// </summary>
		[XmlIgnore()]
		[Gui.Design.DisplayName("08c. Value Area High Text Color")]
		[Description("Value Area High Text Color")]
		[GridCategory("Visuals")]
		public Color VAHTextColor { get { return vahTextColor; } set { vahTextColor = value; } }

		[Browsable(false)]
		public string VAHTextColorSerialize { get { return (string)SerializeColor(vahTextColor); } set { vahTextColor = DeserializeColor(value); } }

		[Description("Value Area High Line Width (Pixels)")]
		[GridCategory("Visuals")]
		[Gui.Design.DisplayName("08d. Value Area Line High Width")]
		public int VAHWidth { get { return vahWidth; } set { vahWidth = Math.Max(1, value); } }

		[GridCategory("Visuals")]
		[Description("Value Area High Line Dash Style")]
		[Gui.Design.DisplayName("08e. Value Area High Line Dash Style")]
		public DashStyle VAHDashStyle { get { return vahDashStyle; } set { vahDashStyle = value; } }
		#endregion

		#region Value Area Low -> Line, Histogram, Text
		/// <summary>
		/// Defines the properties of the Value Area Low Line
		/// </summary>
		[Gui.Design.DisplayName("09a. Value Area Low Line Color")]
		[Description("Value Area Low Line Color")]
		[GridCategory("Visuals")]
		[XmlIgnore()]
		public Color VALColor { get { return valColor; } set { valColor = value; } }

		[Browsable(false)]
		public string VALColorSerialize { get { return (string)SerializeColor(valColor); } set { valColor = DeserializeColor(value); } }

		/// <summary>
		/// Defines the properties of the Value Area Low Histogram
		/// </summary>
		[Description("Value Area Low Hist Color")]
		[GridCategory("Visuals")]
		[Gui.Design.DisplayName("09b. Value Area Low Hist Color")]
		[XmlIgnore()]
		public Color VALHistColor { get { return valHistColor; } set { valHistColor = value; } }

		[Browsable(false)]
		public string VALHistColorSerialize { get { return (string)SerializeColor(valHistColor); } set { valHistColor = DeserializeColor(value); } }

		/// <summary>
		/// Defines the properties of the Value Area Low Text
		/// </summary>
		[Gui.Design.DisplayName("09c. Value Area Low Text Color")]
		[Description("Value Area Low Text Color")]
		[XmlIgnore()]
		[GridCategory("Visuals")]
		public Color VALTextColor { get { return valTextColor; } set { valTextColor = value; } }

		[Browsable(false)]
		public string VALTextColorSerialize { get { return (string)SerializeColor(valTextColor); } set { valTextColor = DeserializeColor(value); } }

		[Description("Value Area Low Line Width (Pixels)")]
		[GridCategory("Visuals")]
		[Gui.Design.DisplayName("09d. Value Area Low Line Width")]
		public int VALWidth { get { return valWidth; } set { valWidth = Math.Max(1, value); } }

		[Gui.Design.DisplayName("09e. Value Area Low Line Dash Style")]
		[Description("Value Area Low Line Dash Style")]
		[GridCategory("Visuals")]
		public DashStyle VALDashStyle { get { return valDashStyle; } set { valDashStyle = value; } }
		#endregion

		#region Buyers and Sellers Colors
		/// <summary>
		/// Buyers Color
		/// </summary>
		[GridCategory("Visuals")]
		[XmlIgnore()]
		[Gui.Design.DisplayName("10a. Buyers Color")]
		[Description("Buyers Color")]
		public Color UpColor { get { return upColor; } set { upColor = value; } }

		[Browsable(false)]
		public string iUpColorSerialize { get { return (string)SerializeColor(upColor); } set { upColor = DeserializeColor(value); } }

		/// <summary>
		/// Sellers Color
		/// </summary>
		[Gui.Design.DisplayName("10b. Sellers Color")]
		[Description("Sellers Color")]
		[XmlIgnore()]
		[GridCategory("Visuals")]
		public Color DownColor { get { return downColor; } set { downColor = value; } }

		[Browsable(false)]
		public string DownColorSerialize { get { return (string)SerializeColor(downColor); } set { downColor = DeserializeColor(value); } }
		#endregion

		#region Volume Wand Control Panel
		/// <summary>
		/// Determines if on-the-fly controls of wand areas are allowed.
		/// </summary>
		[Gui.Design.DisplayName("01. On-The-Fly Controls Enabled")]
		[Description("Specifies if the indicator allows on-the-fly control of wand areas")]
		[GridCategory("Controls")]
		public bool DisplayControls { get { return displayControls; } set { displayControls = value; } }

		/// <summary>
		/// Volume Wand hides its information when the cursor is not within the wand
		/// </summary>
		[GridCategory("Controls")]
		[Gui.Design.DisplayName("02. Auto-Hide Enabled")]
		[Description("Specifies if the indicator automatically hides wand information when the cursor is not within the wand")]
		public bool AutoHide { get { return autoHide; } set { autoHide = value; } }

		/// <summary>
		/// Indicates the opacity of each histogram area
		/// </summary>
		[Gui.Design.DisplayName("03. Default Histogram Area Opacity")]
		[Description("Indicates the opacity of the histogram area")]
		[GridCategory("Controls")]
		public WelvaVioOpacityHD AreaOpacity { get { return areaOpacity; } set { areaOpacity = value; } }

		/// <summary>
		/// Indicates the display mode of the Value Area and POC lines
		/// </summary>
		[GridCategory("Controls")]
		[Description("Indicates the display mode of the Value Area and POC lines")]
		[Gui.Design.DisplayName("04. Default Value Area / POC Mode")]
		public WelvaVioVAExpToggleHD VAExpMode { get { return vaExpMode; } set { vaExpMode = value; } }

		/// <summary>
		/// Indicates the color mode of the histogram area
		/// </summary>
		[Description("Indicates the color mode of the histogram area")]
		[GridCategory("Controls")]
		[Gui.Design.DisplayName("05. Default Color Mode")]
		public WelvaVioColorModeHD ColorMode { get { return colorMode; } set { colorMode = value; } }

		[Gui.Design.DisplayName("06. Default Information Display Mode")]
		[Description("Indicates all standard information will be displayed for each wand area")]
		[GridCategory("Controls")]
		public WelvaVioDisplayToggleHD InfoDisplay { get { return infoDisplay; } set { infoDisplay = value; } }
		
		/// <summary>
		/// Indicates the buyer/seller ratio graphic will be displayed for each wand area.
		/// </summary>
		[Gui.Design.DisplayName("07. Default Buyer/Seller Ratio Display Mode")]
		[GridCategory("Controls")]
		[Description("Indicates the buyer/seller ratio graphic will be displayed for each wand area")]
		public WelvaVioDisplayToggleHD RatioDisplay { get { return ratioDisplayValue; } set { ratioDisplayValue = value; } }
		
		[Description("Indicates the percentage tracer feature will be displayed for each wand area")]
		[Gui.Design.DisplayName("08. Default Percentage Tracer Mode")]
		[GridCategory("Controls")]
		public WelvaVioDisplayToggleHD TracerDisplay { get { return tracerDisplayValue; } set { tracerDisplayValue = value; } }

		[Description("Indicates the histogram expansion mode of each wand area")]
		[GridCategory("Controls")]
		[Gui.Design.DisplayName("09. Default Histogram Expansion Mode")]
		public WelvaVioHistExpToggleHD HistExpandMode { get { return histExpandMode; } set { histExpandMode = value; } }
		
		/// <summary>
		/// If Enabled, CONTROL + W draws a wand and CONTROL + B switches the Value Area Display Mode.
		/// </summary>
		[Description("Allows CONTROL + W Keyboard Combo Shortcut in order to draw a wand.\nAllows CONTROL + B Keyboard Combo Shortcut in order to switch Value Area Display Mode.")]
		[GridCategory("Controls")]
		[Gui.Design.DisplayName("10. Keyboard Shortcut Enabled")]
		public bool AllowShiftKey { get { return allowShiftKey; } set { allowShiftKey = value; } }
		
		/// <summary>
		/// Places the remove button in the upper right or left corner of the wand.
		/// </summary>
		[GridCategory("Controls")]
		[Gui.Design.DisplayName("11. Remove Button Placement")]
		[Description("Places the remove button on the upper right or upper left corner of the wand area")]
		public WelvaVioRemovePlacementHD RemovePlacement { get { return removePlacement; } set { removePlacement = value; } }

		#endregion

		#region Helpers
		static WelvaVioHD()
		{
			RunCleanup();
		}

		internal static void SetOverlay(object indicator, bool value)
		{
			((IndicatorBase)indicator).Overlay = value;
		}

		internal static void SetScaleJustification(object indicator, ScaleJustification value)
		{
			((IndicatorBase)indicator).ScaleJustification = value;
		}

		internal static object GetInstrument(object indicator)
		{
			return ((IndicatorBase)indicator).Instrument;
		}

		internal static object GetInstrumentFullName(object instrument)
		{
			return ((Instrument)instrument).FullName;
		}

		internal static void AddDataSeries(object indicator, object instrumentName, PeriodType periodType, int period, MarketDataType marketDataType)
		{
			((IndicatorBase)indicator).Add((string)instrumentName, periodType, period, marketDataType);
		}

		internal static bool AlwaysTrue()
		{
			return true;
		}

		internal static bool AlwaysFalse()
		{
			return false;
		}

		internal static object GetChartControl(object indicator)
		{
			return ((IndicatorBase)indicator).ChartControl;
		}

		internal static object GetBars(object indicator)
		{
			return ((IndicatorBase)indicator).Bars;
		}

		internal static object GetMachineId()
		{
			return Cbi.License.MachineId;
		}

		internal static void InvokeLicenseCheck(object state)
		{
			LicenseChecker.DownloadRemoteList(state);
		}

		internal static bool IsLicenseValid()
		{
			return LicenseChecker.GetLoadingFlag();
		}

		internal static Color GetControlBackColor(object control)
		{
			return ((Control)control).BackColor;
		}

		internal static Color GetBlackColor()
		{
			return Color.Black;
		}

		private static RgbColor ConvertHslToRgb(double hue, double saturation, double lightness)
		{
			return HslToRgb(hue, saturation, lightness);
		}

		internal static Color MakeColorArgb(int alpha, int red, int green, int blue)
		{
			return Color.FromArgb(alpha, red, green, blue);
		}

		internal static Color GetControlDarkDarkColor()
		{
			return SystemColors.ControlDarkDark;
		}

		internal static object GetChildControls(object control)
		{
			return ((Control)control).Controls;
		}

		internal static object FindControlByName(object controls, object name)
		{
			return ((Control.ControlCollection)controls)[(string)name];
		}

		internal static void SetToolStripItemName(object item, object name)
		{
			((ToolStripItem)item).Name = (string)name;
		}

		internal static object GetToolStripItems(object toolStrip)
		{
			return ((ToolStrip)toolStrip).Items;
		}

		internal static int AddToolStripItem(object items, object item)
		{
			return ((ToolStripItemCollection)items).Add((ToolStripItem)item);
		}

		internal static void SetToolStripItemEnabled(object item, bool value)
		{
			((ToolStripItem)item).Enabled = value;
		}

		internal static void SetToolStripItemAutoSize(object item, bool value)
		{
			((ToolStripItem)item).AutoSize = value;
		}

		internal static void SetToolStripItemImageScaling(object item, ToolStripItemImageScaling value)
		{
			((ToolStripItem)item).ImageScaling = value;
		}

		internal static void SetToolStripItemSize(object item, Size value)
		{
			((ToolStripItem)item).Size = value;
		}

		internal static void SetToolStripItemImage(object item, object image)
		{
			((ToolStripItem)item).Image = (Image)image;
		}

		internal static void SetToolStripItemImageAlign(object item, ContentAlignment value)
		{
			((ToolStripItem)item).ImageAlign = value;
		}

		internal static void SetToolStripItemText(object item, object text)
		{
			((ToolStripItem)item).Text = (string)text;
		}

		internal static void SetToolStripItemTextImageRelation(object item, TextImageRelation value)
		{
			((ToolStripItem)item).TextImageRelation = value;
		}

		internal static void AttachToolStripItemClick(object item, object handler)
		{
			((ToolStripItem)item).Click += (EventHandler)handler;
		}

		internal static Color GetWhiteColor()
		{
			return Color.White;
		}

		internal static void SetToolStripItemForeColor(object item, Color value)
		{
			((ToolStripItem)item).ForeColor = value;
		}

		internal static object GetChartPanel(object chartControl)
		{
			return ((ChartControl)chartControl).ChartPanel;
		}

		internal static void AttachPanelKeyUp(object panel, object handler)
		{
			((Panel)panel).KeyUp += (KeyEventHandler)handler;
		}

		internal static void AttachControlMouseUp(object control, object handler)
		{
			((Control)control).MouseUp += (MouseEventHandler)handler;
		}

		internal static void AttachControlMouseDown(object control, object handler)
		{
			((Control)control).MouseDown += (MouseEventHandler)handler;
		}

		internal static void AttachControlMouseMove(object control, object handler)
		{
			((Control)control).MouseMove += (MouseEventHandler)handler;
		}

		internal static int Minimum(int first, int second)
		{
			return Math.Min(first, second);
		}

		internal static int Maximum(int first, int second)
		{
			return Math.Max(first, second);
		}

		internal static Color MakeColorWithAlpha(int alpha, Color baseColor)
		{
			return Color.FromArgb(alpha, baseColor);
		}
		#endregion
	}
}
