/*
 * Holds plain data for tree-like records: PublicBaseModel keeps an id, a parent id, names, an
 * order number, text fields and a memo, and WFPCODE_TD0006Model adds more string, flag and version
 * fields. The derived class redeclares every shared property with new and gives each its own
 * backing field, so it never reads or writes the base fields. The values a caller sees therefore
 * depend on the static type of the reference it uses, not on the runtime type of the object.
 */
using System;

namespace TALVENO.MODEL
{
    /// <summary>
    /// 基础Model
    /// </summary>
    public class PublicBaseModel
    {
        #region 变量

        /// <summary>
        /// 节点ID
        /// </summary>
        private int _objid;
        /// <summary>
        /// 父级节点ID
        /// </summary>
        private int _parentid;
        /// <summary>
        /// 名称
        /// </summary>
        private String _objname;
        /// <summary>
        /// 名称简称
        /// </summary>
        private String _objjc;
        /// <summary>
        /// 节点顺序
        /// </summary>
        private int _objorder;
        /// <summary>
        /// 节点拼音
        /// </summary>
        private String _objpy;
        /// <summary>
        /// 说明
        /// </summary>
        private String _objexplain;
        /// <summary>
        /// 备注
        /// </summary>
        private String _memo;

        #region ============================ 属性 ==========================================
        /// <summary>
        /// 节点ID
        /// </summary>
        public int Objid
        {
            // Base getters and setters touch only the base fields. On a WFPCODE_TD0006Model they
            // are reached only through a PublicBaseModel-typed reference, and values set through
            // the derived type never show up here.
            get { return _objid; }
            set { _objid = value; }
        }
        /// <summary>
        /// 父级节点ID
        /// </summary>
        public int Parentid
        {
            get { return _parentid; }
            set { _parentid = value; }
        }
        /// <summary>
        /// 名称
        /// </summary>
        public String Objname
        {
            get { return _objname; }
            set { _objname = value; }
        }
        /// <summary>
        /// 名称简称
        /// </summary>
        public String Objjc
        {
            get { return _objjc; }
            set { _objjc = value; }
        }
        /// <summary>
        /// 节点顺序
        /// </summary>
        public int Objorder
        {
            get { return _objorder; }
            set { _objorder = value; }
        }
        /// <summary>
        /// 节点拼音
        /// </summary>
        public String Objpy
        {
            get { return _objpy; }
            set { _objpy = value; }
        }
        /// <summary>
        /// 说明
        /// </summary>
        public String Objexplain
        {
            get { return _objexplain; }
            set { _objexplain = value; }
        }
        /// <summary>
        /// 备注
        /// </summary>
        public String Memo
        {
            get { return _memo; }
            set { _memo = value; }
        }
        #endregion
        #endregion
    }

    /// <summary>
    /// 字段代码类表Model
    /// </summary>
    public class WFPCODE_TD0006Model : PublicBaseModel
    {
        #region 变量

        /// <summary>
        /// 节点ID
        /// </summary>
        private int _objid;
        /// <summary>
        /// 备注
        /// </summary>
        private String _memo;
        /// <summary>
        /// These fields have no initializer, so the strings start as null, enable starts as null
        /// and rowver starts at 0, unlike the name fields below, which start as empty strings.
        /// </summary>
        private String _ac0535;
        private bool? _enable;
        private String _tc0298;
        private String _tc0299;
        private String _ec0136;
        private String _ac0562;
        private long _rowver;
        /// <summary>
        /// 父级节点ID
        /// </summary>
        private int _parentid = 0;
        /// <summary>
        /// 名称
        /// </summary>
        private String _objname = "";
        /// <summary>
        /// 名称简称
        /// </summary>
        private String _objjc = "";
        /// <summary>
        /// 节点顺序
        /// </summary>
        private int? _objorder = 0;
        /// <summary>
        /// 节点拼音
        /// </summary>
        private String _objpy = "";
        /// <summary>
        /// 说明
        /// </summary>
        private String _objexplain = "";
        /// <summary>
        /// TC0106 and TC0181 start as empty strings, not null, so a new object never returns null
        /// for them until null is assigned.
        /// </summary>
        private String _tc0106 = "";
        private String _tc0181 = "";

        #region ============================ 属性 ==========================================
        /// <summary>
        /// 节点ID
        /// </summary>
        public new int Objid
        {
            // Hides the base Objid with a separate field. Setting Objid on a WFPCODE_TD0006Model
            // leaves the base _objid untouched, so code that reads Objid through PublicBaseModel
            // still gets 0.
            get { return _objid; }
            set { _objid = value; }
        }
        /// <summary>
        /// 父级节点ID
        /// </summary>
        public new int Parentid
        {
            get { return _parentid; }
            set { _parentid = value; }
        }
        /// <summary>
        /// 名称
        /// </summary>
        public new String Objname
        {
            get { return _objname; }
            set { _objname = value; }
        }
        /// <summary>
        /// 名称简称
        /// </summary>
        public new String Objjc
        {
            get { return _objjc; }
            set { _objjc = value; }
        }
        /// <summary>
        /// 节点顺序
        /// </summary>
        public new int? Objorder
        {
            // Unlike the base int Objorder, this one is int? and can be null; it starts at 0.
            // Copying it into an int needs a null check or .Value, which throws on null.
            get { return _objorder; }
            set { _objorder = value; }
        }
        /// <summary>
        /// 节点拼音
        /// </summary>
        public new String Objpy
        {
            get { return _objpy; }
            set { _objpy = value; }
        }
        /// <summary>
        /// 说明
        /// </summary>
        public new String Objexplain
        {
            get { return _objexplain; }
            set { _objexplain = value; }
        }
        /// <summary>
        /// 备注
        /// </summary>
        public new String Memo
        {
            // Memo also hides the base Memo. Its field has no initializer, so it starts as null,
            // while Objname, Objjc, Objpy and Objexplain start as empty strings.
            get { return _memo; }
            set { _memo = value; }
        }
        public String TC0106
        {
            get { return _tc0106; }
            set { _tc0106 = value; }
        }
        public String TC0181
        {
            get { return _tc0181; }
            set { _tc0181 = value; }
        }
        public String AC0535
        {
            get { return _ac0535; }
            set { _ac0535 = value; }
        }
        /// <summary>
        /// enable has three states: null until set, then true or false, so callers that test it
        /// must handle null.
        /// </summary>
        public bool? enable
        {
            get { return _enable; }
            set { _enable = value; }
        }
        public String TC0298
        {
            get { return _tc0298; }
            set { _tc0298 = value; }
        }
        public String TC0299
        {
            get { return _tc0299; }
            set { _tc0299 = value; }
        }
        public String EC0136
        {
            get { return _ec0136; }
            set { _ec0136 = value; }
        }
        public String AC0562
        {
            get { return _ac0562; }
            set { _ac0562 = value; }
        }
        /// <summary>
        /// rowver is a long that starts at 0; nothing in this class changes it on its own.
        /// </summary>
        public long rowver
        {
            get { return _rowver; }
            set { _rowver = value; }
        }
        #endregion
        #endregion
    }
}
