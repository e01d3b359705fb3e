/*
 * Exposes the indicator's settings as property-grid properties that read and write private fields
 * of the partial class, and adds helpers that map chart pixels to bars and prices, snap prices to
 * bin midpoints, convert HSL to RGB and turn a value's share of a maximum into a shade. Each color
 * and the font is marked XmlIgnore and paired with a hidden string property that goes through the
 * Serialize/Deserialize helpers, so settings are saved as strings. Some setters clamp their input
 * so later calculations get values in range. The coordinate helpers need panelRect, minPrice and
 * maxPrice to already hold the current panel geometry and price range.
 */
using System;
using System.Xml.Serialization;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.ComponentModel;
using NinjaTrader.Gui.Chart;
using NinjaTrader.Data;
using static NinjaTrader.Indicator.WelvaVio;
namespace NinjaTrader.Indicator
{
    public partial class WelvaVioHD : Indicator
    {
        #region prettystuff
        [GridCategory("Parameters")]
		[Gui.Design.DisplayName("01. Historical Data On")]
		[Description("Uses historical tick data for calculations (Increases load on CPU when loading chart).")]
		public bool iLV_UseHistorical
		{
			get  {return useHistorical;}
			set {useHistorical = value;}
		}
		[GridCategory("Parameters")]
		[Gui.Design.DisplayName("02. Histogram Data Source")]
		[Description("Select Volume/Trades for histogram calculation")]
		public WelvaVioDataSourceTypeHD iLV_HistogramDataSource
		{
			get  {return dataSourceType;}
			set {dataSourceType = value;}
		}
		[GridCategory("Parameters")]
		[Gui.Design.DisplayName("03. Ticks Per Bin")]
		[Description("Defines the number of ticks per bin to be used for the histogram area calculation")]
		public int TicksPerBin
		{
			get  {return ticksPerBin;}
			// Values below 1 become 1, so 0 or -5 both store 1.
			set {ticksPerBin = Math.Max(1, value);}
		}
		[GridCategory("Parameters")]
		[Gui.Design.DisplayName("04. Percent of Volume In Value Area")]
		[Description("Percent of volume within Value Area (1-100)")]
		public double PctOfVolumeInVA
		{
			get  {return pctOfVolumeInVa;}
			// Clamps to the range 1 to 100: 150 stores 100 and 0 stores 1.
			set {pctOfVolumeInVa = Math.Min(100, Math.Max(1, value));}
		}
		[GridCategory("Parameters")]
		[Gui.Design.DisplayName("05. Buyer/Seller Histogram Display Mode")]
		[Description("Buyer/Seller Histogram Display Mode. If shortcuts are enabled, CONTROL + B Keyboard Combo Shortcut can be used in order to switch Value Area Display Mode.")]
		public WelvaVioBSDisplayModeHD BuyerSellerDisplayMode
		{
			get  {return bidAskDisplayMode;}
			set {bidAskDisplayMode = value;}
		}
		[GridCategory("Parameters")]
		[Gui.Design.DisplayName("06. Weight Buyer/Seller Ratio")]
		[Description("If set to true, weights buyer/seller percentage by volume")]
		public bool WeightSDUpDown
		{
			get {return weightSdUpDown;}
			set {weightSdUpDown = value;}
		}
		[GridCategory("Parameters")]
		[Gui.Design.DisplayName("07. Current Bar Lock Width")]
		[Description("If the wand area encompasses the current bar and this option is set, the wand's width will not change as the wand area moves along with the creation of new bars")]
		public bool WandLockWidth
		{
			get {return wandLockWidth;}
			set {wandLockWidth = value;}
		}
		[GridCategory("Parameters")]
		[Gui.Design.DisplayName("08. Current Bar Lock Height")]
		[Description("If the wand area encompasses the current bar and this option is set, the wand's height will not change as the wand area moves along with the creation of new bars")]
		public bool WandLockHeight
		{
			get {return wandLockHeight;}
			set {wandLockHeight = value;}
		}
		[GridCategory("Parameters")]
		[Gui.Design.DisplayName("09. Single Wand Limit")]
		[Description("This parameter only allows a single wand to be placed on a chart at any one time. If this feature is enabled and a new wand are drawn, the current wand will be removed")]
		public bool OneWandOnly
		{
			get {return oneWandOnly;}
			set {oneWandOnly = value;}
		}
		[GridCategory("Parameters")]
		[Gui.Design.DisplayName("10. Censor CPU Warning")]
		[Description("This parameter will censor the CPU warning for Increasing the number of Ticks Per Bin")]
		public bool CensorCPUWarning
		{
			get {return censorCpuWarning;}
			set {censorCpuWarning = value;}
		}
		[GridCategory("Visuals")]
		[Description("Outline Color")]
		[Gui.Design.DisplayName("01. Outline Color")]
		[XmlIgnore()]
		public Color WandMainColor
		{
			get  {return borderColor;}
			set {borderColor = value;}
		}
		/// <summary>
		/// Hidden from the grid; because the Color property is XmlIgnore, this string form is what
		/// gets persisted for borderColor, and setting it rebuilds the color through
		/// DeserializeColor.
		/// </summary>
		[Browsable(false)]
		public string WandMainColorSerialize
		{
			get {return (string)SerializeColor(borderColor);}
			set {borderColor = DeserializeColor(value);}
		}
		[GridCategory("Visuals")]
		[Description("Highlight Color")]
		[Gui.Design.DisplayName("02. HighLight Color")]
		[XmlIgnore()]
		public Color WandHighlightColor
		{
			get  {return highlightColor;}
			set {highlightColor = value;}
		}
		[Browsable(false)]
		public string WandHighlightColorSerialize
		{
			get {return (string)SerializeColor(highlightColor);}
			set {highlightColor = DeserializeColor(value);}
		}
		[GridCategory("Visuals")]
		[Description("Histogram Area Color")]
		[Gui.Design.DisplayName("03. Histogram Area Color")]
		[XmlIgnore()]
		public Color AreaColor
		{
			get  {return areaColor;}
			set {areaColor = value;}
		}
		[Browsable(false)]
		public string AreaColorSerialize
		{
			get {return (string)SerializeColor(areaColor);}
			set {areaColor = DeserializeColor(value);}
		}
		[GridCategory("Visuals")]
		[Description("Histogram Area Color")]
		[Gui.Design.DisplayName("04. Histogram Area Color (Alternate)")]
		[XmlIgnore()]
		public Color AltAreaColor
		{
			get  {return altAreaColor;}
			set {altAreaColor = value;}
		}
		[Browsable(false)]
		public string AltAreaColorSerialize
		{
			get {return (string)SerializeColor(altAreaColor);}
			set {altAreaColor = DeserializeColor(value);}
		}
		[GridCategory("Visuals")]
		[Description("Text Color")]
		[Gui.Design.DisplayName("05. Text Color")]
		[XmlIgnore()]
		public Color TextColor
		{
			get  {return textColor;}
			set {textColor = value;}
		}
		[Browsable(false)]
		public string TextColorSerialize
		{
			get {return (string)SerializeColor(textColor);}
			set {textColor = DeserializeColor(value);}
		}
		[GridCategory("Visuals")]
		[Description("Select the font to use.")]
		[Gui.Design.DisplayName("06. Text Font")]
		[XmlIgnore()]
		public Font TextFont
		{
			get {return textFont;}
			set {textFont = value;}
		}
		[Browsable(false)]
		public string TextFontSerialize
		{
			get {return (string)SerializeFont(textFont);}
			// The font round-trips through its string form, and the deserialized result is cast
			// back to Font.
			set {textFont = (Font)DeserializeFont(value);}
		}
		[GridCategory("Visuals")]
		[Description("Point Of Control Line Color")]
		[Gui.Design.DisplayName("07a. Point of Control Line Color")]
		[XmlIgnore()]
		public Color POCColor
		{
			get  {return pocColor;}
			set {pocColor = value;}
		}
		[Browsable(false)]
		public string POCColorSerialize 
		{
			get {return (string)SerializeColor(pocColor);}
			set {pocColor = DeserializeColor(value);}
		}
		[GridCategory("Visuals")]
		[Description("Point Of Control Hist Color")]
		[Gui.Design.DisplayName("07b. Point of Control Hist Color")]
		[XmlIgnore()]
		public Color POCHistColor
		{
			get  {return pocHistColor;}
			set {pocHistColor = value;}
		}
		[Browsable(false)]
		public string POCHistColorSerialize 
		{
			get {return (string)SerializeColor(pocHistColor);}
			set {pocHistColor = DeserializeColor(value);}
		}
		[GridCategory("Visuals")]
		[Description("Point Of Control Text Color")]
		[Gui.Design.DisplayName("07c. Point of Control Text Color")]
		[XmlIgnore()]
		public Color POCTextColor
		{
			get  {return pocTextColor;}
			set {pocTextColor = value;}
		}
		[Browsable(false)]
		public string POCTextColorSerialize 
		{
			get {return (string)SerializeColor(pocTextColor);}
			set {pocTextColor = DeserializeColor(value);}
		}
		[GridCategory("Visuals")]
		[Description("Point of Control Line Width (Pixels)")]
		[Gui.Design.DisplayName("07d. Point of Control Line Width")]
		public int POCWidth
		{
			get  {return pocWidth;}
			// A width below 1 pixel is raised to 1, so the line always draws at least one pixel
			// wide.
			set {pocWidth = Math.Max(1, value);}
		}
		[GridCategory("Visuals")]
		[Description("Point of Control Line Dash Style")]
		[Gui.Design.DisplayName("07e. Point of Control Line Dash Style")]
		public DashStyle POCDashStyle
		{
			get  {return pocDashStyle;}
			set {pocDashStyle = value;}
		}
		[GridCategory("Visuals")]
		[Description("Value Area High Line Color")]
		[Gui.Design.DisplayName("08a. Value Area High Line Color")]
		[XmlIgnore()]
		public Color VAHColor
		{
			get  {return vahColor;}
			set {vahColor = value;}
		}
		[Browsable(false)]
		public string VAHColorSerialize 
		{
			get {return (string)SerializeColor(vahColor);}
			set {vahColor = DeserializeColor(value);}
		}
		[GridCategory("Visuals")]
		[Description("Value Area High Hist Color")]
		[Gui.Design.DisplayName("08b. Value Area High Hist Color")]
		[XmlIgnore()]
		public Color VAHHistColor
		{
			get  {return vahHistColor;}
			set {vahHistColor = value;}
		}
		#endregion
		#region workings
		/// <summary>
        /// Convert an X coordinate into the bars-ago index of the bar under it
        /// </summary>
		private int GetBarsAgoAtX(int x)
        {
            // Offset is the pixel distance from x leftward to the last visible bar's slot, found
            // by taking the panel's right edge and subtracting the bar margin, chart margin and
            // one bar space.
            double offset = panelRect.Right - GetBarMarginRight(GetChartControl(this)) - GetChartMargin(GetChartControl(this)) - GetBarSpace(GetChartControl(this)) - x;

            // return computed bar position
            return Math.Max(0, GetLastVisibleBar(this) + (int)RoundToNearest(offset / GetBarSpace(GetChartControl(this))));
        }

        /// <summary>
        /// Convert Y coordinate to the corresponding price value on the chart
        /// </summary>
        private double GetPriceAtY(int y)
        {
            // The bottom edge maps to minPrice and the top edge to maxPrice. With minPrice 100,
            // maxPrice 110, height 200 and y 50 pixels above the bottom, the price is 100 + 50 *
            // 10 / 200 = 102.5, which is then rounded to the tick size.
            double yChartBottom = panelRect.Bottom;

            // return computed price value of y-coordinate
            return Instrument.MasterInstrument.Round2TickSize(minPrice + (yChartBottom - y) * (maxPrice - minPrice) / panelRect.Height);
        }

        /// <summary>
        /// Snap a price to the middle of its bin, using the given step size
        /// </summary>
        private double BinMidpoint(double price, double step)
        {
            // A bin one tick wide is already centred on its own price, so no snapping is needed.
            if (step == TickSize)
                return price;

            // Casting to int truncates count to the index of the bin holding the price. For
            // positive prices this is the bin whose lower edge is at or below the price.
            double count = price / step;
            int value = (int)count;
            // Lower edge of the bin plus half a step gives its centre.
            double price2 = value * step + step / 2d;
            // When ticksPerBin is odd, half a step falls between ticks, so half a tick is taken
            // off to land on a real tick. With tick 0.25 and step 0.75, price 101.25 gives bin
            // 135, centre 101.625, shifted to 101.5. With step 1.0, price 101.25 gives 101.5 with
            // no shift.
            return Instrument.MasterInstrument.Round2TickSize(price2 + (ticksPerBin % 2 == 0 ? 0d : -TickSize / 2d));
        }

        /// <summary>
        /// Convert an HSL color model value (all parts between 0 and 1) to an RGB color value
        /// </summary>
        private static RgbColor HslToRgb(double hue, double saturation, double lightness)
        {
            // Each channel starts at lightness, so a maxValue of 0 (lightness 0) gives black, and
            // zero saturation gives an equal gray.
            double red = lightness;
            double green = lightness;
            double blue = lightness;
            RgbColor value = default(RgbColor);

            // maxValue is the brightest channel, from the usual HSL formula. For example,
            // lightness 0.5 and saturation 1 give 0.5 * 2 = 1.0.
            double maxValue = (lightness <= 0.5) ? lightness * (1d + saturation) : lightness + saturation - lightness * saturation;
            if (maxValue > 0d)
            {
                // The darkest channel mirrors maxValue around lightness, so their average equals
                // lightness.
                double minValue = lightness + lightness - maxValue;
                double sv = (maxValue - minValue) / maxValue;
                // Scaling hue to 0..6 splits the colour wheel into six 60-degree sectors. The
                // integer part picks the sector and the fraction gives the position within it. A
                // hue of exactly 1 gives sextant 6, which no case matches, so all channels stay at
                // lightness.
                hue *= 6d;
                int sextant = (int)hue;
                double fraction = hue - sextant;
                // vsf is how far the rising or falling channel has moved from its end point. mid1
                // climbs from minValue and mid2 falls from maxValue as the fraction grows.
                double vsf = maxValue * sv * fraction;
                double mid1 = minValue + vsf;
                double mid2 = maxValue - vsf;

                switch (sextant)
                {
                    // Hue 0, saturation 1, lightness 0.5 gives max 1, min 0 and fraction 0, so red
                    // 1, green 0, blue 0, which becomes 255, 0, 0 after scaling.
                    case 0:
                        red = maxValue;
                        green = mid1;
                        blue = minValue;
                        break;
                    case 1:
                        red = mid2;
                        green = maxValue;
                        blue = minValue;
                        break;
                    case 2:
                        red = minValue;
                        green = maxValue;
                        blue = mid1;
                        break;
                    case 3:
                        red = minValue;
                        green = mid2;
                        blue = maxValue;
                        break;
                    case 4:
                        red = mid1;
                        green = minValue;
                        blue = maxValue;
                        break;
                    case 5:
                        red = maxValue;
                        green = minValue;
                        blue = mid2;
                        break;
                }
            }

            // store values in an rgb structure
            value.Red = ToByte(red * 255d);
            // Each channel is scaled from the 0..1 range to 0..255 and passed through ToByte, in
            // the same way as red on the line above.
            value.Green = ToByte(green * 255d);
            value.Blue = ToByte(blue * 255d);
            return value;
        }

		/// <summary>
        /// Creates a shade intensity based on the value's share of the maximum
        /// </summary>
        private int GetBarIntensity(float value, float max, float scale)
        {
            // Shades run from a floor of 50 up to a ceiling of 235, a span of 185.
            int minShade = 50;
            float maxShade = 235f;

            // Returns 0 instead of dividing by zero. This value is below the 50 floor, so an empty
            // maximum yields a darker shade than any real value.
            if (max == 0f)
                return 0;

            // return shade value from the value's share of the maximum
            return minShade + Math.Min((int)(maxShade - minShade), (int)(scale * (maxShade - minShade) * (value / max)));
        }
		#endregion
    }
}
