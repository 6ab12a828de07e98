// Stand-in for DevExpress WinForms (XtraEditors base forms): own code, only the members the project uses.
using System.Windows.Forms;

namespace DevExpress.XtraEditors
{
    public class XtraForm : Form
    {
    }

    public class XtraUserControl : UserControl
    {
    }
}
