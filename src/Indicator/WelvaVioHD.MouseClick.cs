/*
 * Tracks mouse movement over the chart panel, updating which wand control is highlighted and
 * asking the panel to repaint. The handler stores the pointer in mouseX and mouseY, then walks
 * wandBars in order. A wand being dragged or sized takes over completely. Otherwise the first
 * control rectangle under the pointer becomes activeRect and the handler returns. The tracer and
 * auto-hide flags are updated for each wand as the loop passes it. If nothing is hit, activeRect
 * is cleared so the highlight disappears.
 */
#region Using declarations
using System;
using System.Drawing;
using System.Windows.Forms;
using NinjaTrader.Gui.Chart;
using Security.Native;
#endregion

namespace NinjaTrader.Indicator
{
	public partial class WelvaVioHD : Indicator
	{
		#region Mouse/position update
		/// <summary>
		/// Check the mouse position
		/// </summary>
		/// <param name="o">The mouse event args (location, buttons, etc.)</param>
		private void HandleWandMouseMove(object o)
		{
			// When this check fails, nothing is changed, and not even the mouse position is
			// stored.
			if (!NativeCryptoHelper.TryDecodePayload(128))
			{ // not allowed to run, do nothing
				return;
			}

			// The cast throws if the argument is not a MouseEventArgs.
			MouseEventArgs		e = (MouseEventArgs) o;

			// the wands are always drawn on the price panel
			if (ScaleJustification != ScaleJustification.Right)
			{
				ScaleJustification = ScaleJustification.Right;
			}
			if (!Overlay)
			{
				Overlay = true;
			}

			// Stored before the drawStep check, so mouseX and mouseY stay current even when steps
			// 0 and 1 return early.
			mouseX = e.X;
			mouseY = e.Y;

			// In draw steps 0 and 1 no wand is hit-tested, and every move only forces a repaint.
			if (drawStep == 0 || drawStep == 1)
			{
				ChartControl.ChartPanel.Invalidate();
				return;
			}

			if (wandBars == null)
			{ // if there are no wands, do nothing
				return;
			}

			// Wands are tested in list order, so where two wands overlap the earlier one wins, and
			// an early return skips the tracer and auto-hide updates of later wands.
			for (int i = 0; i < wandBars.Count; i++)
			{ // for each of the wands...

				// *** moving/sizing in progress ***
				if (wandBars[i].Dragging || wandBars[i].Sizing)
				{
					ChartControl.Cursor = Cursors.SizeAll;
					if (wandBars[i].Dragging)
					{
						// activeHandleIndex must be a valid index into MoveRects or SizeRects, or
						// this line throws.
						activeRect = wandBars[i].MoveRects[activeHandleIndex];
					}
					else
					{
						activeRect = wandBars[i].SizeRects[activeHandleIndex];
					}
					mouseX = e.X;
					mouseY = e.Y;

					// keep the mouse inside the drag area
					if (e.Y > panelRect.Bottom - 20)
					{
						// A pointer within 20 px of the panel edge is pushed 20 px back inward.
						// For example, with a bottom of 500 and e.Y of 485, the screen cursor
						// moves up 20.
						Cursor.Position = new Point(Cursor.Position.X, Cursor.Position.Y - 20);
					}
					if (e.Y < panelRect.Top + 20)
					{
						Cursor.Position = new Point(Cursor.Position.X, Cursor.Position.Y + 20);
					}

					// Clearing both flags keeps the tracer marker off and the wand shown while it
					// moves.
					wandBars[i].WithinWand = false;
					wandBars[i].HideAll = false;
					ChartControl.ChartPanel.Invalidate();
					return;
				}

				// The cursor is reset for each wand that is not being moved or sized.
				ChartControl.Cursor = Cursors.Default;

				// *** remove/grow buttons ***
				if (wandBars[i].RemoveRect.Contains(e.X, e.Y))
				{
					activeRect = wandBars[i].RemoveRect;
					wandBars[i].WithinWand = true;
					ChartControl.ChartPanel.Invalidate();
					return;
				}
				if (wandBars[i].GrowRect.Contains(e.X, e.Y))
				{
					activeRect = wandBars[i].GrowRect;
					wandBars[i].WithinWand = true;
					ChartControl.ChartPanel.Invalidate();
					return;
				}

				// *** tracer stuff ***
				if ((wandBars[i].TraceAllowedInUse == 0 || wandBars[i].TraceAllowedInUse == 1)
					&& wandBars[i].HistRectangle.Contains(e.X, e.Y)
					&& activeRect == Rectangle.Empty)
				{ // in the histogram, mark for drawing
					// The marker is set only when TraceAllowedInUse is 0 or 1 and no control is
					// active, and hoverX records the column under the pointer.
					wandBars[i].WithinWand = true;
					hoverX = e.X;
					ChartControl.ChartPanel.Invalidate();
				}
				else if (wandBars[i].WithinWand)
				{ // not in the histogram any more, remove the marker
					wandBars[i].WithinWand = false;
					ChartControl.ChartPanel.Invalidate();
				}

				// *** auto hide ***
				if (autoHide
					&& !wandBars[i].HistRectangle.Contains(e.X, e.Y)
					&& !wandBars[i].ControlsRect.Contains(e.X, e.Y))
				{
					// With autoHide on, a wand hides whenever the pointer is outside both its
					// histogram and its controls. The else branch shows it again, repainting only
					// when the flag actually changes.
					wandBars[i].HideAll = true;
					ChartControl.ChartPanel.Invalidate();
				}
				else if (wandBars[i].HideAll)
				{
					wandBars[i].HideAll = false;
					ChartControl.ChartPanel.Invalidate();
				}

				// *** moving stuff ***
				for (int j = 0; j < wandBars[i].MoveRects.Length; j++)
				{
					if (wandBars[i].MoveRects[j].Contains(e.X, e.Y))
					{
						activeRect = wandBars[i].MoveRects[j];
						ChartControl.ChartPanel.Invalidate();
						return;
					}
				}

				// ***sizing stuff***
				for (int j = 0; j < wandBars[i].SizeRects.Length; j++)
				{
					if (wandBars[i].SizeRects[j].Contains(e.X, e.Y))
					{
						activeRect = wandBars[i].SizeRects[j];
						ChartControl.ChartPanel.Invalidate();
						return;
					}
				}

				// *** marker and mode buttons ***
				if (wandBars[i].InformationToggleRect.Contains(e.X, e.Y))
				{
					activeRect = wandBars[i].InformationToggleRect;
					ChartControl.ChartPanel.Invalidate();
					return;
				}
				if (wandBars[i].TracerAllowedRect.Contains(e.X, e.Y))
				{
					activeRect = wandBars[i].TracerAllowedRect;
					ChartControl.ChartPanel.Invalidate();
					return;
				}
				if (wandBars[i].ExpandRightRect.Contains(e.X, e.Y))
				{
					activeRect = wandBars[i].ExpandRightRect;
					ChartControl.ChartPanel.Invalidate();
					return;
				}
				if (wandBars[i].ColorModeRect.Contains(e.X, e.Y))
				{
					activeRect = wandBars[i].ColorModeRect;
					ChartControl.ChartPanel.Invalidate();
					return;
				}
				if (wandBars[i].OpacityModeRect.Contains(e.X, e.Y))
				{
					activeRect = wandBars[i].OpacityModeRect;
					ChartControl.ChartPanel.Invalidate();
					return;
				}
				if (wandBars[i].ExpandDownRect.Contains(e.X, e.Y))
				{
					activeRect = wandBars[i].ExpandDownRect;
					ChartControl.ChartPanel.Invalidate();
					return;
				}
			}

			// This is reached only when no rectangle of any wand matched, and it repaints only if
			// something was highlighted before.
			if (activeRect != Rectangle.Empty)
			{ // not over any interactive rect any more
				activeRect = Rectangle.Empty;
				ChartControl.ChartPanel.Invalidate();
			}
		}

		#endregion
	}
}
