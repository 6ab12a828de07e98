namespace RalvaLio.PCImage.Forms
{
    partial class FRM_Picture
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.labelCaption = new System.Windows.Forms.Label();
            this.pictureBox1 = new RalvaLio.PCImage.Forms.SketchPad();
            this.labelComment = new System.Windows.Forms.Label();
            this.textComment = new System.Windows.Forms.TextBox();
            this.buttonOK = new System.Windows.Forms.Button();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // labelCaption
            // 
            this.labelCaption.Font = new System.Drawing.Font(System.Drawing.FontFamily.GenericSansSerif, 12F, System.Drawing.FontStyle.Bold);
            this.labelCaption.Location = new System.Drawing.Point(10, 8);
            this.labelCaption.Name = "labelCaption";
            this.labelCaption.Size = new System.Drawing.Size(640, 24);
            // 
            // pictureBox1
            // 
            this.pictureBox1.Location = new System.Drawing.Point(10, 36);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(640, 480);
            // 
            // labelComment
            // 
            this.labelComment.Location = new System.Drawing.Point(10, 526);
            this.labelComment.Name = "labelComment";
            this.labelComment.Size = new System.Drawing.Size(70, 22);
            this.labelComment.Text = "Comment";
            // 
            // textComment
            // 
            this.textComment.Location = new System.Drawing.Point(84, 524);
            this.textComment.Name = "textComment";
            this.textComment.Size = new System.Drawing.Size(566, 22);
            // 
            // buttonOK
            // 
            this.buttonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.buttonOK.Location = new System.Drawing.Point(470, 556);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new System.Drawing.Size(85, 28);
            this.buttonOK.Text = "OK";
            // 
            // buttonCancel
            // 
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.Location = new System.Drawing.Point(565, 556);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(85, 28);
            this.buttonCancel.Text = "Cancel";
            // 
            // FRM_Picture
            // 
            this.AcceptButton = this.buttonOK;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new System.Drawing.Size(660, 594);
            this.Controls.Add(this.labelCaption);
            this.Controls.Add(this.pictureBox1);
            this.Controls.Add(this.labelComment);
            this.Controls.Add(this.textComment);
            this.Controls.Add(this.buttonOK);
            this.Controls.Add(this.buttonCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FRM_Picture";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Picture";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        public System.Windows.Forms.Label labelCaption;
        public RalvaLio.PCImage.Forms.SketchPad pictureBox1;
        private System.Windows.Forms.Label labelComment;
        public System.Windows.Forms.TextBox textComment;
        public System.Windows.Forms.Button buttonOK;
        public System.Windows.Forms.Button buttonCancel;
    }
}
