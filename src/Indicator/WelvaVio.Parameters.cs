namespace NinjaTrader.Indicator
{
    #region Using declarations

using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

using System.Xml.Serialization;
using NinjaTrader.Data;
using NinjaTrader.Gui.Design;
using global::NinjaTrader.Cbi;
using global::NinjaTrader.Gui.Chart;

    #endregion

    /// <summary>
    /// Volume Histogram Wand
    /// </summary>
    public partial class WelvaVio : Indicator
    {

        #region Properties

        #region Parameters

        /// <summary>
        /// Uses secondary data series (minute bars for charts less than weekly and daily bars for charts greater) for calculations (Increases load on CPU when loading chart).
        /// </summary>
		[GridCategory("Parameters")]
		[Gui.Design.DisplayName("01. Secondary Data On")]
        [Description("Uses secondary data series (minute bars for charts less than weekly and daily bars for charts greater) for calculations (Increases load on CPU when loading chart).")]
        public bool LV_UseSecondarySD
        {
            get { return useSecondarySd; }
            set { useSecondarySd = value; }
        }

        /// <summary>
        /// Select VOC/TPO/VWTPO/VTPO for histogram calculation
        /// </summary>
		[GridCategory("Parameters")]
		[Gui.Design.DisplayName("02. Histogram Data Source")]
        [Description("Select VOC/TPO/VWTPO/VTPO for histogram calculation")]
        public WelvaVioDataSourceType iLV_HistogramDataSource
        {
            get { return dataSourceType; }
            set { dataSourceType = value; }
        }

		/// <summary>
		/// Defines the number of ticks per bin to be used for the histogram area calculation
		/// </summary>
		[GridCategory("Parameters")]
		[Gui.Design.DisplayName("03. Ticks Per Bin")]
        [Description("Defines the number of ticks per bin to be used for the histogram area calculation")]
        public int TicksPerBin
        {
            get { return ticksPerBin; }
            set { ticksPerBin = Math.Max(1, value); }
        }

        /// <summary>
        /// Percent of volume within Value Area (1-100)
        /// </summary>
		[GridCategory("Parameters")]
		[Gui.Design.DisplayName("04. Percent of Volume In Value Area")]
        [Description("Percent of volume within Value Area (1-100)")]
        public double PctOfVolumeInVA
        {
            get { return pctOfVolumeInVa; }
            set { pctOfVolumeInVa = Math.Min(100, Math.Max(1, value)); }
        }

        /// <summary>
        /// If set to true, weights up down percentage by volume
        /// </summary>
		[GridCategory("Parameters")]
		[Gui.Design.DisplayName("05. Weight Up/Down Bar Ratio")]
        [Description("If set to true, weights up down percentage by volume")]
        public bool WeightSDUpDown
        {
            get { return weightSdUpDown; }
            set { weightSdUpDown = value; }
        }

        /// <summary>
        /// If the wand area encompasses the current bar and this option is set, the wand's width will not change as the wand area moves along with the creation of new bars
        /// </summary>
		[GridCategory("Parameters")]
		[Gui.Design.DisplayName("06. Current Bar Lock Width")]
        [Description("If the wand area encompasses the current bar and this option is set, the wand's width will not change as the wand area moves along with the creation of new bars")]
        public bool WandLockWidth
        {
            get { return wandLockWidth; }
            set { wandLockWidth = value; }
        }

        /// <summary>
        /// If the wand area encompasses the current bar and this option is set, the wand's height will not change as the wand area moves along with the creation of new bars
        /// </summary>
		[GridCategory("Parameters")]
		[Gui.Design.DisplayName("07. Current Bar Lock Height")]
        [Description("If the wand area encompasses the current bar and this option is set, the wand's height will not change as the wand area moves along with the creation of new bars")]
        public bool WandLockHeight
        {
            get { return wandLockHeight; }
            set { wandLockHeight = value; }
        }

		/// <summary>
		/// This parameter only allows a single wand to be placed on a chart at any one time. If this feature is enabled and a new wand are drawn, the current wand will be removed
		/// </summary>
		[GridCategory("Parameters")]
		[Gui.Design.DisplayName("08. Single Wand Limit")]
        [Description("This parameter only allows a single wand to be placed on a chart at any one time. If this feature is enabled and a new wand are drawn, the current wand will be removed")]
        public bool OneWandOnly
        {
            get { return oneWandOnly; }
            set { oneWandOnly = value; }
        }

		/// <summary>
		/// This parameter will censor warnings for massive changes in the CPU utilization. This can occur when you increase Ticks Per Bin dramatically for items like treasury futures
		/// </summary>
		[GridCategory("Parameters")]
		[Gui.Design.DisplayName("09. Censor CPU Warning")]
        [Description("This parameter will censor the CPU warning for Increasing the number of Ticks Per Bin")]
        public bool CensorCPUWarning
        {
            get { return censorCpuWarning; }
            set { censorCpuWarning = value; }
        }

        #endregion
        
        #region Visuals

        /// <summary>
        /// Outline Color
        /// </summary>
		[XmlIgnore()]
		[GridCategory("Visuals")]
		[Gui.Design.DisplayName("01. Outline Color")]
        [Description("Outline Color")]
        public Color WandMainColor
        {
            get { return borderColor; }
            set { borderColor = value; }
        }

		// Serialize Color object
        [Browsable(false)]
		public string WandMainColorSerialize
		{
			get { return SerializableColor.ToString(WandMainColor); }
			set { WandMainColor = SerializableColor.FromString(value); }
		}

        /// <summary>
        /// Highlight Color
        /// </summary>
		[XmlIgnore()]
		[GridCategory("Visuals")]
		[Gui.Design.DisplayName("02. HighLight Color")]
        [Description("Highlight Color")]
        public Color WandHighlightColor
        {
            get { return highlightColor; }
            set {highlightColor = value;}
        }

		// Serialize Color object
        [Browsable(false)]
		public string WandHighlightColorSerialize
		{
			get { return SerializableColor.ToString(WandHighlightColor); }
			set { WandHighlightColor = SerializableColor.FromString(value); }
		}

        /// <summary>
        /// Histogram Area Color
        /// </summary>
		[XmlIgnore()]
		[GridCategory("Visuals")]
		[Gui.Design.DisplayName("03. Histogram Area Color")]        
		[Description("Histogram Area Color")]
        public Color AreaColor
        {
            get { return areaColor; }
            set {areaColor = value;}
        }

		// Serialize Color object
        [Browsable(false)]
		public string AreaColorSerialize
		{
			get { return SerializableColor.ToString(AreaColor); }
			set { AreaColor = SerializableColor.FromString(value); }
		}

        /// <summary>
        /// Histogram Area Color
        /// </summary>
		[XmlIgnore()]
		[GridCategory("Visuals")]
		[Gui.Design.DisplayName("04. Histogram Area Color (Alternate)")]		
		[Description("Histogram Area Color")]
        public Color AltAreaColor
        {
            get { return altAreaColor; }
            set {altAreaColor = value;}
        }

		// Serialize Color object
        [Browsable(false)]
		public string AltAreaColorSerialize
		{
			get { return SerializableColor.ToString(AltAreaColor); }
			set { AltAreaColor = SerializableColor.FromString(value); }
		}

        /// <summary>
        /// Text Color
        /// </summary>
		[XmlIgnore()]
		[GridCategory("Visuals")]
		[Gui.Design.DisplayName("05. Text Color")]        
		[Description("Text Color")]
        public Color TextColor
        {
            get { return textColor; }
            set {textColor = value;}
        }

		// Serialize Color object
        [Browsable(false)]
		public string TextColorSerialize
		{
			get { return SerializableColor.ToString(TextColor); }
			set { TextColor = SerializableColor.FromString(value); }
		}

        /// <summary>
        /// Text Font
        /// </summary>
		[XmlIgnore()]
		[GridCategory("Visuals")]
		[Gui.Design.DisplayName("06. Text Font")]
		[Description("Select the font to use.")]
        public Font TextFont
        {
            get { return textFont; }
            set {textFont = value;}
        }
        
		// Serialization override.
		[Browsable(false)]
		public string TextFontSerialize
		{
			get { return SerializableFont.ToString(TextFont); }
			set { TextFont = SerializableFont.FromString(value); }
		}  

        /// <summary>
        /// Point Of Control Line Color
        /// </summary>
		[XmlIgnore()]
		[GridCategory("Visuals")]
		[Gui.Design.DisplayName("07a. Point of Control Line Color")]		
		[Description("Point Of Control Line Color")]
        public Color POCColor
        {
            get { return pocColor; }
            set { pocColor = value; }
        }

		// Serialize Color object
        [Browsable(false)]
		public string POCColorSerialize
		{
			get { return SerializableColor.ToString(POCColor); }
			set { POCColor = SerializableColor.FromString(value); }
		}

        /// <summary>
        /// Point Of Control Hist Color
        /// </summary>
		[XmlIgnore()]
		[GridCategory("Visuals")]
		[Gui.Design.DisplayName("07b. Point of Control Hist Color")]		
		[Description("Point Of Control Hist Color")]
        public Color POCHistColor
        {
            get { return pocHistColor; }
            set {pocHistColor = value;}
        }

		// Serialize Color object
        [Browsable(false)]
		public string POCHistColorSerialize
		{
			get { return SerializableColor.ToString(POCHistColor); }
			set { POCHistColor = SerializableColor.FromString(value); }
		}

        /// <summary>
        /// Point Of Control Text Color
        /// </summary>
		[XmlIgnore()]
		[GridCategory("Visuals")]
		[Gui.Design.DisplayName("07c. Point of Control Text Color")]		
		[Description("Point Of Control Text Color")]
        public Color POCTextColor
        {
            get { return pocTextColor; }
            set {pocTextColor = value;}
        }

		// Serialize Color object
        [Browsable(false)]
		public string POCTextColorSerialize
		{
			get { return SerializableColor.ToString(POCTextColor); }
			set { POCTextColor = SerializableColor.FromString(value); }
		}

        /// <summary>
        /// Point Of Control Line Width
        /// </summary>
		[GridCategory("Visuals")]
		[Gui.Design.DisplayName("07d. Point of Control Line Width")]
        [Description("Point of Control Line Width (Pixels)")]
        public int POCWidth
        {
            get { return pocWidth; }
            set { pocWidth = Math.Max(1, value); }
        }

        /// <summary>
        /// Point of Control Line Dash Style
        /// </summary>
		[GridCategory("Visuals")]
		[Gui.Design.DisplayName("07e. Point of Control Line Dash Style")]
        [Description("Point of Control Line Dash Style")]
        public DashStyle POCDashStyle
        {
            get { return pocDashStyle; }
            set { pocDashStyle = value; }
        }

        /// <summary>
        /// Value Area High Line Color
        /// </summary>
		[XmlIgnore()]
		[GridCategory("Visuals")]
		[Gui.Design.DisplayName("08a. Value Area High Line Color")]		
		[Description("Value Area High Line Color")]
        public Color VAHColor
        {
            get { return vahColor; }
            set {vahColor = value;}
        }

		// Serialize Color object
        [Browsable(false)]
		public string VAHColorSerialize
		{
			get { return SerializableColor.ToString(VAHColor); }
			set { VAHColor = SerializableColor.FromString(value); }
		}

        /// <summary>
        /// Value Area High Hist Color
        /// </summary>
		[XmlIgnore()]
		[GridCategory("Visuals")]
		[Gui.Design.DisplayName("08b. Value Area High Hist Color")]		
		[Description("Value Area High Hist Color")]
        public Color VAHHistColor
        {
            get { return vahHistColor; }
            set {vahHistColor = value;}
        }

		// Serialize Color object
        [Browsable(false)]
		public string VAHHistColorSerialize
		{
			get { return SerializableColor.ToString(VAHHistColor); }
			set { VAHHistColor = SerializableColor.FromString(value); }
		}
        
        #endregion
        
        #endregion

        #region Methods

        private int GetBarsAgoAtX(int x)
        {
            double offset = panelBounds.Right - GetBarMarginRight(GetChartControl(this)) - GetChartMargin(GetChartControl(this)) - GetBarSpace(GetChartControl(this)) - x;

            return MaxOf(0, GetLastVisibleBar(this) + (int) RoundToNearest(offset / GetBarSpace(GetChartControl(this))));
        }

        private double GetPriceAtY(int y)
        {
            double bottom = panelBounds.Bottom;
            return RoundToTickSize(GetMasterInstrument(GetInstrument(this)), minPrice + (bottom - y) * (maxPrice - minPrice) / panelBounds.Height);
        }

        private double BinMidpoint(double price, double step)
        {
            if (step == GetTickSize(this))
                return price;

            int bin = (int) (price / step);
            double mid = bin * step + step / 2;

            return RoundToTickSize(GetMasterInstrument(GetInstrument(this)), mid + (ticksPerBin % 2 == 0 ? 0 : -GetTickSize(this) / 2));
        }

        private static RgbColor HslToRgb(double hue, double saturation, double lightness) 
        { 
          RgbColor rgb = new RgbColor();

          double red = lightness;
          double green = lightness;
          double blue = lightness;

          double v = (lightness <= 0.5) ? lightness * (1 + saturation) : lightness + saturation - lightness * saturation;

          if (v > 0)
          {
            double m = lightness + lightness - v;
            double sv = (v - m) / v;
            hue *= 6;
            int sextant = (int) hue;
            double fraction = hue - sextant;
            double vsf = v * sv * fraction;
            double mid1 = m + vsf;
            double mid2 = v - vsf;

            switch (sextant)
            {
              case 0:
                red = v; green = mid1; blue = m;
                break;
              case 1:
                red = mid2; green = v; blue = m;
                break;
              case 2:
                red = m; green = v; blue = mid1;
                break;
              case 3:
                red = m; green = mid2; blue = v;
                break;
              case 4:
                red = mid1; green = m; blue = v;
                break;
              case 5:
                red = v; green = m; blue = mid2;
                break;
            }
          }

          rgb.Red = ToByte(red * 255);
          rgb.Green = ToByte(green * 255);
          rgb.Blue = ToByte(blue * 255);

          return rgb;  
        } 

        private int InterpolateChannel(float value, float max, float percent)
        {
          int range = 235-50; 
          if (max == 0)
            return 0;
          return  50 + Math.Min(range,(int)(percent*range*(value/max)));  
        }
        #endregion
    }
}
