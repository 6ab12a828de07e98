using System;
using System.Drawing;
using System.Windows.Forms;

namespace RalvaLio
{
    //==================================================
    //The user signs with the mouse on a white pad.
    //OK saves ImageDirectory\<new id>.jpg and sets
    //FileName to its path; Cancel saves nothing.
    //==================================================
    public partial class FRM_Signature : DevExpress.XtraEditors.XtraForm
    {
        public string FileName = string.Empty;

        public FRM_Signature()
        {
            InitializeComponent();
            Bitmap pad = new Bitmap(sketchPad1.Width, sketchPad1.Height);
            using (Graphics g = Graphics.FromImage(pad))
            {
                g.Clear(Color.White);
            }
            sketchPad1.Image = pad;
        }

        private void buttonOK_Click(object sender, EventArgs e)
        {
            try
            {
                FileName = PCImage.Camera.SavePicture(sketchPad1.Image);
            }
            catch (Exception ex)
            {
                MessageBox.Show("An error occurred saving signature\r\nError: " + ex.Message, "Signature", MessageBoxButtons.OK, MessageBoxIcon.Error);
                DialogResult = DialogResult.None;
            }
        }
    }
}
