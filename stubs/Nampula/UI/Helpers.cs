// Stand-in for the Nampula UI framework (SAP Business One client UI): its helpers for showing
// exceptions and formatting grid columns.
using System;
using DevExpress.Utils;
using DevExpress.XtraGrid.Columns;

namespace Nampula.UI.Helpers
{
    public static class MessageExceptionForm
    {
        /// <summary>
        /// Shows the exception's message on the SAP status bar as an error (no modal box).
        /// </summary>
        public static void Show(Exception ex)
        {
            Application.GetInstance().SetTextOnStatusBar(ex?.Message, BoMessageTime.bmt_Medium, BoStatusBarMessageType.sbmt_Error);
        }
    }
}

namespace Nampula.UI.Helpers.Extentions
{
    public static class GridColumnExtentions
    {
        /// <summary>
        /// Width > 0 sets the column width; DateTime columns show a short date.
        /// </summary>
        public static void FormatColumn(this GridColumn column, Type type, int width)
        {
            if (width > 0)
            {
                column.Width = width;
            }

            if (type == typeof(DateTime) || type == typeof(DateTime?))
            {
                column.DisplayFormat.FormatType = FormatType.DateTime;
                column.DisplayFormat.FormatString = "d";
            }
        }
    }
}
