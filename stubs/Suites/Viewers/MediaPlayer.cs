// Stand-in for AxWMPLib.AxWindowsMediaPlayer and WMPLib (the media player control): own code, only the members the project uses.
using System.ComponentModel;
using System.Windows.Forms;
using Suites.Viewers;
using WMPLib;

namespace WMPLib
{
    // What the player shows about its media.
    public enum WMPPlayState
    {
        Undefined,
        Ready,
        Closed
    }
}

namespace AxWMPLib
{
    //====================================================================================
    // Plays nothing here: shows the media URL it was given and whether it is closed.
    //====================================================================================
    public class AxWindowsMediaPlayer : UserControl, ISupportInitialize
    {
        private readonly TextBox m_Pane;
        private string m_Url = "";
        private WMPPlayState m_State = WMPPlayState.Undefined;

        public AxWindowsMediaPlayer()
        {
            m_Pane = TextPane.Add(this);
        }

        public string URL
        {
            get { return m_Url; }
            set
            {
                m_Url = value ?? "";
                m_State = m_Url.Length == 0 ? WMPPlayState.Undefined : WMPPlayState.Ready;
                ShowState();
            }
        }

        public void close()
        {
            if (m_State == WMPPlayState.Ready)
            {
                m_State = WMPPlayState.Closed;
            }
            ShowState();
        }

        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }

        private void ShowState()
        {
            m_Pane.Text = m_Url.Length == 0 ? "" : string.Format("Media: {0}\r\n{1}", m_Url,
                m_State == WMPPlayState.Closed ? "(closed)" : "(playback is not available here)");
        }
    }
}
