/*
 * A DataGridView that remembers its column layout per logged-in user and numbers its rows in the
 * row header. On disposal it writes each column's name, order, width, header text, visibility and
 * any set colors to an XML file named after the grid, and LoadConfig reads that file back and
 * applies it to columns that still exist. LoadConfig has to run after the columns are added, since
 * saved entries are matched to Columns by name and unknown names are skipped.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Xml;
using System.IO;
using bririTra.BLL;


namespace bririTra.DEF_Control
{
    public class DEF_DataGridView : DataGridView
    {
        public DEF_DataGridView()
            : base()
        {
            // Users may reorder columns but not add or delete rows, and columns are not generated
            // from the data source, so the column set the saved layout refers to is fixed by code.
            AllowUserToAddRows = false;
            AllowUserToDeleteRows = false;
            AllowUserToOrderColumns = true;
            AutoGenerateColumns = false;
        }

        public void LoadConfig()
        {
            try
            {
                // saveConfig builds the same path, so a grid reads back only the file written
                // under its own Name.
                string path = Path.Combine(BaseClass.GetLoginUserConfigPath(),"DGV_" + Name + ".def");
                if(!File.Exists(path)) {return;}

                using (XmlTextReader reader = new XmlTextReader(path))
                {
                    reader.DtdProcessing = DtdProcessing.Ignore;
                    while (reader.Read())
                    {
                        if (reader.NodeType == XmlNodeType.Element && reader.Name == "Grid")
                        {
                            // Reading stops at the first Grid element whose Name attribute differs
                            // from this grid's.
                            if (reader.GetAttribute("Name") != Name) { break; }
							
                            using (XmlReader subReader = reader.ReadSubtree())
                            {
                                while (subReader.Read())
                                {
                                    if (reader.NodeType == XmlNodeType.Element && reader.Name == "Col")
                                    {
                                        setColumn(reader);
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch(Exception )
            {
            }
        }

        private void setColumn(XmlTextReader reader)
        {
            // Each attribute is applied only if it parses, so a missing or malformed value leaves
            // that property unchanged.
            DataGridViewColumn col = Columns[reader.GetAttribute("Name")];
            if (col != null)
            {
                bool isVisible = true;
                if(bool.TryParse(reader.GetAttribute("Visible"),out isVisible))
                {
                    col.Visible = isVisible;
                }
                int displayIndex = -1;
                if (int.TryParse(reader.GetAttribute("DisplayIndex"), out displayIndex))
                {
                    col.DisplayIndex = displayIndex;
                }
                int width = 0;
                if (int.TryParse(reader.GetAttribute("Width"), out width))
                {
                    col.Width = width;
                }
                int color = 0;
                if (int.TryParse(reader.GetAttribute("ForeColor"), System.Globalization.NumberStyles.HexNumber, null, out color))
                {
                    // Saved colors are hex ARGB text, and FromArgb(255, ...) forces full opacity.
                    // For example "FF0000" parses to 16711680, which FromArgb reads as alpha 0 and
                    // red 255; the outer call turns it into opaque red.
                    col.DefaultCellStyle.ForeColor = Color.FromArgb(255, Color.FromArgb(color));
                }
                if (int.TryParse(reader.GetAttribute("BackColor"), System.Globalization.NumberStyles.HexNumber, null, out color))
                {
                    col.DefaultCellStyle.BackColor = Color.FromArgb(255, Color.FromArgb(color));
                }
                col.HeaderText = reader.GetAttribute("HeaderText");
            }
        }

        private void saveConfig()
        {
            try
            {
                // A hidden grid writes nothing, so the file from its last visible disposal is
                // kept.
                if(!Visible){return;}
                string path = Path.Combine(BaseClass.GetLoginUserConfigPath(),"DGV_" + Name + ".def");
                // A null encoding makes XmlTextWriter write UTF-8, and opening the path overwrites
                // any earlier file.
                using (XmlTextWriter writer = new XmlTextWriter(path, null))
                {
                    writer.Formatting = Formatting.Indented;
                    writer.WriteStartDocument(true);
                    writer.WriteStartElement("Grid");
                    writer.WriteAttributeString("Name", Name);
                    foreach (DataGridViewColumn col in Columns)
                    {
                        writer.WriteStartElement("Col");
                        writer.WriteAttributeString("Name", col.Name);
                        writer.WriteAttributeString("DisplayIndex", col.DisplayIndex.ToString());
                        writer.WriteAttributeString("Width", col.Width.ToString());
                        writer.WriteAttributeString("HeaderText", col.HeaderText);
                        writer.WriteAttributeString("Visible", col.Visible.ToString());
                        // Colors left at Color.Empty are not written, so on load those columns
                        // keep their defaults.
                        if (col.DefaultCellStyle.ForeColor != Color.Empty)
                        {
                            writer.WriteAttributeString("ForeColor", col.DefaultCellStyle.ForeColor.ToArgb().ToString("X"));
                        }
                        if (col.DefaultCellStyle.BackColor != Color.Empty)
                        {
                            writer.WriteAttributeString("BackColor", col.DefaultCellStyle.BackColor.ToArgb().ToString("X"));
                        }
                        writer.WriteEndElement();
                    }
                    writer.WriteEndElement();
                    writer.WriteEndDocument();
                }
            }
            catch(Exception )
            {
            }
        }

        protected override void OnRowPostPaint(DataGridViewRowPostPaintEventArgs e)
        {
            
            base.OnRowPostPaint(e);
            //重写行头事件，出现序号
            if (Rows.Count == 0 || e.RowIndex < -1 || e.RowIndex > Rows.Count - 1) { return; }
            DataGridViewRow row = Rows[e.RowIndex];
            // The new-row placeholder and rows that already have header text keep their own
            // header; every other row gets its 1-based index, so row 0 shows "1".
            if (Rows[e.RowIndex].IsNewRow || row.HeaderCell.Value != null) { return; }
            Rectangle rectangle = new Rectangle(e.RowBounds.Location.X, e.RowBounds.Location.Y, RowHeadersWidth, e.RowBounds.Height);
            using (StringFormat centerFormat = new StringFormat(StringFormatFlags.NoWrap))
            {
                centerFormat.LineAlignment = StringAlignment.Center;
                centerFormat.Alignment = StringAlignment.Center;
                centerFormat.Trimming = StringTrimming.EllipsisCharacter;
                e.Graphics.DrawString((e.RowIndex + 1).ToString(), RowHeadersDefaultCellStyle.Font, SystemBrushes.WindowText, rectangle, centerFormat);
            }
        }

        protected override void Dispose(bool disposing)
        {
            // The layout is saved only on an explicit Dispose, not during finalization, while the
            // control and its columns are still usable.
            if (disposing)
            {
                saveConfig();
            }
            base.Dispose(disposing);
        }
    }

}
