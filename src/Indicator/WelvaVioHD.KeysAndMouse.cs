/*
 * Handles chart keyboard and mouse input for drawing and editing rectangular wands, and removes
 * that wiring on termination. Each panel event handler forwards its event arguments through
 * TriggerCustomEvent to a Handle method. The Handle methods read and change the shared wandBars
 * list, drawStep, activeRect, activeHandleIndex and the stored mouse coordinates. Drawing a wand
 * takes two left-button releases: drawStep 0 records the first point, drawStep 1 builds the wand
 * from both points, and -1 means no draw is in progress. A press on a handle matched against
 * activeRect starts a drag or resize, and a release ends it or toggles one of the wand's option
 * buttons.
 */
#region Using declarations
using System;

using System.Drawing;
using System.Drawing.Drawing2D;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using NinjaTrader.Cbi;
using NinjaTrader.Data;
using NinjaTrader.Gui.Chart;
using NinjaTrader.Indicator;

#endregion

namespace NinjaTrader.Indicator 
{
	public partial class WelvaVioHD : Indicator
	{
		/// <summary>
		/// Releases resources held by the indicator.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		protected override void OnTermination()
		{
			base.OnTermination();
			// When the license check fails, cleanup is skipped, but the base termination has
			// already run.
			if (!IsLicenseValid())
				return;

			// Passes the wand list to the shared manager, keyed by the instrument's full name,
			// before the list is cleared and nulled below.
			Indicator.gLVWandManagerHD.SetWands(Instrument.FullName, wandBars);

			if (wandBars != null)
			{
				wandBars.Clear();
				wandBars = null;
			}

			if (toolStrip != null)
			{
				// Removes the toolbar button and separator by their Name keys, then drops all
				// three references.
				if (toggleButton != null)
					toolStrip.Items.RemoveByKey(toggleButton.Name);
				if (toolSeparator != null)
					toolStrip.Items.RemoveByKey(toolSeparator.Name);
				toolStrip = null;
				toggleButton = null;
				toolSeparator = null;
			}

			if (areaBrush != null) areaBrush.Dispose();
			if (upBrush != null) upBrush.Dispose();
			if (downBrush != null) downBrush.Dispose();
			if (textBrush != null) textBrush.Dispose();
			if (outlinePen != null) outlinePen.Dispose();
			if (highlightPen != null) highlightPen.Dispose();
			if (pocPen != null) pocPen.Dispose();
			if (valueAreaPen != null) valueAreaPen.Dispose();

			// Unsubscribing needs the chart control; without one, termination ends once the
			// drawing resources are disposed.
			if (ChartControl == null)
				return;

			// A new delegate for the same method on this instance equals the subscribed one, so
			// removal works without a stored reference.
			ChartControl.ChartPanel.KeyUp -= new KeyEventHandler(OnWandKeyUp);
			ChartControl.ChartPanel.MouseUp -= new MouseEventHandler(OnWandMouseUp);
			ChartControl.ChartPanel.MouseDown -= new MouseEventHandler(OnWandMouseDown);
			ChartControl.ChartPanel.MouseMove -= new MouseEventHandler(OnWandMouseMove);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void OnWandKeyUp(object o, KeyEventArgs s)
		{
			// The handler does not touch state itself; it passes the args as the state object to
			// the matching Handle method, which casts them back.
			TriggerCustomEvent(new CustomEvent(HandleKeyCommand), 0, s);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void OnWandMouseMove(object o, MouseEventArgs s)
		{
			TriggerCustomEvent(new CustomEvent(HandleWandMouseMove), 0, s);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void OnWandMouseUp(object o, MouseEventArgs s)
		{
			TriggerCustomEvent(new CustomEvent(HandleWandMouseUp), 0, s);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void OnWandMouseDown(object o, MouseEventArgs s)
		{
			TriggerCustomEvent(new CustomEvent(HandleWandMouseDown), 0, s);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void HandleKeyCommand(object o)
		{
			KeyEventArgs s = (KeyEventArgs)o;

			// Shift+W acts like a click on the toolbar toggle, but only when allowShiftKey is set.
			if (allowShiftKey && s.Shift && s.KeyCode == Keys.W)
			{
				OnToggleClick(null, null);
				ChartControl.ChartPanel.Invalidate();
			}

			if (allowShiftKey && s.Shift && s.KeyCode == Keys.B)
			{
				// Shift+B cycles through five modes: HORIZONTAL, VERTICAL_LEFT_BRSL,
				// VERTICAL_LEFT_WINR, VERTICAL_CENTER_BRSL, VERTICAL_CENTER_WINR, then back to
				// HORIZONTAL; any other value is left as it is.
				if (bidAskDisplayMode == WelvaVioBSDisplayModeHD.HORIZONTAL)
					bidAskDisplayMode = WelvaVioBSDisplayModeHD.VERTICAL_LEFT_BRSL;
				else if (bidAskDisplayMode == WelvaVioBSDisplayModeHD.VERTICAL_LEFT_BRSL)
					bidAskDisplayMode = WelvaVioBSDisplayModeHD.VERTICAL_LEFT_WINR;
				else if (bidAskDisplayMode == WelvaVioBSDisplayModeHD.VERTICAL_LEFT_WINR)
					bidAskDisplayMode = WelvaVioBSDisplayModeHD.VERTICAL_CENTER_BRSL;
				else if (bidAskDisplayMode == WelvaVioBSDisplayModeHD.VERTICAL_CENTER_BRSL)
					bidAskDisplayMode = WelvaVioBSDisplayModeHD.VERTICAL_CENTER_WINR;
				else if (bidAskDisplayMode == WelvaVioBSDisplayModeHD.VERTICAL_CENTER_WINR)
					bidAskDisplayMode = WelvaVioBSDisplayModeHD.HORIZONTAL;
				ChartControl.ChartPanel.Invalidate();
			}

			// Escape cancels an armed or half-finished draw and restores the toggle button's
			// inactive look.
			if (s.KeyCode == Keys.Escape && drawStep != -1)
			{
				drawStep = -1;
				toggleButton.Image = InactiveImage;
				toggleButton.ForeColor = Color.White;
				ChartControl.ChartPanel.Invalidate();
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void HandleWandMouseUp(object o)
		{
			MouseEventArgs s = (MouseEventArgs)o;
			if (s.Button != MouseButtons.Left)
				return;

			// With no draw in progress, a release ends any drag or resize and may hit one of a
			// wand's option buttons.
			if (drawStep == -1)
			{
				if (wandBars == null)
					return;

				for (int i = 0; i < wandBars.Count; i++)
				{
					if (wandBars[i].Dragging)
					{
						wandBars[i].Dragging = false;
					}
					else if (wandBars[i].Sizing)
					{
						wandBars[i].Sizing = false;
						// Only a finished resize calls Update; a finished drag just clears its
						// flag.
						wandBars[i].Update();
					}

					// Option buttons react only when activeRect is set and the release point lies
					// inside it.
					if (activeRect == Rectangle.Empty || !activeRect.Contains(s.X, s.Y))
						continue;

					// A hit button advances its counter and wraps to 0: ExpandRight cycles 0-2,
					// ColorMode 0-5, ExpandDown, Tracer and Information 0-1, Grow 0-3, and Opacity
					// steps by 2 (8 to 10, then 0). RemoveRect deletes the wand and steps i back,
					// so the wand that shifts into slot i is not skipped.
					if (activeRect.IntersectsWith(wandBars[i].ExpandRightRect))
						wandBars[i].ExpandRightInUse = wandBars[i].ExpandRightInUse < 2 ? wandBars[i].ExpandRightInUse + 1 : 0;
					else if (activeRect.IntersectsWith(wandBars[i].ColorModeRect))
						wandBars[i].ColorModeInUse = wandBars[i].ColorModeInUse < 5 ? wandBars[i].ColorModeInUse + 1 : 0;
					else if (activeRect.IntersectsWith(wandBars[i].ExpandDownRect))
						wandBars[i].ExpandDownInUse = wandBars[i].ExpandDownInUse < 1 ? wandBars[i].ExpandDownInUse + 1 : 0;
					else if (activeRect.IntersectsWith(wandBars[i].TracerAllowedRect))
						wandBars[i].TraceAllowedInUse = wandBars[i].TraceAllowedInUse < 1 ? wandBars[i].TraceAllowedInUse + 1 : 0;
					else if (activeRect.IntersectsWith(wandBars[i].InformationToggleRect))
						wandBars[i].InformationInUse = wandBars[i].InformationInUse < 1 ? wandBars[i].InformationInUse + 1 : 0;
					else if (activeRect.IntersectsWith(wandBars[i].OpacityModeRect))
						wandBars[i].OpacityModeInUse = wandBars[i].OpacityModeInUse < 10 ? wandBars[i].OpacityModeInUse + 2 : 0;
					else if (activeRect.IntersectsWith(wandBars[i].RemoveRect))
						wandBars.RemoveAt(i--);
					else if (activeRect.IntersectsWith(wandBars[i].GrowRect))
						wandBars[i].GrowInUse = wandBars[i].GrowInUse < 3 ? wandBars[i].GrowInUse + 1 : 0;

					ChartControl.ChartPanel.Invalidate();
				}
				return;
			}

			if (drawStep == 0)
			{ // first click: remember the starting point
				lastMouseX = s.X;
				lastMouseY = s.Y;
				drawStep = 1;
				return;
			}

			// Only a second click, with drawStep 1 and an existing list, builds a wand.
			if (drawStep != 1 || wandBars == null)
				return;

			// second click: build the wand from both points
			double top = Math.Max(Instrument.MasterInstrument.Round2TickSize(BinMidpoint(GetPriceAtY(lastMouseY), binSize) + binSize / 2d),
				Instrument.MasterInstrument.Round2TickSize(BinMidpoint(GetPriceAtY(s.Y), binSize) + binSize / 2d));
			// Both click prices pass through BinMidpoint; top is the larger result plus half a
			// bin, bottom the smaller minus half, each rounded to tick. For example, binSize 1,
			// tick 0.25 and results 100 and 103 give top 103.5 and bottom 99.5.
			double bottom = Math.Min(Instrument.MasterInstrument.Round2TickSize(BinMidpoint(GetPriceAtY(lastMouseY), binSize) - binSize / 2d),
				Instrument.MasterInstrument.Round2TickSize(BinMidpoint(GetPriceAtY(s.Y), binSize) - binSize / 2d));
			// Bars-ago counts grow toward older bars, so startBar is the older click and endBar
			// the newer, each plus one: clicks at 5 and 2 bars ago give 6 and 3.
			int startBar = Math.Max(GetBarsAgoAtX(lastMouseX) + 1, GetBarsAgoAtX(s.X) + 1);
			int endBar = Math.Min(GetBarsAgoAtX(lastMouseX) + 1, GetBarsAgoAtX(s.X) + 1);

			// Times[0] is indexed by bars ago, which gives the time stamps of the two edge bars.
			LVWandHD wand = new LVWandHD(top, bottom, startBar, endBar, Times[0][startBar], Times[0][endBar]);
			// New wands take the configured defaults, not the settings of existing wands.
			wand.ColorModeInUse = colorModeDefault;
			wand.ExpandDownInUse = defaultExpandDown;
			wand.ExpandRightInUse = defaultExpandRight;
			wand.InformationInUse = defaultInformation;
			wand.OpacityModeInUse = opacityModeDefault;
			wand.TraceAllowedInUse = traceAllowedDefault;
			wand.GrowInUse = growDefault;
			wand.WithinWand = false;
			wand.HideAll = hideAllFlag;

			// With oneWandOnly, the new wand replaces all existing ones.
			if (oneWandOnly)
				wandBars.Clear();
			wandBars.Add(wand);

			// Returns to idle with the inactive button look, the same end state as the Escape
			// path.
			drawStep = -1;
			toggleButton.Image = InactiveImage;
			toggleButton.ForeColor = Color.White;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void HandleWandMouseDown(object o)
		{
			MouseEventArgs s = (MouseEventArgs)o;
			if (s.Button != MouseButtons.Left)
				return;
			// A press only matters over a handle already identified in activeRect.
			if (activeRect == Rectangle.Empty)
				return;
			if (wandBars == null)
				return;

			for (int i = 0; i < wandBars.Count; i++)
			{
				if (!wandBars[i].Dragging)
				{
					// A match on one of the four move handles starts a drag, records the handle in
					// activeHandleIndex, and seeds both the last and current mouse positions with
					// the press point.
					if (activeRect == wandBars[i].MoveRects[0]
						|| activeRect == wandBars[i].MoveRects[1]
						|| activeRect == wandBars[i].MoveRects[2]
						|| activeRect == wandBars[i].MoveRects[3])
					{
						ChartControl.Cursor = Cursors.SizeAll;
						wandBars[i].Dragging = true;

						if (activeRect == wandBars[i].MoveRects[0])
							activeHandleIndex = 0;
						else if (activeRect == wandBars[i].MoveRects[1])
							activeHandleIndex = 1;
						else if (activeRect == wandBars[i].MoveRects[2])
							activeHandleIndex = 2;
						else if (activeRect == wandBars[i].MoveRects[3])
							activeHandleIndex = 3;

						lastMouseX = s.X;
						lastMouseY = s.Y;
						mouseX = s.X;
						mouseY = s.Y;
					}
				}

				// A wand already being resized is skipped; otherwise its size handles are checked
				// even if a drag just started on it.
				if (wandBars[i].Sizing)
					continue;

				if (activeRect == wandBars[i].SizeRects[0]
					|| activeRect == wandBars[i].SizeRects[1]
					|| activeRect == wandBars[i].SizeRects[2]
					|| activeRect == wandBars[i].SizeRects[3])
				{
					ChartControl.Cursor = Cursors.SizeAll;
					wandBars[i].Sizing = true;

					if (activeRect == wandBars[i].SizeRects[0])
						wandBars[i].SizingMode = 0;
					else if (activeRect == wandBars[i].SizeRects[1])
						wandBars[i].SizingMode = 1;
					else if (activeRect == wandBars[i].SizeRects[2])
						wandBars[i].SizingMode = 2;
					else if (activeRect == wandBars[i].SizeRects[3])
						wandBars[i].SizingMode = 3;

					// activeHandleIndex takes the SizingMode just chosen, 0 to 3.
					activeHandleIndex = wandBars[i].SizingMode;
					lastMouseX = s.X;
					lastMouseY = s.Y;
					mouseX = s.X;
					mouseY = s.Y;
				}
			}
		}
	}
}
