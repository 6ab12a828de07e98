using System;

namespace RalvaLio.PCImage.Forms
{
    //==================================================
    //Shows a picture with its caption; the user marks
    //it with the mouse and types a comment.
    //Camera reads the picture and comment after OK.
    //==================================================
    public partial class FRM_Picture : DevExpress.XtraEditors.XtraForm
    {
        public FRM_Picture()
        {
            InitializeComponent();
        }
    }
}
