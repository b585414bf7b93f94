/*
 * Registration dialog in which the user picks a company branch by CNPJ or an individual by CPF,
 * plus a homologation or production environment, and then registers the license online through the
 * shared LicenseService. FormatControls fills both tax-id combos once at construction. The
 * person-type combo controls which of them is visible, and the register click reads the matching
 * one, looking up the country only for companies. On success the returned license is kept in info
 * and the form closes; on failure the error is shown and the form stays open.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using LicenseControl.DI;
using LicenseControlLib.Models;

namespace LicenseControlLib
{
    public partial class RegistroForm : Nampula.UI.Form
    {
        /// <summary>
        /// Null until a registration succeeds; set from the OnlineRegister result before the form
        /// closes.
        /// </summary>
        public LicenseInfo info { get; private set; }
        public string hashId { get; private set; }

        /// <summary>
        /// The same shared service instance; its connection string drives the branch queries in
        /// FormatControls.
        /// </summary>
        private readonly LicenseService _licenseServer = LicenseService.Instance;

        /// <summary>
        /// Kept so ObterPais can find the country of the chosen CNPJ; replaced by the query result
        /// in FormatControls.
        /// </summary>
        private List<FilialDoSap> _listaCnpjs = new List<FilialDoSap>();
        private Nampula.UI.Button cmdRegistrar;
        private Nampula.UI.Button cmdClose;
        private Nampula.UI.StaticText staticText4;
        private DevExpress.XtraEditors.ComboBoxEdit comboPessoa;
        private DevExpress.XtraEditors.ComboBoxEdit comboAmbiente;
        private Nampula.UI.StaticText staticText3;
        private Nampula.UI.ComboBox cnpjComboBoxEdit;
        private Nampula.UI.ComboBox cpfComboBoxEdit;
        private Nampula.UI.StaticText labelCPF;
        private Nampula.UI.StaticText labelCnpj;

        public RegistroForm()
        {
            InitializeComponent();
            this.FormatControls();
        }

        private void FormatControls()
        {
            // Each entry stores the tax id as its value and a label as its text; the CPF combo
            // starts hidden because the person combo defaults to Juridica.
            cpfComboBoxEdit.ValidValues.Clear();
            cpfComboBoxEdit.Visible = false;
            FilialDoSapServico queryFilialDoSap = new FilialDoSapServico(this._licenseServer.ConnectionString.DBName, this._licenseServer.ConnectionString);
            queryFilialDoSap.ObterPessoaFisica().ForEach(x =>
                cpfComboBoxEdit.ValidValues.Add(x.Cpf, x.Name)
            );

            cnpjComboBoxEdit.ValidValues.Clear();
            cnpjComboBoxEdit.Visible = true;
            _listaCnpjs = queryFilialDoSap.ObterPessoaJuridica();
            _listaCnpjs.ForEach(x =>
            {
                // For example, name "Matriz" and country "br" give the label "Matriz - br"; the
                // value stays the CNPJ.
                string txt = x.Name + " - " + x.Country;
                cnpjComboBoxEdit.ValidValues.Add(x.Cnpj, txt);
            });
        }

        /// <summary>
        /// Only FilialDoSap items get a label, and index -1 or any other item type gives null. For
        /// example, Cnpj "1", Name "A" and Country "BR" give "1 - A - BR".
        /// </summary>
        private string getDescription(DevExpress.XtraEditors.ComboBoxEdit combo, int index)
        {
            if (index != -1)
            {
                var selectItem = combo.Properties.Items[index];
                if (selectItem is FilialDoSap)
                {
                    var filialDoSap = (FilialDoSap)selectItem;
                    string country = string.IsNullOrWhiteSpace(filialDoSap.Cnpj) ? string.Empty : "- " + filialDoSap.Country;
                    return (filialDoSap.Cnpj ?? filialDoSap.Cpf) + " - " + filialDoSap.Name + " " + country;

                }
            }
            return null;
        }

        private void Properties_CustomDisplayText(object sender, DevExpress.XtraEditors.Controls.CustomDisplayTextEventArgs e)
        {
            var combo = sender as DevExpress.XtraEditors.ComboBoxEdit;
            e.DisplayText = getDescription(combo, combo.SelectedIndex);
        }

        private void Properties_CustomItemDisplayText(object sender, DevExpress.XtraEditors.CustomItemDisplayTextEventArgs e)
        {
            var combo = sender as DevExpress.XtraEditors.ComboBoxEdit;
            e.DisplayText = getDescription(combo, e.Index);
        }

        public string GetCnpjText()
        {
            // Selected is null when nothing is chosen; that and an empty value both become the
            // user-facing error.
            var valor = this.cnpjComboBoxEdit.Selected?.Value as string;
            if (String.IsNullOrEmpty(valor))
                throw new Exception("Favor selecionar uma filial com CNPJ valido");
            return valor;
        }

        public string GetCpfText()
        {
            var valor = this.cpfComboBoxEdit.Selected?.Value as string;
            if (String.IsNullOrEmpty(valor))
                throw new Exception("Favor selecionar uma filial com CPF valido");
            return valor;
        }

        public KeyValuePair<string, string> ObterIdentificadorFiscal()
        {
            // Any person type other than the exact text "Juridica" is treated as CPF; the keys are
            // the literal "cnpj" and "cpf".
            if (comboPessoa.SelectedItem.ToString() == "Juridica")
                return new KeyValuePair<string, string>("cnpj", GetCnpjText());
            return new KeyValuePair<string, string>("cpf", GetCpfText());
        }

        public string ObterTipoDeSistema()
        {
            // Any environment other than the exact text "Homologação" maps to "P".
            return comboAmbiente.SelectedItem.ToString() == "Homologação"
                ? "H"
                : "P";
        }

        private string ObterPais(string cnpj)
        {
            // Looks up the exact CNPJ in the list loaded at construction and returns its country
            // upper-cased; a branch without a country throws.
            var sigla = _listaCnpjs.FirstOrDefault(x => x.Cnpj == cnpj)?.Country;
            if (string.IsNullOrWhiteSpace(sigla))
                throw new Exception("Pais do cadastro de empresa do sap não informado");
            return sigla.ToUpper();
        }

        #region Eventos

        private void cmdRegistrar_Click(object sender, EventArgs e)
        {
            try
            {
                // The CNPJ must be read before its country can be looked up, and any missing value
                // throws before OnlineRegister is called, so nothing is registered with partial
                // data.
                var isJuridica = this.comboPessoa.SelectedItem.ToString().Equals("Juridica");
                var ambiente = ObterTipoDeSistema();
                var cpf = isJuridica ? null : GetCpfText();
                var cnpj = isJuridica ? GetCnpjText() : null;
                var pais = isJuridica ? ObterPais(cnpj) : null;
                this.info = _licenseServer.OnlineRegister(ambiente, cpf, cnpj, pais);
                _licenseServer.ShowSuccess("Licença instalada com sucesso");
                // The form closes only after a successful registration; on errors it stays open
                // for another attempt.
                this.Close();
            }
            catch (Exception ex)
            {
                this.SetTextOnStatusBar(ex.Message, Nampula.UI.BoMessageTime.bmt_Medium, Nampula.UI.BoStatusBarMessageType.sbmt_Error);
                this.ShowMessageError(ex, false);
            }
        }

        private void cmdClose_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        #endregion

        /// <summary>
        /// Shows the label and combo for the chosen person type and hides the other;
        /// cmdRegistrar_Click reads the combo that matches the same person-type text.
        /// </summary>
        private void comboPessoa_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (this.comboPessoa.SelectedItem.ToString() == "Fisica")
            {
                this.cpfComboBoxEdit.Visible = this.labelCPF.Visible = true;
                this.cnpjComboBoxEdit.Visible = this.labelCnpj.Visible = false;
                this.cnpjComboBoxEdit.DeselectAll();
            }
            else
            {
                this.cnpjComboBoxEdit.Visible = this.labelCnpj.Visible = true;
                this.cpfComboBoxEdit.Visible = this.labelCPF.Visible = false;
                this.cpfComboBoxEdit.DeselectAll();
            }
        }
    }
}
