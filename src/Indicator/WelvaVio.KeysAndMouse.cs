/*
 * Tears down the chart indicator and routes keyboard and mouse input from the chart panel to the
 * wands drawn on it. Each raw panel event is passed through TriggerCustomEvent to a handler that
 * reads and updates shared fields: activeRect (the wand control under the pointer),
 * activeHandleIndex, drawStep and the mouse coordinates. Mouse move hit-tests the wands and sets
 * activeRect, and mouse down reads that value to start a drag or a resize. OnTermination hands the
 * wands to a shared manager by instrument name, removes the toolbar items, disposes drawing
 * objects and unsubscribes the panel handlers.
 */
#pragma warning disable 1591

namespace NinjaTrader.Indicator
{
	using System.Drawing;
	using System.ComponentModel.Design;
	using System.Drawing.Drawing2D;
	using System.Xml.Serialization;
	using NinjaTrader.Cbi;
	using NinjaTrader.Data;
	using System.Windows.Forms;


    public partial class WelvaVio : Indicator
    {
        protected override void OnTermination()
        {
            ForceRefresh();

            // When the license check fails, teardown stops here, before the wands are handed off
            // and before the toolbar, drawing objects and panel handlers below are touched.
            if (!IsLicenseValid())
                return;

            // Allow the Wand Manager class to store the wands for this chart/instrument
            Indicator.gLVWandManager.SetWands(this.Instrument.FullName, this.wands);

            // The list now belongs to the manager under this instrument's full name, so this
            // instance drops its own reference.
            this.wands = null;

            // Remove the toolbar buttons
            if (toolStrip != null)
            {
                if (toolButton != null)
                {
                    // RemoveByKey finds the item by its Name, so the button and separator must
                    // keep the names they were added with.
                    toolStrip.Items.RemoveByKey(toolButton.Name);
                }

                if (toolSeparator != null)
                {
                    toolStrip.Items.RemoveByKey(toolSeparator.Name);
                }

                // Clearing these fields makes any later null check treat the toolbar as already
                // gone.
                toolStrip = null;
                toolButton = null;
                toolSeparator = null;
            }

            // Now dispose of all GDI+ Objects created
            if (this.areaBrush != null)
            {
                // GDI+ brushes and pens hold native handles that stay in use until they are
                // disposed.
                this.areaBrush.Dispose();
            }

            if (this.upBrush != null)
            {
                this.upBrush.Dispose();
            }

            if (this.downBrush != null)
            {
                this.downBrush.Dispose();
            }

            if (this.textBrush != null)
            {
                this.textBrush.Dispose();
            }

            if (this.outlinePen != null)
            {
                this.outlinePen.Dispose();
            }

            if (this.highlightPen != null)
            {
                this.highlightPen.Dispose();
            }

            if (this.pocPen != null)
            {
                this.pocPen.Dispose();
            }

            if (this.valueAreaPen != null)
            {
                this.valueAreaPen.Dispose();
            }

            // key and mouse events unsubscribe
            if (this.ChartControl != null)
            {
                // Removing the handlers stops the chart panel from calling into this indicator
                // once it has terminated.
                this.ChartControl.ChartPanel.KeyUp -= this.OnWandKeyUp;
                this.ChartControl.ChartPanel.MouseDown -= this.OnWandMouseDown;
                this.ChartControl.ChartPanel.MouseUp -= this.OnWandMouseUp;
                this.ChartControl.ChartPanel.MouseMove -= this.OnWandMouseMove;
            }
        }


        private void OnWandKeyUp(object sender, KeyEventArgs e)
        {
            // TriggerCustomEvent runs HandleKeyCommand through NinjaTrader's custom event path,
            // and the KeyEventArgs passed here reach the handler as its object parameter.
            TriggerCustomEvent(new CustomEvent(HandleKeyCommand), 0, e);
        }


        private void HandleKeyCommand(object sender)
        {
            KeyEventArgs e = (KeyEventArgs)sender;

            // With allowShiftKey set, Ctrl+W acts like a click on the wand toolbar button and
            // calls UpdateWandButton with a null sender and null arguments.
            if (allowShiftKey && e.Control && e.KeyCode == Keys.W)
            {
                UpdateWandButton(null, null);
                ChartControl.ChartPanel.Invalidate();
            }


            if (e.KeyCode == Keys.Escape)
            {
                // A drawStep of -1 means no drawing is in progress. Escape cancels a pending
                // drawing by resetting it and restoring the button's normal image and white text.
                if (drawStep != -1)
                {
                    drawStep = -1;
                    toolButton.Image = buttonImage;
                    toolButton.ForeColor = Color.White;
                    ChartControl.ChartPanel.Invalidate();
                }
            }

        }


        void OnWandMouseMove(object sender, MouseEventArgs e)
        {
            TriggerCustomEvent(new CustomEvent(HandleWandMouseMove), 0, e);
        }


        private void HandleWandMouseMove(object sender)
        {
            MouseEventArgs e = (MouseEventArgs)sender;

            mouseX = e.X;
            mouseY = e.Y;

            // During drawing steps 0 and 1 the panel only repaints, so the shape being drawn
            // follows the pointer, and wand hit-testing is skipped.
            if (drawStep == 0 || drawStep == 1)
            {
                ChartControl.ChartPanel.Invalidate();
                return;
            }

            if (wands == null)
                return;

            // Each wand is tested in list order, and the early returns mean a later wand is only
            // checked when earlier ones had no hit. Within a wand the checks run in this order:
            // drag or size in progress, remove and grow buttons, tracer, auto hide, move and size
            // handles, then mode buttons.
            for (int i = 0; i < wands.Count; i++)
            {
                // moving/sizing in progress
                if (wands[i].Dragging || wands[i].Sizing)
                {
                    // During a drag or resize, activeRect follows the handle chosen on mouse down.
                    // For example, a press on MoveRects[2] sets activeHandleIndex to 2, so each
                    // move rereads MoveRects[2] at its new position. The tracer and auto hide are
                    // suspended so the wand stays fully visible.
                    ChartControl.Cursor = Cursors.SizeAll;
                    if (wands[i].Dragging)
                        activeRect = wands[i].MoveRects[activeHandleIndex];
                    else
                        activeRect = wands[i].SizeRects[activeHandleIndex];

                    wands[i].WithinWand = false;
                    wands[i].HideAll = false;
                    ChartControl.ChartPanel.Invalidate();
                    return;
                }

                // No drag or resize is running on this wand, so the cursor goes back to the
                // default arrow.
                ChartControl.Cursor = Cursors.Default;

                // remove/grow buttons
                if (wands[i].RemoveRect.Contains(e.X, e.Y))
                {
                    activeRect = wands[i].RemoveRect;
                    wands[i].WithinWand = true;
                    ChartControl.ChartPanel.Invalidate();
                    return;
                }
                if (wands[i].GrowRect.Contains(e.X, e.Y))
                {
                    activeRect = wands[i].GrowRect;
                    wands[i].WithinWand = true;
                    ChartControl.ChartPanel.Invalidate();
                    return;
                }

                // percentage tracer
                if (wands[i].HistRectangle.Contains(e.X, e.Y) && activeRect == Rectangle.Empty)
                {
                    wands[i].WithinWand = true;
                    hoverX = e.X;
                    ChartControl.ChartPanel.Invalidate();
                }
                else if (wands[i].WithinWand)
                {
                    wands[i].WithinWand = false;
                    ChartControl.ChartPanel.Invalidate();
                }

                // auto hide
                if (autoHideOn && !wands[i].HistRectangle.Contains(e.X, e.Y) && !wands[i].ControlsRect.Contains(e.X, e.Y))
                {
                    wands[i].HideAll = true;
                    ChartControl.ChartPanel.Invalidate();
                }
                else if (wands[i].HideAll)
                {
                    wands[i].HideAll = false;
                    ChartControl.ChartPanel.Invalidate();
                }

                // move and size handles
                for (int j = 0; j < wands[i].MoveRects.Length; j++)
                {
                    if (wands[i].MoveRects[j].Contains(e.X, e.Y))
                    {
                        activeRect = wands[i].MoveRects[j];
                        ChartControl.ChartPanel.Invalidate();
                        return;
                    }
                }
                for (int j = 0; j < wands[i].SizeRects.Length; j++)
                {
                    if (wands[i].SizeRects[j].Contains(e.X, e.Y))
                    {
                        activeRect = wands[i].SizeRects[j];
                        ChartControl.ChartPanel.Invalidate();
                        return;
                    }
                }

                // mode buttons
                Rectangle[] buttons = { wands[i].InformationToggleRect, wands[i].TracerAllowedRect, wands[i].ExpandRightRect, wands[i].ColorModeRect, wands[i].OpacityModeRect, wands[i].ExpandDownRect };
                for (int j = 0; j < buttons.Length; j++)
                {
                    if (buttons[j].Contains(e.X, e.Y))
                    {
                        activeRect = buttons[j];
                        ChartControl.ChartPanel.Invalidate();
                        return;
                    }
                }
            }

            // No wand control is under the pointer, so the highlight is cleared. The panel is
            // repainted only when the value actually changes.
            if (activeRect != Rectangle.Empty)
            {
                activeRect = Rectangle.Empty;
                ChartControl.ChartPanel.Invalidate();
            }
        }


        private void OnWandMouseUp(object sender, MouseEventArgs e)
        {
            TriggerCustomEvent(new CustomEvent(HandleWandMouseUp), 0, e);
        }


        void OnWandMouseDown(object sender, MouseEventArgs e)
        {
            TriggerCustomEvent(new CustomEvent(HandleWandMouseDown), 0, e);
        }


        private void HandleWandMouseDown(object sender)
        {
            MouseEventArgs e = (MouseEventArgs)sender;

            // Only the left button can start a drag or a resize.
            if (e.Button != MouseButtons.Left)
                return;

            // A press acts only on the control that the last mouse move found under the pointer.
            if (activeRect == Rectangle.Empty)
                return;

            if (wands == null)
                return;

            for (int i = 0; i < wands.Count; i++)
            {
                // Rectangle equality compares location and size, so this matches any of the first
                // four move handles. Each wand needs at least four MoveRects and four SizeRects.
                // The loop does not stop at the first match.
                if (!wands[i].Dragging &&
                    (activeRect == wands[i].MoveRects[0] || activeRect == wands[i].MoveRects[1] ||
                     activeRect == wands[i].MoveRects[2] || activeRect == wands[i].MoveRects[3]))
                {
                    ChartControl.Cursor = Cursors.SizeAll;
                    wands[i].Dragging = true;

                    if (activeRect == wands[i].MoveRects[0])
                    {
                        activeHandleIndex = 0;
                    }
                    else if (activeRect == wands[i].MoveRects[1])
                    {
                        activeHandleIndex = 1;
                    }
                    else if (activeRect == wands[i].MoveRects[2])
                    {
                        activeHandleIndex = 2;
                    }
                    else if (activeRect == wands[i].MoveRects[3])
                    {
                        activeHandleIndex = 3;
                    }

                    // Both the last and the current positions start at the press point.
                    lastMouseX = e.X;
                    lastMouseY = e.Y;
                    mouseX = e.X;
                    mouseY = e.Y;
                }

                // Resizing works like dragging. SizingMode stores which of the four size handles
                // was pressed.
                if (!wands[i].Sizing &&
                    (activeRect == wands[i].SizeRects[0] || activeRect == wands[i].SizeRects[1] ||
                     activeRect == wands[i].SizeRects[2] || activeRect == wands[i].SizeRects[3]))
                {
                    ChartControl.Cursor = Cursors.SizeAll;
                    wands[i].Sizing = true;

                    if (activeRect == wands[i].SizeRects[0])
                    {
                        wands[i].SizingMode = 0;
                    }
                    else if (activeRect == wands[i].SizeRects[1])
                    {
                        wands[i].SizingMode = 1;
                    }
                    else if (activeRect == wands[i].SizeRects[2])
                    {
                        wands[i].SizingMode = 2;
                    }
                    else if (activeRect == wands[i].SizeRects[3])
                    {
                        wands[i].SizingMode = 3;
                    }

                    // activeHandleIndex mirrors SizingMode so that mouse move can reread SizeRects
                    // at that index while the resize runs.
                    activeHandleIndex = wands[i].SizingMode;

                    lastMouseX = e.X;
                    lastMouseY = e.Y;
                    mouseX = e.X;
                    mouseY = e.Y;
                }
            }

        }

    }
}
#pragma warning restore 1591
