// The one short example: the part of an SAP Business One add-on that joins LicenseControlLib.
// Arguments: "local" checks the licence locally; "console" runs with no window, prints the
// outcome and exits non-zero on failure.
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Linq;
using LicenseControl.DI;
using LicenseControl.DI.Enums;
using LicenseControl.DI.Repositorio;
using LicenseControlLib;
using LicenseControlLib.DataExtraction;
using Nampula.UI;

namespace Example
{
    /// <summary>
    /// Reads the FiscalIds setting as a ';'-separated list: "a;b" gives ["a", "b"] and an empty
    /// value gives one empty string. A missing key makes AppSettings return null, so Split throws
    /// NullReferenceException.
    /// </summary>
    internal class FiscalIdsFromSettings : IDataExtractionService
    {
        public List<string> GetFiscalIds()
        {
            return ConfigurationManager.AppSettings["FiscalIds"].Split(';').ToList();
        }
    }

    internal static class Program
    {
        [STAThread]
        private static int Main(string[] args)
        {
            var settings = ConfigurationManager.AppSettings;
            var company = ConfigurationManager.ConnectionStrings["SapCompany"];
            var sap = new ApplicationSAP();
            sap.CompanySbo.LicenseServer = settings["LicenseServer"];
            sap.CompanySbo.SLDServer = settings["SLDServer"];
            sap.Company.ServerName = settings["ServerName"];

            var licenseService = LicenseService.Instance;
            var ambiente = new DadosDoAmbiente
            {
                ProductName = settings["ProductName"],
                LoggedUser = settings["LoggedUser"],
                AddOnVersion = settings["AddOnVersion"],
                DataBase = settings["CompanyDb"],
                HardwareKey = settings["HardwareKey"],
                InstallNumber = settings["InstallNumber"],
                SystemNumber = settings["SystemNumber"],
                SLDLink = licenseService.GetSldServerPath(sap)
            };
            var connection = new DbConnectionString(DbServerType.SqlServer2008, settings["CompanyDb"], company.ConnectionString, company.ProviderName);
            // Contains matches whole arguments exactly, so only "local" and "console" count;
            // "LOCAL" or "--console" turn nothing on.
            var parameters = new LicenseParameters
            {
                CheckExpirationLocally = args.Contains("local"),
                AtConsoleOrService = args.Contains("console")
            };

            // Init runs in both modes. Its exceptions, and in console mode those of the check as
            // well, print the message and give exit code 1.
            try
            {
                licenseService.Init(settings["CompanyDb"], settings["TablePrefix"], ambiente, connection, new FiscalIdsFromSettings());
                if (parameters.AtConsoleOrService)
                {
                    licenseService.CheckExpiration(parameters);
                    Console.WriteLine("Licença válida.");
                    // Console mode ends here, before any menu or window exists.
                    return 0;
                }
            }
            catch (Exception ex)
            {
                Console.Error.WriteLine(ex.Message);
                return 1;
            }

            // Window mode: the menu is created before the form is shown, and the licence check
            // waits until the form appears.
            var addOnMenu = new MenuItem(null, BoMenuType.mt_STRING, "Exemplo");
            licenseService.CreateMenu(addOnMenu);
            var mainForm = Application.GetInstance().MainForm();
            // A failed check shows the error and closes the form; a passing one leaves it open.
            mainForm.Shown += delegate
            {
                try
                {
                    licenseService.CheckExpiration(parameters);
                }
                catch (Exception ex)
                {
                    licenseService.ShowError(ex);
                    mainForm.Close();
                }
            };
            // The licence service closes the add-on by closing this window; the loop ends then.
            System.Windows.Forms.Application.Idle += delegate
            {
                // Idle fires once the message queue is empty, so this test runs after the close
                // has been handled.
                if (mainForm.IsDisposed)
                    System.Windows.Forms.Application.ExitThread();
            };
            mainForm.Show();
            // Run without a form does not stop when the form closes; only the ExitThread call
            // above ends it. Main then returns 0 even after a failed check.
            System.Windows.Forms.Application.Run();
            return 0;
        }
    }
}
