// Stand-in for DevExpress XtraEditors.Repository (commercial, not served here): the settings
// (Properties) of the editors and of grid column editors that the plug-in uses.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.LookAndFeel;
using DevExpress.Utils;
using DevExpress.XtraEditors.Controls;

namespace DevExpress.XtraEditors.Repository;

/// <summary>
/// Settings of an editor (its Properties) or of a grid column editor. A change made outside
/// BeginInit/EndInit reaches the owning editor at once; EndInit applies them all.
/// </summary>
public class RepositoryItem : Component, ISupportInitialize
{
    private int initCount;

    internal Action Changed;

    public event KeyEventHandler KeyUp;

    public event EventHandler EditValueChanged;

    public string Name { get; set; }

    public bool AutoHeight { get; set; } = true;

    public UserLookAndFeel LookAndFeel { get; } = new UserLookAndFeel();

    // Set only on grid column editors, which are not shown here.
    public bool ReadOnly { get; set; }

    public void BeginInit() => initCount++;

    public void EndInit()
    {
        initCount = Math.Max(0, initCount - 1);
        OnChanged();
    }

    internal void RaiseKeyUp(object sender, KeyEventArgs e) => KeyUp?.Invoke(sender, e);

    internal void RaiseEditValueChanged(object sender) => EditValueChanged?.Invoke(sender, EventArgs.Empty);

    protected void Set<T>(ref T field, T value)
    {
        field = value;
        OnChanged();
    }

    protected void OnChanged()
    {
        if (initCount == 0)
        {
            Changed?.Invoke();
        }
    }
}

public class RepositoryItemCheckEdit : RepositoryItem
{
    private string caption = string.Empty;

    public string Caption
    {
        get => caption;
        set => Set(ref caption, value);
    }
}

public class RepositoryItemButtonEdit : RepositoryItem
{
    private TextEditStyles textEditStyle;
    private int maxLength;

    public RepositoryItemButtonEdit() => Buttons.Changed = OnChanged;

    public EditorButtonCollection Buttons { get; } = new EditorButtonCollection();

    public TextEditStyles TextEditStyle
    {
        get => textEditStyle;
        set => Set(ref textEditStyle, value);
    }

    /// <summary>Most characters the user can type (text set from code is not cut); 0 means no limit.</summary>
    public int MaxLength
    {
        get => maxLength;
        set => Set(ref maxLength, value);
    }
}

public class RepositoryItemPopupBase : RepositoryItemButtonEdit
{
    public Size PopupFormSize { get; set; }

    public Size PopupFormMinSize { get; set; }
}

public class RepositoryItemCheckedComboBoxEdit : RepositoryItemPopupBase
{
    public CheckedListBoxItemCollection Items { get; } = new CheckedListBoxItemCollection();

    public bool SelectAllItemVisible { get; set; } = true;

    public bool ShowPopupCloseButton { get; set; } = true;

    /// <summary>The checked values joined by ", ": the text the editor shows.</summary>
    public object GetCheckedItems() => string.Join(", ", Items.GetCheckedValues().Select(v => Convert.ToString(v)));
}

public class RepositoryItemMemoExEdit : RepositoryItemPopupBase
{
    public bool ShowIcon { get; set; } = true;

    public DefaultBoolean AllowDropDownWhenReadOnly { get; set; }
}

public class RepositoryItemComboBox : RepositoryItemButtonEdit
{
    private readonly ComboBox owner;

    internal RepositoryItemComboBox(ComboBox owner) => this.owner = owner;

    /// <summary>The items of the owning ComboBoxEdit.</summary>
    public ComboBox.ObjectCollection Items => owner.Items;

    public DefaultBoolean AllowNullInput { get; set; }
}

public class RepositoryItemImageComboBox : RepositoryItemButtonEdit
{
    public List<ImageComboBoxItem> Items { get; } = new List<ImageComboBoxItem>();
}

public class MaskProperties
{
    private string editMask = string.Empty;

    internal Action Changed;

    /// <summary>A .NET numeric format such as "f0" or "n2"; its digits give the decimal places.</summary>
    public string EditMask
    {
        get => editMask;
        set
        {
            editMask = value ?? string.Empty;
            Changed?.Invoke();
        }
    }

    internal int DecimalPlaces
    {
        get
        {
            int places;
            return int.TryParse(new string(editMask.Where(char.IsDigit).ToArray()), out places) ? Math.Min(places, 28) : 0;
        }
    }
}

public class RepositoryItemSpinEdit : RepositoryItemButtonEdit
{
    public RepositoryItemSpinEdit() => Mask.Changed = OnChanged;

    public MaskProperties Mask { get; } = new MaskProperties();
}

public class RepositoryItemMemoEdit : RepositoryItem
{
}

public class RepositoryItemImageEdit : RepositoryItem
{
}
