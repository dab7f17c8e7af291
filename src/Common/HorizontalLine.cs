using System.Drawing;
using System.Windows.Forms;

namespace RentaZo.Common
{
    /// <summary>
    /// An etched horizontal separator line across the middle of the control.
    /// </summary>
    public class HorizontalLine : Control
    {
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            ControlPaint.DrawBorder3D(e.Graphics, new Rectangle(0, Height / 2 - 1, Width, 2), Border3DStyle.Etched, Border3DSide.Top);
        }
    }
}
