// Stand-in for DevExpress.XtraEditors (DevExpress WinForms editors): the combo box, check box,
// editor buttons, masks and the "Properties" settings objects the designer code uses.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Mask;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraEditors
{
    /// <summary>
    /// A drop-down list whose EditValue is the selected item. A value set before its item exists
    /// (or while Properties is initializing) is selected once the item is there.
    /// </summary>
    public class ComboBoxEdit : System.Windows.Forms.ComboBox
    {
        private object editValue;

        public ComboBoxEdit()
        {
            // TextEditStyle is stored but ignored: this stub is always a drop-down list that takes
            // no typed text, while DevExpress's Standard style lets the user type a value.
            DropDownStyle = ComboBoxStyle.DropDownList;
            Properties = new RepositoryItemComboBox(this);
        }

        public RepositoryItemComboBox Properties { get; }

        public object EditValue
        {
            get
            {
                return editValue;
            }
            // Setting EditValue here never raises Properties.EditValueChanged, whereas DevExpress
            // raises it when the value changes. A value that is not among the items is kept but
            // not shown, while DevExpress displays it as the editor's text.
            set
            {
                editValue = value;
                SelectEditValue();
            }
        }

        internal void SelectEditValue()
        {
            if (Properties.IsInitializing)
            {
                return;
            }

            var index = editValue == null ? -1 : Items.IndexOf(editValue);
            if (SelectedIndex != index)
            {
                SelectedIndex = index;
            }
        }

        protected override void OnSelectedIndexChanged(EventArgs e)
        {
            if (SelectedIndex >= 0)
            {
                editValue = SelectedItem;
            }

            base.OnSelectedIndexChanged(e);
        }
    }

    /// <summary>
    /// Empty body: this has only what CheckBox has, while DevExpress's CheckEdit also has
    /// Properties and EditValue.
    /// </summary>
    public class CheckEdit : CheckBox
    {
    }

    public class CustomItemDisplayTextEventArgs : EventArgs
    {
        public CustomItemDisplayTextEventArgs(int index, string displayText)
        {
            Index = index;
            DisplayText = displayText;
        }

        public int Index { get; }

        public string DisplayText { get; set; }
    }
}

namespace DevExpress.XtraEditors.Controls
{
    public enum ButtonPredefines
    {
        Ellipsis,
        Combo
    }

    public enum TextEditStyles
    {
        Standard,
        DisableTextEditor
    }

    public class EditorButton
    {
        public EditorButton()
            : this(ButtonPredefines.Ellipsis)
        {
        }

        public EditorButton(ButtonPredefines kind)
        {
            Kind = kind;
        }

        public ButtonPredefines Kind { get; }
    }

    public class EditorButtonCollection : List<EditorButton>
    {
    }

    public class ButtonPressedEventArgs : EventArgs
    {
    }

    public delegate void ButtonPressedEventHandler(object sender, ButtonPressedEventArgs e);

    public class CustomDisplayTextEventArgs : EventArgs
    {
        public CustomDisplayTextEventArgs(string displayText)
        {
            DisplayText = displayText;
        }

        public string DisplayText { get; set; }
    }
}

namespace DevExpress.XtraEditors.Mask
{
    public enum MaskType
    {
        None,
        RegEx
    }

    public class MaskSettings
    {
        public string EditMask { get; set; }

        public MaskType MaskType { get; set; }

        public bool ShowPlaceHolders { get; set; }

        public bool UseMaskAsDisplayFormat { get; set; }
    }
}

namespace DevExpress.XtraEditors.Repository
{
    /// <summary>
    /// Base of an editor's settings ("Properties"), also used as a grid column's editor.
    /// </summary>
    public class RepositoryItem : ISupportInitialize
    {
        private int initializing;

        public event EventHandler EditValueChanged;

        internal bool IsInitializing
        {
            get { return initializing > 0; }
        }

        public void BeginInit()
        {
            initializing++;
        }

        public void EndInit()
        {
            if (initializing > 0)
            {
                initializing--;
            }

            if (initializing == 0)
            {
                OnEndInit();
            }
        }

        protected virtual void OnEndInit()
        {
        }

        internal void RaiseEditValueChanged(object sender)
        {
            EditValueChanged?.Invoke(sender, EventArgs.Empty);
        }
    }

    public class RepositoryItemTextEdit : RepositoryItem
    {
        private bool readOnly;

        internal event EventHandler ReadOnlyChanged;

        public AppearanceSettings Appearance { get; } = new AppearanceSettings();

        public AppearanceSettings AppearanceDisabled { get; } = new AppearanceSettings();

        public AppearanceSettings AppearanceFocused { get; } = new AppearanceSettings();

        public AppearanceSettings AppearanceReadOnly { get; } = new AppearanceSettings();

        public bool AutoHeight { get; set; } = true;

        public bool AllowMouseWheel { get; set; } = true;

        public FormatInfo DisplayFormat { get; } = new FormatInfo();

        public FormatInfo EditFormat { get; } = new FormatInfo();

        public MaskSettings Mask { get; } = new MaskSettings();

        public EditorButtonCollection Buttons { get; } = new EditorButtonCollection();

        public TextEditStyles TextEditStyle { get; set; }

        public bool ReadOnly
        {
            get
            {
                return readOnly;
            }
            set
            {
                readOnly = value;
                ReadOnlyChanged?.Invoke(this, EventArgs.Empty);
            }
        }
    }

    public class RepositoryItemComboBox : RepositoryItemTextEdit
    {
        private readonly ComboBoxEdit owner;

        internal RepositoryItemComboBox(ComboBoxEdit owner)
        {
            this.owner = owner;
            Items = new ComboBoxItemCollection(owner);
        }

        public ComboBoxItemCollection Items { get; }

        protected override void OnEndInit()
        {
            owner.SelectEditValue();
        }
    }

    /// <summary>The items of a ComboBoxEdit (they are the combo box's own items).</summary>
    public class ComboBoxItemCollection
    {
        private readonly ComboBoxEdit owner;

        internal ComboBoxItemCollection(ComboBoxEdit owner)
        {
            this.owner = owner;
        }

        public object this[int index]
        {
            get { return owner.Items[index]; }
        }

        public void AddRange(object[] items)
        {
            owner.Items.AddRange(items);
            owner.SelectEditValue();
        }
    }

    /// <summary>A check box editor for a grid column.</summary>
    public class RepositoryItemCheckEdit : RepositoryItem
    {
    }
}
