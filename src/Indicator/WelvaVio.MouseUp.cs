/*
 * Handles the left mouse-button release for the wand tool in two modes. With drawStep at -1, it
 * clears the drag and size flags on every wand. If the release falls inside activeRect, it then
 * cycles the first control of that wand that activeRect overlaps, or removes the wand. With
 * drawStep at 0, the release records a first corner. At 1, the second release builds an LVWand
 * from both corners with the default settings, then sets drawStep back to -1 and restores the tool
 * button.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace NinjaTrader.Indicator
{
	public partial class WelvaVio
	{
		#region On Mouse Up
		private void HandleWandMouseUp(object o)
		{
			// Cast event as mouse event
			MouseEventArgs Event = (MouseEventArgs)o;
			if(Event.Button != MouseButtons.Left)
			{ return; }

			if(drawStep == -1)
			{
				if(wands == null)
				{ return; }

				for(int t = 0; t < wands.Count; t++)
				{
					if(wands[t].Dragging)
					{
						wands[t].Dragging = false;
					}
					else if(wands[t].Sizing)
					{
						wands[t].Sizing = false;
						// Update runs only when a resize ends, not when a drag ends.
						wands[t].Update();
					}

					// The flags above are cleared for each wand before this check, so a release
					// outside activeRect still ends any drag or resize.
					if(activeRect == Rectangle.Empty || !activeRect.Contains(Event.X, Event.Y))
					{ continue; }

					if(activeRect.IntersectsWith(wands[t].ExpandRightRect))
					{
						// Cycles 0, 1, 2, then back to 0.
						if(wands[t].ExpandRightInUse < 2)
						{ wands[t].ExpandRightInUse ++; }
						else
						{ wands[t].ExpandRightInUse = 0; }
					}
					else if(activeRect.IntersectsWith(wands[t].ColorModeRect))
					{
						if(wands[t].ColorModeInUse < 3)
						{ wands[t].ColorModeInUse ++; }
						else
						{ wands[t].ColorModeInUse = 0; }
					}
					else if(activeRect.IntersectsWith(wands[t].ExpandDownRect))
					{
						if(wands[t].ExpandDownInUse < 1)
						{ wands[t].ExpandDownInUse ++; }
						else
						{ wands[t].ExpandDownInUse = 0; }
					}
					else if(activeRect.IntersectsWith(wands[t].TracerAllowedRect))
					{
						if(wands[t].TraceAllowedInUse < 1)
						{ wands[t].TraceAllowedInUse ++; }
						else
						{ wands[t].TraceAllowedInUse = 0; }
					}
					else if(activeRect.IntersectsWith(wands[t].InformationToggleRect))
					{
						if(wands[t].InformationInUse < 1)
						{ wands[t].InformationInUse ++; }
						else
						{ wands[t].InformationInUse = 0; }
					}
					else if(activeRect.IntersectsWith(wands[t].OpacityModeRect))
					{
						// Steps by two: 0, 2, 4, 6, 8, 10, then 0.
						if(wands[t].OpacityModeInUse < 10)
						{ wands[t].OpacityModeInUse += 2; }
						else
						{ wands[t].OpacityModeInUse = 0; }
					}
					else if(activeRect.IntersectsWith(wands[t].RemoveRect))
					{
						// The post-decrement makes the loop's increment land on the wand that
						// shifted into this index, so it is not skipped.
						wands.RemoveAt(t--);
					}
					else if(activeRect.IntersectsWith(wands[t].GrowRect))
					{
						if(wands[t].GrowInUse < 3)
						{ wands[t].GrowInUse ++; }
						else
						{ wands[t].GrowInUse = 0; }
					}

					ChartControl.ChartPanel.Invalidate();
				}
				return;
			}

			if(drawStep == 0)
			{
				// First click: remember the starting point
				lastMouseX = Event.X;
				lastMouseY = Event.Y;
				drawStep = 1;
				return;
			}

			if(drawStep != 1)
			{ return; }

			if(wands == null)
			{ return; }

			// Second click: build the wand from both points
			double top = Math.Max(Instrument.MasterInstrument.Round2TickSize(BinMidpoint(GetPriceAtY(lastMouseY), binSize) + binSize / 2d),
								  Instrument.MasterInstrument.Round2TickSize(BinMidpoint(GetPriceAtY(Event.Y), binSize) + binSize / 2d));
			// Each point is snapped to its bin's edges, so the wand spans whole bins. With binSize
			// 1 and a midpoint of 100, the top is 100.5 and the bottom 99.5, each rounded to tick
			// size.
			double bottom = Math.Min(Instrument.MasterInstrument.Round2TickSize(BinMidpoint(GetPriceAtY(lastMouseY), binSize) - binSize / 2d),
									 Instrument.MasterInstrument.Round2TickSize(BinMidpoint(GetPriceAtY(Event.Y), binSize) - binSize / 2d));
			// Values are bars-ago, so startBar is the older bar and the larger index into
			// Times[0].
			int startBar = Math.Max(GetBarsAgoAtX(lastMouseX) + 1, GetBarsAgoAtX(Event.X) + 1);
			int endBar = Math.Min(GetBarsAgoAtX(lastMouseX) + 1, GetBarsAgoAtX(Event.X) + 1);

			LVWand VectorWand = new LVWand(top, bottom, startBar, endBar, Times[0][startBar], Times[0][endBar]);
			VectorWand.ColorModeInUse = defaultColorMode;
			VectorWand.ExpandDownInUse = defaultExpandDown;
			VectorWand.ExpandRightInUse = defaultExpandRight;
			VectorWand.InformationInUse = defaultInformation;
			VectorWand.OpacityModeInUse = defaultOpacityMode;
			VectorWand.TraceAllowedInUse = defaultTraceAllowed;
			VectorWand.GrowInUse = defaultGrow;
			VectorWand.WithinWand = false;
			VectorWand.HideAll = hideAll;

			// With oneWandOnly set, each new wand replaces all earlier ones.
			if(oneWandOnly)
			{ wands.Clear(); }
			wands.Add(VectorWand);

			// The next releases go to the edit path instead of starting another wand.
			drawStep = -1;
			toolButton.Image = buttonImage;
			toolButton.ForeColor = Color.White;
		}
		#endregion
	}
}
