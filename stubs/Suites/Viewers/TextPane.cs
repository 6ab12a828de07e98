// Stand-in helper for the plain viewers (rich text, PDF, spreadsheet, map, report, media): own code.
using System;
using System.Drawing;
using System.Net;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace Suites.Viewers
{
    //====================================================================================
    // A read-only text box filling its host, and the small text helpers the viewers share.
    //====================================================================================
    internal static class TextPane
    {
        public static TextBox Add(Control host)
        {
            TextBox box = new TextBox
            {
                Multiline = true,
                ReadOnly = true,
                WordWrap = false,
                ScrollBars = ScrollBars.Both,
                Dock = DockStyle.Fill,
                BackColor = SystemColors.Window
            };
            host.Controls.Add(box);
            return box;
        }

        public static bool IsText(byte[] data)
        {
            return Array.IndexOf(data, (byte)0, 0, Math.Min(data.Length, 8192)) < 0;
        }

        public static string HtmlToText(string html)
        {
            string s = Regex.Replace(html ?? "", @"\s+", " ");
            s = Regex.Replace(s, @"<(script|style)\b.*?</\1\s*>", "", RegexOptions.IgnoreCase);
            s = Regex.Replace(s, @"<br\s*/?>|</(p|div|li|tr|h[1-6])\s*>", "\n", RegexOptions.IgnoreCase);
            s = WebUtility.HtmlDecode(Regex.Replace(s, "<[^>]*>", ""));
            s = Regex.Replace(s, @" *\n *", "\n");
            return Regex.Replace(s, @"\n{3,}", "\n\n").Trim();
        }
    }
}
