/*
 * Builds one card per row of a picture table, showing the picture, the Tag, the Comments and
 * Delete/Edit checkboxes. Each checkbox change is written straight into its DataRow, so the caller
 * reads the user's marks from the table after the dialog closes. DeleteChecks and EditChecks hold
 * the checkboxes in row order.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace RalvaLio.Forms
{
    //==================================================
    //Lists the pictures of a DS_ImageGallery (picture,
    //tag, comment). The user marks rows Deleted or
    //Edit; the flags are written to the rows at once.
    //New Picture closes with Yes, Close with Retry.
    //==================================================
    public partial class FRM_Gallery : DevExpress.XtraEditors.XtraForm
    {
        /// <summary>
        /// Index i in either list is the checkbox of the i-th row loaded; each call to LoadImages
        /// appends more.
        /// </summary>
        public List<CheckBox> DeleteChecks = new List<CheckBox>();
        public List<CheckBox> EditChecks = new List<CheckBox>();

        public FRM_Gallery()
        {
            InitializeComponent();
        }

        public void LoadImages(DataTable images)
        {
            foreach (DataRow row in images.Rows)
            {
                // The 200x230 card stacks its parts: the picture at y 4 to 146, the tag at 150,
                // the comment at 168 to 202 and the checkboxes at 204.
                Panel item = new Panel() { Size = new Size(200, 230), BorderStyle = BorderStyle.FixedSingle };
                PictureBox pic = new PictureBox() { Location = new Point(4, 4), Size = new Size(190, 142), SizeMode = PictureBoxSizeMode.Zoom, BorderStyle = BorderStyle.FixedSingle };
                try
                {
                    // When loading fails, the exception is swallowed and the card is still built.
                    pic.Image = PCImage.Camera.LoadPicture(row["FileName"].ToString());
                }
                catch (Exception)
                {
                    // A missing or unreadable file leaves the picture empty.
                }
                Label tag = new Label() { Location = new Point(4, 150), Size = new Size(190, 18), Text = row["Tag"].ToString(), Font = new Font(Font, FontStyle.Bold) };
                Label comment = new Label() { Location = new Point(4, 168), Size = new Size(190, 34), Text = row["Comments"].ToString() };
                // A DBNull or non-bool value shows as unchecked. Checked is set before the handler
                // is attached, so loading writes nothing back.
                CheckBox delete = new CheckBox() { Location = new Point(4, 204), Size = new Size(90, 22), Text = "Delete", Checked = row["Deleted"] is bool && (bool)row["Deleted"] };
                CheckBox edit = new CheckBox() { Location = new Point(100, 204), Size = new Size(90, 22), Text = "Edit", Checked = row["Edit"] is bool && (bool)row["Edit"] };
                // Each handler writes to the row of its own card.
                DataRow current = row;
                delete.CheckedChanged += (s, e) => { current["Deleted"] = delete.Checked; };
                edit.CheckedChanged += (s, e) => { current["Edit"] = edit.Checked; };
                item.Controls.AddRange(new Control[] { pic, tag, comment, delete, edit });
                flowLayoutPanel1.Controls.Add(item);
                DeleteChecks.Add(delete);
                EditChecks.Add(edit);
            }
        }
    }
}
