// Stand-in for DevExpress XtraWaitForm (ProgressPanel) and XtraSplashScreen (SplashScreenManager): own code, only the members the project uses.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace DevExpress.XtraWaitForm
{
    // A "please wait" panel: its caption over its description.
    public class ProgressPanel : Label
    {
        private string m_Caption = "Please Wait";
        private string m_Description = "Loading ...";

        public ProgressPanel()
        {
            TextAlign = ContentAlignment.MiddleCenter;
            ShowText();
        }

        public string Caption
        {
            get { return m_Caption; }
            set { m_Caption = value; ShowText(); }
        }

        public string Description
        {
            get { return m_Description; }
            set { m_Description = value; ShowText(); }
        }

        private void ShowText()
        {
            Text = m_Caption + Environment.NewLine + m_Description;
        }
    }
}

namespace DevExpress.XtraSplashScreen
{
    // Declared by the screens and never called: nothing to show.
    public class SplashScreenManager : Component
    {
        public SplashScreenManager()
        {
        }

        public SplashScreenManager(Control parentForm, Type splashFormType, bool useFadeIn, bool useFadeOut)
        {
        }
    }
}
