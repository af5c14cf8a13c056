// Stand-in for zap.VISTA_Track, a third-party "Vista style" track bar: a Control holding a double Value between
// Minimum and Maximum (NaN tolerated), drawn as a plain bar; a click sets Value from its position before Click.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace zap
{
    public class VISTA_Track : Control
    {
        double value;

        public VISTA_Track()
        {
            Maximum = 100;
            SetStyle(ControlStyles.ResizeRedraw | ControlStyles.OptimizedDoubleBuffer, true);
        }

        public double Minimum { get; set; }

        public double Maximum { get; set; }

        public double Value
        {
            get { return value; }
            set { this.value = value; Invalidate(); }
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            if (Width > 0)
                Value = Minimum + (Maximum - Minimum) * Math.Max(0, Math.Min(Width, e.X)) / Width;
            base.OnMouseDown(e);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            double share = (Value - Minimum) / (Maximum - Minimum);
            if (share > 0)
                e.Graphics.FillRectangle(SystemBrushes.Highlight, 0, 0, (float)(Math.Min(1, share) * Width), Height);
            e.Graphics.DrawRectangle(SystemPens.ControlDark, 0, 0, Width - 1, Height - 1);
        }
    }
}
