/*
 * A WinForms button that swaps its back and fore colours on mouse events and can clip itself to a
 * rounded outline. Setting a Hover colour also applies it at once, so the Hover pair is the
 * resting look that mouse leave restores. Enter and mouse-up apply the Enter pair, and mouse-down
 * applies the Press pair. The outline is rebuilt whenever Radius or the size changes.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace EldaNiaControlLibrary
{
    /// <summary>
    /// A button whose colours follow the mouse: the Hover pair while the mouse is away, the Enter
    /// pair while it is over the button and the Press pair while it is held down. Radius rounds
    /// the corners.
    /// </summary>
    public class ButtonEx : Button
    {
        /// <summary>
        /// Kept apart from BackColor and ForeColor, which the mouse handlers overwrite, so leaving
        /// can restore them.
        /// </summary>
        Color hoverBackColor;
        Color hoverForeColor;
        int radius;

        public Color EnterBackColor { get; set; }
        public Color EnterForeColor { get; set; }
        public Color PressBackColor { get; set; }
        public Color PressForeColor { get; set; }

        public Color HoverBackColor
        {
            get => hoverBackColor;
            // Writes both fields, so the button shows the resting colour before any mouse event.
            set => BackColor = hoverBackColor = value;
        }

        public Color HoverForeColor
        {
            get => hoverForeColor;
            set => ForeColor = hoverForeColor = value;
        }

        public int Radius
        {
            get => radius;
            set
            {
                radius = value;
                Round();
            }
        }

        protected override void OnMouseEnter(EventArgs e)
        {
            SetColors(EnterBackColor, EnterForeColor);
            base.OnMouseEnter(e);
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            SetColors(HoverBackColor, HoverForeColor);
            base.OnMouseLeave(e);
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            SetColors(PressBackColor, PressForeColor);
            base.OnMouseDown(e);
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            // Release goes back to the Enter pair, not the Hover pair.
            SetColors(EnterBackColor, EnterForeColor);
            base.OnMouseUp(e);
        }

        protected override void OnSizeChanged(EventArgs e)
        {
            Round();
            base.OnSizeChanged(e);
        }

        void SetColors(Color back, Color fore)
        {
            BackColor = back;
            ForeColor = fore;
        }

        void Round()
        {
            // Zero or a negative radius drops the clipping and shows the plain rectangle.
            if (radius <= 0)
            {
                Region = null;
                return;
            }
            // The diameter is capped by the shorter side: Radius 20 on a 100x30 button gives d =
            // min(40, 30) = 30, which makes both short ends fully round.
            int d = Math.Min(radius * 2, Math.Min(Width, Height));
            var path = new GraphicsPath();
            // Four quarter arcs, running clockwise from the top-left corner, that CloseFigure
            // joins into one outline.
            path.AddArc(0, 0, d, d, 180, 90);
            path.AddArc(Width - d, 0, d, d, 270, 90);
            path.AddArc(Width - d, Height - d, d, d, 0, 90);
            path.AddArc(0, Height - d, d, d, 90, 90);
            path.CloseFigure();
            Region = new Region(path);
        }
    }
}
