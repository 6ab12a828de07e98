namespace RalvaLio
{
    partial class FRM_Signature
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            if (disposing && sketchPad1.Image != null)
            {
                sketchPad1.Image.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.labelSign = new System.Windows.Forms.Label();
            this.sketchPad1 = new RalvaLio.PCImage.Forms.SketchPad();
            this.buttonOK = new System.Windows.Forms.Button();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // labelSign
            // 
            this.labelSign.Location = new System.Drawing.Point(10, 8);
            this.labelSign.Name = "labelSign";
            this.labelSign.Size = new System.Drawing.Size(500, 20);
            this.labelSign.Text = "Sign below";
            // 
            // sketchPad1
            // 
            this.sketchPad1.Location = new System.Drawing.Point(10, 32);
            this.sketchPad1.Name = "sketchPad1";
            this.sketchPad1.PenColor = System.Drawing.Color.Black;
            this.sketchPad1.Size = new System.Drawing.Size(500, 200);
            // 
            // buttonOK
            // 
            this.buttonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.buttonOK.Location = new System.Drawing.Point(330, 242);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new System.Drawing.Size(85, 28);
            this.buttonOK.Text = "OK";
            this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
            // 
            // buttonCancel
            // 
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.Location = new System.Drawing.Point(425, 242);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(85, 28);
            this.buttonCancel.Text = "Cancel";
            // 
            // FRM_Signature
            // 
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new System.Drawing.Size(520, 280);
            this.Controls.Add(this.labelSign);
            this.Controls.Add(this.sketchPad1);
            this.Controls.Add(this.buttonOK);
            this.Controls.Add(this.buttonCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FRM_Signature";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Signature";
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.Label labelSign;
        public RalvaLio.PCImage.Forms.SketchPad sketchPad1;
        public System.Windows.Forms.Button buttonOK;
        public System.Windows.Forms.Button buttonCancel;
    }
}
