#region Using declarations
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using System.Xml.Serialization;
using NinjaTrader.Cbi;
using NinjaTrader.Data;
using NinjaTrader.Gui.Chart;
using System.Collections.Generic;
using Security.Native;
#endregion

// This namespace holds all indicators and is required. Do not change it.
namespace NinjaTrader.Indicator
{
    /// <summary>
    /// Welvavio
    /// </summary>
    [Description("WelvaVio")]
    public partial class WelvaVio : Indicator
    {
        #region Variables
        private BucketAccessors currentBar;
        private string titleText;
        private string footerText;
        private List<LVWand> wands;
        private Color baseColor;
        private bool isEnabled;
        private SolidBrush brushBright;
        private SolidBrush brushDim;
        private SolidBrush alternateBrush;
        private SolidBrush brushShadow;
        private int positiveAlpha;
        private int negativeAlpha;
        private int neutralAlpha;
        private Pen outlinePen;
        private Pen highlightPen;
        private Pen borderPen;
        private Pen gridPen;
        private bool isLabelVisible;
        private WelvaVioDataSourceType dataSourceType;
        private List<BucketAccessors> volumeBars;
        private List<DateTime> barTimes;
        private long totalVolume;
        private long peakVolume;
        private long minVolume;
        private double averageVolume;
        private double averageRange;
        private WelvaVioTickDirection tickDirection;
        private bool isTickUp;
        private DateTime lastUpdate;
        private Image onIcon;
        private Image buttonImage;
        private ToolStrip toolStrip;
        private ToolStripButton toolButton;
        private ToolStripSeparator toolSeparator;
        private StringFormat centerFormat;
        private StringFormat nearFormat;
        private List<Color> gradientColors;
        private Font labelFont;
        private int positivePercent;
        private int barWidth;
        private int dragStartY;
        private int lastMouseX;
        private int lastMouseY;
        private double minPrice;
        private double maxPrice;
        private Rectangle panelBounds;
        private int activeHandleIndex;
        private int hoverX;
        private int activeWandIndex;
        private bool hideAll;
        private Rectangle activeRect;
        private int defaultColorMode;
        private int defaultOpacityMode;
        private int colorModeIndex;
        private int defaultExpandDown;
        private int defaultLabelMode;
        private int defaultTraceAllowed;
        private int defaultInformation;
        private int defaultGrow;
        private double priceOffset;
        private DataSeries volumeSeries;
        private bool isConfigured;
        private int tickSize;
        private double tickValue;
        private bool isRemoved;
        private bool lockWidth;
        private bool isDirty;
        private bool oneWandOnly;
        private bool censorCpuWarning;
        private Color lastColor;
        private Color highlightColor;
        private Color areaColor;
        private Color altAreaColor;
        private Color neutralColor;
        private Font textFont;
        private Color borderColor;
        private Color labelColor;
        private Color pocTextColor;
        private int lineThickness;
        private DashStyle gridDashStyle;
        private Color gridColor;
        private Color gridLabelColor;
        private Color gridShadowColor;
        private int borderThickness;
        private DashStyle borderDashStyle;
        private Color upColor;
        private Color downColor;
        private Color flatColor;
        private int highlightThickness;
        private DashStyle highlightDashStyle;
        private Color negativeColor;
        private Color alternateColor;
        private bool displayControlsOn;
        private bool autoHideOn;
        private WelvaVioOpacity areaOpacityValue;
        private WelvaVioVAExpToggle valueAreaExpandMode;
        private WelvaVioColorMode colorModeSetting;
        private WelvaVioDisplayToggle infoDisplayValue;
        private WelvaVioDisplayToggle ratioDisplayValue;
        private WelvaVioDisplayToggle showTrendToggle;
        private WelvaVioHistExpToggle histExpandModeValue;
        private bool removeEnabled;
        private WelvaVioRemovePlacement removePlacement;
        private int negativePercent;
        private int neutralPercent;
        private int alternatePercent;
        #endregion

        protected override void Initialize()
        {
            if (!NativeCryptoHelper.TryDecodePayload(28))
                return;

            this.CalculateOnBarClose = false;
            this.Overlay = true;
            this.ScaleJustification = NinjaTrader.Gui.Chart.ScaleJustification.Right;

            if (!isConfigured)
                return;

            if (this.BarsPeriod == null)
            {
                return;
            }

            PeriodType periodType = this.BarsPeriod.Id;
            if ((periodType == PeriodType.Week) || (periodType == PeriodType.Month) || (periodType == PeriodType.Year))
            {
                this.Add(this.Instrument.FullName, PeriodType.Day, 1, MarketDataType.Last);
            }
            else if ((periodType == PeriodType.Minute) || (periodType == PeriodType.Day))
            {
                this.Add(this.Instrument.FullName, PeriodType.Minute, 1, MarketDataType.Last);
            }
        }

        protected override void OnStartUp()
        {
            if (!NativeCryptoHelper.TryDecodePayload(32))
                return;
            if (this.ChartControl == null)
                return;
            if (this.Bars == null)
                return;

            ValidateLicense(GetMachineId().ToString());
            if (!IsLicenseValid())
                return;

            gradientColors = new List<Color>();
            double L = 0.5;
            double S = 0.5;
            double H = 1.0;
            while (H >= 0.0)
            {
                if (H > 0.637)
                    S = (this.ChartControl.BackColor == Color.Black) ? 1.0 : 0.0;
                else
                    S = 0.5;
                RgbColor rgb = ConvertHslToRgb(H, L, S);
                gradientColors.Add(ColorFromArgb(255, rgb.Red, rgb.Green, rgb.Blue));
                H -= 0.01;
            }

            onIcon = CreateWandIcon(Color.Black, lastColor);
            buttonImage = CreateWandIcon(Color.Black, SystemColors.ControlDarkDark);
            if (this.ChartControl != null)
            {
                toolStrip = (ToolStrip)this.ChartControl.Controls["tsMain"];
                toolSeparator = new ToolStripSeparator();
                toolSeparator.Name = NativeCryptoHelper.DecodeResourceString(268);
                toolStrip.Items.Add(toolSeparator);
                toolButton = new ToolStripButton("&Wand");
                toolButton.Name = "&Wand";
                toolButton.Enabled = true;
                toolButton.AutoSize = false;
                toolButton.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
                toolButton.Size = new Size(150, 22);
                toolButton.Image = buttonImage;
                toolButton.ImageAlign = System.Drawing.ContentAlignment.TopLeft;
                toolButton.Text = NativeCryptoHelper.DecodeResourceString(328);
                toolButton.TextImageRelation = TextImageRelation.Overlay;
                toolButton.Click += UpdateWandButton;
                toolButton.ForeColor = Color.White;
                toolStrip.Items.Add(toolButton);
            }

            volumeBars = new List<BucketAccessors>();
            barTimes = new List<DateTime>();
            this.ChartControl.ChartPanel.KeyUp += OnWandKeyDown;
            this.ChartControl.ChartPanel.MouseUp += OnWandMouseUp;
            this.ChartControl.ChartPanel.MouseDown += OnWandMouseMove;
            this.ChartControl.ChartPanel.MouseMove += OnWandMouseDown;

            if (areaOpacityValue == WelvaVioOpacity.AUTO)
                defaultOpacityMode = 0;
            else if (areaOpacityValue == WelvaVioOpacity.LIGHTEST)
                defaultOpacityMode = 2;
            else if (areaOpacityValue == WelvaVioOpacity.LIGHT)
                defaultOpacityMode = 4;
            else if (areaOpacityValue == WelvaVioOpacity.MEDIUM)
                defaultOpacityMode = 6;
            else if (areaOpacityValue == WelvaVioOpacity.HEAVY)
                defaultOpacityMode = 8;
            else if (areaOpacityValue == WelvaVioOpacity.HEAVIEST)
                defaultOpacityMode = 10;

            positiveAlpha = Math.Max(0, Math.Min(255, (int)(255f * positivePercent / 10f)));
            negativeAlpha = Math.Max(0, Math.Min(255, (int)(255f * negativePercent / 10f)));
            neutralAlpha = Math.Max(0, Math.Min(255, (int)(255f * neutralPercent / 10f)));
            brushBright = new System.Drawing.SolidBrush(Color.FromArgb(positiveAlpha, areaColor));
            brushDim = new System.Drawing.SolidBrush(Color.FromArgb(negativeAlpha, negativeColor));
            alternateBrush = new System.Drawing.SolidBrush(Color.FromArgb(negativeAlpha, alternateColor));
            brushShadow = new System.Drawing.SolidBrush(Color.FromArgb(neutralAlpha, neutralColor));
            centerFormat = new StringFormat(StringFormatFlags.NoClip);
            centerFormat.Alignment = StringAlignment.Center;
            nearFormat = new StringFormat(StringFormatFlags.NoClip);
            nearFormat.Alignment = StringAlignment.Near;

            outlinePen = new System.Drawing.Pen(lastColor, 1f);
            highlightPen = new System.Drawing.Pen(highlightColor, 3f);
            borderPen = new System.Drawing.Pen(borderColor, 1f);
            gridPen = new System.Drawing.Pen(gridColor, 1f);

            if (colorModeSetting == WelvaVioColorMode.COLOR)
                defaultColorMode = 0;
            else if (colorModeSetting == WelvaVioColorMode.ALTERNATE_COLOR)
                defaultColorMode = 1;
            else if (colorModeSetting == WelvaVioColorMode.MULTI_COLORED)
                defaultColorMode = 2;
            else
                defaultColorMode = 3;

            if (showTrendToggle == WelvaVioDisplayToggle.DISPLAYED)
                defaultTraceAllowed = 1;
            else
                defaultTraceAllowed = 0;

            if (infoDisplayValue == WelvaVioDisplayToggle.DISPLAYED)
                defaultInformation = 1;
            else
                defaultInformation = 0;

            if (ratioDisplayValue == WelvaVioDisplayToggle.HIDDEN)
                defaultExpandDown = 1;
            else
                defaultExpandDown = 0;

            if (valueAreaExpandMode == WelvaVioVAExpToggle.STANDARD)
                colorModeIndex = 0;
            else if (valueAreaExpandMode == WelvaVioVAExpToggle.EXTENDED)
                colorModeIndex = 1;
            else
                colorModeIndex = 2;

            if (autoHideOn)
                hideAll = true;

            if (histExpandModeValue == WelvaVioHistExpToggle.STANDARD)
                defaultGrow = 0;
            else if (histExpandModeValue == WelvaVioHistExpToggle.LARGE)
                defaultGrow = 1;
            else if (histExpandModeValue == WelvaVioHistExpToggle.LARGER)
                defaultGrow = 2;
            else
                defaultGrow = 3;

            priceOffset = this.Instrument.MasterInstrument.Round2TickSize(tickSize * this.TickSize);
            wands = null;
            volumeSeries = new DataSeries(this, MaximumBarsLookBack.Infinite);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override string ToString()
        {
            return (string)GetDisplayName(this);
        }
    }
}
