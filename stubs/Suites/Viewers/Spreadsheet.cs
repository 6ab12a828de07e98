// Stand-in for DevExpress XtraSpreadsheet (SpreadsheetControl) and DevExpress.Spreadsheet: own code, only the members the project uses.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Windows.Forms;
using DevExpress.Spreadsheet;
using Suites.Viewers;

namespace DevExpress.Spreadsheet
{
    // The sheet a SpreadsheetControl shows: its name and its rows of cell text.
    public class Worksheet
    {
        public Worksheet(string name)
        {
            Name = name;
        }

        public string Name { get; }
        public List<string[]> Rows { get; } = new List<string[]>();
    }
}

namespace DevExpress.XtraSpreadsheet
{
    //====================================================================================
    // A read-only grid: a text file (CSV or tab separated) is shown cell by cell, a binary
    // workbook by its name and size.
    //====================================================================================
    public class SpreadsheetControl : DataGridView
    {
        public SpreadsheetControl()
        {
            // The grid is read-only here, while the real SpreadsheetControl lets the user edit
            // cells.
            ReadOnly = true;
            AllowUserToAddRows = false;
            AllowUserToDeleteRows = false;
            RowHeadersWidth = 50;
        }

        public void LoadDocument(string fileName)
        {
            byte[] data = File.ReadAllBytes(fileName);
            Worksheet sheet = new Worksheet(Path.GetFileName(fileName));
            if (TextPane.IsText(data))
            {
                using (StringReader reader = new StringReader(new StreamReader(new MemoryStream(data), Encoding.UTF8, true).ReadToEnd()))
                {
                    for (string line = reader.ReadLine(); line != null; line = reader.ReadLine())
                    {
                        sheet.Rows.Add(SplitLine(line));
                    }
                }
            }
            else
            {
                // A binary workbook shows only one row here, its file name and byte count. The
                // real SpreadsheetControl opens the workbook and shows its sheets and cells.
                sheet.Rows.Add(new[] { sheet.Name, string.Format("(binary workbook, {0} bytes)", data.Length) });
            }
            ShowSheet(sheet);
        }

        private void ShowSheet(Worksheet sheet)
        {
            Rows.Clear();
            Columns.Clear();
            int width = 1;
            foreach (string[] cells in sheet.Rows)
            {
                width = Math.Max(width, cells.Length);
            }
            for (int c = 0; c < width; c++)
            {
                string letters = "";
                for (int n = c + 1; n > 0; n = (n - 1) / 26)
                {
                    letters = (char)('A' + (n - 1) % 26) + letters;
                }
                Columns.Add(letters, letters);
            }
            foreach (string[] cells in sheet.Rows)
            {
                Rows[Rows.Add(cells)].HeaderCell.Value = Rows.Count.ToString();
            }
        }

        // Comma or tab separated, with double-quoted fields that may hold the separator.
        private static string[] SplitLine(string line)
        {
            char sep = line.IndexOf('\t') >= 0 ? '\t' : ',';
            List<string> cells = new List<string>();
            StringBuilder cell = new StringBuilder();
            bool quoted = false;
            for (int i = 0; i < line.Length; i++)
            {
                char ch = line[i];
                if (ch == '"' && quoted && i + 1 < line.Length && line[i + 1] == '"')
                {
                    cell.Append('"');
                    i++;
                }
                else if (ch == '"')
                {
                    quoted = !quoted;
                }
                else if (ch == sep && !quoted)
                {
                    cells.Add(cell.ToString());
                    cell.Clear();
                }
                else
                {
                    cell.Append(ch);
                }
            }
            cells.Add(cell.ToString());
            return cells.ToArray();
        }
    }
}
