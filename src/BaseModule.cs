using DevExpress.XtraBars.Docking2010.Views.WindowsUI;
using DevExpress.XtraEditors;

namespace RalvaLio
{
    //====================================================================================
    // BaseModule: the base of the modules the main window hosts in its documents. The
    // start hands each module the WindowsUIView and then calls ShowModule with the
    // document's tag.
    //====================================================================================
    public class BaseModule : XtraUserControl
    {
        public WindowsUIView M_Viewer { get; set; }

        public virtual void ShowModule(object item)
        {
        }
    }
}
