/*
 * Form that picks which system users hold the seats of the stored licence. The constructor loads
 * the licence, fetches the unit's seat quota, builds the grid columns, marks users already linked,
 * shows the remaining seats and then binds the list. Ticking the checkbox column updates the
 * shared list and recomputes the remaining seats. The assign button checks the quota, sends the
 * ticked user codes and saves the returned user list back into the licence. _usuariosComLicenca is
 * the single list that the grid, the counters and the submission all read.
 */
using LicenseControlLib.ApiRequests.Models;
using LicenseControlLib.ApiRequests.Repositories;
using LicenseControlLib.ApiRequests.Services;
using LicenseControlLib.Models;
using Nampula.UI.Helpers.Extentions;
using System;
using System.Collections.Generic;
using System.Linq;

namespace LicenseControlLib
{
    public partial class LicencasDeUsuarios : Nampula.UI.Form
    {
        readonly LicenseService _licenseServer = LicenseService.Instance;
        LicenseControl.DI.LicenseInfo _licenseInfo;
        /// <summary>
        /// Holds every user the service returns, not only licensed ones; TemLicenca marks a used
        /// seat. The grid is bound to this same instance.
        /// </summary>
        List<UsuarioDoSap> _usuariosComLicenca = new List<UsuarioDoSap>();
        DadosDoSistemaService _dadosDoSistemaService;
        /// <summary>
        /// QuantidadeDaUnidade here is the total seat count that every remaining-seat figure is
        /// measured against.
        /// </summary>
        RetornoDoControleDadosDaUnidade _retornoDoControleDadosDaUnidade;
        LicenseRepository _licenseRepository;

        public LicencasDeUsuarios()
        {
            _licenseRepository = new LicenseRepository();
            InitializeComponent();
            // Without a stored licence the form cannot be built, so construction fails here.
            _licenseInfo = _licenseServer.GetLicenseInfo() ?? throw new Exception("Não existe uma licença registrado");

            _dadosDoSistemaService = new DadosDoSistemaService(_licenseServer.ConnectionString);
            _retornoDoControleDadosDaUnidade = _licenseRepository.DadosControleDaUnidade(new RequisicaoDoControleDadosDaUnidade() { HashLicenseId = _licenseInfo.HashLicenseId });

            // Order matters: the next call replaces _usuariosComLicenca with a fresh list, so
            // binding must come after it or the grid would show the empty initial list.
            FormatarGrid();
            AtribuirQuantidadeDeLicencasDisponivel();
            PreencherGridComUsuarios();
        }

        private void AtribuirQuantidadeDeLicencasDisponivel()
        {
            _usuariosComLicenca = _dadosDoSistemaService.ObterUsuariosDoSap();

            // Users are matched to linked users by user code; linked codes with no matching user
            // are not counted.
            List<UsuarioDoSap> usuariosJaComLicencas = _usuariosComLicenca.Where(usuario => _licenseInfo.LinkedUsers.Contains(usuario.CodigoDoUsuario)).ToList();

            usuariosJaComLicencas.ForEach(usuario => usuario.TemLicenca = true);
            int licencasEmUso = usuariosJaComLicencas.Count();

            // For example, a quota of 10 with 3 linked users shows 7. The value goes negative if
            // more users are linked than the quota allows.
            quantidadeLicencasTxt.Text = (_retornoDoControleDadosDaUnidade.QuantidadeDaUnidade - licencasEmUso).ToString();
        }

        private void FormatarGrid()
        {
            usuariosDoSapComLicencasView.Columns.AddVisible(nameof(UsuarioDoSap.CodigoDoUsuario), "Usuário");
            usuariosDoSapComLicencasView.Columns[nameof(UsuarioDoSap.CodigoDoUsuario)].OptionsColumn.AllowEdit = false;
            usuariosDoSapComLicencasView.Columns[nameof(UsuarioDoSap.CodigoDoUsuario)].FormatColumn(typeof(string), 100);

            usuariosDoSapComLicencasView.Columns.AddVisible(nameof(UsuarioDoSap.NomeDoUsuario), "Nome");
            usuariosDoSapComLicencasView.Columns[nameof(UsuarioDoSap.NomeDoUsuario)].OptionsColumn.AllowEdit = false;
            usuariosDoSapComLicencasView.Columns[nameof(UsuarioDoSap.NomeDoUsuario)].FormatColumn(typeof(string), 100);

            usuariosDoSapComLicencasView.Columns.AddVisible(nameof(UsuarioDoSap.Departamento), "Departamento");
            usuariosDoSapComLicencasView.Columns[nameof(UsuarioDoSap.Departamento)].OptionsColumn.AllowEdit = false;
            usuariosDoSapComLicencasView.Columns[nameof(UsuarioDoSap.Departamento)].FormatColumn(typeof(string), 100);

            usuariosDoSapComLicencasView.Columns.AddVisible(nameof(UsuarioDoSap.TemLicenca), "Tem Licença?");
            usuariosDoSapComLicencasView.Columns[nameof(UsuarioDoSap.TemLicenca)].OptionsColumn.AllowEdit = false;
            usuariosDoSapComLicencasView.Columns[nameof(UsuarioDoSap.TemLicenca)].FormatColumn(typeof(bool), 0);

            var colunaTemLicenca = usuariosDoSapComLicencasView.Columns[nameof(UsuarioDoSap.TemLicenca)];

            // AllowEdit was turned off above along with the other columns; it is turned back on
            // here so that only this checkbox can be edited.
            colunaTemLicenca.OptionsColumn.AllowEdit = true;
            colunaTemLicenca.Width = 90;
            colunaTemLicenca.OptionsColumn.FixedWidth = true;
            colunaTemLicenca.ColumnEdit = new DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit();
            // The handler copies each toggle onto the row object straight away, so the counts read
            // the new value at once.
            colunaTemLicenca.ColumnEdit.EditValueChanged += ColunaTemLicenca_EditValueChanged;

        }

        private void ColunaTemLicenca_EditValueChanged(object sender, EventArgs e)
        {
            // The focused row's object is an element of _usuariosComLicenca, so setting TemLicenca
            // here changes the shared list.
            var usuarioDaLinha = (UsuarioDoSap)usuariosDoSapComLicencasView.GetFocusedRow();
            var novoValor = ((DevExpress.XtraEditors.CheckEdit)sender).Checked;
            usuarioDaLinha.TemLicenca = novoValor;
            AtualizarLicencasDisponiveis(usuarioDaLinha, novoValor);
        }

        void AtualizarLicencasDisponiveis(UsuarioDoSap usuarioDaLinha, bool novoValor)
        {
            // Recounts the ticked users across the whole list. For example, a quota of 5 with 6
            // users ticked shows -1, which the assign button then rejects.
            int licencasEmUso = _usuariosComLicenca.Count(x => x.TemLicenca == true);
            quantidadeLicencasTxt.Text = (_retornoDoControleDadosDaUnidade.QuantidadeDaUnidade - licencasEmUso).ToString();
        }

        private void PreencherGridComUsuarios()
        {
            usuariosDoSapComLicencasGrid.DataSource = _usuariosComLicenca;
        }

        private void atribuirLicencasBtn_Click(object sender, EventArgs e)
        {
            try
            {
                // Throws before any request is sent when too many users are ticked; the catch
                // below shows the message.
                ValidarQuantidadeDeLicencas();

                // Sends the complete set of ticked codes, not only the changes made in this
                // session.
                var usuariosSelecionados = _usuariosComLicenca.Where(usuario => usuario.TemLicenca == true).Select(usuario => usuario.CodigoDoUsuario).ToList();

                var requisicaoDosUsuariosDaLicenca = new RequisicaoDosUsuariosDaLicenca
                {
                    HashLicenseId = _licenseInfo.HashLicenseId,
                    Atualizar = true,
                    Usuarios = usuariosSelecionados
                };

                RetornoDosUsuariosDaLicenca retornoDoControle = _licenseRepository.GetLinkedUsersFromLicense(requisicaoDosUsuariosDaLicenca);

                // The licence is updated from the reply, not from the local selection, and is then
                // stored again under the same hash.
                _licenseInfo.LinkedUsers = retornoDoControle.NomeDeUsuarios;
                _licenseInfo.ValidaUsuario = retornoDoControle.ValidaUsuarios;

                LicenseService.Instance.AddLicense(_licenseInfo, _licenseInfo.HashLicenseId, true);
                LicenseService.Instance.ShowSuccess("Licença instalada com sucesso");
                ShowSucessfullMessage("Usuário atribuido com sucesso");
            }
            catch (Exception ex)
            {
                ShowMessageError(ex, false);
            }
        }

        private void ValidarQuantidadeDeLicencas()
        {
            // A count equal to the quota passes; only a count strictly above it fails.
            if (_usuariosComLicenca.Count(x => x.TemLicenca == true) > _retornoDoControleDadosDaUnidade.QuantidadeDaUnidade)
            {
                throw new Exception("Foi atribuido licenças mais do que tem disponível!");
            }
        }

        private void fecharBtn_Click(object sender, EventArgs e)
        {
            try
            {
                Close();
            }
            catch (Exception ex)
            {
                ShowMessageError(ex, false);
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Hides the base Dispose, so this version, which also releases the repository and the
        /// service, runs only when it is called on a reference typed as this form.
        /// </summary>
        protected new void Dispose()
        {
            base.Dispose();
            _licenseRepository.Dispose();
            _dadosDoSistemaService.Dispose();
        }
    }
}
