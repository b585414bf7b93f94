/*
 * Each test gets its own copy of the seeded database scripts in a new temporary folder, which the
 * "SqlServerStandIn" provider serves, building each <name>.db from its script when it first opens
 * the folder, so every test starts from the same data. Ambiente holds that folder, the connection
 * and the environment data, calls Init on the shared LicenseService.Instance, and deletes the
 * folder when disposed. Saida and ErroNoLog capture what an action prints to the console or writes
 * to the hourly error log. Ui runs window code on one STA thread, and QuandoAbrir uses timers on
 * that thread to act on and close dialogs while they are open.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.Linq;
using System.Runtime.ExceptionServices;
using System.Threading;
using LicenseApi;
using LicenseControl.DI;
using LicenseControl.DI.Enums;
using LicenseControl.DI.Repositorio;
using LicenseControlLib.DataExtraction;
using WinForms = System.Windows.Forms;

namespace LicenseControlLib.Tests
{
    /// <summary>
    /// The add-on's side, as the example joins the library: the seeded SAP databases copied to a
    /// temporary folder served by the SQL Server stand-in, the environment, and Init.
    /// </summary>
    internal sealed class Ambiente : IDisposable
    {
        public const string Banco = "SBO_EXEMPLO";

        /// <summary>
        /// Port of the configured LicenseServerUrl, so a LicenseServerStandIn built by Servidor
        /// uses the port the library is set up to call.
        /// </summary>
        public static readonly int PortaDoServidor = new Uri(ConfigurationManager.AppSettings["LicenseServerUrl"]).Port;

        /// <summary>
        /// Set by Iniciar, so Dispose only disposes the shared service when this environment
        /// initialised it.
        /// </summary>
        private bool _iniciado;

        public Ambiente(bool comSld = true)
        {
            Pasta = Path.Combine(Path.GetTempPath(), "lic-tests-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Pasta);
            foreach (var sql in Directory.GetFiles(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "data"), "*.sql"))
            {
                // Without the SLD, no SLDModel script is copied, so no SLDModel database is built
                // or attached.
                if (comSld || !Path.GetFileName(sql).StartsWith("SLDModel"))
                    File.Copy(sql, Path.Combine(Pasta, Path.GetFileName(sql)));
            }
            // "Data Source=<folder>" makes the provider attach every database of this test's
            // folder.
            Conexao = new DbConnectionString(DbServerType.SqlServer2008, Banco, "Data Source=" + Pasta, "SqlServerStandIn");
            Dados = new DadosDoAmbiente
            {
                ProductName = "EXEMPLO",
                LoggedUser = "manager",
                AddOnVersion = "1.0.0",
                DataBase = Banco,
                HardwareKey = "X0000000001",
                InstallNumber = "0020000001",
                SystemNumber = "000000000031000001"
            };
        }

        public string Pasta { get; }
        public DbConnectionString Conexao { get; }
        public DadosDoAmbiente Dados { get; }

        public LicenseService Iniciar(string usuario = "manager", params string[] idsFiscais)
        {
            Dados.LoggedUser = usuario;
            // Set before Init so Dispose still disposes the service when Init throws, as the tests
            // of refused input expect.
            _iniciado = true;
            LicenseService.Instance.Init(Banco, "TST", Dados, Conexao, new Extracao(idsFiscais));
            return LicenseService.Instance;
        }

        public void Dispose()
        {
            if (_iniciado)
                LicenseService.Instance.Dispose();
            // Removes the scripts and the .db files built from them.
            Directory.Delete(Pasta, true);
        }

        private class Extracao : IDataExtractionService
        {
            private readonly string[] _ids;
            public Extracao(string[] ids) { _ids = ids; }
            /// <summary>
            /// With no ids given, params yields an empty array and this returns an empty list.
            /// </summary>
            public List<string> GetFiscalIds() => _ids.ToList();
        }

        public static LicenseServerStandIn Servidor() => new LicenseServerStandIn(PortaDoServidor);

        /// <summary>
        /// What the action printed: the SAP status bar's texts and the licence server stand-in's
        /// requests.
        /// </summary>
        public static string Saida(Action acao)
        {
            var antes = Console.Out;
            var saida = new StringWriter();
            // Synchronized, so text written from other threads during the action is captured
            // safely.
            Console.SetOut(TextWriter.Synchronized(saida));
            try
            {
                acao();
            }
            finally
            {
                // Restored even when the action throws; the exception then propagates and no text
                // is returned.
                Console.SetOut(antes);
            }
            return saida.ToString();
        }

        public static string ErroNoLog(Action acao)
        {
            // The name holds the current day, month, year and hour, matching the log file the
            // library writes for that hour.
            var log = Path.Combine(Path.GetTempPath(), "lic_error_log_" + DateTime.Now.ToString("dd_MM_yyyy_hh") + ".exp");
            // Any earlier log for this hour is deleted first, so only what the action writes is
            // read back.
            File.Delete(log);
            acao();
            return File.Exists(log) ? File.ReadAllText(log) : string.Empty;
        }
    }

    /// <summary>
    /// The SAP client's UI thread: every window of the tests is made and shown on this one thread.
    /// </summary>
    internal static class Ui
    {
        private static readonly BlockingCollection<Action> Fila = new BlockingCollection<Action>();

        static Ui()
        {
            // A single consumer thread, so queued actions run one at a time and in order.
            var thread = new Thread(() =>
            {
                foreach (var acao in Fila.GetConsumingEnumerable())
                    acao();
            }) { IsBackground = true };
            // STA, as Windows Forms windows and dialogs require.
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
        }

        public static void Rodar(Action acao)
        {
            Exception erro = null;
            // Cleared so a failure from an earlier run is not reported again.
            Falha = null;
            using (var feito = new ManualResetEventSlim())
            {
                Fila.Add(() =>
                {
                    try { acao(); }
                    catch (Exception ex) { erro = ex; }
                    finally
                    {
                        // Any QuandoAbrir timer still waiting on a window that never opened is
                        // stopped, so it cannot act during a later run.
                        Timers.ForEach(t => t.Dispose());
                        Timers.Clear();
                        feito.Set();
                    }
                });
                // A modal dialog that QuandoAbrir never closes would block the UI thread; the wait
                // gives up after 60 seconds.
                if (!feito.Wait(TimeSpan.FromSeconds(60)))
                    throw new TimeoutException("A janela não fechou.");
            }
            // An exception from the action comes first; otherwise the first failure inside a
            // QuandoAbrir callback is rethrown.
            erro = erro ?? Falha;
            if (erro != null)
                ExceptionDispatchInfo.Capture(erro).Throw();
        }

        /// <summary>
        /// Once the window named nome is open, runs acao on it and then closes it, so no modal
        /// dialog is waited on; a failure inside acao is rethrown by Falha.
        /// </summary>
        public static void QuandoAbrir(string nome, Action<WinForms.Form> acao)
        {
            // A Forms timer only ticks while the UI thread pumps messages, for example inside
            // ShowDialog, so it can find a modal dialog while it is open.
            var timer = new WinForms.Timer { Interval = 100 };
            Timers.Add(timer);
            timer.Tick += delegate
            {
                // The most recently opened visible form with that name.
                var form = WinForms.Application.OpenForms.Cast<WinForms.Form>().LastOrDefault(f => f.Name == nome && f.Visible);
                if (form == null)
                    return;
                // Stopped before acao, so acao runs once even if it opens another dialog that
                // pumps messages.
                timer.Dispose();
                try { acao(form); }
                catch (Exception ex) { Falha = Falha ?? ex; }
                // acao may already have closed the form, for example by clicking a button.
                if (!form.IsDisposed)
                    form.Close();
            };
            timer.Start();
        }

        public static Exception Falha;

        private static readonly List<WinForms.Timer> Timers = new List<WinForms.Timer>();

        public static T Controle<T>(WinForms.Form form, string nome) where T : WinForms.Control
        {
            // Searches child controls too; Single throws when no control or more than one has that
            // name.
            return (T)form.Controls.Find(nome, true).Single();
        }

        public static void Clicar(WinForms.Form form, string nome)
        {
            Controle<WinForms.Button>(form, nome).PerformClick();
        }
    }
}
