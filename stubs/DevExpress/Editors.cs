// Stand-in for DevExpress v11.1 (DevExpress.XtraEditors): editors hold an EditValue and show it through a WinForms control.
using System;
using System.Collections;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Mask;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraEditors
{
    /// <summary>Base of the editors: settings (Properties), an EditValue and a hosted WinForms control that shows it.</summary>
    public abstract class BaseEdit : Control, ISupportInitialize
    {
        protected readonly Control Inner;
        protected object editValue;
        protected int updating;
        bool focusing;
        readonly RepositoryItem properties;
        static readonly ErrorProvider errors = new ErrorProvider { BlinkStyle = ErrorBlinkStyle.NeverBlink };

        protected BaseEdit()
        {
            properties = CreateRepositoryItem();
            properties.OwnerEdit = this;
            Inner = CreateInner();
            Inner.Dock = DockStyle.Fill;
            Controls.Add(Inner);
            Inner.KeyDown += (s, e) => { OnKeyDown(e); properties.RaiseKeyDown(this, e); };
            Inner.KeyUp += (s, e) => { OnKeyUp(e); properties.RaiseKeyUp(this, e); };
            Inner.KeyPress += (s, e) => { OnKeyPress(e); properties.RaiseKeyPress(this, e); };
            Inner.Click += (s, e) => { OnClick(e); properties.RaiseClick(this, e); };
            Inner.DoubleClick += (s, e) => { OnDoubleClick(e); properties.RaiseDoubleClick(this, e); };
            Inner.MouseDown += (s, e) => OnMouseDown(e);
            Inner.MouseUp += (s, e) => OnMouseUp(e);
            Inner.MouseClick += (s, e) => OnMouseClick(e);
            Inner.MouseEnter += (s, e) => OnMouseEnter(e);
            Inner.MouseLeave += (s, e) => OnMouseLeave(e);
            Inner.MouseMove += (s, e) => OnMouseMove(e);
            Inner.LostFocus += (s, e) => OnLostFocus(e);
            Inner.TextChanged += (s, e) => OnTextChanged(e);
            // The editor's context menu is the one a right click on its box shows.
            ContextMenuChanged += (s, e) => Inner.ContextMenu = ContextMenu;
            Size = DefaultSize;
        }

        protected abstract Control CreateInner();
        protected virtual RepositoryItem CreateRepositoryItem() { return new RepositoryItem(); }
        protected override Size DefaultSize { get { return new Size(100, 20); } }

        public RepositoryItem Properties { get { return properties; } }
        public virtual string EditorTypeName { get { return GetType().Name; } }
        public event EventHandler EditValueChanged;
        public event ChangingEventHandler EditValueChanging;
        public event EventHandler Modified;
        public bool IsModified { get; set; }
        public bool InplaceType { get { return false; } }
        public BorderStyles BorderStyle { get; set; }
        public LookAndFeel.UserLookAndFeel LookAndFeel { get { return properties.LookAndFeel; } }
        public SuperToolTip SuperTip { get; set; }
        public string ToolTip { get; set; }
        public ToolTipController ToolTipController { get; set; }
        public bool EnterMoveNextControl { get; set; }
        public bool ShowToolTips { get; set; } = true;
        public object MenuManager { get; set; }
        public bool ReadOnly { get { return properties.ReadOnly; } set { properties.ReadOnly = value; } }

        public virtual object EditValue
        {
            get { return editValue; }
            set
            {
                if (Equals(editValue, value) && !(value is DBNull)) { ShowValue(); return; }
                editValue = value;
                ShowValue();
                RaiseEditValueChanged();
            }
        }
        public object OldEditValue { get; private set; }

        /// <summary>Puts EditValue into the hosted control without raising change events back.</summary>
        protected void ShowValue()
        {
            updating++;
            try { ShowValueCore(); } finally { updating--; }
        }
        protected virtual void ShowValueCore() { Inner.Text = DisplayText; }
        protected virtual string DisplayText { get { return properties.GetDisplayText(null, editValue); } }

        /// <summary>A user change of the hosted control: EditValueChanging (may cancel), then EditValueChanged.</summary>
        protected void UserChanged(object newValue)
        {
            if (updating > 0) return;
            var args = new ChangingEventArgs(editValue, newValue);
            if (EditValueChanging != null) EditValueChanging(this, args);
            properties.RaiseEditValueChanging(this, args);
            if (args.Cancel) { ShowValue(); return; }
            OldEditValue = editValue;
            editValue = args.NewValue;
            IsModified = true;
            if (Modified != null) Modified(this, EventArgs.Empty);
            RaiseEditValueChanged();
        }

        protected void RaiseEditValueChanged()
        {
            if (EditValueChanged != null) EditValueChanged(this, EventArgs.Empty);
            properties.RaiseEditValueChanged(this);
        }

        /// <summary>Called when Properties change: read-only state, colors, items, format.</summary>
        internal void PropertiesChanged()
        {
            var tb = Inner as TextBoxBase;
            if (tb != null) tb.ReadOnly = properties.ReadOnly;
            properties.Appearance.ApplyTo(Inner);
            updating++;
            try { ApplyProperties(); } finally { updating--; }
            ShowValue();
        }
        protected virtual void ApplyProperties() { }

        public override string Text
        {
            get { return Inner == null ? base.Text : Inner.Text; }
            set { if (Inner == null) base.Text = value; else SetText(value); }
        }
        protected virtual void SetText(string value) { EditValue = value; }
        public string EditText { get { return Text; } }
        public new bool Focused { get { return Inner.Focused || base.Focused; } }

        string errorText;
        public string ErrorText
        {
            get { return errorText; }
            set { errorText = value; errors.SetError(this, value ?? ""); }
        }

        public virtual void SelectAll() { var tb = Inner as TextBoxBase; if (tb != null) tb.SelectAll(); }
        public virtual void Reset() { EditValue = null; }
        public bool DoValidate() { return Validate(); }
        public new bool Validate() { var e = new CancelEventArgs(); OnValidating(e); if (!e.Cancel) OnValidated(EventArgs.Empty); return !e.Cancel; }
        public void SendKey(object message, KeyPressEventArgs e) { }

        protected override void OnGotFocus(EventArgs e)
        {
            base.OnGotFocus(e);
            if (focusing) return;
            focusing = true;
            try { if (Inner.CanFocus) Inner.Focus(); } finally { focusing = false; }
        }
        protected override void OnEnter(EventArgs e) { base.OnEnter(e); properties.RaiseEnter(this); }
        protected override void OnLeave(EventArgs e) { base.OnLeave(e); properties.RaiseLeave(this); }
        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);
            if (EnterMoveNextControl && e.KeyCode == Keys.Enter && !e.Handled) { var f = FindForm(); if (f != null) f.SelectNextControl(this, true, true, true, true); }
        }

        public void BeginInit() { properties.BeginInit(); }
        public void EndInit() { properties.EndInit(); }
    }

    public class TextEdit : BaseEdit
    {
        protected override Control CreateInner() { var tb = new TextBox { BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle }; tb.TextChanged += (s, e) => TextTyped(); tb.KeyPress += MaskKeyPress; return tb; }
        protected override RepositoryItem CreateRepositoryItem() { return new RepositoryItemTextEdit(); }
        public new RepositoryItemTextEdit Properties { get { return (RepositoryItemTextEdit)base.Properties; } }
        public TextBox MaskBox { get { return Inner as TextBox; } }
        protected virtual void TextTyped() { UserChanged(ParseText(Inner.Text)); }

        /// <summary>Typed text becomes the EditValue; a numeric mask keeps numbers numeric.</summary>
        protected virtual object ParseText(string text)
        {
            if (Properties.Mask.MaskType == MaskType.Numeric)
            {
                decimal d;
                if (string.IsNullOrEmpty(text)) return null;
                return decimal.TryParse(text, NumberStyles.Any, CultureInfo.CurrentCulture, out d) ? (object)d : text;
            }
            return text;
        }

        void MaskKeyPress(object sender, KeyPressEventArgs e)
        {
            if (Properties.Mask.MaskType != MaskType.Numeric || char.IsControl(e.KeyChar)) return;
            if (!char.IsDigit(e.KeyChar) && e.KeyChar != '.' && e.KeyChar != '-' && e.KeyChar != ',') e.Handled = true;
        }

        protected override void ApplyProperties()
        {
            var tb = Inner as TextBox;
            if (tb == null) return;
            tb.MaxLength = Properties.MaxLength > 0 ? Properties.MaxLength : 32767;
            tb.PasswordChar = Properties.PasswordChar;
            tb.UseSystemPasswordChar = Properties.UseSystemPasswordChar;
            tb.CharacterCasing = Properties.CharacterCasing;
            tb.TextAlign = Properties.TextAlignment == HorzAlignment.Far ? HorizontalAlignment.Right : Properties.TextAlignment == HorzAlignment.Center ? HorizontalAlignment.Center : HorizontalAlignment.Left;
        }
        protected override string DisplayText
        {
            get
            {
                if (editValue is string) return (string)editValue;
                return Properties.GetDisplayText(Properties.Mask.UseMaskAsDisplayFormat ? null : Properties.DisplayFormat, editValue);
            }
        }
        public int SelectionStart { get { var tb = Inner as TextBoxBase; return tb == null ? 0 : tb.SelectionStart; } set { var tb = Inner as TextBoxBase; if (tb != null) tb.SelectionStart = value; } }
        public int SelectionLength { get { var tb = Inner as TextBoxBase; return tb == null ? 0 : tb.SelectionLength; } set { var tb = Inner as TextBoxBase; if (tb != null) tb.SelectionLength = value; } }
        public string SelectedText { get { var tb = Inner as TextBoxBase; return tb == null ? "" : tb.SelectedText; } set { var tb = Inner as TextBoxBase; if (tb != null) tb.SelectedText = value; } }
        public void Select(int start, int length) { var tb = Inner as TextBoxBase; if (tb != null) tb.Select(start, length); }
        public void DeselectAll() { var tb = Inner as TextBoxBase; if (tb != null) tb.DeselectAll(); }
        public void ScrollToCaret() { var tb = Inner as TextBoxBase; if (tb != null) tb.ScrollToCaret(); }
        public void Copy() { var tb = Inner as TextBoxBase; if (tb != null) tb.Copy(); }
        public void Paste() { var tb = Inner as TextBoxBase; if (tb != null) tb.Paste(); }
        public void Cut() { var tb = Inner as TextBoxBase; if (tb != null) tb.Cut(); }
        public void Undo() { var tb = Inner as TextBoxBase; if (tb != null) tb.Undo(); }
    }

    public class MemoEdit : TextEdit
    {
        protected override Control CreateInner()
        {
            var tb = (TextBox)base.CreateInner();
            tb.Multiline = true; tb.ScrollBars = ScrollBars.Vertical; tb.AcceptsReturn = true;
            return tb;
        }
        protected override RepositoryItem CreateRepositoryItem() { return new RepositoryItemMemoEdit(); }
        public new RepositoryItemMemoEdit Properties { get { return (RepositoryItemMemoEdit)base.Properties; } }
        protected override Size DefaultSize { get { return new Size(100, 96); } }
        protected override void ApplyProperties()
        {
            base.ApplyProperties();
            var tb = (TextBox)Inner;
            tb.ScrollBars = Properties.ScrollBars; tb.AcceptsReturn = Properties.AcceptsReturn; tb.AcceptsTab = Properties.AcceptsTab; tb.WordWrap = Properties.WordWrap;
        }
        public string[] Lines { get { return ((TextBox)Inner).Lines; } set { EditValue = string.Join(Environment.NewLine, value); } }
    }

    /// <summary>A text editor with buttons at its side; a click raises ButtonClick.</summary>
    public class ButtonEdit : TextEdit
    {
        readonly FlowLayoutPanel buttonPanel;
        public ButtonEdit()
        {
            buttonPanel = new FlowLayoutPanel { Dock = DockStyle.Right, AutoSize = true, WrapContents = false, Margin = Padding.Empty, Padding = Padding.Empty };
            Controls.Add(buttonPanel);
            BuildButtons();
        }
        protected override RepositoryItem CreateRepositoryItem() { return new RepositoryItemButtonEdit(); }
        public new RepositoryItemButtonEdit Properties { get { return (RepositoryItemButtonEdit)base.Properties; } }
        public event ButtonPressedEventHandler ButtonClick, ButtonPressed;
        protected virtual bool OwnsButton(EditorButton b) { return false; }

        void BuildButtons()
        {
            if (buttonPanel == null) return;
            buttonPanel.Controls.Clear();
            foreach (EditorButton b in Properties.Buttons)
            {
                if (!b.Visible || OwnsButton(b)) continue;
                var eb = b;
                var btn = new Button { Text = b.Image == null ? b.Glyph : "", Image = b.Image, Width = b.Width > 0 ? b.Width : 22, Height = 20, Margin = Padding.Empty, Enabled = b.Enabled, FlatStyle = FlatStyle.Flat, TabStop = false };
                btn.Click += (s, e) => PerformClick(eb);
                buttonPanel.Controls.Add(btn);
            }
        }
        /// <summary>Raises the button's click as a user press would.</summary>
        public void PerformClick(EditorButton button)
        {
            if (ButtonPressed != null) ButtonPressed(this, new ButtonPressedEventArgs(button));
            if (ButtonClick != null) ButtonClick(this, new ButtonPressedEventArgs(button));
            Properties.RaiseButtonClick(this, button);
        }
        protected override void ApplyProperties()
        {
            base.ApplyProperties();
            var tb = Inner as TextBox;
            if (tb != null) { tb.ReadOnly = Properties.ReadOnly || Properties.TextEditStyle == TextEditStyles.DisableTextEditor; tb.Visible = Properties.TextEditStyle != TextEditStyles.HideTextEditor; }
            BuildButtons();
        }
    }

    public class PopupBaseEdit : ButtonEdit
    {
        protected override RepositoryItem CreateRepositoryItem() { return new RepositoryItemPopupBase(); }
        public new RepositoryItemPopupBase Properties { get { return (RepositoryItemPopupBase)base.Properties; } }
        protected override bool OwnsButton(EditorButton b) { return b.Kind == ButtonPredefines.Combo || b.Kind == ButtonPredefines.DropDown || b.Kind == ButtonPredefines.Down; }
        public bool IsPopupOpen { get { var cb = Inner as ComboBox; return cb != null && cb.DroppedDown; } }
        public virtual void ShowPopup() { var cb = Inner as ComboBox; if (cb != null) cb.DroppedDown = true; Properties.RaisePopup(this); }
        public virtual void ClosePopup() { var cb = Inner as ComboBox; if (cb != null) cb.DroppedDown = false; }
        public void CancelPopup() { ClosePopup(); }
        public event EventHandler Popup, QueryCloseUp;
        public event CancelEventHandler QueryPopUp;
        public event EventHandler<EventArgs> CloseUp, Closed;
        protected void RaisePopupEvents(bool open)
        {
            if (open) { if (Popup != null) Popup(this, EventArgs.Empty); Properties.RaisePopup(this); }
            else { if (CloseUp != null) CloseUp(this, EventArgs.Empty); if (Closed != null) Closed(this, EventArgs.Empty); }
        }
    }

    /// <summary>A ComboBox over Properties.Items; EditValue is the chosen item or the typed text.</summary>
    public class ComboBoxEdit : PopupBaseEdit
    {
        protected ComboBox Combo { get { return (ComboBox)Inner; } }
        protected override Control CreateInner()
        {
            var cb = new ComboBox { DropDownStyle = ComboBoxStyle.DropDown, FlatStyle = FlatStyle.Standard };
            cb.SelectedIndexChanged += (s, e) => { if (updating == 0) UserChanged(cb.SelectedIndex >= 0 ? cb.SelectedItem : (object)cb.Text); };
            cb.TextChanged += (s, e) => { if (updating == 0 && cb.SelectedIndex < 0 && cb.DropDownStyle == ComboBoxStyle.DropDown) UserChanged(cb.Text); };
            cb.DropDown += (s, e) => RaisePopupEvents(true);
            cb.DropDownClosed += (s, e) => RaisePopupEvents(false);
            return cb;
        }
        protected override RepositoryItem CreateRepositoryItem() { return new RepositoryItemComboBox(); }
        public new RepositoryItemComboBox Properties { get { return (RepositoryItemComboBox)base.Properties; } }
        public event EventHandler SelectedIndexChanged, SelectedValueChanged;
        int lastIndex = -1;
        public ComboBoxEdit()
        {
            EditValueChanged += (s, e) => { int i = SelectedIndex; if (i != lastIndex) { lastIndex = i; OnSelectedIndexChanged(); } };
        }
        void OnSelectedIndexChanged()
        {
            if (SelectedIndexChanged != null) SelectedIndexChanged(this, EventArgs.Empty);
            if (SelectedValueChanged != null) SelectedValueChanged(this, EventArgs.Empty);
            Properties.RaiseSelectedIndexChanged(this);
        }
        protected override void ApplyProperties()
        {
            base.ApplyProperties();
            var cb = Combo;
            cb.DropDownStyle = Properties.TextEditStyle == TextEditStyles.Standard && !Properties.ReadOnly ? ComboBoxStyle.DropDown : ComboBoxStyle.DropDownList;
            cb.Enabled = !Properties.ReadOnly;
            cb.MaxDropDownItems = Math.Max(1, Properties.DropDownRows);
            cb.BeginUpdate();
            cb.Items.Clear();
            foreach (var i in Properties.Items) cb.Items.Add(i);
            cb.EndUpdate();
        }
        protected override void ShowValueCore()
        {
            int i = IndexOf(editValue);
            if (i >= 0) Combo.SelectedIndex = i;
            else { Combo.SelectedIndex = -1; if (Combo.DropDownStyle == ComboBoxStyle.DropDown) Combo.Text = DisplayText; }
        }
        int IndexOf(object v)
        {
            if (v == null) return -1;
            for (int i = 0; i < Properties.Items.Count; i++) if (Equals(Properties.Items[i], v) || Convert.ToString(Properties.Items[i]) == Convert.ToString(v)) return i;
            return -1;
        }
        protected override string DisplayText { get { return editValue == null || editValue is DBNull ? "" : Convert.ToString(editValue); } }
        public int SelectedIndex { get { return IndexOf(editValue); } set { EditValue = value >= 0 && value < Properties.Items.Count ? Properties.Items[value] : null; } }
        public object SelectedItem { get { int i = SelectedIndex; return i < 0 ? null : Properties.Items[i]; } set { EditValue = value; } }
    }

    public class ImageComboBoxEdit : ComboBoxEdit { }

    /// <summary>A drop-down list of the rows of Properties.DataSource; EditValue is the ValueMember of the chosen row.</summary>
    public class LookUpEditBase : PopupBaseEdit
    {
        ComboBox Combo { get { return (ComboBox)Inner; } }
        protected override Control CreateInner()
        {
            var cb = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList };
            cb.SelectedIndexChanged += (s, e) =>
            {
                if (updating > 0 || cb.SelectedIndex < 0) return;
                UserChanged(RepositoryItemLookUpEditBase.Field(((LookUpItem)cb.SelectedItem).Row, Properties.ValueMember));
            };
            cb.DropDown += (s, e) => RaisePopupEvents(true);
            cb.DropDownClosed += (s, e) => RaisePopupEvents(false);
            return cb;
        }
        protected override RepositoryItem CreateRepositoryItem() { return new RepositoryItemLookUpEditBase(); }
        public new RepositoryItemLookUpEditBase Properties { get { return (RepositoryItemLookUpEditBase)base.Properties; } }

        sealed class LookUpItem
        {
            public object Row; public string Text;
            public override string ToString() { return Text; }
        }

        protected override void ApplyProperties()
        {
            base.ApplyProperties();
            var cb = Combo;
            cb.Enabled = true;
            cb.BeginUpdate();
            cb.Items.Clear();
            var l = Properties.List;
            if (l != null) foreach (var r in l) cb.Items.Add(new LookUpItem { Row = r, Text = Convert.ToString(RepositoryItemLookUpEditBase.Field(r, Properties.DisplayMember)) });
            cb.EndUpdate();
        }
        protected override void ShowValueCore()
        {
            int i = Properties.IndexOfKey(editValue);
            if (i >= Combo.Items.Count) { ApplyProperties(); i = Properties.IndexOfKey(editValue); }
            Combo.SelectedIndex = i < Combo.Items.Count ? i : -1;
        }
        protected override string DisplayText { get { return Properties.GetDisplayText(null, editValue); } }
        public override string Text { get { return editValue == null || editValue is DBNull ? "" : DisplayText; } set { var k = Properties.GetKeyValueByDisplayText(value); if (k != null) EditValue = k; } }
        public int ItemIndex { get { return Properties.IndexOfKey(editValue); } set { EditValue = Properties.GetDataSourceValue(Properties.ValueMember, value); } }
        public object GetColumnValue(string fieldName) { return RepositoryItemLookUpEditBase.Field(Properties.GetDataSourceRowByKeyValue(editValue), fieldName); }
        public object GetSelectedDataRow() { return Properties.GetDataSourceRowByKeyValue(editValue); }
        public void RefreshEditValue() { PropertiesChanged(); }
    }

    public class LookUpEdit : LookUpEditBase
    {
        protected override RepositoryItem CreateRepositoryItem() { return new RepositoryItemLookUpEdit(); }
        public new RepositoryItemLookUpEdit Properties { get { return (RepositoryItemLookUpEdit)base.Properties; } }
    }

    public class GridLookUpEditBase : LookUpEditBase
    {
        protected override RepositoryItem CreateRepositoryItem() { return new RepositoryItemGridLookUpEdit(); }
        public new RepositoryItemGridLookUpEditBase Properties { get { return (RepositoryItemGridLookUpEditBase)base.Properties; } }
    }

    public class GridLookUpEdit : GridLookUpEditBase
    {
        public new RepositoryItemGridLookUpEdit Properties { get { return (RepositoryItemGridLookUpEdit)base.Properties; } }
    }

    public class SearchLookUpEdit : GridLookUpEditBase
    {
        protected override RepositoryItem CreateRepositoryItem() { return new RepositoryItemSearchLookUpEdit(); }
        public new RepositoryItemSearchLookUpEdit Properties { get { return (RepositoryItemSearchLookUpEdit)base.Properties; } }
    }

    /// <summary>A DateTimePicker; EditValue is a DateTime or null (shown blank).</summary>
    public class DateEdit : PopupBaseEdit
    {
        DateTimePicker Picker { get { return (DateTimePicker)Inner; } }
        protected override Control CreateInner()
        {
            var p = new DateTimePicker { Format = DateTimePickerFormat.Short };
            p.ValueChanged += (s, e) => { if (updating == 0) { ApplyFormat(true); UserChanged(p.Value); } };
            EditValueChanged += (s, e) => { if (DateTimeChanged != null) DateTimeChanged(this, EventArgs.Empty); };
            p.DropDown += (s, e) => RaisePopupEvents(true);
            p.CloseUp += (s, e) => RaisePopupEvents(false);
            p.KeyDown += (s, e) => { if ((e.KeyCode == Keys.Delete || e.KeyCode == Keys.Back) && !Properties.ReadOnly) { EditValue = null; e.Handled = true; } };
            return p;
        }
        protected override RepositoryItem CreateRepositoryItem() { return new RepositoryItemDateEdit(); }
        public new RepositoryItemDateEdit Properties { get { return (RepositoryItemDateEdit)base.Properties; } }
        public event EventHandler DateTimeChanged;
        string Format
        {
            get
            {
                string f = !string.IsNullOrEmpty(Properties.Mask.EditMask) ? Properties.Mask.EditMask : Properties.DisplayFormat.FormatString;
                if (string.IsNullOrEmpty(f) || f == "d") return null;
                if (f == "g") return CultureInfo.CurrentCulture.DateTimeFormat.ShortDatePattern + " " + CultureInfo.CurrentCulture.DateTimeFormat.ShortTimePattern;
                if (f == "G") return CultureInfo.CurrentCulture.DateTimeFormat.ShortDatePattern + " " + CultureInfo.CurrentCulture.DateTimeFormat.LongTimePattern;
                return f.Length == 1 ? null : f;
            }
        }
        void ApplyFormat(bool hasValue)
        {
            var p = Picker;
            if (!hasValue) { p.Format = DateTimePickerFormat.Custom; p.CustomFormat = " "; return; }
            string f = Format;
            if (f == null) p.Format = DateTimePickerFormat.Short;
            else { p.Format = DateTimePickerFormat.Custom; p.CustomFormat = f; }
        }
        protected override void ApplyProperties()
        {
            Picker.Enabled = !Properties.ReadOnly;
            if (Properties.MinValue > DateTimePicker.MinimumDateTime) Picker.MinDate = Properties.MinValue;
            if (Properties.MaxValue > DateTime.MinValue) Picker.MaxDate = Properties.MaxValue;
        }
        protected override void ShowValueCore()
        {
            DateTime d;
            bool has = TryDate(editValue, out d);
            ApplyFormat(has);
            if (has && d >= Picker.MinDate && d <= Picker.MaxDate) Picker.Value = d;
        }
        static bool TryDate(object v, out DateTime d)
        {
            d = DateTime.MinValue;
            if (v is DateTime) { d = (DateTime)v; return d != DateTime.MinValue; }
            return v != null && !(v is DBNull) && DateTime.TryParse(Convert.ToString(v), out d);
        }
        protected override string DisplayText { get { return Properties.GetDisplayText(null, editValue); } }
        public override string Text { get { DateTime d; return TryDate(editValue, out d) ? (Format == null ? d.ToShortDateString() : d.ToString(Format)) : ""; } set { DateTime d; EditValue = DateTime.TryParse(value, out d) ? (object)d : null; } }
        public DateTime DateTime { get { DateTime d; return TryDate(editValue, out d) ? d : DateTime.MinValue; } set { EditValue = value; } }
    }

    /// <summary>A CheckBox; EditValue is Properties.ValueChecked/ValueUnchecked (true/false by default).</summary>
    public class CheckEdit : BaseEdit
    {
        CheckBox Box { get { return (CheckBox)Inner; } }
        public CheckEdit()
        {
            editValue = false;
            EditValueChanged += (s, e) =>
            {
                if (CheckedChanged != null) CheckedChanged(this, EventArgs.Empty);
                if (CheckStateChanged != null) CheckStateChanged(this, EventArgs.Empty);
                Properties.RaiseCheckedChanged(this);
            };
        }
        protected override Control CreateInner()
        {
            var cb = new CheckBox { AutoSize = false };
            cb.CheckStateChanged += (s, e) =>
            {
                if (updating > 0) return;
                UserChanged(cb.CheckState == CheckState.Checked ? Properties.ValueChecked : cb.CheckState == CheckState.Indeterminate ? Properties.ValueGrayed : Properties.ValueUnchecked);
            };
            return cb;
        }
        protected override RepositoryItem CreateRepositoryItem() { return new RepositoryItemCheckEdit(); }
        public new RepositoryItemCheckEdit Properties { get { return (RepositoryItemCheckEdit)base.Properties; } }
        public event EventHandler CheckedChanged, CheckStateChanged;
        protected override void ApplyProperties()
        {
            Box.Text = Properties.Caption;
            Box.ThreeState = Properties.AllowGrayed;
            Box.AutoCheck = !Properties.ReadOnly;
        }
        protected override void ShowValueCore() { Box.CheckState = State(editValue); }
        CheckState State(object v)
        {
            if (v == null || v is DBNull) return Properties.AllowGrayed ? CheckState.Indeterminate : CheckState.Unchecked;
            if (Equals(v, Properties.ValueChecked) || Convert.ToString(v) == Convert.ToString(Properties.ValueChecked)) return CheckState.Checked;
            if (Properties.AllowGrayed && Equals(v, Properties.ValueGrayed)) return CheckState.Indeterminate;
            return XtraGrid.Views.Base.ColumnView.IsChecked(null, v) && Properties.ValueChecked is bool ? CheckState.Checked : CheckState.Unchecked;
        }
        public bool Checked
        {
            get { return State(editValue) == CheckState.Checked; }
            set { if (value == Checked) return; EditValue = value ? Properties.ValueChecked : Properties.ValueUnchecked; }
        }
        public CheckState CheckState
        {
            get { return State(editValue); }
            set { Checked = value == CheckState.Checked; }
        }
        public override string Text { get { return Properties.Caption; } set { Properties.Caption = value; } }
        protected override Size DefaultSize { get { return new Size(75, 19); } }
    }

    public class PictureEdit : BaseEdit
    {
        PictureBox Box { get { return (PictureBox)Inner; } }
        protected override Control CreateInner() { return new PictureBox { SizeMode = PictureBoxSizeMode.Normal }; }
        protected override RepositoryItem CreateRepositoryItem() { return new RepositoryItemPictureEdit(); }
        public new RepositoryItemPictureEdit Properties { get { return (RepositoryItemPictureEdit)base.Properties; } }
        protected override void ApplyProperties()
        {
            var m = Properties.SizeMode;
            Box.SizeMode = m == PictureSizeMode.Stretch ? PictureBoxSizeMode.StretchImage : m == PictureSizeMode.Zoom || m == PictureSizeMode.Squeeze ? PictureBoxSizeMode.Zoom : PictureBoxSizeMode.Normal;
        }
        protected override void ShowValueCore() { Box.Image = ToImage(editValue); }
        static Image ToImage(object v)
        {
            if (v is Image) return (Image)v;
            var bytes = v as byte[];
            if (bytes == null || bytes.Length == 0) return null;
            try { return Image.FromStream(new MemoryStream(bytes)); } catch (ArgumentException) { return null; }
        }
        public Image Image { get { return Box.Image; } set { EditValue = value; } }
        /// <summary>Loads the picture at the URL or path in the background; it becomes the EditValue when loaded.</summary>
        public void LoadAsync(string url)
        {
            AsyncCompletedEventHandler done = null;
            done = (s, e) => { Box.LoadCompleted -= done; if (e.Error == null && !e.Cancelled) { editValue = Box.Image; RaiseEditValueChanged(); } };
            Box.LoadCompleted += done;
            Box.LoadAsync(url);
        }
        public void LoadImage()
        {
            using (var d = new OpenFileDialog { Filter = "Images|*.bmp;*.jpg;*.jpeg;*.gif;*.png|All|*.*" })
                if (d.ShowDialog() == DialogResult.OK) EditValue = File.ReadAllBytes(d.FileName);
        }
        protected override Size DefaultSize { get { return new Size(100, 96); } }
    }

    public class RadioGroup : BaseEdit
    {
        FlowLayoutPanel Panel { get { return (FlowLayoutPanel)Inner; } }
        protected override Control CreateInner() { return new FlowLayoutPanel { WrapContents = true }; }
        protected override RepositoryItem CreateRepositoryItem() { return new RepositoryItemRadioGroup(); }
        public new RepositoryItemRadioGroup Properties { get { return (RepositoryItemRadioGroup)base.Properties; } }
        public event EventHandler SelectedIndexChanged;
        protected override void ApplyProperties()
        {
            Panel.Controls.Clear();
            for (int i = 0; i < Properties.Items.Count; i++)
            {
                var item = Properties.Items[i];
                var rb = new RadioButton { Text = item.Description, AutoSize = true, Enabled = item.Enabled && !Properties.ReadOnly, Tag = item };
                rb.CheckedChanged += (s, e) =>
                {
                    if (updating > 0 || !rb.Checked) return;
                    UserChanged(item.Value);
                    if (SelectedIndexChanged != null) SelectedIndexChanged(this, EventArgs.Empty);
                    Properties.RaiseSelectedIndexChanged(this);
                };
                Panel.Controls.Add(rb);
            }
        }
        protected override void ShowValueCore()
        {
            int idx = Properties.Items.GetItemIndexByValue(editValue);
            for (int i = 0; i < Panel.Controls.Count; i++) ((RadioButton)Panel.Controls[i]).Checked = i == idx;
        }
        public int SelectedIndex
        {
            get { return Properties.Items.GetItemIndexByValue(editValue); }
            set { EditValue = value >= 0 && value < Properties.Items.Count ? Properties.Items[value].Value : null; if (SelectedIndexChanged != null) SelectedIndexChanged(this, EventArgs.Empty); }
        }
    }

    /// <summary>A text box listing the checked items, with a drop-down of check boxes; EditValue is the checked values joined by the separator.</summary>
    public class CheckedComboBoxEdit : PopupBaseEdit
    {
        readonly ToolStripDropDown drop = new ToolStripDropDown { AutoClose = true };
        readonly CheckedListBox list = new CheckedListBox { CheckOnClick = true, BorderStyle = System.Windows.Forms.BorderStyle.None };
        public CheckedComboBoxEdit()
        {
            var arrow = new Button { Text = "\u25bc", Dock = DockStyle.Right, Width = 20, FlatStyle = FlatStyle.Flat, TabStop = false };
            arrow.Click += (s, e) => ShowPopup();
            Controls.Add(arrow);
            drop.Items.Add(new ToolStripControlHost(list) { AutoSize = false, Size = new Size(200, 150) });
            list.ItemCheck += (s, e) => BeginInvokeIfCreated(TakeChecks);
            drop.Closed += (s, e) => RaisePopupEvents(false);
        }
        void BeginInvokeIfCreated(Action a) { if (IsHandleCreated) BeginInvoke(a); else a(); }
        protected override Control CreateInner() { var tb = new TextBox { ReadOnly = true, BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle }; return tb; }
        protected override void TextTyped() { }
        protected override RepositoryItem CreateRepositoryItem() { return new RepositoryItemCheckedComboBoxEdit(); }
        public new RepositoryItemCheckedComboBoxEdit Properties { get { return (RepositoryItemCheckedComboBoxEdit)base.Properties; } }
        string Sep { get { return Properties.SeparatorChar + " "; } }

        public override void ShowPopup()
        {
            updating++;
            list.Items.Clear();
            foreach (CheckedListBoxItem i in Properties.Items) list.Items.Add(i, i.CheckState == CheckState.Checked);
            updating--;
            ((ToolStripControlHost)drop.Items[0]).Size = new Size(Math.Max(Width, 120), Math.Min(20 + 17 * Math.Max(1, list.Items.Count), 17 * Properties.DropDownRows + 20));
            drop.Show(this, new Point(0, Height));
            RaisePopupEvents(true);
        }
        public override void ClosePopup() { drop.Close(); }
        /// <summary>Items added already checked give the edit value while it is empty (the edit value follows the checked items;
        /// with items and none checked it is "").</summary>
        protected override void ApplyProperties()
        {
            if (editValue != null && Convert.ToString(editValue) != "") return;
            var vals = Properties.Items.GetCheckedValues();
            if (vals.Length > 0) editValue = string.Join(Sep, vals.Select(x => Convert.ToString(x)).ToArray());
            else if (editValue == null && Properties.Items.Count > 0) editValue = "";
        }

        void TakeChecks()
        {
            if (updating > 0) return;
            for (int i = 0; i < list.Items.Count; i++) ((CheckedListBoxItem)list.Items[i]).CheckState = list.GetItemChecked(i) ? CheckState.Checked : CheckState.Unchecked;
            var vals = Properties.Items.GetCheckedValues();
            object v = vals.Length == 0 ? "" : string.Join(Sep, vals.Select(x => Convert.ToString(x)).ToArray());
            UserChanged(v);
            ShowValue();
        }
        protected override void ShowValueCore()
        {
            var vals = Convert.ToString(editValue).Split(Properties.SeparatorChar).Select(x => x.Trim()).Where(x => x.Length > 0).ToList();
            foreach (CheckedListBoxItem i in Properties.Items) i.CheckState = vals.Contains(Convert.ToString(i.Value)) ? CheckState.Checked : CheckState.Unchecked;
            Inner.Text = string.Join(Sep, Properties.Items.Cast<CheckedListBoxItem>().Where(i => i.CheckState == CheckState.Checked).Select(i => i.ToString()).ToArray());
        }
        public void SetEditValue(object value) { EditValue = value; }
        public void RefreshEditValue() { ShowValue(); }
        public void CheckAll() { foreach (CheckedListBoxItem i in Properties.Items) i.CheckState = CheckState.Checked; EditValue = string.Join(Sep, Properties.Items.GetCheckedValues().Select(x => Convert.ToString(x)).ToArray()); }
    }

    public class MarqueeProgressBarControl : BaseEdit
    {
        protected override Control CreateInner() { return new ProgressBar { Style = ProgressBarStyle.Marquee, MarqueeAnimationSpeed = 100 }; }
        protected override RepositoryItem CreateRepositoryItem() { return new RepositoryItemMarqueeProgressBar(); }
        public new RepositoryItemMarqueeProgressBar Properties { get { return (RepositoryItemMarqueeProgressBar)base.Properties; } }
        protected override void ApplyProperties() { ((ProgressBar)Inner).MarqueeAnimationSpeed = Properties.Stopped ? 0 : Properties.MarqueeAnimationSpeed; }
        protected override void ShowValueCore() { }
        public override string Text { get { return base.Text; } set { } }
    }

    public class ListBoxControl : ListBox, ISupportInitialize
    {
        public void BeginInit() { }
        public void EndInit() { }
        public BorderStyles BorderStyle2 { get; set; }
        public AppearanceObject Appearance { get; } = new AppearanceObject();
        public int HotTrackItems { get; set; }
        /// <summary>The text of the selected item; as DevExpress's list box has its first item focused (selected) once items are listed, the first item's when none was picked.</summary>
        public override string Text { get { return SelectedIndex < 0 && Items.Count > 0 ? GetItemText(Items[0]) : base.Text; } }
    }

    public class CheckedListBoxControl : CheckedListBox, ISupportInitialize
    {
        public void BeginInit() { }
        public void EndInit() { }
        public CheckedListBoxControl() { CheckOnClick = true; }
        public new CheckedListBoxItemCollection Items { get; } = new CheckedListBoxItemCollection();
        public void CheckAll() { for (int i = 0; i < base.Items.Count; i++) SetItemChecked(i, true); }
        public void UnCheckAll() { for (int i = 0; i < base.Items.Count; i++) SetItemChecked(i, false); }
        /// <summary>The values of the checked items: bound to a DataSource, each item's ValueMember field; otherwise the items.</summary>
        public new ArrayList CheckedItems
        {
            get
            {
                var values = new ArrayList();
                foreach (object item in base.CheckedItems)
                    values.Add(DataSource != null && !string.IsNullOrEmpty(ValueMember) ? FilterItemOnProperty(item, ValueMember) : item);
                return values;
            }
        }
    }

    public enum LabelAutoSizeMode { Default, None, Horizontal, Vertical }
    public enum LineOrientation { Default, Horizontal, Vertical }

    public class LabelControl : Label
    {
        LabelAutoSizeMode mode;
        public LabelControl()
        {
            AutoSize = true;
            Appearance = new AppearanceObject();
            Appearance.Changed += (s, e) => { Appearance.ApplyTo(this); TextAlign = Appearance.TextOptions.ToAlignment(ContentAlignment.TopLeft); };
        }
        public AppearanceObject Appearance { get; private set; }
        BorderStyles borderStyle = BorderStyles.Default;
        public new BorderStyles BorderStyle
        {
            get { return borderStyle; }
            set { borderStyle = value; base.BorderStyle = value == BorderStyles.NoBorder || value == BorderStyles.Default ? System.Windows.Forms.BorderStyle.None : value == BorderStyles.Style3D ? System.Windows.Forms.BorderStyle.Fixed3D : System.Windows.Forms.BorderStyle.FixedSingle; }
        }
        public LabelAutoSizeMode AutoSizeMode
        {
            get { return mode; }
            set { mode = value; AutoSize = value == LabelAutoSizeMode.Default || value == LabelAutoSizeMode.Horizontal; }
        }
        public bool LineVisible { get; set; }
        public LineOrientation LineOrientation { get; set; }
        public bool AllowHtmlString { get; set; }
        public bool UseMnemonic2 { get; set; }
        public LookAndFeel.UserLookAndFeel LookAndFeel { get; } = new LookAndFeel.UserLookAndFeel();
        public SuperToolTip SuperTip { get; set; }
        public string ToolTip { get; set; }
        protected override void OnTextChanged(EventArgs e)
        {
            base.OnTextChanged(e);
            if (mode == LabelAutoSizeMode.Vertical && Width > 0) Height = TextRenderer.MeasureText(Text, Font, new Size(Width, 0), TextFormatFlags.WordBreak).Height + 2;
        }
    }

    public enum ImageLocation { Default, TopCenter, TopLeft, TopRight, MiddleCenter, MiddleLeft, MiddleRight, BottomCenter, BottomLeft, BottomRight }

    public class SimpleButton : Button
    {
        ImageLocation imageLocation;
        public SimpleButton()
        {
            Appearance = new AppearanceObject();
            Appearance.Changed += (s, e) => Appearance.ApplyTo(this);
            UseVisualStyleBackColor = true;
            // Mono's Button draws its caption only where a whole line fits inside its 4 px margins (none on a 20 px
            // high button); the DevExpress button always draws it, so the line limit (TextBoxControl) is taken off.
            var flags = typeof(ButtonBase).GetField("text_format_flags", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);
            if (flags != null) flags.SetValue(this, (TextFormatFlags)flags.GetValue(this) & ~TextFormatFlags.TextBoxControl);
        }
        public AppearanceObject Appearance { get; private set; }
        public LookAndFeel.UserLookAndFeel LookAndFeel { get; } = new LookAndFeel.UserLookAndFeel();
        public BorderStyles ButtonStyle { get; set; }
        public bool AllowFocus { get { return TabStop; } set { TabStop = value; SetStyle(ControlStyles.Selectable, value); } }
        public SuperToolTip SuperTip { get; set; }
        public string ToolTip { get; set; }
        public ImageLocation ImageLocation
        {
            get { return imageLocation; }
            set
            {
                imageLocation = value;
                TextImageRelation = value == ImageLocation.TopCenter ? TextImageRelation.ImageAboveText : value == ImageLocation.BottomCenter ? TextImageRelation.TextAboveImage
                    : value == ImageLocation.MiddleRight ? TextImageRelation.TextBeforeImage : value == ImageLocation.MiddleCenter ? TextImageRelation.Overlay : TextImageRelation.ImageBeforeText;
            }
        }
    }

    public class PanelControl : Panel, ISupportInitialize
    {
        public PanelControl()
        {
            Appearance = new AppearanceObject();
            Appearance.Changed += (s, e) => Appearance.ApplyTo(this);
            BorderStyle = BorderStyles.Default;
        }
        BorderStyles borderStyle;
        public new BorderStyles BorderStyle
        {
            get { return borderStyle; }
            set { borderStyle = value; base.BorderStyle = value == BorderStyles.NoBorder ? System.Windows.Forms.BorderStyle.None : value == BorderStyles.Style3D ? System.Windows.Forms.BorderStyle.Fixed3D : System.Windows.Forms.BorderStyle.FixedSingle; }
        }
        public AppearanceObject Appearance { get; private set; }
        public LookAndFeel.UserLookAndFeel LookAndFeel { get; } = new LookAndFeel.UserLookAndFeel();
        public Image ContentImage { get; set; }
        public void BeginInit() { }
        public void EndInit() { }
    }

    /// <summary>A panel with its caption (Text) drawn across the top.</summary>
    public class GroupControl : PanelControl
    {
        bool showCaption = true;
        public GroupControl()
        {
            AppearanceCaption = new AppearanceObject();
            AppearanceCaption.Changed += (s, e) => Invalidate();
            SetStyle(ControlStyles.ResizeRedraw, true);
        }
        public AppearanceObject AppearanceCaption { get; private set; }
        public bool ShowCaption { get { return showCaption; } set { showCaption = value; PerformLayout(); Invalidate(); } }
        public Locations CaptionLocation { get; set; }
        public bool UseDisabledStatePainter { get; set; } = true;
        public bool FireScrollEventOnMouseWheel { get; set; }
        int CaptionHeight { get { return showCaption ? Font.Height + 6 : 0; } }
        public override Rectangle DisplayRectangle
        {
            get { var r = base.DisplayRectangle; return new Rectangle(r.X, r.Y + CaptionHeight, r.Width, Math.Max(0, r.Height - CaptionHeight)); }
        }
        protected override void OnTextChanged(EventArgs e) { base.OnTextChanged(e); Invalidate(); }
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            if (!showCaption) return;
            var r = new Rectangle(0, 0, Width, CaptionHeight);
            using (var b = new SolidBrush(AppearanceCaption.BackColor.IsEmpty ? SystemColors.ControlLight : AppearanceCaption.BackColor)) e.Graphics.FillRectangle(b, r);
            TextRenderer.DrawText(e.Graphics, Text, AppearanceCaption.Font ?? Font, new Rectangle(4, 0, Width - 8, CaptionHeight),
                AppearanceCaption.ForeColor.IsEmpty ? ForeColor : AppearanceCaption.ForeColor, TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis);
        }
    }
    public enum Locations { Default, Top, Bottom, Left, Right }

    public class PopupContainerControl : PanelControl { }
    public class XtraScrollableControl : ScrollableControl { }

    public class SplitGroupPanel : PanelControl
    {
        public SplitGroupPanel() { BorderStyle = BorderStyles.NoBorder; }
        public bool ShowCaption { get; set; }
        public int MinSize { get; set; }
    }

    public enum SplitFixedPanel { None, Panel1, Panel2 }
    public enum SplitPanelVisibility { Both, Panel1, Panel2 }

    /// <summary>Two panels with a splitter between them, side by side (Horizontal) or stacked.</summary>
    public class SplitContainerControl : Control, ISupportInitialize
    {
        readonly Splitter splitter = new Splitter();
        bool horizontal = true;
        SplitFixedPanel fixedPanel = SplitFixedPanel.Panel1;
        SplitPanelVisibility visibility;
        int position = 100;
        bool collapsed;

        public SplitContainerControl()
        {
            Panel1 = new SplitGroupPanel();
            Panel2 = new SplitGroupPanel();
            splitter.SplitterMoved += (s, e) => { position = FixedSize(); OnSplitterPositionChanged(); if (SplitterMoved != null) SplitterMoved(this, EventArgs.Empty); };
            // A double click on the splitter bar is the control's DoubleClick (the bar is part of the control).
            splitter.DoubleClick += (s, e) => OnDoubleClick(e);
            Arrange();
        }
        public SplitGroupPanel Panel1 { get; private set; }
        public SplitGroupPanel Panel2 { get; private set; }
        public event EventHandler SplitterPositionChanged, SplitterMoved, SplitGroupPanelCollapsed;
        public bool Horizontal { get { return horizontal; } set { horizontal = value; Arrange(); } }
        public SplitFixedPanel FixedPanel { get { return fixedPanel; } set { fixedPanel = value; Arrange(); } }
        public SplitPanelVisibility PanelVisibility { get { return visibility; } set { visibility = value; Arrange(); } }
        public int SplitterPosition { get { return position; } set { if (position == value) return; position = value; Arrange(); OnSplitterPositionChanged(); } }
        protected virtual void OnSplitterPositionChanged() { if (SplitterPositionChanged != null) SplitterPositionChanged(this, EventArgs.Empty); }
        public bool IsSplitterFixed { get { return !splitter.Enabled; } set { splitter.Enabled = !value; } }
        public SplitFixedPanel CollapsePanel { get; set; }
        public bool Collapsed { get { return collapsed; } set { collapsed = value; if (SplitGroupPanelCollapsed != null) SplitGroupPanelCollapsed(this, EventArgs.Empty); Arrange(); } }
        public bool ShowCaption { get; set; }
        public LookAndFeel.UserLookAndFeel LookAndFeel { get; } = new LookAndFeel.UserLookAndFeel();
        public BorderStyles BorderStyle { get; set; }
        public Rectangle SplitterBounds { get { return splitter.Bounds; } }
        public void SwapPanels() { var p = Panel1; Panel1 = Panel2; Panel2 = p; Arrange(); }

        int FixedSize() { var p = fixedPanel == SplitFixedPanel.Panel2 ? Panel2 : Panel1; return horizontal ? p.Width : p.Height; }

        void Arrange()
        {
            SuspendLayout();
            Controls.Clear();
            bool fixed2 = fixedPanel == SplitFixedPanel.Panel2;
            var sized = fixed2 ? Panel2 : Panel1;
            var fill = fixed2 ? Panel1 : Panel2;
            var dock = horizontal ? (fixed2 ? DockStyle.Right : DockStyle.Left) : (fixed2 ? DockStyle.Bottom : DockStyle.Top);
            bool show1 = visibility != SplitPanelVisibility.Panel2 && !(collapsed && CollapsePanel == SplitFixedPanel.Panel1);
            bool show2 = visibility != SplitPanelVisibility.Panel1 && !(collapsed && CollapsePanel == SplitFixedPanel.Panel2);
            fill.Dock = DockStyle.Fill;
            sized.Dock = dock;
            if (horizontal) sized.Width = position; else sized.Height = position;
            splitter.Dock = dock;
            Panel1.Visible = show1; Panel2.Visible = show2;
            splitter.Visible = show1 && show2;
            if (!show1 && !show2) { }
            else if (!(fixed2 ? show2 : show1)) fill.Dock = DockStyle.Fill;
            else if (!(fixed2 ? show1 : show2)) sized.Dock = DockStyle.Fill;
            Controls.Add(fill);
            Controls.Add(splitter);
            Controls.Add(sized);
            ResumeLayout(true);
        }

        public void BeginInit() { }
        public void EndInit() { Arrange(); }
    }

    public class SplitterControl : Splitter { }

    public class XtraForm : Form
    {
        public LookAndFeel.UserLookAndFeel LookAndFeel { get; } = new LookAndFeel.UserLookAndFeel();
        public AppearanceObject Appearance { get; } = new AppearanceObject();
        public bool AllowFormSkin { get; set; }
    }

    public class XtraUserControl : UserControl
    {
        public LookAndFeel.UserLookAndFeel LookAndFeel { get; } = new LookAndFeel.UserLookAndFeel();
        public AppearanceObject Appearance { get; } = new AppearanceObject();
    }

    public static class XtraMessageBox
    {
        public static DialogResult Show(string text) { return MessageBox.Show(text); }
        public static DialogResult Show(string text, string caption) { return MessageBox.Show(text, caption); }
        public static DialogResult Show(string text, string caption, MessageBoxButtons buttons) { return MessageBox.Show(text, caption, buttons); }
        public static DialogResult Show(string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon) { return MessageBox.Show(text, caption, buttons, icon); }
        public static DialogResult Show(string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon, MessageBoxDefaultButton defaultButton) { return MessageBox.Show(text, caption, buttons, icon, defaultButton); }
        public static DialogResult Show(IWin32Window owner, string text) { return MessageBox.Show(owner, text); }
        public static DialogResult Show(IWin32Window owner, string text, string caption) { return MessageBox.Show(owner, text, caption); }
        public static DialogResult Show(IWin32Window owner, string text, string caption, MessageBoxButtons buttons) { return MessageBox.Show(owner, text, caption, buttons); }
        public static DialogResult Show(IWin32Window owner, string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon) { return MessageBox.Show(owner, text, caption, buttons, icon); }
        public static DialogResult Show(IWin32Window owner, string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon, MessageBoxDefaultButton defaultButton) { return MessageBox.Show(owner, text, caption, buttons, icon, defaultButton); }
    }
}

namespace DevExpress.XtraEditors.DXErrorProvider
{
    public enum ErrorType { Default, Information, Warning, Critical, User1, User2, User3, User4, User5, User6, User7, User8, User9, None }

    /// <summary>An ErrorProvider that also keeps each control's error type.</summary>
    public class DXErrorProvider : Component
    {
        readonly ErrorProvider provider = new ErrorProvider { BlinkStyle = ErrorBlinkStyle.NeverBlink };
        readonly System.Collections.Generic.Dictionary<Control, ErrorType> types = new System.Collections.Generic.Dictionary<Control, ErrorType>();
        public DXErrorProvider() { }
        public DXErrorProvider(IContainer container) { container.Add(this); }
        public DXErrorProvider(ContainerControl parent) { ContainerControl = parent; }
        public ContainerControl ContainerControl { get { return provider.ContainerControl; } set { provider.ContainerControl = value; } }
        public bool HasErrors { get { return types.Count > 0; } }
        public void SetError(Control control, string errorText) { SetError(control, errorText, ErrorType.Default); }
        public void SetError(Control control, string errorText, ErrorType errorType)
        {
            provider.SetError(control, errorText ?? "");
            if (string.IsNullOrEmpty(errorText)) types.Remove(control); else types[control] = errorType;
        }
        public string GetError(Control control) { return provider.GetError(control); }
        public ErrorType GetErrorType(Control control) { ErrorType t; return types.TryGetValue(control, out t) ? t : ErrorType.None; }
        public void ClearErrors() { provider.Clear(); types.Clear(); }
        public Control[] GetControlsWithError() { return types.Keys.ToArray(); }
        protected override void Dispose(bool disposing) { if (disposing) provider.Dispose(); base.Dispose(disposing); }
    }
}
