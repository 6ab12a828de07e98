/*
 * Captures a frame from the capture device or loads a stored picture, then shows it in
 * FRM_Picture, where the user can draw on it and edit a comment. On OK the picture, with any
 * strokes, is saved as a new JPEG in the folder held in the app domain's ImageDirectory value, and
 * the new path and comment come back through the ref arguments. On cancel nothing is written and
 * both ref values keep what the caller passed. The gallery dialog only reports whether a new
 * picture was requested.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Windows.Forms;
using CameraDevice;
using RalvaLio.Forms;
using RalvaLio.PCImage.Forms;

namespace RalvaLio.PCImage
{
    //==================================================
    //Takes, tags and lists the pictures of the app.
    //Pictures are kept as ImageDirectory\<id>.jpg
    //==================================================
    public class Camera
    {
        /// <summary>
        /// One capture device per Camera instance, shared by every OneStepPicture call on it.
        /// </summary>
        private VideoCapture m_Device = new VideoCapture();

        public bool OneStepPicture(ref string fileName, string caption, ref string comment)
        {
            // The frame is disposed only after ShowPicture returns, so a save on OK still has the
            // bitmap with the user's strokes.
            using (Bitmap frame = m_Device.GrabFrame())
            {
                return ShowPicture(frame, "Take Picture", ref fileName, caption, ref comment);
            }
        }

        /// <summary>
        /// On OK the tagged copy is saved under a new file name and fileName is replaced by that
        /// path; the file that was loaded is left as it was.
        /// </summary>
        public bool TagPicture(ref string fileName, string caption, ref string comment)
        {
            // A missing picture file throws; the callers report it.
            using (Bitmap picture = LoadPicture(fileName))
            {
                return ShowPicture(picture, "Tag Picture", ref fileName, caption, ref comment);
            }
        }

        /// <summary>
        /// ds is read but never reassigned here.
        /// </summary>
        public DialogResult ShowGallery(ref DS_ImageGallery ds)
        {
            using (FRM_Gallery frm = new FRM_Gallery())
            {
                frm.LoadImages(ds.Images);
                // Anything but a request for a new picture counts as closed without one.
                return frm.ShowDialog() == DialogResult.Yes ? DialogResult.Yes : DialogResult.Retry;
            }
        }

        private bool ShowPicture(Bitmap picture, string title, ref string fileName, string caption, ref string comment)
        {
            using (FRM_Picture frm = new FRM_Picture())
            {
                frm.Text = title;
                frm.labelCaption.Text = caption;
                frm.textComment.Text = comment;
                // SketchPad draws straight into this bitmap, so whatever the user sketches ends up
                // in the JPEG written by SavePicture.
                frm.pictureBox1.Image = picture;
                // The Cancel button, Escape or closing the window all give a result other than OK.
                if (frm.ShowDialog() != DialogResult.OK)
                {
                    return false;
                }
                fileName = SavePicture(picture);
                comment = frm.textComment.Text;
                return true;
            }
        }

        //==================================================
        //File helpers, also used by FRM_Signature
        //==================================================
        internal static string SavePicture(Image picture)
        {
            // If nothing stored ImageDirectory in the app domain, dir is null and CreateDirectory
            // throws ArgumentNullException.
            string dir = (string)AppDomain.CurrentDomain.GetData("ImageDirectory");
            Directory.CreateDirectory(dir);
            // A fresh Guid for every save means two saves never share a file, even for the same
            // picture.
            string path = Path.Combine(dir, Guid.NewGuid().ToString() + ".jpg");
            picture.Save(path, ImageFormat.Jpeg);
            return path;
        }

        internal static Bitmap LoadPicture(string path)
        {
            // Read through a copy so the file is not kept locked.
            using (MemoryStream ms = new MemoryStream(File.ReadAllBytes(path)))
            using (Image img = Image.FromStream(ms))
            {
                // GDI+ needs the stream kept open for as long as an Image made by FromStream is
                // used, so the pixels are copied into a new Bitmap that stays valid after both
                // usings dispose.
                return new Bitmap(img);
            }
        }
    }
}
