/*
 * A read-only dialog for one call or notice: four locked editors, a read-only rich-text panel and
 * a task grid, passed to DialogLayout.Build with a single Close button that returns OK. The caller
 * fills the editors, the rich text and the grid's data before showing it.
 */
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid;
using DevExpress.XtraRichEdit;

namespace RalvaLio
{
    //====================================================================================
    // An open call or notice, read-only: the caller fills the editors and the task grid.
    //====================================================================================
    public class FRM_SelfServiceJob_OpenEvent : XtraForm
    {
        public long m_ArticleID;
        public TextEdit textEdit1 = new TextEdit();
        public DateEdit dateEdit1 = new DateEdit();
        public TextEdit textEdit2 = new TextEdit();
        public LookUpEdit EventType = new LookUpEdit();
        public RichEditControl richEditControl1 = new RichEditControl { ReadOnly = true, Height = 120, Dock = DockStyle.Top };
        public GridControl gridControl1 = new GridControl();

        public FRM_SelfServiceJob_OpenEvent()
        {
            // The chained assignment locks all four editors at once.
            textEdit1.Properties.ReadOnly = dateEdit1.Properties.ReadOnly = textEdit2.Properties.ReadOnly = EventType.Properties.ReadOnly = true;
            // The grid gets an empty GridView as its view, ready for the caller's data source.
            gridControl1.MainView = new DevExpress.XtraGrid.Views.Grid.GridView();
            DialogLayout.Build(this, "Open Call / Notice", gridControl1, new object[] { "Reference", textEdit1, "Created", dateEdit1, "Subject", textEdit2, "Type", EventType },
                DialogLayout.Button("Close", DialogResult.OK));
            // The rich text is added after Build, so the two BringToFront calls set the z-order
            // that decides how the rich text (docked top) and the grid share space with the
            // controls Build placed.
            Controls.Add(richEditControl1);
            richEditControl1.BringToFront();
            gridControl1.BringToFront();
        }
    }
}
