// Stand-in for DevExpress.Utils (DevExpress WinForms controls): the appearance and format
// settings the designer code sets. They are plain settings with no effect on drawing.
using System.Drawing;

namespace DevExpress.Utils
{
    public enum FormatType
    {
        None,
        Numeric,
        DateTime
    }

    public enum HorzAlignment
    {
        Default,
        Near,
        Center
    }

    public class FormatInfo
    {
        public string FormatString { get; set; }

        public FormatType FormatType { get; set; }
    }

    public class AppearanceSettings
    {
        public Color BackColor { get; set; }

        public Color ForeColor { get; set; }

        public Font Font { get; set; }

        public AppearanceOptions Options { get; } = new AppearanceOptions();

        public TextOptions TextOptions { get; } = new TextOptions();
    }

    public class AppearanceOptions
    {
        public bool UseFont { get; set; }

        public bool UseTextOptions { get; set; }

        public bool UseBackColor { get; set; }

        public bool UseForeColor { get; set; }
    }

    public class TextOptions
    {
        public HorzAlignment HAlignment { get; set; }
    }
}
