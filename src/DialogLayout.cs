/*
 * Builds a small dialog from a caption, an array that alternates label text and editor control, an
 * optional filling control, and buttons. Each pair becomes one 28-pixel row of a two-column table,
 * with labels in a 120-pixel column and editors stretched across the rest.
 */
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;

namespace RalvaLio
{
    //====================================================================================
    // Lays out the small dialogs: labelled editors in two columns, an optional filling
    // control under them, and the given buttons at the bottom right.
    //====================================================================================
    internal static class DialogLayout
    {
        public static void Build(Form form, string caption, Control fill, object[] rows, params SimpleButton[] buttons)
        {
            form.Text = caption;
            form.StartPosition = FormStartPosition.CenterParent;
            // With no fill the height is 40 plus 28 per pair. Three pairs give 6/2*28 = 84, so
            // 124. With a fill the height is fixed at 420.
            form.ClientSize = new Size(460, fill == null ? 40 + rows.Length / 2 * 28 : 420);
            TableLayoutPanel table = new TableLayoutPanel { Dock = fill == null ? DockStyle.Fill : DockStyle.Top, Height = rows.Length / 2 * 28 + 4, ColumnCount = 2 };
            table.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 120));
            table.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100));
            for (int i = 0; i < rows.Length; i += 2)
            {
                // rows must have an even length. An odd length reads past the end and throws.
                Control editor = (Control)rows[i + 1];
                editor.Dock = DockStyle.Fill;
                table.Controls.Add(new Label { Text = (string)rows[i], AutoSize = true, Anchor = AnchorStyles.Left });
                table.Controls.Add(editor);
            }
            FlowLayoutPanel bar = new FlowLayoutPanel { Dock = DockStyle.Bottom, Height = 34, FlowDirection = FlowDirection.RightToLeft };
            bar.Controls.AddRange(buttons);
            // Controls are added fill, table, bar. Docking handles the last added first, so the
            // bar and table take their edges and the fill gets the space left.
            if (fill != null)
            {
                fill.Dock = DockStyle.Fill;
                form.Controls.Add(fill);
            }
            form.Controls.Add(table);
            form.Controls.Add(bar);
        }

        public static SimpleButton Button(string text, DialogResult result)
        {
            return new SimpleButton { Text = text, DialogResult = result };
        }
    }
}
