/*
 * The form exposes its editors as public fields; the caller fills them before ShowDialog and reads
 * them after. DialogLayout builds the layout from an array that alternates captions and editors,
 * and closing with OK makes sure Country never holds null.
 */
using System;
using System.Windows.Forms;
using DevExpress.XtraEditors;

namespace RalvaLio
{
    //====================================================================================
    // A site address to add or amend: the caller fills and reads the editors.
    //====================================================================================
    public class FRM_AddressAdd : XtraForm
    {
        public TextEdit Add1 = new TextEdit();
        public TextEdit Add2 = new TextEdit();
        public TextEdit Add3 = new TextEdit();
        public TextEdit Add4 = new TextEdit();
        public TextEdit City = new TextEdit();
        public TextEdit County = new TextEdit();
        public TextEdit PostCode = new TextEdit();
        public TextEdit Country = new TextEdit();

        public FRM_AddressAdd()
        {
            SimpleButton ok = DialogLayout.Button("OK", DialogResult.OK);
            // Add2 to Add4 get blank captions, so only the first address line is labelled
            // "Address".
            DialogLayout.Build(this, "Site Address", null, new object[] { "Address", Add1, "", Add2, "", Add3, "", Add4, "City", City, "County", County,
                "Post Code", PostCode, "Country", Country }, DialogLayout.Button("Cancel", DialogResult.Cancel), ok);
            // Enter presses OK.
            AcceptButton = ok;
        }

        // The caller sends Country.EditValue.ToString(): on OK it is never left null.
        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            // This only runs on OK, so a cancelled form can still hold null. It is set before the
            // base call so that FormClosing handlers already see the empty string.
            if (DialogResult == DialogResult.OK && Country.EditValue == null)
            {
                Country.EditValue = string.Empty;
            }
            base.OnFormClosing(e);
        }
    }
}
