/*
 * Paints the normal check box, then draws a 12-pixel square in BaseColor over it, centred
 * vertically. When checked, it fills the inside of that square.
 */
using System.Drawing;
using System.Windows.Forms;

namespace EldaNiaControlLibrary
{
    /// <summary>A check box whose box is drawn in BaseColor: outlined, and filled when checked.</summary>
    public class CheckBoxEx : CheckBox
    {
        public Color BaseColor { get; set; }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            var box = new Rectangle(0, (Height - 13) / 2, 12, 12);
            using (var pen = new Pen(BaseColor))
                e.Graphics.DrawRectangle(pen, box);
            if (Checked)
            {
                // Shrinking by 2 on each side leaves an 8-pixel box. Filling it 9 wide covers
                // pixels 2 to 10, which leaves a one-pixel gap inside both edges of the outline.
                box.Inflate(-2, -2);
                using (var brush = new SolidBrush(BaseColor))
                    e.Graphics.FillRectangle(brush, box.X, box.Y, box.Width + 1, box.Height + 1);
            }
        }
    }
}
