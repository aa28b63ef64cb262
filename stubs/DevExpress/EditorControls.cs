// Stand-in for DevExpress XtraEditors.Controls (commercial, not served here): editor buttons,
// their event, and the items of the combo editors, written from the plug-in's callers.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Utils;

namespace DevExpress.XtraEditors.Controls;

public enum ButtonPredefines
{
    Ellipsis, Combo
}

public enum TextEditStyles
{
    Standard, HideTextEditor
}

public enum BorderStyles
{
    NoBorder
}

/// <summary>A button at the side of a ButtonEdit; the default kind is Ellipsis.</summary>
public class EditorButton
{
    public EditorButton()
        : this(ButtonPredefines.Ellipsis)
    {
    }

    public EditorButton(ButtonPredefines kind) => Kind = kind;

    // Only the designer code of a grid column's editor calls this one, with the default caption, width and states.
    public EditorButton(ButtonPredefines kind, string caption, int width, bool enabled, bool visible, bool isLeft, ImageLocation imageLocation, Image image, KeyShortcut shortcut, AppearanceObject appearance, AppearanceObject appearanceHovered, AppearanceObject appearancePressed, AppearanceObject appearanceDisabled, string toolTip, object tag, object superTip, bool enableImageTransparency)
        : this(kind)
    {
    }

    public ButtonPredefines Kind { get; }
}

public class EditorButtonCollection : Collection<EditorButton>
{
    internal Action Changed;

    public void AddRange(EditorButton[] buttons)
    {
        foreach (var button in buttons)
        {
            Items.Add(button);
        }

        Changed?.Invoke();
    }
}

public class ButtonPressedEventArgs : EventArgs
{
    public ButtonPressedEventArgs(EditorButton button) => Button = button;

    public EditorButton Button { get; }
}

public delegate void ButtonPressedEventHandler(object sender, ButtonPressedEventArgs e);

// An item of a grid column's editor that is never opened here: nothing reads it.
public class ImageComboBoxItem
{
    public ImageComboBoxItem(string description, object value, int imageIndex)
    {
    }
}

/// <summary>An item of a CheckedComboBoxEdit; ToString gives the value text.</summary>
public class CheckedListBoxItem
{
    private CheckState checkState;

    public CheckedListBoxItem(object value) => Value = value;

    public object Value { get; }

    public CheckState CheckState
    {
        get => checkState;
        set
        {
            if (checkState != value)
            {
                checkState = value;
                Owner?.Changed?.Invoke();
            }
        }
    }

    internal CheckedListBoxItemCollection Owner { get; set; }

    public override string ToString() => Convert.ToString(Value) ?? string.Empty;
}

/// <summary>Items of a CheckedComboBoxEdit. ListChanged follows adds, removals and clears.</summary>
public class CheckedListBoxItemCollection : IEnumerable<CheckedListBoxItem>
{
    private readonly List<CheckedListBoxItem> items = new List<CheckedListBoxItem>();

    // Raised for every change of the list or of an item's check state.
    internal Action Changed;

    public event ListChangedEventHandler ListChanged;

    public int Count => items.Count;

    public CheckedListBoxItem this[int index] => items[index];

    /// <summary>Adds a CheckedListBoxItem, or a new unchecked item holding the value; returns its index.</summary>
    public int Add(object value)
    {
        var item = value as CheckedListBoxItem ?? new CheckedListBoxItem(value);
        item.Owner = this;
        items.Add(item);
        OnListChanged(ListChangedType.ItemAdded, items.Count - 1);
        return items.Count - 1;
    }

    public void AddRange(object[] values)
    {
        foreach (var value in values)
        {
            Add(value);
        }
    }

    /// <summary>Index of an item, or of the first item whose Value equals the argument; -1 if none.</summary>
    public int IndexOf(object itemOrValue)
    {
        var item = itemOrValue as CheckedListBoxItem;
        return item != null ? items.IndexOf(item) : items.FindIndex(i => Equals(i.Value, itemOrValue));
    }

    public void Clear()
    {
        items.ForEach(i => i.Owner = null);
        items.Clear();
        OnListChanged(ListChangedType.Reset, -1);
    }

    public List<object> GetCheckedValues() => items.Where(i => i.CheckState == CheckState.Checked).Select(i => i.Value).ToList();

    public IEnumerator<CheckedListBoxItem> GetEnumerator() => items.GetEnumerator();

    IEnumerator IEnumerable.GetEnumerator()
    {
        return GetEnumerator();
    }

    private void OnListChanged(ListChangedType type, int index)
    {
        Changed?.Invoke();
        ListChanged?.Invoke(this, new ListChangedEventArgs(type, index));
    }
}
