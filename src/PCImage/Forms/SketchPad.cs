/*
 * Turns left-button drags into lines drawn straight into the Image bitmap, so the strokes become
 * part of whatever is saved later. Mouse down arms drawing only when an image is present, each
 * move draws from the last point to the current one and then advances it, and mouse up disarms.
 * Points are scaled from control to image coordinates because the image is stretched over the
 * control.
 */
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace RalvaLio.PCImage.Forms
{
    //==================================================
    //A picture the user draws on with the mouse
    //(picture tags and signatures). The image is
    //stretched over the control.
    //==================================================
    public class SketchPad : PictureBox
    {
        public Color PenColor = Color.Red;
        public float PenWidth = 3f;
        private bool m_Down;
        private Point m_Last;

        public SketchPad()
        {
            SizeMode = PictureBoxSizeMode.StretchImage;
            BorderStyle = BorderStyle.FixedSingle;
        }

        public void DrawLine(Point from, Point to)
        {
            using (Graphics g = Graphics.FromImage(Image))
            using (Pen pen = new Pen(PenColor, PenWidth))
            {
                g.SmoothingMode = SmoothingMode.AntiAlias;
                g.DrawLine(pen, ToImage(from), ToImage(to));
            }
            // The bitmap was changed in place, so the control must be told to repaint.
            Invalidate();
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            // With no image, or any button but the left one, moves draw nothing.
            m_Down = Image != null && e.Button == MouseButtons.Left;
            m_Last = e.Location;
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            if (m_Down)
            {
                DrawLine(m_Last, e.Location);
                m_Last = e.Location;
            }
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            m_Down = false;
        }

        private Point ToImage(Point p)
        {
            // Multiplying before dividing keeps integer precision: with a client 640 wide and an
            // image 1280 wide, X 100 becomes 100 * 1280 / 640 = 200.
            return new Point(p.X * Image.Width / ClientSize.Width, p.Y * Image.Height / ClientSize.Height);
        }
    }
}
