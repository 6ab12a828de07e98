using System;

namespace RalvaLio
{
    //==================================================
    //Edits a longer text. The caller puts the text in
    //richEditControl1 and reads it back after OK.
    //==================================================
    public partial class FRM_TextEdit : DevExpress.XtraEditors.XtraForm
    {
        public FRM_TextEdit()
        {
            InitializeComponent();
        }
    }
}
