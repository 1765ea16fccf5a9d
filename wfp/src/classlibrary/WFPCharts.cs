using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using ZedGraph;

namespace wfp.classlibrary
{
    /// <summary>
    /// 工作表的折线图、柱状图：每个数值列一条曲线，横轴为行（标签取第一个文本列）。
    /// 点的 Tag 是它的数据行，曲线的 Tag 是它的列名。
    /// </summary>
    public class WFPGraphCtrl : ZedGraphControl
    {
        /// <summary>
        /// 所属工作表
        /// </summary>
        public object WFPWorkTable { get; set; }

        /// <summary>
        /// 点击数据点
        /// </summary>
        public event PointValueHandler PointValueClink;

        public WFPGraphCtrl()
        {
            this.IsShowPointValues = true;
            this.MouseClick += graph_MouseClick;
        }

        public void Show_LineAny(DataTable data, DataTable fieldSet)
        {
            show(data, fieldSet, false);
        }

        public void Show_BarAny(DataTable data, DataTable fieldSet)
        {
            show(data, fieldSet, true);
        }

        private void show(DataTable data, DataTable fieldSet, bool bar)
        {
            GraphPane pane = this.GraphPane;
            pane.CurveList.Clear();
            pane.Title.Text = data == null ? "" : data.TableName;
            pane.XAxis.Title.Text = "";
            pane.YAxis.Title.Text = "";
            if (data == null) return;
            DataColumn labelColumn = null;
            foreach (DataColumn dc in data.Columns)
            {
                if (dc.DataType == typeof(string)) { labelColumn = dc; break; }
            }
            List<string> labels = new List<string>();
            foreach (DataRow row in data.Rows) labels.Add(labelColumn == null ? "" : row[labelColumn].ToString());
            Color[] colors = new Color[] { Color.Blue, Color.Red, Color.Green, Color.Orange, Color.Purple, Color.Brown };
            int ci = 0;
            foreach (DataColumn dc in data.Columns)
            {
                if (!isNumber(dc.DataType) || dc.ColumnName.StartsWith("WFPFUN_") || !isVisible(fieldSet, dc.ColumnName)) continue;
                PointPairList points = new PointPairList();
                for (int i = 0; i < data.Rows.Count; i++)
                {
                    object v = data.Rows[i][dc];
                    PointPair p = new PointPair(i + 1, v == DBNull.Value ? PointPair.Missing : Convert.ToDouble(v));
                    p.Tag = data.Rows[i];
                    points.Add(p);
                }
                string caption = caption_Of(fieldSet, dc.ColumnName);
                CurveItem curve = bar ? (CurveItem)pane.AddBar(caption, points, colors[ci % colors.Length])
                                      : pane.AddCurve(caption, points, colors[ci % colors.Length], SymbolType.Circle);
                curve.Tag = dc.ColumnName;
                ci++;
            }
            pane.XAxis.Type = AxisType.Text;
            pane.XAxis.Scale.TextLabels = labels.ToArray();
            AxisChange();
            Invalidate();
        }

        private void graph_MouseClick(object sender, MouseEventArgs e)
        {
            if (PointValueClink == null) return;
            CurveItem curve;
            int iPt;
            if (GraphPane.FindNearestPoint(new PointF(e.X, e.Y), out curve, out iPt))
            {
                PointValueClink(this, GraphPane, curve, iPt);
            }
        }

        internal static bool isNumber(Type t)
        {
            return t == typeof(int) || t == typeof(long) || t == typeof(short) || t == typeof(decimal)
                || t == typeof(double) || t == typeof(float) || t == typeof(byte) || t == typeof(uint) || t == typeof(ulong);
        }

        private static bool isVisible(DataTable fieldSet, string column)
        {
            DataRow row = fieldRow(fieldSet, column);
            return row == null || !row.Table.Columns.Contains("Visible") || WFPPublic.Utility.GetBoolValue(row["Visible"], true);
        }

        private static string caption_Of(DataTable fieldSet, string column)
        {
            DataRow row = fieldRow(fieldSet, column);
            if (row != null && row.Table.Columns.Contains("Objjc") && !string.IsNullOrEmpty(row["Objjc"].ToString()))
                return row["Objjc"].ToString();
            return column;
        }

        private static DataRow fieldRow(DataTable fieldSet, string column)
        {
            if (fieldSet == null || !fieldSet.Columns.Contains("Objname")) return null;
            foreach (DataRow row in fieldSet.Rows)
            {
                if (string.Compare(row["Objname"].ToString().Trim(), column, true) == 0) return row;
            }
            return null;
        }
    }

    /// <summary>
    /// 工作表的饼图：第一个文本列为各块名称，第一个数值列为大小
    /// </summary>
    public class WFPChartControl : ZedGraphControl
    {
        /// <summary>
        /// 所属工作表
        /// </summary>
        public object WFPWorkTable { get; set; }

        public void ShowPie(DataTable data)
        {
            GraphPane pane = this.GraphPane;
            pane.CurveList.Clear();
            pane.Title.Text = data == null ? "" : data.TableName;
            if (data == null) return;
            DataColumn labelColumn = null, valueColumn = null;
            foreach (DataColumn dc in data.Columns)
            {
                if (labelColumn == null && dc.DataType == typeof(string)) labelColumn = dc;
                if (valueColumn == null && WFPGraphCtrl.isNumber(dc.DataType)) valueColumn = dc;
            }
            if (valueColumn == null) return;
            Color[] colors = new Color[] { Color.Blue, Color.Red, Color.Green, Color.Orange, Color.Purple, Color.Brown, Color.Gray };
            for (int i = 0; i < data.Rows.Count; i++)
            {
                object v = data.Rows[i][valueColumn];
                if (v == DBNull.Value) continue;
                pane.AddPieSlice(Convert.ToDouble(v), colors[i % colors.Length], 0, labelColumn == null ? (i + 1).ToString() : data.Rows[i][labelColumn].ToString());
            }
            AxisChange();
            Invalidate();
        }
    }
}
