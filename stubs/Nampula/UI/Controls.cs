// Stand-in for the Nampula UI framework (SAP Business One client UI): its controls, built on the
// matching System.Windows.Forms controls so the dialogs show their data.
using System;
using System.Globalization;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;

namespace Nampula.UI
{
    public enum BoDataType
    {
        Date
    }

    public enum eShowTextCombo
    {
        DESCRIPTION
    }

    public enum eValueAlign
    {
        VALUE_TO_DESCRIPTION
    }

    public class Button : System.Windows.Forms.Button
    {
    }

    public class GroupBox : System.Windows.Forms.GroupBox
    {
    }

    public class StaticText : Label
    {
        /// <summary>The control this label describes.</summary>
        public Control LinkedTo { get; set; }
    }

    public class EditText : TextBox
    {
        private object editValue;

        public EditText()
        {
            Properties = new RepositoryItemTextEdit();
            Properties.ReadOnlyChanged += (sender, e) => ReadOnly = Properties.ReadOnly;
        }

        public RepositoryItemTextEdit Properties { get; }

        public object DataSourceInformation { get; set; }

        public BoDataType DataType { get; set; }

        /// <summary>
        /// Shows the value, formatted with Properties.DisplayFormat when it is formattable.
        /// </summary>
        public object EditValue
        {
            get
            {
                return editValue;
            }
            set
            {
                editValue = value;
                var format = Properties.DisplayFormat.FormatString;
                Text = value is IFormattable formattable && !string.IsNullOrEmpty(format)
                    ? formattable.ToString(format, CultureInfo.CurrentCulture)
                    : value?.ToString() ?? string.Empty;
            }
        }
    }

    public class EditTextButton : EditText
    {
        public event ButtonPressedEventHandler ButtonClick;

        public EditTextButton()
        {
            var browse = new System.Windows.Forms.Button
            {
                Text = "...",
                Dock = DockStyle.Right,
                Width = 22,
                TabStop = false,
                Cursor = Cursors.Default
            };
            browse.Click += (sender, e) => ButtonClick?.Invoke(this, new ButtonPressedEventArgs());
            Controls.Add(browse);
        }
    }

    /// <summary>
    /// A drop-down list of valid values (value + description); it shows the descriptions.
    /// </summary>
    public class ComboBox : System.Windows.Forms.ComboBox
    {
        public ComboBox()
        {
            DropDownStyle = ComboBoxStyle.DropDownList;
            ValidValues = new ValidValues(this);
        }

        public ValidValues ValidValues { get; }

        /// <summary>The chosen valid value, null when none.</summary>
        public ValidValue Selected
        {
            get { return SelectedItem as ValidValue; }
        }

        public eShowTextCombo ShowTextCombo { get; set; }

        public eValueAlign ValueAlign { get; set; }

        public object DataSourceInformation { get; set; }

        public RepositoryItemTextEdit Properties { get; } = new RepositoryItemTextEdit();

        /// <summary>The chosen value; setting it selects the valid value with that value (or none).</summary>
        public object EditValue
        {
            get
            {
                return Selected?.Value;
            }
            set
            {
                var index = -1;
                for (var i = 0; i < Items.Count; i++)
                {
                    if (value != null && Equals(((ValidValue)Items[i]).Value, value as string))
                    {
                        index = i;
                        break;
                    }
                }

                if (SelectedIndex != index)
                {
                    SelectedIndex = index;
                }
            }
        }

        public void DeselectAll()
        {
            if (SelectedIndex != -1)
            {
                SelectedIndex = -1;
            }
        }
    }

    public class ValidValue
    {
        public ValidValue(string value, string description)
        {
            Value = value;
            Description = description;
        }

        public string Value { get; }

        public string Description { get; }

        public override string ToString()
        {
            return Description;
        }
    }

    public class ValidValues
    {
        private readonly ComboBox owner;

        internal ValidValues(ComboBox owner)
        {
            this.owner = owner;
        }

        public void Add(string value, string description)
        {
            owner.Items.Add(new ValidValue(value, description));
        }

        public void Clear()
        {
            owner.Items.Clear();
        }
    }

    public class DataGrid : DevExpress.XtraGrid.GridControl
    {
        public bool DontSavePosition { get; set; }

        public bool Locked { get; set; }
    }
}
