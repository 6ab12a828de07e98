// Stand-in for DevExpress XtraRichEdit (RichEditControl and the API namespaces the screens import): own code, only the members the project uses.
using System.IO;
using System.Net;
using System.Text;
using System.Windows.Forms;
using Suites.Viewers;

namespace DevExpress.XtraRichEdit
{
    //====================================================================================
    // A rich text box that keeps the HTML it was given and shows it as plain text.
    //====================================================================================
    public class RichEditControl : RichTextBox
    {
        private string m_Html;
        private string m_HtmlShown;

        public string HtmlText
        {
            get
            {
                if (m_Html != null && Text == m_HtmlShown)
                {
                    return m_Html;
                }
                return WebUtility.HtmlEncode(Text).Replace("\r\n", "\n").Replace("\n", "<br>");
            }
            set
            {
                ShowHtml(value ?? "", TextPane.HtmlToText(value));
            }
        }

        // Text files are shown under their name (HTML as text, RTF formatted); other files by name and size.
        public void LoadDocument(string fileName)
        {
            byte[] data = File.ReadAllBytes(fileName);
            string name = Path.GetFileName(fileName);
            if (!TextPane.IsText(data))
            {
                Text = string.Format("{0}\n\n(binary document, {1} bytes)", name, data.Length);
                return;
            }
            string text;
            using (StreamReader reader = new StreamReader(new MemoryStream(data), Encoding.UTF8, true))
            {
                text = reader.ReadToEnd();
            }
            string ext = Path.GetExtension(fileName).ToLowerInvariant();
            if (text.StartsWith(@"{\rtf"))
            {
                Rtf = text;
                Select(0, 0);
                SelectedText = name + "\n\n";
            }
            else if (ext == ".htm" || ext == ".html")
            {
                ShowHtml(text, name + "\n\n" + TextPane.HtmlToText(text));
            }
            else
            {
                Text = name + "\n\n" + text;
            }
        }

        private void ShowHtml(string html, string shown)
        {
            Text = shown;
            m_Html = html;
            m_HtmlShown = Text;
        }
    }
}

namespace DevExpress.XtraRichEdit.API.Native
{
    // Exists so the namespace resolves for the screens that import it; no screen uses a member of it.
    public class DocumentRange
    {
    }
}

namespace DevExpress.XtraRichEdit.API.Layout
{
    // Exists so the namespace resolves for the screens that import it; no screen uses a member of it.
    public class LayoutPage
    {
    }
}
