using System;
using System.Windows.Forms;

namespace wfp.classlibrary.DataGridViewEx
{
    /// <summary>
    /// 代码表列：存代码（ValueMember），显示名称（DisplayMember）
    /// </summary>
    public class DataGridViewCodeColumn : DataGridViewComboBoxColumn
    {
        public DataGridViewCodeColumn() : this(true)
        {
        }

        /// <param name="listOnly">true 只能从列表选择；false 可以录入（BASC_CODELISTEDIT）</param>
        public DataGridViewCodeColumn(bool listOnly)
        {
            CellTemplate = new DataGridViewCodeCell();
            TextEdit = !listOnly;
            DisplayStyle = listOnly ? DataGridViewComboBoxDisplayStyle.DropDownButton : DataGridViewComboBoxDisplayStyle.Nothing;
        }

        /// <summary>
        /// 是否可以录入
        /// </summary>
        public bool TextEdit { get; set; }
    }

    /// <summary>
    /// 代码表单元格
    /// </summary>
    public class DataGridViewCodeCell : DataGridViewComboBoxCell
    {
        /// <summary>
        /// 是否可以录入
        /// </summary>
        public bool TextEdit { get; set; }

        public override object Clone()
        {
            DataGridViewCodeCell cell = (DataGridViewCodeCell)base.Clone();
            cell.TextEdit = TextEdit;
            return cell;
        }

        protected override object GetFormattedValue(object value, int rowIndex, ref DataGridViewCellStyle cellStyle, System.ComponentModel.TypeConverter valueTypeConverter, System.ComponentModel.TypeConverter formattedValueTypeConverter, DataGridViewDataErrorContexts context)
        {
            // 不在代码表中的值照原样显示
            try
            {
                return base.GetFormattedValue(value, rowIndex, ref cellStyle, valueTypeConverter, formattedValueTypeConverter, context);
            }
            catch (ArgumentException)
            {
                return value == null ? "" : value.ToString();
            }
        }
    }

    /// <summary>
    /// 日期列
    /// </summary>
    public class DataGridViewCalendarColumn : DataGridViewTextBoxColumn
    {
        public DataGridViewCalendarColumn(string format)
        {
            DefaultCellStyle.Format = format;
        }
    }

    /// <summary>
    /// 超链接列：编辑时是 LinkLabel，点击打开单元格的值
    /// </summary>
    public class DataGridViewLinkLabelColumn : DataGridViewColumn
    {
        public DataGridViewLinkLabelColumn() : base(new DataGridViewLinkLabelCell())
        {
        }
    }

    /// <summary>
    /// 超链接单元格
    /// </summary>
    public class DataGridViewLinkLabelCell : DataGridViewTextBoxCell
    {
        public override Type EditType
        {
            get { return typeof(DataGridViewLinkLabelEditingControl); }
        }
    }

    /// <summary>
    /// 图片列
    /// </summary>
    public class DataGridViewPictureBoxColumn : DataGridViewImageColumn
    {
        public DataGridViewPictureBoxColumn()
        {
            ImageLayout = DataGridViewImageCellLayout.Zoom;
        }
    }
}
