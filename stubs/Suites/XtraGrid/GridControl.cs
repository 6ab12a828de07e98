// Stand-in for DevExpress WinForms (DevExpress.XtraGrid and the small namespaces the screens import): own code, only the members the project uses.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using DevExpress.Utils.Menu;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;

namespace DevExpress.XtraGrid
{
    public class GridLevelNode
    {
        public string RelationName { get; set; } = string.Empty;
        public BaseView LevelTemplate { get; set; }
        public GridLevelNodeCollection Nodes { get; } = new GridLevelNodeCollection();
    }

    public class GridLevelTree : GridLevelNode
    {
    }

    public class GridLevelNodeCollection : Collection<GridLevelNode>
    {
        public void AddRange(GridLevelNode[] nodes)
        {
            foreach (GridLevelNode n in nodes) Add(n);
        }
    }

    public class ViewRepositoryCollection : Collection<BaseView>
    {
        public void AddRange(BaseView[] views)
        {
            foreach (BaseView v in views) Add(v);
        }
    }

    // Shows its MainView over DataSource/DataMember; an expanded master row's details appear in a panel at the bottom.
    public class GridControl : Control, ISupportInitialize
    {
        public const int InvalidRowHandle = int.MinValue;

        BaseView mainView;
        object dataSource;
        string dataMember = string.Empty;
        readonly Panel detailPanel = new Panel { Dock = DockStyle.Bottom, Visible = false };
        readonly Label detailCaption = new Label { Dock = DockStyle.Top, Height = 20, TextAlign = ContentAlignment.MiddleLeft, BackColor = SystemColors.ControlDark, ForeColor = SystemColors.ControlLightLight };
        readonly Dictionary<string, GridView> autoDetails = new Dictionary<string, GridView>();

        public GridControl()
        {
            Size = new Size(400, 200);
            detailPanel.Controls.Add(detailCaption);
            Controls.Add(detailPanel);
        }

        public ViewRepositoryCollection ViewCollection { get; } = new ViewRepositoryCollection();
        public RepositoryItemCollection RepositoryItems { get; } = new RepositoryItemCollection();
        public GridLevelTree LevelTree { get; } = new GridLevelTree();

        public BaseView MainView
        {
            get => mainView;
            set
            {
                if (mainView != null)
                {
                    (mainView as GridView)?.CollapseAllDetails();
                    Controls.Remove(mainView.Surface);
                }
                mainView = value;
                if (value == null) return;
                value.GridControl = this;
                Controls.Add(value.Surface);
                value.Surface.BringToFront();
                Bind();
            }
        }

        public object DataSource
        {
            get => dataSource;
            set { dataSource = value; Bind(); }
        }

        public string DataMember
        {
            get => dataMember;
            set { dataMember = value ?? string.Empty; Bind(); }
        }

        // Reads the data again; expanded details stay open.
        public void RefreshDataSource()
        {
            foreach (BaseView v in ViewCollection)
                if (v is ColumnView cv && cv.DataSource != null) cv.RefreshData();
        }

        void Bind()
        {
            if (mainView is ColumnView cv)
            {
                (cv as GridView)?.CollapseAllDetails();
                cv.SetList(DataHelper.Resolve(dataSource, dataMember));
            }
        }

        // The view that shows a relation's rows: its level template, or a plain grid view when the level tree has none.
        internal GridView DetailTemplate(string relationName)
        {
            foreach (GridLevelNode n in LevelTree.Nodes)
                if (n.RelationName == relationName && n.LevelTemplate is GridView gv)
                {
                    gv.GridControl = this;
                    return gv;
                }
            if (!autoDetails.TryGetValue(relationName, out GridView auto))
                autoDetails[relationName] = auto = new GridView { GridControl = this };
            return auto;
        }

        internal void ShowDetail(GridView view, string caption)
        {
            detailCaption.Text = caption;
            if (!detailPanel.Controls.Contains(view.Surface))
            {
                for (int i = detailPanel.Controls.Count - 1; i >= 0; i--)
                    if (detailPanel.Controls[i] != detailCaption) detailPanel.Controls.RemoveAt(i);
                detailPanel.Controls.Add(view.Surface);
                view.Surface.BringToFront();
            }
            detailPanel.Height = Math.Max(120, Height * 45 / 100);
            detailPanel.Visible = true;
        }

        internal void HideDetail() => detailPanel.Visible = false;

        public void BeginInit() { }
        public void EndInit() => Bind();
    }
}

namespace DevExpress.XtraGrid.Views.Util
{
    // Turns a view's filter criteria (==, !=, &&, ||) into the row filter syntax of a DataView.
    public static class FilterStringConverter
    {
        public static string ToRowFilter(string criteria)
        {
            StringBuilder sb = new StringBuilder();
            bool quoted = false;
            for (int i = 0; i < criteria.Length; i++)
            {
                char c = criteria[i];
                if (c == '\'') quoted = !quoted;
                else if (!quoted && i + 1 < criteria.Length)
                {
                    string two = criteria.Substring(i, 2);
                    string rep = two == "==" ? "=" : two == "!=" ? "<>" : two == "&&" ? " AND " : two == "||" ? " OR " : null;
                    if (rep != null)
                    {
                        sb.Append(rep);
                        i++;
                        continue;
                    }
                }
                sb.Append(c);
            }
            return sb.ToString();
        }
    }
}

namespace DevExpress.XtraGrid.Views.Grid.ViewInfo
{
    // Exists so the namespace resolves: what lies under a point of a grid view.
    public class GridHitInfo
    {
        public int RowHandle { get; set; } = GridControl.InvalidRowHandle;
        public GridColumn Column { get; set; }
        public bool InRow => RowHandle != GridControl.InvalidRowHandle;
    }
}

namespace DevExpress.XtraGrid.Menu
{
    // Exists so the namespace resolves: the menu a grid view shows for a column.
    public class GridViewMenu
    {
        public GridViewMenu(GridView view) { View = view; }
        public GridView View { get; }
        public List<DXMenuItem> Items { get; } = new List<DXMenuItem>();
    }
}

namespace DevExpress.XtraGrid.Registrator
{
    // Exists so the namespace resolves: the name a kind of view is registered under.
    public class BaseInfoRegistrator
    {
        public BaseInfoRegistrator(string viewName) { ViewName = viewName; }
        public string ViewName { get; }
    }
}

namespace DevExpress.XtraGrid.Editors
{
    // Exists so the namespace resolves: a lookup editor whose list is shown by a grid view.
    public class GridLookUpEditBase : DevExpress.XtraEditors.LookUpEdit
    {
    }
}
