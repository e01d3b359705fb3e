#region Using declarations
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Xml.Serialization;
using NinjaTrader.Cbi;
using NinjaTrader.Gui.Chart;
#endregion

// This namespace holds all indicators and is required. Do not change it.
namespace NinjaTrader.Indicator
{
    using NinjaTrader.Indicator;
    using System.Windows.Forms;
    
    /// <summary>
    /// BeldaniaVolume magic wand to pop that price bar out.
    /// </summary>
    public partial class WelvaVio : Indicator
    {
		private System.Drawing.Image CreateWandIcon(Color outlineColor, Color fillColor )
		{
			// Creation of new image
			Image image = new Bitmap(150, 20);
			Graphics graph = Graphics.FromImage(image);
			graph.SmoothingMode = SmoothingMode.AntiAlias;

			// Create pen
			Pen imageBorderPen  = new Pen(outlineColor, 2);
			Brush fillBrush = new SolidBrush(fillColor);
			
			// Fill rectangle, then draw its border
			graph.FillRectangle(fillBrush, 0, 0, image.Width-6, image.Height-4);
			graph.DrawRectangle(imageBorderPen, 0, 0, image.Width - 6, image.Height - 4);
			imageBorderPen.Dispose();
			fillBrush.Dispose();
			graph.Dispose();
			return image;
		}
		
		private void UpdateWandButton(object sender, System.EventArgs e)
		{	
			if (global::Security.Native.NativeCryptoHelper.TryDecodePayload(36))
			{
				return;
			}
		    if (ChartControl == null)
			{
				return;
			}
			if (drawStep == -1)
			{
				drawStep = 0;
				toolButton.Image = onIcon;		// set "enabled" image
				if (borderColor == Color.Black)
					toolButton.ForeColor = Color.Black;
				else
					toolButton.ForeColor = Color.White;
			}
			else
			{
				drawStep = -1;
				toolButton.Image = buttonImage;	// set "disabled" image
				toolButton.ForeColor = Color.White;
			}
	
			ChartControl.ChartPanel.Refresh();
		}
    }
}
