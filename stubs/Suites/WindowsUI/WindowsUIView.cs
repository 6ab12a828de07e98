// Stand-in for DevExpress WinForms (Docking2010 views: WindowsUIView, tiles, documents; XtraEditors tile types): own code, only the members the project uses.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using DevExpress.XtraBars.Docking2010;
using DevExpress.XtraBars.Docking2010.Views;
using DevExpress.XtraEditors;

namespace DevExpress.XtraBars.Docking2010.Views
{
    public delegate void QueryControlEventHandler(object sender, QueryControlEventArgs e);
    public delegate void DocumentEventHandler(object sender, DocumentEventArgs e);

    public class DocumentEventArgs : EventArgs
    {
        public DocumentEventArgs(BaseDocument document)
        {
            Document = document;
        }

        public BaseDocument Document { get; }
    }

    // Raised when a document is shown and has no control yet: the handler sets Control.
    public class QueryControlEventArgs : DocumentEventArgs
    {
        public QueryControlEventArgs(BaseDocument document) : base(document)
        {
        }

        public Control Control { get; set; }
    }

    public class BaseDocument : Component, ISupportInitialize
    {
        public BaseDocument()
        {
        }

        public BaseDocument(IContainer container)
        {
            container.Add(this);
        }

        public string Caption { get; set; }
        public string ControlName { get; set; }
        public string ControlTypeName { get; set; }
        public object Tag { get; set; }
        public Control Control { get; internal set; }

        void ISupportInitialize.BeginInit() { }
        void ISupportInitialize.EndInit() { }
    }

    //====================================================================================
    // BaseView: documents, update batching, and the QueryControl / DocumentActivated events.
    //====================================================================================
    public abstract class BaseView : Component, ISupportInitialize
    {
        private int updates;

        public DocumentManager Manager { get; internal set; }
        public ItemCollection<BaseDocument> Documents { get; } = new ItemCollection<BaseDocument>();

        public event QueryControlEventHandler QueryControl;
        public event DocumentEventHandler DocumentActivated;

        public void BeginUpdate()
        {
            updates++;
        }

        public void EndUpdate()
        {
            updates = Math.Max(0, updates - 1);
            Changed();
        }

        internal abstract Control Host { get; }

        internal abstract void LayoutChanged();

        protected void Changed()
        {
            if (updates == 0)
            {
                LayoutChanged();
            }
        }

        protected Control QueryDocumentControl(BaseDocument document)
        {
            if (document.Control == null)
            {
                QueryControlEventArgs e = new QueryControlEventArgs(document);
                QueryControl?.Invoke(this, e);
                document.Control = e.Control;
            }
            return document.Control;
        }

        protected void RaiseDocumentActivated(BaseDocument document)
        {
            DocumentActivated?.Invoke(this, new DocumentEventArgs(document));
        }

        void ISupportInitialize.BeginInit() { }
        void ISupportInitialize.EndInit() { }
    }
}

namespace DevExpress.XtraBars.Docking2010.Views.WindowsUI
{
    public interface IContentContainer
    {
        string Caption { get; }
        IContentContainer Parent { get; }
    }

    public class Document : BaseDocument
    {
        public Document()
        {
        }

        public Document(IContainer container) : base(container)
        {
        }
    }

    public class TileContainer : Component, IContentContainer, ISupportInitialize
    {
        public TileContainer()
        {
        }

        public TileContainer(IContainer container)
        {
            container.Add(this);
        }

        public ItemCollection<Tile> Items { get; } = new ItemCollection<Tile>();
        public string Caption { get; set; }
        public IContentContainer Parent { get; set; }

        void ISupportInitialize.BeginInit() { }
        void ISupportInitialize.EndInit() { }
    }

    // The container the view shows while a document is active; Parent is where Back goes.
    public class Page : IContentContainer
    {
        public Page(BaseDocument document, IContentContainer parent)
        {
            Document = document;
            Parent = parent;
        }

        public BaseDocument Document { get; }
        public string Caption => Document.Caption;
        public IContentContainer Parent { get; set; }
    }

    public class TileProperties
    {
        public TileItemSize ItemSize { get; set; }
        public int FrameAnimationInterval { get; set; }
        public TileItemContentAlignment BackgroundImageAlignment { get; set; }
        public TileItemImageScaleMode BackgroundImageScaleMode { get; set; }
    }

    public class Tile : Component, ISupportInitialize
    {
        public Tile()
        {
        }

        public Tile(IContainer container)
        {
            container.Add(this);
        }

        public string Name { get; set; }
        public object Tag { get; set; }
        public string Group { get; set; }
        public Document Document { get; set; }
        public TileProperties Properties { get; } = new TileProperties();
        public ItemCollection<TileItemFrame> Frames { get; } = new ItemCollection<TileItemFrame>();
        public ItemCollection<TileItemElement> Elements { get; } = new ItemCollection<TileItemElement>();

        void ISupportInitialize.BeginInit() { }
        void ISupportInitialize.EndInit() { }
    }

    public delegate void TileClickEventHandler(object sender, TileClickEventArgs e);

    public class TileClickEventArgs : EventArgs
    {
        public TileClickEventArgs(Tile tile)
        {
            Tile = tile;
        }

        public Tile Tile { get; }
    }

    //====================================================================================
    // WindowsUIView: a header (Back button and caption) over a body that shows either the
    // active TileContainer's tiles, grouped by Group, or the active document's control.
    //====================================================================================
    public class WindowsUIView : BaseView
    {
        private readonly Panel host = new Panel();
        private readonly Panel body = new Panel { Dock = DockStyle.Fill };
        private readonly Panel header = new Panel { Dock = DockStyle.Top, Height = 48 };
        private readonly Button back = new Button { Text = "\u2190", Dock = DockStyle.Left, Width = 48, FlatStyle = FlatStyle.Flat, Font = new Font(FontFamily.GenericSansSerif, 14f) };
        private readonly Label caption = new Label { Dock = DockStyle.Fill, TextAlign = ContentAlignment.MiddleLeft, Padding = new Padding(12, 0, 0, 0), Font = new Font(FontFamily.GenericSansSerif, 16f) };
        private readonly FlowLayoutPanel tiles = new FlowLayoutPanel { Dock = DockStyle.Fill, AutoScroll = true, Padding = new Padding(16, 0, 16, 16) };

        public WindowsUIView()
        {
            Tiles = new ItemCollection<Tile> { Added = PlaceTile, Changed = Changed };
            ContentContainers = new ItemCollection<IContentContainer> { Added = c => { if (c is TileContainer tc) tc.Items.Changed = Changed; } };
            back.FlatAppearance.BorderSize = 0;
            back.Click += (s, e) => ActivateContainer(ActiveContentContainer?.Parent);
            header.Controls.Add(caption);
            header.Controls.Add(back);
            host.Controls.Add(body);
            host.Controls.Add(header);
            body.Controls.Add(tiles);
        }

        public WindowsUIView(IContainer container) : this()
        {
            container.Add(this);
        }

        public string Caption { get; set; }
        public ItemCollection<Tile> Tiles { get; }
        public ItemCollection<IContentContainer> ContentContainers { get; }
        public IContentContainer ActiveContentContainer { get; private set; }

        public event TileClickEventHandler TileClick;

        internal override Control Host => host;

        public void ActivateContainer(IContentContainer container)
        {
            if (container is Page page)
            {
                ActivateDocument(page.Document);
            }
            else if (container is TileContainer)
            {
                ActiveContentContainer = container;
                BuildTiles();
                Show(tiles);
            }
        }

        public void ActivateDocument(BaseDocument document)
        {
            Control control = document == null ? null : QueryDocumentControl(document);
            if (control == null)
            {
                return;
            }
            IContentContainer parent = ContentContainers.OfType<TileContainer>().FirstOrDefault(c => c.Items.Any(t => t.Document == document))
                ?? (ActiveContentContainer as TileContainer as IContentContainer) ?? ActiveContentContainer?.Parent ?? FirstTileContainer;
            ActiveContentContainer = new Page(document, parent);
            control.Dock = DockStyle.Fill;
            Show(control);
            RaiseDocumentActivated(document);
        }

        private TileContainer FirstTileContainer => ContentContainers.OfType<TileContainer>().FirstOrDefault();

        internal override void LayoutChanged()
        {
            if (ActiveContentContainer == null && FirstTileContainer != null)
            {
                ActivateContainer(FirstTileContainer);
            }
            else if (ActiveContentContainer is TileContainer)
            {
                BuildTiles();
            }
        }

        // A tile added to the view alone goes into the first TileContainer, so it is shown.
        private void PlaceTile(Tile tile)
        {
            if (!ContentContainers.OfType<TileContainer>().Any(c => c.Items.Contains(tile)))
            {
                FirstTileContainer?.Items.Add(tile);
            }
        }

        private void Show(Control control)
        {
            if (control.Parent != body)
            {
                body.Controls.Add(control);
            }
            foreach (Control c in body.Controls)
            {
                c.Visible = c == control;
            }
            caption.Text = ActiveContentContainer?.Caption ?? Caption;
            back.Visible = ActiveContentContainer?.Parent != null;
        }

        private void BuildTiles()
        {
            tiles.SuspendLayout();
            foreach (Control old in tiles.Controls.Cast<Control>().ToArray())
            {
                old.Dispose();
            }
            foreach (IGrouping<string, Tile> group in ((TileContainer)ActiveContentContainer).Items.GroupBy(t => t.Group ?? string.Empty))
            {
                if (tiles.Controls.Count > 0)
                {
                    tiles.SetFlowBreak(tiles.Controls[tiles.Controls.Count - 1], true);
                }
                Label label = new Label { Text = group.Key, AutoSize = true, Font = new Font(FontFamily.GenericSansSerif, 12f), Margin = new Padding(4, 12, 4, 4) };
                tiles.Controls.Add(label);
                tiles.SetFlowBreak(label, true);
                foreach (Tile tile in group)
                {
                    TileControl tc = new TileControl(tile);
                    tc.Click += (s, e) => OnTileClick(tile);
                    tiles.Controls.Add(tc);
                }
            }
            tiles.ResumeLayout();
            caption.Text = ActiveContentContainer.Caption ?? Caption;
        }

        private void OnTileClick(Tile tile)
        {
            TileClick?.Invoke(this, new TileClickEventArgs(tile));
            ActivateDocument(tile.Document);
        }
    }

    // One tile: the current frame's background image placed as Properties say, the document's
    // caption (or the first element's text) and the frame's Text4; frames cycle on a timer. A tile
    // takes no focus: under Mono a focused control that is disposed (old tiles, when the view
    // rebuilds them) leaves the window unable to focus any other, so typing reaches nothing.
    internal class TileControl : Control
    {
        private readonly Tile tile;
        private readonly Timer timer;
        private int frame;

        public TileControl(Tile tile)
        {
            this.tile = tile;
            SetStyle(ControlStyles.Selectable, false);
            DoubleBuffered = true;
            Cursor = Cursors.Hand;
            // Every tile gets this fixed blue background and white text. The real view takes tile
            // colours from the skin and the tile's appearance settings.
            BackColor = Color.FromArgb(0, 114, 198);
            ForeColor = Color.White;
            Margin = new Padding(4);
            switch (tile.Properties.ItemSize)
            {
                case TileItemSize.Small: Size = new Size(70, 70); break;
                case TileItemSize.Wide: Size = new Size(310, 150); break;
                case TileItemSize.Large: Size = new Size(310, 310); break;
                default: Size = new Size(150, 150); break;
            }
            if (tile.Frames.Count > 1 && tile.Properties.FrameAnimationInterval > 0)
            {
                timer = new Timer { Interval = tile.Properties.FrameAnimationInterval, Enabled = true };
                // Each tick swaps the frame at once, and AnimateBackgroundImage is never read. The
                // real tile animates the change from one frame to the next.
                timer.Tick += (s, e) => { frame = (frame + 1) % tile.Frames.Count; Invalidate(); };
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                timer?.Dispose();
            }
            base.Dispose(disposing);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            TileItemFrame f = tile.Frames.Count > 0 ? tile.Frames[frame % tile.Frames.Count] : null;
            if (f?.BackgroundImage != null && f.UseBackgroundImage)
            {
                e.Graphics.DrawImage(f.BackgroundImage, ImageBounds(f.BackgroundImage.Size));
            }
            string text = tile.Document?.Caption;
            if (string.IsNullOrEmpty(text))
            {
                text = tile.Elements.Count > 0 ? tile.Elements[0].Text : null;
            }
            DrawLine(e.Graphics, text, false);
            if (f != null && f.UseText)
            {
                // Of a frame's four texts only Text4 is drawn, as a top line, and its tags are
                // removed rather than rendered. The real tile can show its formatted frame texts.
                DrawLine(e.Graphics, Plain(f.Text4), true);
            }
        }

        private void DrawLine(Graphics g, string text, bool top)
        {
            if (string.IsNullOrEmpty(text))
            {
                return;
            }
            Size s = TextRenderer.MeasureText(text, Font, new Size(Width - 8, Height), TextFormatFlags.WordBreak);
            Rectangle r = new Rectangle(0, top ? 0 : Height - s.Height - 8, Width, s.Height + 8);
            using (Brush shade = new SolidBrush(Color.FromArgb(120, Color.Black)))
            {
                g.FillRectangle(shade, r);
            }
            r.Inflate(-4, -4);
            TextRenderer.DrawText(g, text, Font, r, ForeColor, TextFormatFlags.WordBreak);
        }

        private static string Plain(string markup)
        {
            return markup == null ? null : Regex.Replace(markup, "<[^>]*>", string.Empty).Trim();
        }

        private Rectangle ImageBounds(Size image)
        {
            float fit = Math.Min((float)Width / image.Width, (float)Height / image.Height);
            float fill = Math.Max((float)Width / image.Width, (float)Height / image.Height);
            switch (tile.Properties.BackgroundImageScaleMode)
            {
                case TileItemImageScaleMode.Stretch: return ClientRectangle;
                case TileItemImageScaleMode.ZoomInside: image = Size.Round(new SizeF(image.Width * fit, image.Height * fit)); break;
                case TileItemImageScaleMode.ZoomOutside: image = Size.Round(new SizeF(image.Width * fill, image.Height * fill)); break;
                case TileItemImageScaleMode.Squeeze: if (fit < 1) image = Size.Round(new SizeF(image.Width * fit, image.Height * fit)); break;
            }
            int place = tile.Properties.BackgroundImageAlignment == TileItemContentAlignment.Default ? 4 : (int)tile.Properties.BackgroundImageAlignment - 1;
            return new Rectangle((place % 3) * (Width - image.Width) / 2, (place / 3) * (Height - image.Height) / 2, image.Width, image.Height);
        }
    }
}

namespace DevExpress.XtraEditors
{
    public enum TileItemSize
    {
        Default,
        Small,
        Medium,
        Wide,
        Large
    }

    public enum TileItemContentAlignment
    {
        Default,
        TopLeft,
        TopCenter,
        TopRight,
        MiddleLeft,
        MiddleCenter,
        MiddleRight,
        BottomLeft,
        BottomCenter,
        BottomRight
    }

    public enum TileItemImageScaleMode
    {
        Default,
        NoScale,
        Stretch,
        ZoomInside,
        ZoomOutside,
        Squeeze
    }

    public class TileItemElement
    {
        public string Text { get; set; }
    }

    // One animation frame of a tile; Text..Text4 may hold the tile's <tag> markup.
    public class TileItemFrame
    {
        public string Text { get; set; }
        public string Text2 { get; set; }
        public string Text3 { get; set; }
        public string Text4 { get; set; }
        public bool UseText { get; set; }
        public bool UseBackgroundImage { get; set; }
        public bool AnimateBackgroundImage { get; set; }
        public Image BackgroundImage { get; set; }
    }
}
