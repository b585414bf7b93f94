/*
 * Runs the add-on's license checks and installs licenses, from a file or through the license form,
 * as a single shared instance. In interactive use, problems appear as status-bar messages and a
 * super user is sent to the modal license form to fix the license. In console or service mode (the
 * AtConsoleOrService flag) the same problems are raised as exceptions. CheckExpirationServer and
 * CheckExpirationLocal are the entry points. Unrecoverable cases end either in an exception or in
 * CloseAddon, which shuts down the main form and the Windows Forms message loop.
 */
using System;
using System.IO;
using System.Linq;
using LicenseControl.DI;
using LicenseControlLib.ApiRequests.Exceptions;
using Nampula.Framework;
using Nampula.UI;
using Nampula.UI.Helpers;
using Application = Nampula.UI.Application;
using MenuItem = Nampula.UI.MenuItem;

namespace LicenseControlLib
{
    public class LicenseService: LicenseServiceBase
    {   
        private static LicenseService instance;

        /// <summary>
        /// Não permitir a criação de nova instancia.
        /// </summary>
        LicenseService(){}

        public static LicenseService Instance
        {
            get
            {
                // A new instance replaces one that was disposed, so a reference taken earlier may
                // point to a disposed object while Instance returns a fresh one.
                if(instance == null || instance.IsDisposed)
                {
                    instance = new LicenseService();
                }
                return instance;
            }
        }
 
        /// <summary>
        /// Adiciona uma licença a partir de um arquivo
        /// </summary>
        /// <param name="fileName"></param>
        /// <returns></returns>
        public LicenseInfo AddFile(string fileName)
        {
            if (File.Exists(fileName) == false)
            {
                throw new Exception(string.Format("Arquivo de licença não existe: [{0}]", fileName));
            }

            // The whole file text is handed to the parser, so a missing file fails above with its
            // path, while a malformed file fails here.
            LicenseInfo licenseInfo = LicenseInfoService.GetLicense(File.ReadAllText(fileName));

            base.AddLicense(licenseInfo, null, true);

            ShowSuccess("Licença instalada com sucesso");

            // Returns the license as read back after installation, not the parsed licenseInfo
            // object.
            return this.GetLicenseInfo();
        }

        /// <summary>
        /// Cria o menu para gerenciar a licença
        /// </summary>
        /// <param name="taxOneMenu"></param>
        public void CreateMenu(MenuItem taxOneMenu)
        {
            if (taxOneMenu == null)
            {
                throw new Exception("O menu base da licença não pode ser nula.");
            }

            //Item Menu para registro da licença
            var menuLicense = new MenuItem(taxOneMenu, BoMenuType.mt_STRING, "Administração de Licença");
            // Runs on each click; a non-super-user or any failure in the form is shown in an
            // exception form instead of escaping the menu event.
            menuLicense.OnAfterClick += delegate
            {
                try
                {
                    ThrowErrorIfUserNotASuperUser();
                    this.TryUpdateLicense();
                }
                catch (Exception ex)
                {
                    MessageExceptionForm.Show(ex);
                }
            };
        }

        /// <summary>
        /// With the flag set, the caller gets an exception carrying the message instead of a
        /// status-bar warning, so nothing after this call runs.
        /// </summary>
        private void AlertOnError(string message, bool atConsoleOrService = false)
        {
            if (atConsoleOrService)
            {
                throw new Exception(message);
            }
            ShowAlert(message);
        }

        /// <summary>
        /// The rethrown exception carries only the original message; interactively the error is
        /// logged, shown, and the add-on is closed.
        /// </summary>
        private void CloseOnError(Exception exception, bool atConsoleOrService = false)
        {
            if (atConsoleOrService)
            {
                throw new Exception(exception.Message);
            }

            ShowError(exception);
            CloseAddon();
        }

        /// <summary>
        /// Failures are handled by type. If the server is unavailable, the stored license is used.
        /// If the system or license is not found on the server, the user is sent to update it. If
        /// the user limit is exceeded, this is tolerated only when the logged user is already on
        /// the license. Anything still thrown, including from these handlers, reaches the outer
        /// catch and closes the add-on or rethrows.
        /// </summary>
        public override void CheckExpirationServer(LicenseParameters licenseParameters)
        {
            try
            {
                LicenseInfo licenseInfo;

                try
                {
                    // When this returns false the server is not queried and no near-expiry alert
                    // is shown, yet user control below still runs.
                    if (ForaDoPeriodoDeChecagem())
                    {
                        licenseInfo = this.GetLicenseInfoFromServerOrDB(true);
                        var diasParaExpirar = DiasParaExpirarPeloServidor(licenseInfo, licenseParameters);
                        if (!diasParaExpirar.HasValue)
                        {
                            ShowAlert("O servidor não retornou a quantidade de dias para a licença expirar, favor entrar em contato com o administrador.");
                        }

                        // With no day count, To<int>() gives 0, which is not near expiration, so
                        // only the alert above is shown.
                        if (this.IsNearExpiration(diasParaExpirar.To<int>(), 7))
                        {
                            ShowAlert(string.Format("A licença do [{0}] está próxima de expirar. Data de Expiração [{1:D}].", licenseInfo.ProductName, licenseInfo.DateExpiration.Date));
                        }
                    }

                    // Read separately because licenseInfo is left unassigned when the server step
                    // above is skipped.
                    var licenseInfo2 = GetLicenseInfo();
                    ControlLicenseUsers(licenseInfo2);
                }
                catch (ServidorIndisponivelException ex)
                {
                    LicenseServiceBase.WriteErrorLog(ex);
                    // The stored license is preferred; the form opens only when none is stored,
                    // and it throws if the user leaves without saving one.
                    licenseInfo = this.GetLicenseInfoFromDbOrNull() ?? this.TryUpdateLicense(ex);

                    this.LancarExcecaoSeLicencaExpiradaLocalmente(null, licenseInfo);
                }
                catch (Exception ex) when (ex is SistemaServidorNaoEncontradoException || ex is LicencaServidorNaoEncontradaException)
                {
                    AlertOnError(ex.Message, licenseParameters.AtConsoleOrService);
                    licenseInfo = this.TryUpdateLicense(ex);
                    this.LancarExcecaoSeLicencaExpiradaLocalmente(null, licenseInfo);
                }
                catch (LimiteMaximoUsuariosPorLicencaException ex)
                {
                    AlertOnError(ex.Message, licenseParameters.AtConsoleOrService);
                    licenseInfo = this.TryUpdateLicense(ex);

                    // Rethrowing sends the limit error to the outer catch, which closes the add-on
                    // or rethrows in console mode.
                    if (!ExistsLoggedUserOnLicense(licenseInfo))
                    {
                        throw ex;
                    }
                }
            }
            catch (Exception ex)
            {
                CloseOnError(ex, licenseParameters.AtConsoleOrService);
            }
        }

        /// <summary>
        /// Checks run in order: a license is present, the system info matches, the license is a
        /// production license, and then the days to expiry. The first two failures give the user a
        /// chance to fix the license, and checking continues if the add-on was not closed.
        /// </summary>
        public override void CheckExpirationLocal(string module = null, bool atConsoleOrService = false)
        {
            if (!HasAnyLicense())
            {
                if (atConsoleOrService)
                {
                    throw new Exception("Os dados da licença não estão presentes.");
                }

                bool closedAddon;
                TrayUpdateLicenseOrCloseAplication(null, "Os dados da licença não estão presentes.", out closedAddon);
                // The helper sets this after closing the add-on; returning stops further checks on
                // an application that is shutting down.
                if (closedAddon)
                {
                    return;
                }
            }

            if (!this.IsSystemInfoSame(null))
            {
                if (atConsoleOrService)
                {
                    throw new Exception("Os dados do sistema não correspondem com os encontrados no Ambiente onde esta sendo instalado o addon.");
                }

                bool closedAddon;
                TrayUpdateLicenseOrCloseAplication(null, "Os dados do sistema não correspondem com os encontrados no Ambiente onde esta sendo instalado o addon.", out closedAddon);
                if (closedAddon)
                {
                    return;
                }
            }

            // Production licenses skip every expiry check below.
            if (IsProductionLicense(module))
                return;

            var diasDeExpiracao = this.DaysOfExpiration(module);
            if (IsNearExpiration(diasDeExpiracao, 7))
            {
                // In console mode a near-expiry license passes silently; only interactive use gets
                // the alert.
                if (!atConsoleOrService)
                {
                    var info = this.GetLicenseInfo();
                    ShowAlert(string.Format("A licença do [{0}] está próxima de ser expirada. Data de Expiração [{1:D}].",
                        info.ProductName, info.DateExpiration.Date));
                }
                return;
            }
            
            // After the near-expiry test, a positive count returns, a negative one is handled as
            // expired, and exactly zero ends with no action.
            if (diasDeExpiracao > 0.0m)
                return;
            
            if (diasDeExpiracao < 0.0m)
            {
                if (atConsoleOrService)
                {
                    throw new Exception("Licença está expirada.");
                }

                bool closedAddon;
                TrayUpdateLicenseOrCloseAplication(module, "Licença está expirada.", out closedAddon);
            }
        }

        /// <summary>
        /// The super-user check receives ex, and the form is modal, so execution resumes only after
        /// it closes. A license must then be in the database, or this throws.
        /// </summary>
        private LicenseInfo TryUpdateLicense(Exception ex = null)
        {
            ThrowErrorIfUserNotASuperUser(ex);
            var form = new LicenseForm { StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen };
            form.BringToFront();
            form.ShowDialog();
            return (this.GetLicenseInfoFromDbOrNull() ?? throw new Exception("Não existe licença cadastrada, não será possivel continuar o uso do Add-on"));
        }

        /// <summary>
        /// Warns, lets the user update the license, and then checks the expiry and system info
        /// again. If they are still invalid, a named module gets an exception so only that module
        /// stops, while no module name shows the error and closes the add-on. closedAddon is set in
        /// both cases, but the caller never reads it on the throw path.
        /// </summary>
        private void TrayUpdateLicenseOrCloseAplication(string moduleName, string message, out bool closedAddon)
        {
            closedAddon = false;
            ShowAlert(message);
            TryUpdateLicense(new Exception(message));

            if (DaysOfExpiration(moduleName) < 0.0m || !IsSystemInfoSame())
            {
                closedAddon = true;
                if (!string.IsNullOrWhiteSpace(moduleName))
                {
                    throw new Exception("Não é possível continuar o uso do módulo.");
                }

                ShowError(new Exception("Não é possível continuar o uso do módulo."));
                CloseAddon();
            }
        }

        /// <summary>
        /// BeginInvoke queues the close on the main form's thread and needs a window handle, so
        /// without one the action runs directly on the current thread.
        /// </summary>
        private static void CloseAddon()
        {
            var mainForm = Application.GetInstance().MainForm();
            Action fecharAplicacao = () => {
                mainForm.Close();
                System.Windows.Forms.Application.Exit();
                // Processes messages still queued after Exit has been requested.
                System.Windows.Forms.Application.DoEvents();
            };

            //Caso seja em uma janela do SAP a janela pode não estar com o handler criado.
            if (mainForm.IsHandleCreated)
            {
                mainForm.BeginInvoke(fecharAplicacao);
            }
            else
            {
                fecharAplicacao();
            }
        }

        public void ShowInfo(string message)
        {
            Nampula.UI.Application.GetInstance().MessageBox(message);
        }

        public void ShowSuccess(string message)
        {
            Nampula.UI.Application.GetInstance().SetTextOnStatusBar(message, BoMessageTime.bmt_Medium, BoStatusBarMessageType.sbmt_Success);
        }

        public void ShowAlert(string message)
        {
            Nampula.UI.Application.GetInstance().SetTextOnStatusBar(message, BoMessageTime.bmt_Medium, BoStatusBarMessageType.sbmt_Warning);
        }

        public void ShowError(Exception exception)
        {
            // Errors are logged before they are shown; success and alert messages are not logged.
            LicenseServiceBase.WriteErrorLog(exception);
            Nampula.UI.Application.GetInstance().SetTextOnStatusBar(exception.Message, BoMessageTime.bmt_Medium, BoStatusBarMessageType.sbmt_Error);
        }
        
        /// <summary>
        /// A failure while filling the identifiers is logged and shown as a warning instead of
        /// stopping the caller.
        /// </summary>
        protected override void PreencherIdentificadoresDoSAPSeVazios(DadosDoAmbiente dadosDoAmbiente)
        {
            try
            {
                base.PreencherIdentificadoresDoSAPSeVazios(dadosDoAmbiente);
            }
            catch (Exception ex)
            {
                LicenseServiceBase.WriteErrorLog(ex);
                // Joins the outer and inner messages and drops blank ones; for example, message
                // "A" with no inner exception shows just "A".
                var message = new[] { ex.Message, ex.InnerException?.Message }.Where(x => !string.IsNullOrWhiteSpace(x));
                ShowAlert(string.Join(" ", message));
            }
        }

        public string GetSldServerPath(ApplicationSAP app)
        {
            var server = app.CompanySbo.LicenseServer;
            server = string.IsNullOrWhiteSpace(server) ? app.CompanySbo.SLDServer : server;

            if (string.IsNullOrWhiteSpace(server))
            {
                // Split on a non-null string returns at least one element, so only the host before
                // the first colon is kept.
                server = (app.Company.ServerName ?? string.Empty).Split(':').FirstOrDefault() ?? string.Empty;
                if (!string.IsNullOrWhiteSpace(server))
                {
                    server += ":40000";
                }
            }
            // The scheme test looks anywhere in the string, and when every source is blank the
            // result is the scheme prefix alone.
            if (!server.Contains("https://"))
            {
                server = "https://" + server;
            }
            return server;
        }
    }
}
