/*
 * Drives the camera, gallery, signature and long-text dialogs through their own buttons. Each
 * modal dialog blocks the call that shows it, so a test first registers a UI.WhenShown handler
 * that fills in and clicks the dialog, then makes the call and checks what came back. The
 * constructor opens the EPDI app before every test, so the image directory is set before
 * ImageCount and the file checks read it.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using RalvaLio.Forms;
using RalvaLio.PCImage;
using RalvaLio.PCImage.Forms;
using Xunit;

namespace RalvaLio.Tests
{
    //====================================================================================
    // Camera, gallery, signature and long-text dialogs, driven as a user drives them.
    //====================================================================================
    [Collection("Server")]
    public class SharedPiecesTests
    {
        /// <summary>
        /// The image folder that opening EPDI leaves in the AppDomain data, read once per test
        /// instance.
        /// </summary>
        private string m_Images;

        public SharedPiecesTests()
        {
            UI.Run(() =>
            {
                // The main window is disposed straight after the app opens; only the AppDomain
                // settings it leaves behind are needed.
                using (FRM_Main main = StartTests.Start())
                {
                    main.OpenApp(FRM_Main.EPDI_AppID, "EPDI");
                }
                m_Images = (string)AppDomain.CurrentDomain.GetData("ImageDirectory");
            });
        }

        /// <summary>
        /// Only top-level .jpg files are counted, so the count shows whether a dialog wrote a new
        /// picture.
        /// </summary>
        private int ImageCount
        {
            get { return Directory.GetFiles(m_Images, "*.jpg").Length; }
        }

        [Fact]
        public void TakePictureWithCommentOrCancel()
        {
            UI.Run(() =>
            {
                int before = ImageCount;
                string file = string.Empty, comment = string.Empty;
                // The handler is registered before the call, because OneStepPicture does not
                // return until the dialog closes.
                UI.WhenShown<FRM_Picture>(f => { f.textComment.Text = "Scratch on door"; f.buttonOK.PerformClick(); });
                Assert.True(new Camera().OneStepPicture(ref file, "Left side", ref comment));
                Assert.Equal("Scratch on door", comment);
                Assert.True(File.Exists(file));
                // The picture must land in the app's image folder and nowhere else.
                Assert.Equal(m_Images, Path.GetDirectoryName(file));
                Assert.Equal(before + 1, ImageCount);

                string other = string.Empty;
                // Cancel must make OneStepPicture return false and add no file, so the count stays
                // at before + 1.
                UI.WhenShown<FRM_Picture>(f => f.buttonCancel.PerformClick());
                Assert.False(new Camera().OneStepPicture(ref other, "Left side", ref comment));
                Assert.Equal(before + 1, ImageCount);
            });
        }

        [Fact]
        public void RetagPictureGivesNewFileOrLeavesAll()
        {
            UI.Run(() =>
            {
                // The starting comment is old, so the first picture carries it into the retag
                // below.
                string file = string.Empty, comment = "old";
                UI.WhenShown<FRM_Picture>(f => f.buttonOK.PerformClick());
                new Camera().OneStepPicture(ref file, string.Empty, ref comment);

                string tagged = file, newComment = comment;
                // The dialog must open showing the picture's old comment, which the handler then
                // replaces.
                UI.WhenShown<FRM_Picture>(f => { Assert.Equal("old", f.textComment.Text); f.textComment.Text = "new"; f.buttonOK.PerformClick(); });
                Assert.True(new Camera().TagPicture(ref tagged, "Front", ref newComment));
                // Retagging with OK gives a different file name rather than overwriting the first
                // picture.
                Assert.NotEqual(file, tagged);
                Assert.True(File.Exists(tagged));
                Assert.Equal("new", newComment);

                string kept = file, keptComment = "old";
                // The comment is changed in the dialog but then cancelled, so neither ref argument
                // may be updated.
                UI.WhenShown<FRM_Picture>(f => { f.textComment.Text = "changed"; f.buttonCancel.PerformClick(); });
                Assert.False(new Camera().TagPicture(ref kept, "Front", ref keptComment));
                Assert.Equal(file, kept);
                Assert.Equal("old", keptComment);
            });
        }

        [Fact]
        public void GalleryMarksRowsAndAsksForNewPicture()
        {
            UI.Run(() =>
            {
                DS_ImageGallery ds = new DS_ImageGallery();
                // Two rows begin with both the deleted and edit flags false, so any true
                // afterwards comes from the gallery checkboxes.
                ds.Images.AddImagesRow("1", Path.Combine(m_Images, "1.jpg"), "Front", "first", false, false);
                ds.Images.AddImagesRow("2", Path.Combine(m_Images, "2.jpg"), "Rear", "second", false, false);
                UI.WhenShown<FRM_Gallery>(f => { f.DeleteChecks[0].Checked = true; f.EditChecks[1].Checked = true; f.buttonNew.PerformClick(); });
                // Pressing New closes the gallery with Yes, and the ticked boxes must already be
                // written back to the rows.
                Assert.Equal(DialogResult.Yes, new Camera().ShowGallery(ref ds));
                Assert.True(ds.Images[0].Deleted);
                Assert.False(ds.Images[0].Edit);
                Assert.True(ds.Images[1].Edit);
                Assert.False(ds.Images[1].Deleted);

                // The same data set is shown again, and Close must give Retry.
                UI.WhenShown<FRM_Gallery>(f => f.buttonClose.PerformClick());
                Assert.Equal(DialogResult.Retry, new Camera().ShowGallery(ref ds));
            });
        }

        [Fact]
        public void SignatureSavesTheStrokes()
        {
            UI.Run(() =>
            {
                using (FRM_Signature sig = new FRM_Signature())
                {
                    // The midpoint of the stroke from (10, 10) to (200, 100) is (105, 55), the
                    // pixel checked below.
                    UI.WhenShown<FRM_Signature>(f => { f.sketchPad1.DrawLine(new Point(10, 10), new Point(200, 100)); f.buttonOK.PerformClick(); });
                    Assert.Equal(DialogResult.OK, sig.ShowDialog());
                    using (Bitmap saved = new Bitmap(sig.FileName))
                    {
                        Assert.Equal(m_Images, Path.GetDirectoryName(sig.FileName));
                        // Red and green under 128 mean dark ink, not the white pad.
                        Color ink = saved.GetPixel(105, 55);
                        Assert.True(ink.R < 128 && ink.G < 128, "the stroke is in the saved picture");
                        // The point (400, 180) is far off the stroke, so it must still be near
                        // white.
                        Assert.True(saved.GetPixel(400, 180).R > 200, "the pad stays white elsewhere");
                    }
                }
            });
        }

        [Fact]
        public void LongTextComesBackOnOkOnly()
        {
            UI.Run(() =>
            {
                using (FRM_TextEdit edit = new FRM_TextEdit())
                {
                    // The text is set before showing, so the handler's edit is what OK must keep.
                    edit.richEditControl1.Text = "first";
                    UI.WhenShown<FRM_TextEdit>(f => { f.richEditControl1.Text = "edited"; f.buttonOK.PerformClick(); });
                    Assert.Equal(DialogResult.OK, edit.ShowDialog());
                    Assert.Equal("edited", edit.richEditControl1.Text);
                }
                using (FRM_TextEdit edit = new FRM_TextEdit())
                {
                    // A second, fresh dialog checks that Cancel gives Cancel.
                    UI.WhenShown<FRM_TextEdit>(f => f.buttonCancel.PerformClick());
                    Assert.Equal(DialogResult.Cancel, edit.ShowDialog());
                }
            });
        }
    }
}
