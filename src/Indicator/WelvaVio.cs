/*
 * Sets up a chart overlay indicator that builds its drawing resources and toolbar control once the
 * chart is available. Initialize turns on per-tick updating, overlays the price panel and, when
 * useSecondarySd is set, adds a finer 1-day or 1-minute series based on the primary period.
 * OnStartUp stops early unless the helper checks and the license check pass. After that it builds
 * a hue gradient, adds a separator and a Wand button to the chart's main tool strip, and hooks the
 * chart panel's key and mouse events. It then turns the enum settings into integer mode codes,
 * creates brushes, pens and string formats, and derives the price bin size.
 */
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
        /// <summary>
        /// Created in OnStartUp from the matching color settings and the alpha fields, so they stay
        /// null if OnStartUp returns early.
        /// </summary>
        private SolidBrush areaBrush;
        private SolidBrush upBrush;
        private SolidBrush downBrush;
        private SolidBrush textBrush;
        /// <summary>
        /// Alpha values from 0 to 255, derived in OnStartUp from the percent fields, which are read
        /// on a 0 to 10 scale.
        /// </summary>
        private int positiveAlpha;
        private int negativeAlpha;
        private int neutralAlpha;
        private Pen outlinePen;
        private Pen highlightPen;
        private Pen pocPen;
        private Pen valueAreaPen;
        private bool isLabelVisible;
        private WelvaVioDataSourceType dataSourceType;
        private List<BucketAccessors> volumeBars;
        private List<DateTime> barTimes;
        private long totalVolume;
        private long peakVolume;
        private long barVolumeSoFar;
        private double previousTickPrice;
        private double lastTickPrice;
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
        /// <summary>
        /// Filled in OnStartUp, running from hue 1.0 down toward 0 in steps of 0.01.
        /// </summary>
        private List<Color> gradientColors;
        private Font labelFont;
        private int positivePercent;
        private int mouseX;
        private int mouseY;
        private int lastMouseX;
        private int lastMouseY;
        private double minPrice;
        private double maxPrice;
        private Rectangle panelBounds;
        private int activeHandleIndex;
        private int hoverX;
        private int drawStep;
        private bool hideAll;
        private Rectangle activeRect;
        /// <summary>
        /// Integer codes that OnStartUp derives from the enum-typed settings further down this
        /// list.
        /// </summary>
        private int defaultColorMode;
        private int defaultOpacityMode;
        private int defaultExpandRight;
        private int defaultExpandDown;
        private int defaultLabelMode;
        private int defaultTraceAllowed;
        private int defaultInformation;
        private int defaultGrow;
        /// <summary>
        /// Price height of one histogram bin, equal to ticksPerBin ticks rounded to the
        /// instrument's tick size.
        /// </summary>
        private double binSize;
        private DataSeries barDirections;
        private bool useSecondarySd;
        private int ticksPerBin;
        private double pctOfVolumeInVa;
        private bool weightSdUpDown;
        private bool wandLockWidth;
        private bool wandLockHeight;
        private bool oneWandOnly;
        private bool censorCpuWarning;
        private Color borderColor;
        private Color highlightColor;
        private Color areaColor;
        private Color altAreaColor;
        private Color textColor;
        private Font textFont;
        private Color pocColor;
        private Color pocHistColor;
        private Color pocTextColor;
        private int pocWidth;
        private DashStyle pocDashStyle;
        private Color vahColor;
        private Color vahHistColor;
        private Color vahTextColor;
        private int vahWidth;
        private DashStyle vahDashStyle;
        private Color valColor;
        private Color valHistColor;
        private Color valTextColor;
        private int valWidth;
        private DashStyle valDashStyle;
        private Color upColor;
        private Color downColor;
        private bool displayControlsOn;
        private bool autoHideOn;
        private WelvaVioOpacity areaOpacityValue;
        private WelvaVioVAExpToggle valueAreaExpandMode;
        private WelvaVioColorMode colorModeSetting;
        private WelvaVioDisplayToggle infoDisplayValue;
        private WelvaVioDisplayToggle ratioDisplayValue;
        private WelvaVioDisplayToggle tracerDisplayValue;
        private WelvaVioHistExpToggle histExpandModeValue;
        private bool allowShiftKey;
        private WelvaVioRemovePlacement removePlacement;
        private int negativePercent;
        private int neutralPercent;
        private int valueAreaMethod;
        #endregion

        /// <summary>
        /// Runs before OnStartUp, so it only sets chart behaviour and adds series. Drawing
        /// resources are left for OnStartUp, when the chart exists.
        /// </summary>
        protected override void Initialize()
        {
            // When this helper call returns false, nothing else is configured and the indicator
            // keeps the platform defaults.
            if (!NativeCryptoHelper.TryDecodePayload(28))
                return;

            // Setting this to false makes OnBarUpdate run on every incoming tick instead of only
            // when a bar closes, so the live bar's profile can change within the bar.
            this.CalculateOnBarClose = false;
            this.Overlay = true;
            this.ScaleJustification = NinjaTrader.Gui.Chart.ScaleJustification.Right;

            // The extra data series is only needed when useSecondarySd is on; otherwise the
            // indicator runs on the primary bars alone.
            if (!useSecondarySd)
                return;

            if (this.BarsPeriod == null)
            {
                return;
            }

            // Picks a finer series than the chart's period. Week, Month and Year charts get 1-day
            // bars, Minute and Day charts get 1-minute bars, and any other period type, such as
            // tick or range, gets no extra series.
            PeriodType periodType = this.BarsPeriod.Id;
            if ((periodType == PeriodType.Week) || (periodType == PeriodType.Month) || (periodType == PeriodType.Year))
            {
                // Uses the same instrument with Last prices, so the secondary bars describe the
                // same trades at a finer granularity.
                this.Add(this.Instrument.FullName, PeriodType.Day, 1, MarketDataType.Last);
            }
            else if ((periodType == PeriodType.Minute) || (periodType == PeriodType.Day))
            {
                this.Add(this.Instrument.FullName, PeriodType.Minute, 1, MarketDataType.Last);
            }
        }

        /// <summary>
        /// Runs once the chart is attached. Every resource the drawing code needs is created here,
        /// so a return before the end leaves those fields null.
        /// </summary>
        protected override void OnStartUp()
        {
            if (!NativeCryptoHelper.TryDecodePayload(32))
                return;
            // ChartControl and Bars are both needed below, for the background color, the tool
            // strip and the instrument tick size, so the method stops when either is missing.
            if (this.ChartControl == null)
                return;
            if (this.Bars == null)
                return;

            // The license is checked against this machine's identifier, and a failed check skips
            // all setup below.
            ValidateLicense(GetMachineId().ToString());
            if (!IsLicenseValid())
                return;

            // Builds a color ramp by stepping hue down from 1.0 at saturation 0.5. For example,
            // hue 0.5 uses lightness 0.5 and gives a mid-tone color.
            gradientColors = new List<Color>();
            double saturation = 0.5;
            double lightness = 0.5;
            double hue = 1.0;
            while (hue >= 0.0)
            {
                // Above hue 0.637 the lightness is pinned to 1.0 on a black background and 0.0
                // otherwise, so that end of the ramp is white or black and contrasts with the
                // chart.
                if (hue > 0.637)
                    lightness = (this.ChartControl.BackColor == Color.Black) ? 1.0 : 0.0;
                else
                    lightness = 0.5;
                RgbColor rgb = ConvertHslToRgb(hue, saturation, lightness);
                gradientColors.Add(ColorFromArgb(255, rgb.Red, rgb.Green, rgb.Blue));
                hue -= 0.01;
            }

            // Two versions of the wand icon: one uses the border color and one a dark system
            // control color.
            onIcon = CreateWandIcon(Color.Black, borderColor);
            buttonImage = CreateWandIcon(Color.Black, SystemColors.ControlDarkDark);
            if (this.ChartControl != null)
            {
                // Adds a separator and then the button to the chart's existing main tool strip,
                // which is found by its control name.
                toolStrip = (ToolStrip)this.ChartControl.Controls["tsMain"];
                toolSeparator = new ToolStripSeparator();
                toolSeparator.Name = NativeCryptoHelper.DecodeResourceString(268);
                toolStrip.Items.Add(toolSeparator);
                toolButton = new ToolStripButton("&Wand");
                toolButton.Name = "&Wand";
                toolButton.Enabled = true;
                // AutoSize is off and ImageScaling is None, so the button stays 150 by 22 pixels
                // and the image keeps its own size, with the text drawn over it.
                toolButton.AutoSize = false;
                toolButton.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
                toolButton.Size = new Size(150, 22);
                toolButton.Image = buttonImage;
                toolButton.ImageAlign = System.Drawing.ContentAlignment.TopLeft;
                toolButton.Text = NativeCryptoHelper.DecodeResourceString(328);
                toolButton.TextImageRelation = TextImageRelation.Overlay;
                // Clicks on the toolbar button go to UpdateWandButton.
                toolButton.Click += UpdateWandButton;
                toolButton.ForeColor = Color.White;
                toolStrip.Items.Add(toolButton);
            }

            // Per-bar volume buckets and their times start empty and grow as bars are processed.
            volumeBars = new List<BucketAccessors>();
            barTimes = new List<DateTime>();
            // Keyboard and mouse input on the chart panel is routed to the wand handlers, which
            // are attached here and not in Initialize because the panel only exists now.
            this.ChartControl.ChartPanel.KeyUp += OnWandKeyUp;
            this.ChartControl.ChartPanel.MouseUp += OnWandMouseUp;
            this.ChartControl.ChartPanel.MouseDown += OnWandMouseDown;
            this.ChartControl.ChartPanel.MouseMove += OnWandMouseMove;

            // Maps the opacity setting to even codes from 0 for AUTO to 10 for HEAVIEST. Any other
            // value leaves defaultOpacityMode unchanged.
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

            // Percent settings run in tenths. For example, 6 gives 255 * 6 / 10 = 153, 12 would
            // give 306 and is clamped to 255, and negative values clamp to 0.
            positiveAlpha = Math.Max(0, Math.Min(255, (int)(255f * positivePercent / 10f)));
            negativeAlpha = Math.Max(0, Math.Min(255, (int)(255f * negativePercent / 10f)));
            neutralAlpha = Math.Max(0, Math.Min(255, (int)(255f * neutralPercent / 10f)));
            areaBrush = new System.Drawing.SolidBrush(Color.FromArgb(positiveAlpha, areaColor));
            // The up and down brushes both take negativeAlpha and differ only in color.
            upBrush = new System.Drawing.SolidBrush(Color.FromArgb(negativeAlpha, upColor));
            downBrush = new System.Drawing.SolidBrush(Color.FromArgb(negativeAlpha, downColor));
            textBrush = new System.Drawing.SolidBrush(Color.FromArgb(neutralAlpha, textColor));
            centerFormat = new StringFormat(StringFormatFlags.NoClip);
            centerFormat.Alignment = StringAlignment.Center;
            nearFormat = new StringFormat(StringFormatFlags.NoClip);
            nearFormat.Alignment = StringAlignment.Near;

            outlinePen = new System.Drawing.Pen(borderColor, 1f);
            highlightPen = new System.Drawing.Pen(highlightColor, 3f);
            pocPen = new System.Drawing.Pen(pocColor, 1f);
            valueAreaPen = new System.Drawing.Pen(vahColor, 1f);

            // COLOR, ALTERNATE_COLOR and MULTI_COLORED map to 0, 1 and 2. Every other color mode
            // falls through to 3.
            if (colorModeSetting == WelvaVioColorMode.COLOR)
                defaultColorMode = 0;
            else if (colorModeSetting == WelvaVioColorMode.ALTERNATE_COLOR)
                defaultColorMode = 1;
            else if (colorModeSetting == WelvaVioColorMode.MULTI_COLORED)
                defaultColorMode = 2;
            else
                defaultColorMode = 3;

            if (tracerDisplayValue == WelvaVioDisplayToggle.DISPLAYED)
                defaultTraceAllowed = 1;
            else
                defaultTraceAllowed = 0;

            if (infoDisplayValue == WelvaVioDisplayToggle.DISPLAYED)
                defaultInformation = 1;
            else
                defaultInformation = 0;

            // defaultExpandDown becomes 1 only when the ratio display is HIDDEN.
            if (ratioDisplayValue == WelvaVioDisplayToggle.HIDDEN)
                defaultExpandDown = 1;
            else
                defaultExpandDown = 0;

            if (valueAreaExpandMode == WelvaVioVAExpToggle.STANDARD)
                defaultExpandRight = 0;
            else if (valueAreaExpandMode == WelvaVioVAExpToggle.EXTENDED)
                defaultExpandRight = 1;
            else
                defaultExpandRight = 2;

            // autoHideOn can only switch hideAll on. When autoHideOn is off, hideAll keeps
            // whatever value it already had.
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

            // Rounding to the tick size removes floating error in the product. For example, 4
            // ticks of 0.25 gives exactly 1.0.
            binSize = this.Instrument.MasterInstrument.Round2TickSize(ticksPerBin * this.TickSize);
            // Clears any wand list so that wands are rebuilt from scratch after startup.
            wands = null;
            // Infinite lookback keeps a stored value for every bar on the chart, not only the most
            // recent ones.
            barDirections = new DataSeries(this, MaximumBarsLookBack.Infinite);
        }

        /// <summary>
        /// Inlining is turned off for this method, so the display name is always fetched through
        /// GetDisplayName at call time.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override string ToString()
        {
            return (string)GetDisplayName(this);
        }
    }
}
