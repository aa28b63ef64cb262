// Stand-in for DevExpress XtraEditors (commercial, not served here): the editors the plug-in
// uses, built on plain Windows Forms controls (CheckBox, TextBox + Buttons, ComboBox,
// NumericUpDown, a CheckedListBox drop-down).
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraEditors;

public enum ImageLocation
{
    MiddleCenter
}

/// <summary>A check box whose text is Properties.Caption.</summary>
public class CheckEdit : CheckBox
{
    public CheckEdit() => Properties.Changed = () => Text = Properties.Caption;

    public RepositoryItemCheckEdit Properties { get; } = new RepositoryItemCheckEdit();

    public object EditValue
    {
        get => Checked;
        set => Checked = value != null && Convert.ToBoolean(value);
    }
}

/// <summary>
/// A text box with the buttons of Properties.Buttons at its side. Clicking one (or PerformClick)
/// raises ButtonClick; Text, TextChanged, KeyUp and drag and drop are the text box's.
/// </summary>
public class ButtonEdit : UserControl
{
    private readonly TextBox box = new TextBox { Dock = DockStyle.Fill };
    private readonly List<Button> buttons = new List<Button>();

    public ButtonEdit()
    {
        Properties = CreateProperties();
        Properties.Changed = ApplyProperties;
        box.TextChanged += (s, e) => OnTextChanged(e);
        box.KeyUp += (s, e) =>
        {
            Properties.RaiseKeyUp(this, e);
            OnKeyUp(e);
        };
        box.DragEnter += (s, e) => OnDragEnter(e);
        box.DragOver += (s, e) => OnDragOver(e);
        box.DragDrop += (s, e) => OnDragDrop(e);
        Controls.Add(box);
        Size = new Size(100, 20);
    }

    public event ButtonPressedEventHandler ButtonClick;

    public RepositoryItemButtonEdit Properties { get; }

    public ToolTipController ToolTipController { get; set; }

    [Browsable(true)]
    public override string Text
    {
        get => box.Text;
        set => box.Text = value;
    }

    public override bool AllowDrop
    {
        get => base.AllowDrop;
        set => base.AllowDrop = box.AllowDrop = value;
    }

    public new bool Focus() => box.Focus();

    /// <summary>Does what a click on the button does.</summary>
    public void PerformClick(EditorButton button) => OnClickButton(button);

    protected virtual RepositoryItemButtonEdit CreateProperties() => new RepositoryItemButtonEdit();

    protected virtual void OnClickButton(EditorButton button) => ButtonClick?.Invoke(this, new ButtonPressedEventArgs(button));

    private void ApplyProperties()
    {
        box.MaxLength = Properties.MaxLength > 0 ? Properties.MaxLength : 32767;
        box.ReadOnly = Properties.TextEditStyle != TextEditStyles.Standard;
        foreach (var button in buttons)
        {
            Controls.Remove(button);
            button.Dispose();
        }

        buttons.Clear();
        foreach (var editorButton in Properties.Buttons)
        {
            var button = new Button
            {
                Text = editorButton.Kind == ButtonPredefines.Ellipsis ? "..." : "\u25BC",
                Width = 22,
                Dock = DockStyle.Right,
                TabStop = false,
                Padding = Padding.Empty,
                Font = new Font(FontFamily.GenericSansSerif, 7f),
                Tag = editorButton,
            };
            button.Click += (s, e) => PerformClick((EditorButton)((Control)s).Tag);
            Controls.Add(button);
            buttons.Add(button);
        }

        // The text box fills what the docked buttons leave.
        box.BringToFront();
    }
}

/// <summary>
/// A ButtonEdit whose Combo button opens a drop-down (after ButtonClick); QueryPopUp comes first
/// and can cancel it.
/// </summary>
public abstract class PopupBaseEdit : ButtonEdit
{
    public event CancelEventHandler QueryPopUp;

    protected abstract Control CreatePopupContent();

    protected virtual void OnPopupClosed(Control content)
    {
    }

    protected override void OnClickButton(EditorButton button)
    {
        base.OnClickButton(button);
        if (button.Kind == ButtonPredefines.Combo)
        {
            ShowPopup();
        }
    }

    private void ShowPopup()
    {
        var args = new CancelEventArgs();
        QueryPopUp?.Invoke(this, args);
        if (args.Cancel)
        {
            return;
        }

        var settings = Properties as RepositoryItemPopupBase;
        var size = settings == null || settings.PopupFormSize.IsEmpty ? new Size(Width, 150) : settings.PopupFormSize;
        Control content = CreatePopupContent();
        content.Size = size;
        content.Font = Font;
        var popup = new ToolStripDropDown { Padding = Padding.Empty };
        popup.Items.Add(new ToolStripControlHost(content) { AutoSize = false, Size = size, Margin = Padding.Empty, Padding = Padding.Empty });
        popup.Closed += (s, e) => OnPopupClosed(content);
        popup.Show(this, new Point(0, Height));
    }
}

/// <summary>
/// A text box plus a drop-down of checkable items. Whenever the items or their check states
/// change, the text becomes the checked values joined by ", " (Properties.GetCheckedItems()).
/// </summary>
public class CheckedComboBoxEdit : PopupBaseEdit
{
    public CheckedComboBoxEdit() => Properties.Items.Changed = () => Text = Properties.GetCheckedItems().ToString();

    public new RepositoryItemCheckedComboBoxEdit Properties => (RepositoryItemCheckedComboBoxEdit)base.Properties;

    protected override RepositoryItemButtonEdit CreateProperties() => new RepositoryItemCheckedComboBoxEdit();

    protected override Control CreatePopupContent()
    {
        var list = new CheckedListBox { CheckOnClick = true, IntegralHeight = false };
        foreach (var item in Properties.Items)
        {
            list.Items.Add(item, item.CheckState);
        }

        list.ItemCheck += (s, e) => Properties.Items[e.Index].CheckState = e.NewValue;
        return list;
    }
}

/// <summary>A one-line text box whose drop-down edits the text in a multi-line box.</summary>
public class MemoExEdit : PopupBaseEdit
{
    public new RepositoryItemMemoExEdit Properties => (RepositoryItemMemoExEdit)base.Properties;

    protected override RepositoryItemButtonEdit CreateProperties() => new RepositoryItemMemoExEdit();

    protected override Control CreatePopupContent()
    {
        return new TextBox
        {
            Multiline = true,
            AcceptsReturn = true,
            ScrollBars = ScrollBars.Vertical,
            MaxLength = Properties.MaxLength > 0 ? Properties.MaxLength : 32767,
            Text = Text,
        };
    }

    protected override void OnPopupClosed(Control content)
    {
        if (Text != content.Text)
        {
            Text = content.Text;
            Properties.RaiseEditValueChanged(this);
        }
    }
}

/// <summary>A combo box; Properties.Items are its items. HideTextEditor makes it a drop-down list.</summary>
public class ComboBoxEdit : ComboBox
{
    public ComboBoxEdit()
    {
        Properties = new RepositoryItemComboBox(this);
        Properties.Changed = () => DropDownStyle = Properties.TextEditStyle == TextEditStyles.Standard ? ComboBoxStyle.DropDown : ComboBoxStyle.DropDownList;
    }

    public RepositoryItemComboBox Properties { get; }
}

/// <summary>
/// A numeric up-down. TextChanged is raised whenever Value changes, also when a TextChanged
/// handler sets Value again (setting the value it already has raises nothing).
/// </summary>
public class SpinEdit : UserControl
{
    private readonly NumericUpDown spin = new NumericUpDown { Dock = DockStyle.Fill, Minimum = decimal.MinValue, Maximum = decimal.MaxValue };

    public SpinEdit()
    {
        Properties.Changed = () => spin.DecimalPlaces = Properties.Mask.DecimalPlaces;
        spin.ValueChanged += (s, e) => OnTextChanged(e);
        Controls.Add(spin);
        Size = new Size(100, 20);
    }

    public RepositoryItemSpinEdit Properties { get; } = new RepositoryItemSpinEdit();

    public decimal Value
    {
        get => spin.Value;
        set => spin.Value = value;
    }

    public object EditValue
    {
        get => Value;
        set => Value = value == null ? 0m : Convert.ToDecimal(value);
    }
}
