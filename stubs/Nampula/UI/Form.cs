// Stand-in for the Nampula UI framework (SAP Business One client UI): the base add-on form,
// whose messages go to the SAP client's status bar.
using System;

namespace Nampula.UI
{
    public class Form : System.Windows.Forms.Form
    {
        public DevExpress.Utils.AppearanceSettings Appearance { get; } = new DevExpress.Utils.AppearanceSettings();

        /// <summary>
        /// Shows the error's message on the status bar (never a modal box). The flag is not used.
        /// </summary>
        public void ShowMessageError(Exception ex, bool showDetails)
        {
            SetTextOnStatusBar(ex?.Message, BoMessageTime.bmt_Medium, BoStatusBarMessageType.sbmt_Error);
        }

        public void ShowSucessfullMessage(string message)
        {
            SetTextOnStatusBar(message, BoMessageTime.bmt_Medium, BoStatusBarMessageType.sbmt_Success);
        }

        public void SetTextOnStatusBar(string text, BoMessageTime time, BoStatusBarMessageType type)
        {
            Application.GetInstance().SetTextOnStatusBar(text, time, type);
        }
    }
}
