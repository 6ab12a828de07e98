// Stand-in for DevExpress XtraPdfViewer (PdfViewer): own code, only the members the project uses.
using System;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Suites.Viewers;

namespace DevExpress.XtraPdfViewer
{
    public enum PdfZoomMode
    {
        Custom,
        ActualSize,
        FitToWidth,
        FitToVisible
    }

    public delegate void PdfZoomChangedEventHandler(object sender, PdfZoomChangedEventArgs e);
    public delegate void PdfCurrentPageChangedEventHandler(object sender, PdfCurrentPageChangedEventArgs e);
    public delegate void PdfScrollPositionChangedEventHandler(object sender, PdfScrollPositionChangedEventArgs e);

    public class PdfZoomChangedEventArgs : EventArgs
    {
        public PdfZoomChangedEventArgs(float zoomFactor)
        {
            ZoomFactor = zoomFactor;
        }

        public float ZoomFactor { get; }
    }

    public class PdfCurrentPageChangedEventArgs : EventArgs
    {
        public PdfCurrentPageChangedEventArgs(int pageNumber)
        {
            PageNumber = pageNumber;
        }

        public int PageNumber { get; }
    }

    public class PdfScrollPositionChangedEventArgs : EventArgs
    {
    }

    //====================================================================================
    // Shows the loaded file's name, its page count, the current page and the zoom.
    // The mouse wheel scrolls through the pages.
    //====================================================================================
    public class PdfViewer : UserControl
    {
        private readonly TextBox m_Pane;
        private string m_File;
        private int m_PageCount;
        private int m_Page;
        private float m_Zoom = 100;
        private PdfZoomMode m_ZoomMode = PdfZoomMode.ActualSize;

        public PdfViewer()
        {
            m_Pane = TextPane.Add(this);
            m_Pane.MouseWheel += (s, e) =>
            {
                if (m_File == null) return;
                ScrollPositionChanged?.Invoke(this, new PdfScrollPositionChangedEventArgs());
                // Each wheel notch turns exactly one whole page here, while the DevExpress viewer
                // scrolls through the document.
                CurrentPageNumber += e.Delta < 0 ? 1 : -1;
            };
        }

        public event PdfZoomChangedEventHandler ZoomChanged;
        public event PdfCurrentPageChangedEventHandler CurrentPageChanged;
        public event PdfScrollPositionChangedEventHandler ScrollPositionChanged;

        public void LoadDocument(string filePath)
        {
            string raw = Encoding.GetEncoding(28591).GetString(File.ReadAllBytes(filePath));
            m_File = filePath;
            // Any file loads here with at least one page: the count is the number of /Type /Page
            // entries in the raw bytes, with no PDF parsing as the DevExpress viewer does.
            m_PageCount = Math.Max(1, Regex.Matches(raw, @"/Type\s*/Page(?![A-Za-z])").Count);
            m_Page = 0;
            CurrentPageNumber = 1;
        }

        public void CloseDocument()
        {
            m_File = null;
            m_PageCount = m_Page = 0;
            ShowState();
        }

        public int CurrentPageNumber
        {
            get { return m_Page; }
            set
            {
                int page = Math.Max(Math.Min(value, m_PageCount), m_PageCount == 0 ? 0 : 1);
                if (page == m_Page) return;
                m_Page = page;
                ShowState();
                CurrentPageChanged?.Invoke(this, new PdfCurrentPageChangedEventArgs(page));
            }
        }

        public float ZoomFactor
        {
            get { return m_Zoom; }
            set
            {
                m_ZoomMode = PdfZoomMode.Custom;
                SetZoom(value);
            }
        }

        public PdfZoomMode ZoomMode
        {
            get { return m_ZoomMode; }
            set
            {
                m_ZoomMode = value;
                // FitToWidth and FitToVisible just set 100% here, while the DevExpress viewer
                // works the factor out from the control's size.
                SetZoom(value == PdfZoomMode.Custom ? m_Zoom : 100);
            }
        }

        private void SetZoom(float zoom)
        {
            m_Zoom = zoom;
            ShowState();
            ZoomChanged?.Invoke(this, new PdfZoomChangedEventArgs(zoom));
        }

        private void ShowState()
        {
            m_Pane.Text = m_File == null ? "" : string.Format("{0}\r\n{1}\r\n\r\nPage {2} of {3}\r\nZoom {4}% ({5})",
                Path.GetFileName(m_File), Path.GetDirectoryName(m_File), m_Page, m_PageCount, m_Zoom, m_ZoomMode);
        }
    }
}
