// Stand-in for CrystalDecisions (CrystalReports.Engine, Shared, Windows.Forms): own code, only the members the project uses.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using CrystalDecisions.CrystalReports.Engine;
using CrystalDecisions.Shared;
using Suites.Viewers;

namespace CrystalDecisions.Shared
{
    public enum ExportFormatType
    {
        NoFormat,
        PortableDocFormat
    }

    public class ConnectionInfo
    {
        public string ServerName { get; set; } = "";
        public string DatabaseName { get; set; } = "";
        public string UserID { get; set; } = "";
        public string Password { get; set; } = "";
    }

    public class TableLogOnInfo
    {
        public string TableName { get; set; } = "";
        public ConnectionInfo ConnectionInfo { get; set; } = new ConnectionInfo();
    }

    public class TableLogOnInfos : Collection<TableLogOnInfo>
    {
    }
}

namespace CrystalDecisions.CrystalReports.Engine
{
    public class LoadSaveReportException : Exception
    {
        public LoadSaveReportException(string message) : base(message)
        {
        }
    }

    public class Table
    {
        public Table(string name)
        {
            Name = name;
            LogOnInfo = new TableLogOnInfo { TableName = name };
        }

        public string Name { get; }
        public TableLogOnInfo LogOnInfo { get; private set; }

        public void ApplyLogOnInfo(TableLogOnInfo logOnInfo)
        {
            LogOnInfo = logOnInfo;
        }
    }

    public class Database
    {
        public List<Table> Tables { get; } = new List<Table>();
    }

    //====================================================================================
    // A report read from a plain definition file (the report engine is not here):
    //   Table: Event              a table of the report
    //   Subreport: Photos         later Table lines belong to this subreport
    // Other lines are ignored. Exporting writes the report's listing as text: its file,
    // selection formula, parameter values and tables (never passwords).
    //====================================================================================
    public class ReportDocument : Component
    {
        private readonly List<KeyValuePair<string, object>> m_Parameters = new List<KeyValuePair<string, object>>();

        public string Name { get; private set; } = "";
        public string FileName { get; private set; } = "";
        public string RecordSelectionFormula { get; set; } = "";
        public Database Database { get; } = new Database();
        public List<ReportDocument> Subreports { get; } = new List<ReportDocument>();

        public void Load(string filename)
        {
            if (!File.Exists(filename))
            {
                throw new LoadSaveReportException("Load report failed: " + filename + " was not found.");
            }
            Close();
            FileName = filename;
            Name = Path.GetFileNameWithoutExtension(filename);
            byte[] data = File.ReadAllBytes(filename);
            // A file that is not text loads here as a report with no tables and raises no error,
            // while Crystal Reports fails the load of a file that is not a valid report.
            if (!TextPane.IsText(data))
            {
                return;
            }
            ReportDocument part = this;
            foreach (string line in Encoding.UTF8.GetString(data).Split('\n').Select(l => l.Trim()))
            {
                if (line.StartsWith("Subreport:", StringComparison.OrdinalIgnoreCase))
                {
                    part = new ReportDocument { Name = line.Substring(10).Trim(), FileName = filename };
                    Subreports.Add(part);
                }
                else if (line.StartsWith("Table:", StringComparison.OrdinalIgnoreCase))
                {
                    part.Database.Tables.Add(new Table(line.Substring(6).Trim()));
                }
            }
        }

        public void SetParameterValue(string name, object val)
        {
            // Any name is taken here and simply replaces an earlier value of the same name, while
            // Crystal Reports rejects a parameter name the report does not define.
            m_Parameters.RemoveAll(p => p.Key == name);
            m_Parameters.Add(new KeyValuePair<string, object>(name, val));
        }

        public void SetParameterValue(string name, object val, string subreport)
        {
            ReportDocument part = Subreports.FirstOrDefault(r => r.Name == subreport);
            if (part == null)
            {
                throw new ArgumentException("The report has no subreport " + subreport);
            }
            part.SetParameterValue(name, val);
        }

        public void SetDatabaseLogon(string user, string password)
        {
            foreach (Table table in AllTables())
            {
                table.LogOnInfo.ConnectionInfo.UserID = user;
                table.LogOnInfo.ConnectionInfo.Password = password;
            }
        }

        public void ExportToDisk(ExportFormatType formatType, string fileName)
        {
            // The format type is ignored here: the file always gets the plain text listing, even
            // when it is named .pdf, while Crystal Reports writes the report in the requested
            // format.
            File.WriteAllText(fileName, Listing());
        }

        public void Close()
        {
            FileName = Name = RecordSelectionFormula = "";
            m_Parameters.Clear();
            Database.Tables.Clear();
            Subreports.Clear();
        }

        protected override void Dispose(bool disposing)
        {
            Close();
            base.Dispose(disposing);
        }

        internal IEnumerable<Table> AllTables()
        {
            return Database.Tables.Concat(Subreports.SelectMany(r => r.Database.Tables));
        }

        internal string Listing()
        {
            StringBuilder text = new StringBuilder();
            text.AppendFormat("Report: {0}\r\nFile: {1}\r\nSelection formula: {2}\r\n", Name, FileName, RecordSelectionFormula);
            foreach (ReportDocument part in new[] { this }.Concat(Subreports))
            {
                string prefix = part == this ? "" : "Subreport " + part.Name + ": ";
                foreach (KeyValuePair<string, object> p in part.m_Parameters)
                {
                    text.AppendFormat("{0}Parameter {1} = {2}\r\n", prefix, p.Key, p.Value);
                }
                foreach (Table t in part.Database.Tables)
                {
                    ConnectionInfo c = t.LogOnInfo.ConnectionInfo;
                    text.AppendFormat("{0}Table {1} (server {2}, database {3}, user {4})\r\n", prefix, t.Name, c.ServerName, c.DatabaseName, c.UserID);
                }
            }
            return text.ToString();
        }
    }
}

namespace CrystalDecisions.Windows.Forms
{
    //====================================================================================
    // Shows the report's listing as text. LogOnInfo holds one entry per table of the
    // report source; RefreshReport applies them and the selection formula to the report.
    //====================================================================================
    public class CrystalReportViewer : UserControl
    {
        private readonly TextBox m_Pane;
        private readonly Label m_Progress = new Label { Text = "Loading report...", Dock = DockStyle.Top, Visible = false };
        private object m_Source;
        private ReportDocument m_Report;
        private int m_Zoom = 100;

        public CrystalReportViewer()
        {
            m_Pane = TextPane.Add(this);
            m_Pane.Font = new Font(FontFamily.GenericMonospace, 9f);
            Controls.Add(m_Progress);
        }

        public TableLogOnInfos LogOnInfo { get; set; } = new TableLogOnInfos();
        public string SelectionFormula { get; set; } = "";

        // A ReportDocument, or the path of a report file to load.
        public object ReportSource
        {
            get { return m_Source; }
            set
            {
                m_Report = value as ReportDocument;
                if (value is string path)
                {
                    m_Report = new ReportDocument();
                    m_Report.Load(path);
                }
                m_Source = value;
                LogOnInfo.Clear();
                if (m_Report != null)
                {
                    foreach (Table table in m_Report.AllTables())
                    {
                        ConnectionInfo c = table.LogOnInfo.ConnectionInfo;
                        LogOnInfo.Add(new TableLogOnInfo
                        {
                            TableName = table.Name,
                            ConnectionInfo = new ConnectionInfo { ServerName = c.ServerName, DatabaseName = c.DatabaseName, UserID = c.UserID, Password = c.Password }
                        });
                    }
                }
                ShowReport();
            }
        }

        public void RefreshReport()
        {
            if (m_Report != null)
            {
                int i = 0;
                foreach (Table table in m_Report.AllTables().ToList())
                {
                    if (i < LogOnInfo.Count)
                    {
                        table.ApplyLogOnInfo(LogOnInfo[i++]);
                    }
                }
                m_Report.RecordSelectionFormula = SelectionFormula;
            }
            ShowReport();
        }

        public void Zoom(int zoomLevel)
        {
            m_Zoom = zoomLevel;
            // Every level is taken as a percentage here, for example 50 gives a 4.5 point font,
            // while the Crystal Reports viewer reads 1 as page width and 2 as whole page.
            m_Pane.Font = new Font(FontFamily.GenericMonospace, Math.Max(2f, 9f * zoomLevel / 100));
            PerformLayout();
            ShowReport();
        }

        public void ShowProgressAnimation(bool show)
        {
            m_Progress.Visible = show;
            m_Progress.Refresh();
        }

        // The listing is a single page: every page move stays on it.
        public void ShowFirstPage()
        {
            ShowReport();
        }

        public void ShowPreviousPage()
        {
            ShowReport();
        }

        public void ShowNextPage()
        {
            ShowReport();
        }

        public void ShowLastPage()
        {
            ShowReport();
        }

        // There is no printer here: what would be printed (the report's listing, with its name and
        // selection formula) is appended to PRINTER.log beside the program.
        public void PrintReport()
        {
            string log = Path.Combine(Path.GetDirectoryName(typeof(CrystalReportViewer).Assembly.Location), "PRINTER.log");
            File.AppendAllText(log, string.Format("{0:yyyy-MM-dd HH:mm:ss} printed\r\n{1}\r\n", DateTime.Now, m_Report == null ? "" : m_Report.Listing()));
        }

        public void ExportReport()
        {
            if (m_Report == null) return;
            using (SaveFileDialog dialog = new SaveFileDialog { Filter = "PDF (*.pdf)|*.pdf", FileName = m_Report.Name + ".pdf" })
            {
                if (dialog.ShowDialog(this) == DialogResult.OK)
                {
                    m_Report.ExportToDisk(ExportFormatType.PortableDocFormat, dialog.FileName);
                }
            }
        }

        private void ShowReport()
        {
            m_Pane.Text = m_Report == null ? "" : string.Format("{0}\r\nPage 1 of 1    Zoom {1}%", m_Report.Listing(), m_Zoom);
        }
    }
}
