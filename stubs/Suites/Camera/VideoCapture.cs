// Stand-in for the camera device: own code; hands out a generated frame (colour bands and the time) as a Bitmap.
using System;
using System.Drawing;

namespace CameraDevice
{
    public class VideoCapture
    {
        public Bitmap GrabFrame()
        {
            Bitmap frame = new Bitmap(640, 480);
            using (Graphics g = Graphics.FromImage(frame))
            {
                Color[] bands = { Color.SteelBlue, Color.SeaGreen, Color.Goldenrod, Color.IndianRed };
                for (int i = 0; i < bands.Length; i++)
                {
                    using (SolidBrush b = new SolidBrush(bands[i]))
                    {
                        g.FillRectangle(b, i * 160, 0, 160, 480);
                    }
                }
                using (Font f = new Font(FontFamily.GenericSansSerif, 28f, FontStyle.Bold))
                {
                    g.DrawString(DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"), f, Brushes.White, 20f, 420f);
                }
            }
            return frame;
        }
    }
}
