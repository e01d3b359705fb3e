/*
 * Sets up a chart overlay indicator and its on-chart controls before any drawing happens.
 * Initialize passes false to the calculate-on-bar-close setter, makes the indicator an overlay on
 * a left-justified scale, and adds a one-tick last-price series only when useHistorical is true.
 * OnStartUp passes several guards first, then builds a hue gradient, two toolbar images, a
 * separator and toggle button, and handlers on the chart panel. It then turns enum settings into
 * integer default codes and creates brushes and pens from the opacity and color fields. Each brush
 * depends on an alpha value computed just before it, so those steps must keep their order.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using System.Xml.Serialization;
using NinjaTrader.Data;
using NinjaTrader.Gui.Chart;
using Security.Native;
using static NinjaTrader.Indicator.WelvaVio;

namespace NinjaTrader.Indicator
{
    [Description("WelvaVioHD")]
    public partial class WelvaVioHD : Indicator
    {
        private WelvaVioHD.AccumulatorHost currentSample;
        private string titleText;
        private string subtitleText;
        private List<LVWandHD> wandBars;
        private Color accentColor;
        private bool isFirstRun;
        private SolidBrush areaBrush;
        private SolidBrush upBrush;
        private SolidBrush downBrush;
        private SolidBrush textBrush;
        /// <summary>
        /// primaryAlpha, secondaryAlpha and highlightAlpha hold 0..255 alpha values that OnStartUp
        /// derives from the 0..10 opacity levels.
        /// </summary>
        private int primaryAlpha;
        private int secondaryAlpha;
        private int highlightAlpha;
        private Pen outlinePen;
        private Pen highlightPen;
        private Pen pocPen;
        private Pen valueAreaPen;
        private bool useHistorical;
        private WelvaVioDataSourceTypeHD dataSourceType;
        private List<WelvaVioHD.AccumulatorHost> samples;
        private List<DateTime> barTimes;
        private long totalVolume;
        private long downVolume;
        private long barVolumeSoFar;
        private double previousTickPrice;
        private double lastTickPrice;
        private WelvaVioTickDirectionHD tickDirection;
        private bool useTickDirection;
        private DateTime lastBarTime;
        private Image ActiveImage;
        private Image InactiveImage;
        private ToolStrip toolStrip;
        private ToolStripButton toggleButton;
        private ToolStripSeparator toolSeparator;
        private StringFormat centerTextFormat;
        private StringFormat nearTextFormat;
        /// <summary>
        /// Filled by OnStartUp with one opaque color per hue step, running from hue 1 down to hue
        /// 0.
        /// </summary>
        private List<Color> gradientColors;
        private Font smallFont;
        private int primaryOpacityLevel;
        private int mouseX;
        private int mouseY;
        private int lastMouseX;
        private int lastMouseY;
        private double minPrice;
        private double maxPrice;
        private Rectangle panelRect;
        private int activeHandleIndex;
        private int drawStep;
        private bool hideAllFlag;
        private Rectangle activeRect;
        /// <summary>
        /// These integer codes mirror the enum settings and are assigned in OnStartUp.
        /// </summary>
        private int colorModeDefault;
        private int opacityModeDefault;
        private int defaultExpandRight;
        private int defaultExpandDown;
        private int labelModeDefault;
        private int traceAllowedDefault;
        private int defaultInformation;
        private int growDefault;
        /// <summary>
        /// Price height of one bin, derived in OnStartUp from ticksPerBin and the instrument tick
        /// size.
        /// </summary>
        private double binSize;
        private int ticksPerBin;
        private double pctOfVolumeInVa;
        private WelvaVioBSDisplayModeHD bidAskDisplayMode;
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
        private bool displayControls;
        private bool autoHide;
        private WelvaVioOpacityHD areaOpacity;
        private WelvaVioVAExpToggleHD vaExpMode;
        private WelvaVioColorModeHD colorMode;
        private WelvaVioDisplayToggleHD infoDisplay;
        private WelvaVioDisplayToggleHD ratioDisplayValue;
        private WelvaVioDisplayToggleHD tracerDisplayValue;
        private WelvaVioHistExpToggleHD histExpandMode;
        private bool allowShiftKey;
        private WelvaVioRemovePlacementHD removePlacement;
        private int askOpacityLevel;
        private int bidOpacityLevel;
        private int valueAreaMethod;
        private int hoverX;

        protected override void Initialize()
        {
            SetCalculateOnBarClose(this, false);
            SetOverlay(this, true);
            SetScaleJustification(this, ScaleJustification.Left);
            // The extra tick series depends on useHistorical's value at the moment Initialize
            // runs.
            if (useHistorical)
            {
                AddDataSeries(this, GetInstrumentFullName(GetInstrument(this)), PeriodType.Tick, 1, MarketDataType.Last);
            }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        protected override void OnStartUp()
        {
            // When this call returns true, start-up ends here and none of the later fields,
            // controls or handlers are set.
            if (NativeCryptoHelper.TryDecodePayload(104))
                return;

            // With no chart control or no bars, start-up stops and every field below keeps its
            // default value.
            if (GetChartControl(this) == null)
                return;
            if (GetBars(this) == null)
                return;

            // The check is keyed by the machine id string, and an invalid result stops start-up
            // before any toolbar item, handler or brush is created.
            InvokeLicenseCheck(GetMachineId().ToString());
            if (!IsLicenseValid())
                return;

            // Hue steps from 1 down to 0 by 0.01 with saturation fixed at 0.5. Because the steps
            // accumulate in floating point, the exact entry count comes from the loop rather than
            // a constant.
            this.gradientColors = new List<Color>();
            double saturation = 0.5;
            double lightness = 0.5;
            for (double hue = 1; hue >= 0; hue -= 0.01)
            {
                // Hues above 0.637 get an extreme lightness chosen from the chart background. For
                // example, hue 0.7 gets lightness 1 on a black background and 0 on any other
                // background. All lower hues use lightness 0.5.
                if (hue > 0.637)
                {
                    if (AreColorsEqual(GetControlBackColor(GetChartControl(this)), GetBlackColor()))
                        lightness = 1;
                    else
                        lightness = 0;
                }
                else
                    lightness = 0.5;

                WelvaVioHD.RgbColor band = ConvertHslToRgb(hue, saturation, lightness);
                gradientColors.Add(MakeColorArgb(255, band.Red, band.Green, band.Blue));
            }

            // Both images have a black outline. The active image is filled with borderColor and
            // the inactive one with the dark control color. The button starts with the inactive
            // image.
            ActiveImage = CreateWandIcon(GetBlackColor(), borderColor);
            InactiveImage = CreateWandIcon(GetBlackColor(), GetControlDarkDarkColor());

            if (GetChartControl(this) != null)
            {
                // The toolbar is found by name among the chart control's children. The separator
                // is added before the toggle button, so the two appear in that order.
                toolStrip =
                    (ToolStrip) FindControlByName(GetChildControls(GetChartControl(this)), NativeCryptoHelper.DecodeResourceString(250));
                toolSeparator = new ToolStripSeparator();
                SetToolStripItemName(toolSeparator, NativeCryptoHelper.DecodeResourceString(1414));
                AddToolStripItem(GetToolStripItems(toolStrip), toolSeparator);
                toggleButton = new ToolStripButton(NativeCryptoHelper.DecodeResourceString(1448));

                SetToolStripItemName(toggleButton, NativeCryptoHelper.DecodeResourceString(1448));
                SetToolStripItemEnabled(toggleButton, true);
                SetToolStripItemAutoSize(toggleButton, false);
                SetToolStripItemImageScaling(toggleButton, ToolStripItemImageScaling.None);
                // AutoSize is turned off so this fixed 150 by 22 size holds. Image scaling is
                // none, so the 150 by 20 icon is drawn unstretched, and the text is drawn over it.
                SetToolStripItemSize(toggleButton, new Size(150, 22));
                SetToolStripItemImage(toggleButton, InactiveImage);
                SetToolStripItemImageAlign(toggleButton, ContentAlignment.TopLeft);
                SetToolStripItemText(toggleButton, NativeCryptoHelper.DecodeResourceString(1482));
                SetToolStripItemTextImageRelation(toggleButton, System.Windows.Forms.TextImageRelation.Overlay);

                // Clicks on the button go to OnToggleClick.
                AttachToolStripItemClick(toggleButton, new System.EventHandler(OnToggleClick));
                SetToolStripItemForeColor(toggleButton, GetWhiteColor());
                AddToolStripItem(GetToolStripItems(toolStrip), toggleButton);
            }

            // The sample and bar-time lists start empty on every start-up.
            samples = new List<WelvaVioHD.AccumulatorHost>();
            barTimes = new List<DateTime>();
            // Key-up, mouse-up, mouse-down and mouse-move on the chart panel are all routed to
            // this indicator's wand handlers.
            AttachPanelKeyUp(GetChartPanel(GetChartControl(this)), new System.Windows.Forms.KeyEventHandler(this.OnWandKeyUp));
            AttachControlMouseUp(GetChartPanel(GetChartControl(this)), new System.Windows.Forms.MouseEventHandler(this.OnWandMouseUp));
            AttachControlMouseDown(GetChartPanel(GetChartControl(this)), new System.Windows.Forms.MouseEventHandler(this.OnWandMouseDown));
            AttachControlMouseMove(GetChartPanel(GetChartControl(this)), new System.Windows.Forms.MouseEventHandler(this.OnWandMouseMove));

            // The opacity setting maps to even codes: AUTO is 0, LIGHTEST 2, LIGHT 4, MEDIUM 6,
            // HEAVY 8 and HEAVIEST 10. Any other value leaves opacityModeDefault unchanged.
            if (areaOpacity == WelvaVioOpacityHD.AUTO)
                opacityModeDefault = 0;
            else if (areaOpacity == WelvaVioOpacityHD.LIGHTEST)
                opacityModeDefault = 2;
            else if (areaOpacity == WelvaVioOpacityHD.LIGHT)
                opacityModeDefault = 4;
            else if (areaOpacity == WelvaVioOpacityHD.MEDIUM)
                opacityModeDefault = 6;
            else if (areaOpacity == WelvaVioOpacityHD.HEAVY)
                opacityModeDefault = 8;
            else if (areaOpacity == WelvaVioOpacityHD.HEAVIEST)
                opacityModeDefault = 10;

            // Each alpha is 255 times the level over 10, truncated and then clamped to 0..255. For
            // example, level 6 gives 153, level 12 gives 306 and is clamped to 255, and a negative
            // level gives 0.
            primaryAlpha = Maximum(0, Minimum(255, (int) (255f*primaryOpacityLevel/10f)));
            secondaryAlpha = Maximum(0, Minimum(255, (int) (255f*askOpacityLevel/10f)));
            highlightAlpha = Maximum(0, Minimum(255, (int) (255f*bidOpacityLevel/10f)));

            // The area brush uses primaryAlpha, the up and down brushes share secondaryAlpha, and
            // the text brush uses highlightAlpha.
            this.areaBrush = new System.Drawing.SolidBrush(MakeColorWithAlpha(this.primaryAlpha, this.areaColor));
            this.upBrush = new System.Drawing.SolidBrush(MakeColorWithAlpha(this.secondaryAlpha, this.upColor));
            this.downBrush = new System.Drawing.SolidBrush(MakeColorWithAlpha(this.secondaryAlpha, this.downColor));
            this.textBrush = new System.Drawing.SolidBrush(MakeColorWithAlpha(this.highlightAlpha, this.textColor));
            // NoClip lets label text extend past its layout rectangle. One format centers text and
            // the other aligns it to the near edge.
            this.centerTextFormat = new System.Drawing.StringFormat(System.Drawing.StringFormatFlags.NoClip);
            SetAlignment(centerTextFormat, StringAlignment.Center);
            this.nearTextFormat = new System.Drawing.StringFormat(StringFormatFlags.NoClip);
            SetAlignment(nearTextFormat, StringAlignment.Near);

            // The highlight pen is 3 pixels wide, and the outline, POC and value-area pens are 1
            // pixel. The value-area pen takes vahColor.
            this.outlinePen = new System.Drawing.Pen(borderColor, 1);
            this.highlightPen = new System.Drawing.Pen(highlightColor, 3);
            this.pocPen = new System.Drawing.Pen(pocColor, 1);
            this.valueAreaPen = new System.Drawing.Pen(vahColor, 1);

            // The color modes map in order to codes 0 through 4, and any other mode falls through
            // to 5.
            if (colorMode == WelvaVioColorModeHD.COLOR)
                colorModeDefault = 0;
            else if (colorMode == WelvaVioColorModeHD.ALTERNATE_COLOR)
                colorModeDefault = 1;
            else if (colorMode == WelvaVioColorModeHD.MULTI_COLORED)
                colorModeDefault = 2;
            else if (colorMode == WelvaVioColorModeHD.VALUE_AREA)
                colorModeDefault = 3;
            else if (colorMode == WelvaVioColorModeHD.BUYERS_SELLERS)
                colorModeDefault = 4;
            else
                colorModeDefault = 5;

            // Tracing is allowed (code 1) only when the tracer setting is DISPLAYED.
            if (tracerDisplayValue != WelvaVioDisplayToggleHD.DISPLAYED)
                traceAllowedDefault = 0;
            else
                traceAllowedDefault = 1;

            if (infoDisplay != WelvaVioDisplayToggleHD.DISPLAYED)
                defaultInformation = 0;
            else
                defaultInformation = 1;

            // defaultExpandDown is taken from ratioDisplayValue. It is 1 only when that setting is
            // HIDDEN and 0 otherwise.
            if (ratioDisplayValue != WelvaVioDisplayToggleHD.HIDDEN)
                defaultExpandDown = 0;
            else
                defaultExpandDown = 1;

            // STANDARD gives 0, EXTENDED gives 1, and any other value gives 2.
            if (vaExpMode == WelvaVioVAExpToggleHD.STANDARD)
                defaultExpandRight = 0;
            else if (vaExpMode == WelvaVioVAExpToggleHD.EXTENDED)
                defaultExpandRight = 1;
            else
                defaultExpandRight = 2;

            // autoHide can only set hideAllFlag to true here. When autoHide is false, the flag
            // keeps whatever value it already had.
            if (autoHide)
                hideAllFlag = true;

            // STANDARD, LARGE and LARGER give codes 0 to 2, and any other value gives 3.
            if (histExpandMode == WelvaVioHistExpToggleHD.STANDARD)
                growDefault = 0;
            else if (histExpandMode == WelvaVioHistExpToggleHD.LARGE)
                growDefault = 1;
            else if (histExpandMode == WelvaVioHistExpToggleHD.LARGER)
                growDefault = 2;
            else
                growDefault = 3;

            // The bin size is ticksPerBin ticks, rounded to the instrument tick size. For example,
            // a tick size of 0.25 with 4 ticks per bin gives 1.0. wandBars is then cleared to
            // null.
            binSize = RoundToTickSize(GetMasterInstrument(GetInstrument(this)), ticksPerBin*GetTickSize(this));
            wandBars = null;
        }

        /// <summary>
        /// Returns a fixed display name instead of the default type name.
        /// </summary>
        public override string ToString()
        {
            return "WelvaVio HD";
        }

        // Creates a bordered image to use in the toolbar
        private System.Drawing.Image CreateWandIcon(System.Drawing.Color outlineColor, System.Drawing.Color fillColor)
        {
            // The bitmap is 150 by 20, while the rectangle is drawn at 144 by 16, leaving a margin
            // on the right and bottom.
            System.Drawing.Image image = new System.Drawing.Bitmap(150, 20);
            System.Drawing.Graphics graphics = (Graphics) GraphicsFromImage(image);
            System.Drawing.Brush outlineBrush = new System.Drawing.SolidBrush(outlineColor), fillColorBrush = new System.Drawing.SolidBrush(fillColor);
            System.Drawing.Pen imageBorderPen = new System.Drawing.Pen(outlineBrush, 2);
            SetSmoothingMode(graphics, System.Drawing.Drawing2D.SmoothingMode.AntiAlias);
            // The fill is drawn after the border over the same rectangle, so it covers the inner
            // half of the 2-pixel stroke.
            DrawRectangle(graphics, imageBorderPen, 0, 0, GetImageWidth(image) - 6, GetImageHeight(image) - 4);
            FillRectangle(graphics, fillColorBrush, 0, 0, GetImageWidth(image) - 6, GetImageHeight(image) - 4);
            // Only the pen, the brushes and the Graphics are disposed here. The returned image
            // stays alive for its caller.
            imageBorderPen.Dispose();
            outlineBrush.Dispose();
            fillColorBrush.Dispose();
            graphics.Dispose();
            return image;
        }
    }
}
