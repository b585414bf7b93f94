/*
 * Drives the licence and registration forms through their menu and buttons and checks both the
 * controls and the messages written. Each test builds an Ambiente, gets the LicenseService from
 * Iniciar and runs its UI steps inside Ui.Rodar. Form handlers are registered with Ui.QuandoAbrir
 * before the click or call that opens the form, and output is captured with Ambiente.Saida and
 * split on '\n' into one message per line.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Nampula.UI;
using Xunit;
using Application = Nampula.UI.Application;
using ComboBox = System.Windows.Forms.ComboBox;
using Form = System.Windows.Forms.Form;

namespace LicenseControlLib.Tests
{
    public class DialogosTests
    {
        /// <summary>
        /// The add-on's own menu with CreateMenu under it, as the example makes it; returns the
        /// licence entry.
        /// </summary>
        private static ToolStripItem MenuDaLicenca(LicenseService servico, string addOn)
        {
            // The add-on's menu is a string menu item with no parent, and CreateMenu puts the
            // licence entry under it.
            servico.CreateMenu(new Nampula.UI.MenuItem(null, BoMenuType.mt_STRING, addOn));
            // Single fails if two top menus share the text, so each test passes its own add-on
            // name.
            var menu = Application.GetInstance().MainForm().MainMenuStrip.Items.Cast<ToolStripMenuItem>().Single(i => i.Text == addOn);
            // The add-on menu must hold exactly one entry, the licence one.
            return menu.DropDownItems.Cast<ToolStripItem>().Single();
        }

        /// <summary>
        /// Looks a control up by its name on the given form and returns its text.
        /// </summary>
        private static string Texto(Form form, string nome) => Ui.Controle<Control>(form, nome).Text;

        private static bool Visivel(Form form, string nome) => Ui.Controle<Control>(form, nome).Visible;

        [Fact]
        public void MenuOpensTheLicenceFormForASuperUserAndRefusesAnOrdinaryUser()
        {
            using (var ambiente = new Ambiente())
            {
                var servico = ambiente.Iniciar();
                var saida = string.Empty;
                ToolStripItem item = null;

                Ui.Rodar(() =>
                {
                    item = MenuDaLicenca(servico, "Add-on do menu");
                    Ui.QuandoAbrir("LicenseForm", form =>
                    {
                        // The values are paired with the control names by position. Product name
                        // and licence type are empty because no licence is installed.
                        Assert.Equal(new[] { "EXEMPLO", "1000190", "000000000031000001", "0020000001", "X0000000001", "", "" },
                            new[] { "productInfoEdit", "sapVersionEdit", "systemNumberEdit", "installNumberEdit", "hardwareKeyEdit", "productNameEdit", "licenseTypeEdit" }.Select(n => Texto(form, n)));
                        Assert.True(Visivel(form, "cmdRegistroOnline"));
                        // For this user the form shows online registration but hides the import,
                        // file and remove controls.
                        Assert.False(Visivel(form, "cmdImport") || Visivel(form, "licenseFielEdit") || Visivel(form, "cmdRemove"));
                        // OK must hide the form, which the next assertion checks.
                        Ui.Clicar(form, "cmdOK");
                        Assert.False(form.Visible);
                    });
                    // The first click is made by the default user from Iniciar; the handler above
                    // checks the form it opens.
                    saida = Ambiente.Saida(item.PerformClick);
                    // Switching to an ordinary user must make the second click refuse with the
                    // third expected line.
                    ambiente.Dados.LoggedUser = "vendedor";
                    saida += Ambiente.Saida(item.PerformClick);
                });

                Assert.Equal("Administração de Licença", item.Text);
                // The first click writes the success line and then the no-licence error; the
                // second click adds the super-user refusal.
                Assert.Equal(new[]
                {
                    "Success: Operação realizada com sucesso.",
                    "Error: Não existe licença cadastrada, não será possivel continuar o uso do Add-on",
                    "Error: Usuario não é super usuário, não será possivel abrir administração de licença"
                }, saida.Split(new[] { '\n' }, StringSplitOptions.RemoveEmptyEntries));
            }
        }

        [Fact]
        public void InstalarReportsEachWrongFileAndInstallsNothing()
        {
            using (var ambiente = new Ambiente())
            {
                var servico = ambiente.Iniciar();
                // This path is never created, so importing it must report a missing file.
                var faltando = Path.Combine(ambiente.Pasta, "faltando.lic");
                var naoELicenca = Path.Combine(ambiente.Pasta, "nao-e-licenca.lic");
                // This file exists but its content is not a licence, so it must fail at reading
                // rather than at the existence check.
                File.WriteAllText(naoELicenca, "isto não é uma licença");
                Exception erro = null;
                var saida = string.Empty;

                Ui.Rodar(() =>
                {
                    Ui.QuandoAbrir("LicenseForm", form =>
                    {
                        Assert.True(Visivel(form, "cmdImport") && Visivel(form, "licenseFielEdit"));
                        // The blank name, the missing file and the non-licence file are tried in
                        // that order, so the errors come out in that order.
                        foreach (var arquivo in new[] { " ", faltando, naoELicenca })
                        {
                            Ui.Controle<EditTextButton>(form, "licenseFielEdit").EditValue = arquivo;
                            Ui.Clicar(form, "cmdImport");
                        }
                    });
                    // A local check that extracts no data; it opens the form through which the
                    // handler imports.
                    var local = new LicenseParameters { CheckExpirationLocally = true, ExtractData = false };
                    saida = Ambiente.Saida(() => erro = Record.Exception(() => servico.CheckExpiration(local)));
                });

                var linhas = saida.Split(new[] { '\n' }, StringSplitOptions.RemoveEmptyEntries);
                // The warning about missing licence data is written before the form opens, so it
                // comes first.
                Assert.Equal("Warning: Os dados da licença não estão presentes.", linhas[0]);
                Assert.Equal("Error: Por favor, selecione um arquivo.", linhas[1]);
                Assert.Equal($"Error: Arquivo de licença não existe: [{faltando}]", linhas[2]);
                Assert.StartsWith("Error: ", linhas[3]);
                // Exactly four lines: no success line and no other message.
                Assert.Equal(4, linhas.Length);
                // None of the three imports may leave a licence behind, so the check then throws
                // the no-licence error.
                Assert.False(servico.HasAnyLicense());
                Assert.Equal("Não existe licença cadastrada, não será possivel continuar o uso do Add-on", erro.Message);
            }
        }

        [Fact]
        public void RegistroOnlineListsTheBranchesAndShowsTheServerRefusal()
        {
            using (var ambiente = new Ambiente())
            using (Ambiente.Servidor())
            {
                var servico = ambiente.Iniciar();
                var saida = string.Empty;
                string[] cnpjs = null, cpfs = null;

                Ui.Rodar(() =>
                {
                    var item = MenuDaLicenca(servico, "Add-on do registro");
                    Ui.QuandoAbrir("LicenseForm", licenca =>
                    {
                        Ui.QuandoAbrir("RegistroForm", registro =>
                        {
                            var cnpj = Ui.Controle<ComboBox>(registro, "cnpjComboBoxEdit");
                            // The branch list is read before any selection changes.
                            cnpjs = cnpj.Items.Cast<object>().Select(i => i.ToString()).ToArray();
                            // The first register uses the default selection, which must be refused
                            // with the message checked first below.
                            Ui.Clicar(registro, "cmdRegistrar");
                            // Index 1 is "Filial Curitiba - br", whose CNPJ 11.222.333/0003-43
                            // must appear in the POST body.
                            cnpj.SelectedIndex = 1;
                            Ui.Clicar(registro, "cmdRegistrar");

                            // Choosing "Fisica" must show the CPF list and hide the CNPJ list.
                            Ui.Controle<ComboBox>(registro, "comboPessoa").SelectedItem = "Fisica";
                            Assert.True(Visivel(registro, "cpfComboBoxEdit") && !Visivel(registro, "cnpjComboBoxEdit"));
                            cpfs = Ui.Controle<ComboBox>(registro, "cpfComboBoxEdit").Items.Cast<object>().Select(i => i.ToString()).ToArray();
                            Ui.Clicar(registro, "cmdClose");
                            Assert.False(registro.Visible);
                        });
                        Ui.Clicar(licenca, "cmdRegistroOnline");
                    });
                    saida = Ambiente.Saida(item.PerformClick);
                });

                // The branch entries are shown in the order the form lists them.
                Assert.Equal(new[] { "Filial São Paulo - br", "Filial Curitiba - br", "Exemplo Comércio de Peças Ltda - BR" }, cnpjs);
                Assert.Equal(new[] { "Produtor Rural BH" }, cpfs);
                var linhas = saida.Split(new[] { '\n' }, StringSplitOptions.RemoveEmptyEntries);
                Assert.Equal("Error: Favor selecionar uma filial com CNPJ valido", linhas[0]);
                // The request body carries the country as "BR" even though the list shows "br",
                // and the server answers code L002.
                Assert.Contains(linhas, l => l.StartsWith("POST /sistemas/registro {") && l.Contains("\"cnpj\":\"11.222.333/0003-43\"") && l.Contains("\"pais\":\"BR\"") && l.EndsWith("-> L002"));
                // The refusal is shown as "Sistema não encontrado", and no licence is installed
                // afterwards.
                Assert.Contains("Error: Sistema não encontrado", linhas);
                Assert.False(servico.HasAnyLicense());
            }
        }
    }
}
