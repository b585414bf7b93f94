// Stand-in for the Nampula UI framework (SAP Business One client UI): the SAP client itself
// (main window, menu bar, status bar), its menu items and the company settings the add-on gets.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Nampula.UI
{
    public enum BoMessageTime
    {
        bmt_Medium
    }

    public enum BoStatusBarMessageType
    {
        sbmt_Success,
        sbmt_Warning,
        sbmt_Error
    }

    public enum BoMenuType
    {
        mt_STRING
    }

    /// <summary>
    /// The SAP Business One client. The main window is only created when someone asks for it, so
    /// console runs need no display: status bar texts always go to standard output too.
    /// </summary>
    public class Application
    {
        private static readonly Application instance = new Application();
        private System.Windows.Forms.Form mainForm;
        private ToolStripStatusLabel statusLabel;

        private Application()
        {
        }

        public static Application GetInstance()
        {
            return instance;
        }

        public System.Windows.Forms.Form MainForm()
        {
            if (mainForm == null)
            {
                mainForm = new System.Windows.Forms.Form
                {
                    Text = "SAP Business One",
                    Size = new Size(800, 600)
                };
                var menu = new MenuStrip { Dock = DockStyle.Top };
                var status = new StatusStrip { Dock = DockStyle.Bottom };
                statusLabel = new ToolStripStatusLabel { Spring = true, TextAlign = ContentAlignment.MiddleLeft };
                status.Items.Add(statusLabel);
                mainForm.Controls.Add(status);
                mainForm.Controls.Add(menu);
                mainForm.MainMenuStrip = menu;
            }

            return mainForm;
        }

        public void SetTextOnStatusBar(string text, BoMessageTime time, BoStatusBarMessageType type)
        {
            Console.WriteLine("{0}: {1}", Kind(type), text);
            if (mainForm != null && !mainForm.IsDisposed)
            {
                statusLabel.Text = text;
                statusLabel.ForeColor = Colour(type);
            }
        }

        public void MessageBox(string text)
        {
            System.Windows.Forms.MessageBox.Show(text, "SAP Business One");
        }

        private static string Kind(BoStatusBarMessageType type)
        {
            switch (type)
            {
                case BoStatusBarMessageType.sbmt_Success:
                    return "Success";
                case BoStatusBarMessageType.sbmt_Warning:
                    return "Warning";
                default:
                    return "Error";
            }
        }

        private static Color Colour(BoStatusBarMessageType type)
        {
            switch (type)
            {
                case BoStatusBarMessageType.sbmt_Success:
                    return Color.DarkGreen;
                case BoStatusBarMessageType.sbmt_Warning:
                    return Color.DarkOrange;
                default:
                    return Color.Red;
            }
        }
    }

    /// <summary>
    /// An entry in the SAP client's menu: under the parent's entry, or on the menu bar when the
    /// parent is null.
    /// </summary>
    public class MenuItem
    {
        private readonly ToolStripMenuItem item;

        public event EventHandler OnAfterClick;

        public MenuItem(MenuItem parent, BoMenuType type, string caption)
        {
            item = new ToolStripMenuItem(caption);
            item.Click += (sender, e) => OnAfterClick?.Invoke(this, EventArgs.Empty);

            if (parent != null)
            {
                parent.item.DropDownItems.Add(item);
            }
            else
            {
                Application.GetInstance().MainForm().MainMenuStrip.Items.Add(item);
            }
        }
    }

    /// <summary>
    /// The SAP connection the add-on runs in.
    /// </summary>
    public class ApplicationSAP
    {
        /// <summary>SAP's DI API company object.</summary>
        public SAPbobsCOM.Company CompanySbo { get; set; } = new SAPbobsCOM.Company();

        /// <summary>The company database connection.</summary>
        public CompanyInfo Company { get; set; } = new CompanyInfo();
    }

    public class CompanyInfo
    {
        /// <summary>Database server, e.g. "srv:30015".</summary>
        public string ServerName { get; set; }
    }
}
