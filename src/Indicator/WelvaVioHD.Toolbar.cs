/*
 * Toggles drawing mode from a toolbar button click by flipping drawStep between -1 and 0, swapping
 * the button's image and text colour, then repainting the chart panel.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using System.Xml.Serialization;

using NinjaTrader;
using NinjaTrader.Data;
using NinjaTrader.Gui.Chart;

namespace NinjaTrader.Indicator
{
    public partial class WelvaVioHD : Indicator
    {
        private void OnToggleClick(object o, EventArgs s)
        {
            if (ChartControl == null)
                return;

            // Any value other than -1 counts as active, so a click at drawStep 2 also switches
            // drawing off.
            if (drawStep != -1)
            {
                drawStep = -1;
                toggleButton.Image = InactiveImage;
                toggleButton.ForeColor = Color.White;
            }
            else
            {
                drawStep = 0;
                toggleButton.Image = ActiveImage;
                toggleButton.ForeColor = (borderColor == Color.Black ? Color.Black : Color.White);
            }

            // Forces a repaint so the chart reflects the new mode.
            ChartControl.ChartPanel.Invalidate();
        }
    }
}
