using System.Windows.Forms;

namespace WFPPublic
{
    /// <summary>
    /// 可验证、带从属标签的输入控件
    /// </summary>
    public interface IValidateable
    {
        /// <summary>
        /// 是否必须输入
        /// </summary>
        bool Mustable { get; set; }
        /// <summary>
        /// 正则表达式
        /// </summary>
        string Regex { get; set; }
        /// <summary>
        /// 提示信息
        /// </summary>
        string Tips { get; set; }
        /// <summary>
        /// 字段描述
        /// </summary>
        string Descript { get; set; }
        /// <summary>
        /// 从属标签
        /// </summary>
        Label OwnedLabel { get; set; }
        /// <summary>
        /// 字段标题
        /// </summary>
        Label OwnedTitle { get; set; }
        /// <summary>
        /// 标签的相对位置
        /// </summary>
        LableLayout LabelLayout { get; set; }
        /// <summary>
        /// 大小改变时自动布局标签
        /// </summary>
        bool AutoLayoutLabel { get; set; }
        /// <summary>
        /// 检验数据的有效性
        /// </summary>
        ValidatedType PerformValidate();
        /// <summary>
        /// 设为只读
        /// </summary>
        void SetReadOnly();
    }
}
