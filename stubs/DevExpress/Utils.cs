// Stand-in for DevExpress v11.1 (DevExpress.Utils, DevExpress.Data, DevExpress.LookAndFeel): appearance, formats, tooltips on top of WinForms.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace DevExpress.Utils
{
    public enum DefaultBoolean { True, False, Default }
    public enum HorzAlignment { Default, Near, Center, Far }
    public enum VertAlignment { Default, Top, Center, Bottom }
    public enum WordWrap { Default, Wrap, NoWrap }
    public enum Trimming { Default, None, Character, Word, EllipsisCharacter, EllipsisWord, EllipsisPath }
    public enum FormatType { None, Numeric, DateTime, Custom }
    public enum EditorShowMode { Default, MouseDown, MouseUp, Click, MouseDownFocused }
    public enum ToolTipLocation { Default, BottomLeft, BottomCenter, BottomRight, TopLeft, TopCenter, TopRight, LeftTop, LeftCenter, LeftBottom, RightTop, RightCenter, RightBottom }
    public enum ToolTipType { Default, Standard, SuperTip }

    public class TextOptions
    {
        HorzAlignment h; VertAlignment v; WordWrap w;
        internal AppearanceObject Owner;
        public HorzAlignment HAlignment { get { return h; } set { h = value; if (Owner != null) Owner.OnChanged(); } }
        public VertAlignment VAlignment { get { return v; } set { v = value; if (Owner != null) Owner.OnChanged(); } }
        public WordWrap WordWrap { get { return w; } set { w = value; if (Owner != null) Owner.OnChanged(); } }
        public Trimming Trimming { get; set; }

        internal ContentAlignment ToAlignment(ContentAlignment def)
        {
            return (ContentAlignment)(int)ToContentAlignment((DataGridViewContentAlignment)(int)def);
        }

        internal DataGridViewContentAlignment ToContentAlignment(DataGridViewContentAlignment def)
        {
            if (HAlignment == HorzAlignment.Default && VAlignment == VertAlignment.Default) return def;
            int h = HAlignment == HorzAlignment.Center ? 1 : HAlignment == HorzAlignment.Far ? 2 : 0;
            int v = VAlignment == VertAlignment.Top ? 0 : VAlignment == VertAlignment.Bottom ? 2 : 1;
            return (DataGridViewContentAlignment)(1 << (v * 4 + h));
        }
    }

    public class AppearanceOptions
    {
        public bool UseBackColor { get; set; }
        public bool UseForeColor { get; set; }
        public bool UseFont { get; set; }
        public bool UseTextOptions { get; set; }
        public bool UseBorderColor { get; set; }
        public bool UseImage { get; set; }
    }

    /// <summary>Colors, font and text layout of one visual element; the controls read them when they paint.</summary>
    public class AppearanceObject
    {
        Color backColor = Color.Empty, foreColor = Color.Empty;
        Font font;
        public AppearanceObject() { TextOptions = new TextOptions { Owner = this }; Options = new AppearanceOptions(); }
        /// <summary>Raised when a color, the font or the text layout is set, so the owning control can show it.</summary>
        internal event EventHandler Changed;
        internal void OnChanged() { if (Changed != null) Changed(this, EventArgs.Empty); }
        public Color BackColor { get { return backColor; } set { backColor = value; Options.UseBackColor = !value.IsEmpty; OnChanged(); } }
        public Color BackColor2 { get; set; }
        public Color ForeColor { get { return foreColor; } set { foreColor = value; Options.UseForeColor = !value.IsEmpty; OnChanged(); } }
        public Color BorderColor { get; set; }
        public Font Font { get { return font; } set { font = value; Options.UseFont = value != null; OnChanged(); } }
        public System.Drawing.Drawing2D.LinearGradientMode GradientMode { get; set; }
        public Image Image { get; set; }
        public TextOptions TextOptions { get; private set; }
        public AppearanceOptions Options { get; private set; }
        public void Assign(AppearanceObject source)
        {
            if (source == null) return;
            backColor = source.backColor; foreColor = source.foreColor; font = source.font; BackColor2 = source.BackColor2; BorderColor = source.BorderColor;
            TextOptions.HAlignment = source.TextOptions.HAlignment; TextOptions.VAlignment = source.TextOptions.VAlignment; TextOptions.WordWrap = source.TextOptions.WordWrap;
            Options.UseBackColor = source.Options.UseBackColor; Options.UseForeColor = source.Options.UseForeColor; Options.UseFont = source.Options.UseFont; Options.UseTextOptions = source.Options.UseTextOptions;
            OnChanged();
        }
        /// <summary>Shows the colors and font this appearance sets on a control.</summary>
        internal void ApplyTo(Control c)
        {
            if (!backColor.IsEmpty) c.BackColor = backColor;
            if (!foreColor.IsEmpty) c.ForeColor = foreColor;
            if (font != null) c.Font = font;
        }
        public void Reset() { Assign(new AppearanceObject()); }
        public Font GetFont() { return font ?? Control.DefaultFont; }
        public void DrawBackground(Graphics g, Rectangle r) { if (!backColor.IsEmpty) using (var b = new SolidBrush(backColor)) g.FillRectangle(b, r); }
        public void DrawBackground(Drawing.GraphicsCache cache, Rectangle r) { DrawBackground(cache.Graphics, r); }
        public void DrawString(Drawing.GraphicsCache cache, string s, Rectangle r) { DrawString(cache.Graphics, s, r); }
        public void DrawString(Graphics g, string s, Rectangle r)
        {
            var flags = TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis;
            if (TextOptions.HAlignment == HorzAlignment.Center) flags |= TextFormatFlags.HorizontalCenter;
            else if (TextOptions.HAlignment == HorzAlignment.Far) flags |= TextFormatFlags.Right;
            TextRenderer.DrawText(g, s, GetFont(), r, foreColor.IsEmpty ? Color.Black : foreColor, flags);
        }
        /// <summary>Copies the colors and font this appearance sets onto a cell style.</summary>
        internal void ApplyTo(DataGridViewCellStyle style)
        {
            if (!backColor.IsEmpty) style.BackColor = backColor;
            if (!foreColor.IsEmpty) style.ForeColor = foreColor;
            if (font != null) style.Font = font;
            style.Alignment = TextOptions.ToContentAlignment(style.Alignment);
            if (TextOptions.WordWrap == WordWrap.Wrap) style.WrapMode = DataGridViewTriState.True;
        }
    }

    public class AppearanceObjectEx : AppearanceObject { }

    /// <summary>A named set of appearances (Row, FocusedRow, HeaderPanel ...), each created when first read.</summary>
    public class BaseAppearanceCollection
    {
        readonly Dictionary<string, AppearanceObject> items = new Dictionary<string, AppearanceObject>();
        protected AppearanceObject Get(string name)
        {
            AppearanceObject a;
            if (!items.TryGetValue(name, out a)) items[name] = a = new AppearanceObject();
            return a;
        }
        public AppearanceObject this[string name] { get { return Get(name); } }
    }

    public class FormatInfo
    {
        public FormatType FormatType { get; set; }
        public string FormatString { get; set; }
        public IFormatProvider Format { get; set; }
        public string GetDisplayText(object value)
        {
            if (value == null || value is DBNull) return "";
            if (string.IsNullOrEmpty(FormatString) || FormatType == FormatType.None) return Convert.ToString(value);
            string fs = FormatString.Contains("{") ? FormatString : "{0:" + FormatString + "}";
            try { return string.Format(Format, fs, value); } catch (FormatException) { return Convert.ToString(value); }
        }
    }

    public class ToolTipItem
    {
        public string Text { get; set; }
        public Image Image { get; set; }
        public AppearanceObject Appearance { get; } = new AppearanceObject();
        public int LeftIndent { get; set; }
    }
    public class ToolTipTitleItem : ToolTipItem { }
    public class ToolTipSeparatorItem : ToolTipItem { }

    public class ToolTipItemCollection : List<ToolTipItem>
    {
        public ToolTipItem Add(string text) { var i = new ToolTipItem { Text = text }; Add(i); return i; }
        public ToolTipTitleItem AddTitle(string text) { var i = new ToolTipTitleItem { Text = text }; Add(i); return i; }
    }

    /// <summary>A tooltip made of title and text items; shown as their joined text.</summary>
    public class SuperToolTip
    {
        public ToolTipItemCollection Items { get; } = new ToolTipItemCollection();
        public int MaxWidth { get; set; }
        public bool AllowHtmlText { get; set; }
        public override string ToString()
        {
            var parts = new List<string>();
            foreach (var i in Items) if (!string.IsNullOrEmpty(i.Text)) parts.Add(i.Text);
            return string.Join(Environment.NewLine, parts.ToArray());
        }
    }

    public class ToolTipControlInfo
    {
        public ToolTipControlInfo() { }
        public ToolTipControlInfo(object obj, string text) { Object = obj; Text = text; }
        public ToolTipControlInfo(object obj, string text, string title) : this(obj, text) { Title = title; }
        public object Object { get; set; }
        public string Text { get; set; }
        public string Title { get; set; }
        public SuperToolTip SuperTip { get; set; }
        public ToolTipType ToolTipType { get; set; }
    }

    public class ToolTipControllerGetActiveObjectInfoEventArgs : EventArgs
    {
        public ToolTipControllerGetActiveObjectInfoEventArgs(Control control, object selectedObject, ToolTipControlInfo info, Point controlMousePosition)
        { SelectedControl = control; SelectedObject = selectedObject; Info = info; ControlMousePosition = controlMousePosition; }
        public Control SelectedControl { get; private set; }
        public object SelectedObject { get; set; }
        public ToolTipControlInfo Info { get; set; }
        public Point ControlMousePosition { get; private set; }
    }
    public delegate void ToolTipControllerGetActiveObjectInfoEventHandler(object sender, ToolTipControllerGetActiveObjectInfoEventArgs e);

    /// <summary>Shows the tooltip text that GetActiveObjectInfo hands back for the control under the mouse.</summary>
    public class ToolTipController : Component
    {
        readonly ToolTip tip = new ToolTip();
        readonly List<Control> hooked = new List<Control>();
        string lastText;
        public ToolTipController() { }
        public ToolTipController(IContainer container) : this() { container.Add(this); }
        public event ToolTipControllerGetActiveObjectInfoEventHandler GetActiveObjectInfo;
        public int InitialDelay { get { return tip.InitialDelay; } set { tip.InitialDelay = value; } }
        public int AutoPopDelay { get { return tip.AutoPopDelay; } set { tip.AutoPopDelay = value; } }
        public int ReshowDelay { get { return tip.ReshowDelay; } set { tip.ReshowDelay = value; } }
        public bool ShowBeak { get; set; }
        public bool Rounded { get; set; }
        public bool AllowHtmlText { get; set; }
        public ToolTipType ToolTipType { get; set; }
        public ToolTipLocation ToolTipLocation { get; set; }
        public AppearanceObject Appearance { get; } = new AppearanceObject();
        public AppearanceObject AppearanceTitle { get; } = new AppearanceObject();
        public void SetToolTip(Control c, string text) { tip.SetToolTip(c, text); }
        public void SetTitle(Control c, string title) { tip.ToolTipTitle = title; }
        public void SetSuperTip(Control c, SuperToolTip t) { tip.SetToolTip(c, t == null ? null : t.ToString()); }
        public void HideHint() { foreach (var c in hooked) tip.Hide(c); lastText = null; }
        public void ShowHint(string text, Point screenPoint) { var f = Form.ActiveForm; if (f != null) tip.Show(text, f, f.PointToClient(screenPoint), tip.AutoPopDelay); }
        /// <summary>Called by the controls that name this controller.</summary>
        internal void Hook(Control c)
        {
            if (hooked.Contains(c)) return;
            hooked.Add(c);
            c.MouseMove += (s, e) =>
            {
                var h = GetActiveObjectInfo;
                if (h == null) return;
                var args = new ToolTipControllerGetActiveObjectInfoEventArgs(c, null, null, e.Location);
                h(this, args);
                string text = args.Info == null ? null : (args.Info.SuperTip != null ? args.Info.SuperTip.ToString() : args.Info.Text);
                if (text == lastText) return;
                lastText = text;
                if (string.IsNullOrEmpty(text)) tip.Hide(c);
                else { tip.ToolTipTitle = args.Info.Title ?? ""; tip.Show(text, c, e.X + 12, e.Y + 18, tip.AutoPopDelay > 0 ? tip.AutoPopDelay : 5000); }
            };
            c.MouseLeave += (s, e) => { tip.Hide(c); lastText = null; };
        }
        protected override void Dispose(bool disposing) { if (disposing) tip.Dispose(); base.Dispose(disposing); }
    }

    public class DXMouseEventArgs : MouseEventArgs
    {
        public DXMouseEventArgs(MouseButtons buttons, int clicks, int x, int y, int delta) : base(buttons, clicks, x, y, delta) { }
        public bool Handled { get; set; }
        public static DXMouseEventArgs GetMouseArgs(MouseEventArgs e) { return e as DXMouseEventArgs ?? new DXMouseEventArgs(e.Button, e.Clicks, e.X, e.Y, e.Delta); }
        public static DXMouseEventArgs GetMouseArgs(Control c, EventArgs e)
        {
            var m = e as MouseEventArgs;
            if (m != null) return GetMouseArgs(m);
            Point p = c.PointToClient(Control.MousePosition);
            return new DXMouseEventArgs(Control.MouseButtons, 1, p.X, p.Y, 0);
        }
    }
}

namespace DevExpress.Utils.Drawing
{
    public enum ObjectState { Normal = 0, Hot = 1, Pressed = 2, Disabled = 4, Selected = 8 }

    /// <summary>Holds the Graphics a custom-draw handler paints on.</summary>
    public class GraphicsCache : IDisposable
    {
        public GraphicsCache(Graphics g) { Graphics = g; }
        public GraphicsCache(PaintEventArgs e) { Graphics = e.Graphics; }
        public Graphics Graphics { get; private set; }
        public Brush GetSolidBrush(Color c) { return new SolidBrush(c); }
        public Pen GetPen(Color c) { return new Pen(c); }
        public void FillRectangle(Brush b, Rectangle r) { Graphics.FillRectangle(b, r); }
        public void FillRectangle(Color c, Rectangle r) { using (var b = new SolidBrush(c)) Graphics.FillRectangle(b, r); }
        public void DrawRectangle(Pen p, Rectangle r) { Graphics.DrawRectangle(p, r); }
        public void DrawString(string s, Font f, Brush b, Rectangle r, StringFormat sf) { Graphics.DrawString(s, f, b, r, sf); }
        public void DrawImage(Image i, Rectangle r) { Graphics.DrawImage(i, r); }
        public void Dispose() { }
    }

    public class ObjectInfoArgs
    {
        public Rectangle Bounds { get; set; }
        public GraphicsCache Cache { get; set; }
        public Graphics Graphics { get { return Cache == null ? null : Cache.Graphics; } }
        public ObjectState State { get; set; }
    }
}

namespace DevExpress.Data
{
    public enum ColumnSortOrder { None, Ascending, Descending }
    public enum SummaryItemType { Sum, Min, Max, Count, Average, Custom, None }
    public enum UnboundColumnType { Bound, Integer, Decimal, DateTime, String, Boolean, Object }
    public enum CollectionChangeAction { Add = 1, Remove, Refresh }

    public class SelectionChangedEventArgs : EventArgs
    {
        public SelectionChangedEventArgs() : this(CollectionChangeAction.Refresh, int.MinValue) { }
        public SelectionChangedEventArgs(CollectionChangeAction action, int controllerRow) { Action = action; ControllerRow = controllerRow; }
        public CollectionChangeAction Action { get; private set; }
        public int ControllerRow { get; private set; }
    }
    public delegate void SelectionChangedEventHandler(object sender, SelectionChangedEventArgs e);

    public class CustomSummaryEventArgs : EventArgs
    {
        public object Item { get; set; }
        public object FieldValue { get; set; }
        public object TotalValue { get; set; }
        public int RowHandle { get; set; }
        public CustomSummaryProcess SummaryProcess { get; set; }
        public bool IsTotalSummary { get { return true; } }
    }
    public enum CustomSummaryProcess { Start, Calculate, Finalize }
    public delegate void CustomSummaryEventHandler(object sender, CustomSummaryEventArgs e);
}

namespace DevExpress.LookAndFeel
{
    public enum LookAndFeelStyle { Flat, UltraFlat, Style3D, Office2003, Skin }

    public class UserLookAndFeel
    {
        public static UserLookAndFeel Default { get; } = new UserLookAndFeel();
        public string SkinName { get; set; }
        public LookAndFeelStyle Style { get; set; }
        public bool UseDefaultLookAndFeel { get; set; } = true;
        public bool UseWindowsXPTheme { get; set; }
        public void SetSkinStyle(string skinName) { SkinName = skinName; }
        public void SetDefaultStyle() { SkinName = null; }
    }
}
