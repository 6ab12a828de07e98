// Stand-in for DevExpress WinForms (XtraBars, Docking, Alerter, XtraLayout namespaces the screens import): own code.
// The screens import these namespaces but use none of their types; each holds one small type so the imports resolve.
using System.ComponentModel;
using System.Windows.Forms;

namespace DevExpress.XtraBars
{
    // Exists so `using DevExpress.XtraBars;` resolves: a component that bar menus would hang on.
    public class BarManager : Component
    {
    }
}

namespace DevExpress.XtraBars.Docking
{
    // Exists so `using DevExpress.XtraBars.Docking;` resolves: where a dock panel sits.
    public enum DockingStyle
    {
        Float,
        Top,
        Bottom,
        Left,
        Right,
        Fill
    }
}

namespace DevExpress.XtraBars.Docking.Helpers
{
    // Exists so `using DevExpress.XtraBars.Docking.Helpers;` resolves: the states a dock panel can be in.
    public enum DockPanelState
    {
        Docked,
        Floating,
        AutoHidden
    }
}

namespace DevExpress.XtraBars.Alerter
{
    // Exists so `using DevExpress.XtraBars.Alerter;` resolves: a component that would show alert windows.
    public class AlertControl : Component
    {
    }
}

namespace DevExpress.XtraLayout
{
    // Exists so `using DevExpress.XtraLayout;` resolves: a panel that lays out its controls.
    public class LayoutControl : Panel
    {
    }
}
