/*
 * Shows the host system's data and the current license in a dialog, and lets the user install a
 * license file, register online, remove the license or open the user-licenses dialog. The
 * constructor builds the controls, defines the module grid columns, fills every field from the
 * shared license service, and only then decides which buttons are visible. Every path that obtains
 * a LicenseInfo (startup, file preview, install, online registration, removal) funnels through
 * FillLicenceInfo to refresh the license fields and the module grid. Event handlers catch their
 * exceptions and report them through ShowMessageError instead of letting them escape.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using LicenseControl.DI;
using LicenseControlLib.ApiRequests.Models;
using LicenseControlLib.ApiRequests.Repositories;
using LicenseControlLib.ApiRequests.Services;
using Nampula.Framework;
using Nampula.UI;
using Nampula.UI.Helpers.Extentions;
using Button = Nampula.UI.Button;
using DataGrid = Nampula.UI.DataGrid;
using Form = Nampula.UI.Form;
using GroupBox = Nampula.UI.GroupBox;

namespace LicenseControlLib
{
    internal class LicenseForm : Form
    {
        /// <summary>
        /// The service comes from the process-wide LicenseService.Instance, so ambient data,
        /// parameters and installed licenses read here are the same ones the rest of the program
        /// sees.
        /// </summary>
        private readonly LicenseService _licenseServer = LicenseService.Instance;
        LicenseRepository _licenseRepository;
        DadosDoSistemaService _dadosDoSistemaService = null;
        public LicenseForm()
        {
            _licenseRepository = new LicenseRepository();
            // Built from the license service's connection string, so that string must already be
            // set when the form is constructed.
            _dadosDoSistemaService = new DadosDoSistemaService(_licenseServer.ConnectionString);

            // InitializeComponent must run first because the following three calls read and write
            // the designer controls it creates.
            InitializeComponent();
            FormatModules();
            FillControls();
            BlockControls();
        }

        /// <summary>
        /// Sets visibility from the current state. Remove shows only when a license exists; the
        /// file field, its label and Install show only when expiration is checked locally; the
        /// user-licenses button needs both ValidaUsuario and a logged user whose SuperUsuario is
        /// "Y". For example, ValidaUsuario true with SuperUsuario "N" keeps the button hidden.
        /// </summary>
        private void BlockControls()
        {
            this.cmdRemove.Visible = _licenseServer.HasAnyLicense();
            // The chained assignment gives the file edit and the Install button the same value,
            // which is then reused for the label.
            bool visible = licenseFielEdit.Visible = cmdImport.Visible =
                _licenseServer.LicenseParameters.CheckExpirationLocally;
            staticText3.Visible = visible;

            var licenseInfo = _licenseServer.GetLicenseInfo();
            var usuarioLogado = _dadosDoSistemaService.ObterUsuarioDoSapPor(_licenseServer.AmbientDataCurrent.LoggedUser);
            var linceseValida = licenseInfo.ValidaUsuario && usuarioLogado.SuperUsuario == "Y";
            usuariosAtribuidosBtn.Visible = linceseValida;
        }

        /// <summary>
        /// The field names ModuleName, LicenceType and DateExpiration must match the anonymous-type
        /// properties built in FillLicenceInfo, or the columns bind to nothing.
        /// </summary>
        private void FormatModules()
        {
            modulesView.Columns.AddVisible("ModuleName", "Módulo");
            modulesView.Columns["ModuleName"].OptionsColumn.AllowEdit = false;

            modulesView.Columns["ModuleName"].FormatColumn(typeof(string), 100);

            modulesView.Columns.AddVisible("LicenceType", "Tipo de Licença");
            modulesView.Columns["LicenceType"].OptionsColumn.AllowEdit = false;
            modulesView.Columns["LicenceType"].FormatColumn(typeof(string), 100);

            modulesView.Columns.AddVisible("DateExpiration", "Data de Expiração");
            modulesView.Columns["DateExpiration"].OptionsColumn.AllowEdit = false;
            modulesView.Columns["DateExpiration"].FormatColumn(typeof(DateTime), 0);
        }

        private void FillControls()
        {
            hardwareKeyEdit.EditValue = _licenseServer.AmbientDataCurrent.HardwareKey;
            installNumberEdit.EditValue = _licenseServer.AmbientDataCurrent.InstallNumber;
            systemNumberEdit.EditValue = _licenseServer.AmbientDataCurrent.SystemNumber;
            sapVersionEdit.EditValue = _licenseServer.AmbientDataCurrent.SapVersion;
            productInfoEdit.EditValue = _licenseServer.AmbientDataCurrent.ProductName;
            var licenseInfo = _licenseServer.GetLicenseInfo();
            FillLicenceInfo(licenseInfo);
        }

        /// <summary>
        /// Copies product, translated license type and expiration into the read-only edits, then
        /// projects each module into a row whose LicenceType is passed through
        /// LicenceTypeName.GetName. When there are no modules, the grid and its label are hidden.
        /// </summary>
        private void FillLicenceInfo(LicenseInfo licenseInfo)
        {
            productNameEdit.EditValue = licenseInfo.ProductName;
            licenseTypeEdit.EditValue = LicenceTypeName.GetName(licenseInfo.LicenceType);
            dateExpirationEdit.EditValue = licenseInfo.DateExpiration;

            var modules = licenseInfo.Modules.Select(c =>
                new {ModuleName = c.ProductName, LicenceType = LicenceTypeName.GetName(c.LicenceType), c.DateExpiration}).ToList();

            modulesStatic.Visible = modulesGrid.Visible = !modules.IsEmpty();
            // Clears the previous binding before the new list is assigned.
            modulesGrid.DataSource = null;
            modulesGrid.DataSource = modules;
        }

        /// <summary>
        /// A blank or whitespace path raises a message that the catch below shows. Otherwise
        /// AddFile installs the file and its returned LicenseInfo is displayed. Button visibility
        /// is not recalculated here.
        /// </summary>
        private void cmdImport_Click(object sender, EventArgs e)
        {
            try
            {
                if (string.IsNullOrWhiteSpace(licenseFielEdit.Text))
                {
                    throw new Exception("Por favor, selecione um arquivo.");
                }

                var license = _licenseServer.AddFile(licenseFielEdit.Text);
                FillLicenceInfo(license);
                this.ShowSucessfullMessage("Operação realizada com sucesso.");
            }
            catch (Exception ex)
            {
                this.ShowMessageError(ex, false);
            }
        }

        /// <summary>
        /// Shows the success message, then closes the form.
        /// </summary>
        private void cmdOK_Click(object sender, EventArgs e)
        {
            try
            {
                this.ShowSucessfullMessage("Operação realizada com sucesso.");
                this.Close();
            }
            catch (Exception ex)
            {
                this.ShowMessageError(ex, false);
            }
        }

        /// <summary>
        /// Only .lic files are offered. On OK the path goes into the file edit and the file is
        /// parsed as a preview. A parse or read failure is swallowed, leaving the path in place and
        /// the previous license display unchanged. Installation itself happens only through
        /// cmdImport_Click.
        /// </summary>
        private void txtLicenceFile_ButtonClick(object sender, DevExpress.XtraEditors.Controls.ButtonPressedEventArgs e)
        {
            try
            {
                OpenFileDialog openFileDialog = new OpenFileDialog
                {
                    Filter = @"Arquivo Licença (.lic)|*.lic"
                };
                var dialogResult = openFileDialog.ShowDialog(this);

                if (dialogResult == DialogResult.OK)
                {
                    licenseFielEdit.EditValue = openFileDialog.FileName;
                    try
                    {
                        var file = File.ReadAllText(openFileDialog.FileName);
                        var license = LicenseInfoService.GetLicense(file);
                        FillLicenceInfo(license);
                    }
                    catch { }
                }
            }
            catch (Exception ex)
            {
                this.ShowMessageError(ex, false);
            }
        }

        /// <summary>
        /// Opens RegistroForm modally and reads its info after it closes. A null info leaves the
        /// display untouched. Here only ValidaUsuario decides whether the user-licenses button
        /// appears. Remove is made visible whether or not a license came back.
        /// </summary>
        private void cmdRegistroOnline_Click(object sender, EventArgs e)
        {
            try
            {

                var registroForm = new RegistroForm();
                registroForm.StartPosition = FormStartPosition.CenterScreen;
                registroForm.BringToFront();
                registroForm.ShowDialog();

                var licenceInfo = registroForm.info;
                if (licenceInfo != null)
                {
                    FillLicenceInfo(registroForm.info);
                    this.ShowSucessfullMessage("Registro Efetuado com sucesso");

                    if (licenceInfo.ValidaUsuario)
                    {
                        ExibirBotaoDeUsuariosAtribuidos();
                    }
                }

                cmdRemove.Visible = true;
            }
            catch (Exception ex)
            {
                this.ShowMessageError(ex, false);
            }
        }

        private void ExibirBotaoDeUsuariosAtribuidos()
        {
            usuariosAtribuidosBtn.Visible = true;
        }

        /// <summary>
        /// When expiration is not checked locally, the license identified by the plugin id hash is
        /// first invalidated through the repository. If that call throws, the local removal and the
        /// screen reset are skipped. On success, a blank LicenseInfo clears the display and both
        /// license-dependent buttons are hidden.
        /// </summary>
        private void cmdRemove_Click(object sender, EventArgs e)
        {
            try
            {
                var idPlugin = _licenseServer.GetPluginIdHash();

                if (!_licenseServer.LicenseParameters.CheckExpirationLocally)
                {
                    _licenseRepository.InutilizaLicenca(new RequisicaoDaInutilizacaoDaLicenca(){ HashLicenseId = idPlugin });
                }

                _licenseServer.RemoveLastLicenses();

                _licenseServer.ShowSuccess("Licença removida com sucesso");
                FillLicenceInfo(new LicenseInfo());

                cmdRemove.Visible = false;
                usuariosAtribuidosBtn.Visible = false;
            }
            catch (Exception ex)
            {
                this.ShowMessageError(ex, false);
            }
        }

        /// <summary>
        /// Opens the user-licenses dialog modally; this form waits until it closes.
        /// </summary>
        private void usuariosAtribuidosBtn_Click(object sender, EventArgs e)
        {
            try
            {
                var licencaForm = new LicencasDeUsuarios();
                licencaForm.StartPosition = FormStartPosition.CenterScreen;
                licencaForm.BringToFront();
                licencaForm.ShowDialog();
            }
            catch (Exception ex)
            {
                this.ShowMessageError(ex, false);
            }
        }

        /// <summary>
        /// Releases the designer container when disposing managed resources, then lets the base
        /// form finish.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Disposes the base form, then the repository and the system-data service created in the
        /// constructor. Because it is protected, only this class or a subclass can call it
        /// directly.
        /// </summary>
        protected void Dispose()
        {
            base.Dispose();
            _licenseRepository.Dispose();
            _dadosDoSistemaService.Dispose();
        }

        /// <summary>
        /// Stays null in this form, so the check in Dispose(bool) skips it.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Creates and lays out the controls, and wires Remove, Install, Close, Online
        /// registration, user licenses and the file edit's button to their handlers.
        /// </summary>
        private void InitializeComponent()
        {
            this.groupBox1 = new Nampula.UI.GroupBox();
            this.productInfoEdit = new Nampula.UI.EditText();
            this.staticText9 = new Nampula.UI.StaticText();
            this.sapVersionEdit = new Nampula.UI.EditText();
            this.systemNumberEdit = new Nampula.UI.EditText();
            this.staticText8 = new Nampula.UI.StaticText();
            this.installNumberEdit = new Nampula.UI.EditText();
            this.staticText7 = new Nampula.UI.StaticText();
            this.hardwareKeyEdit = new Nampula.UI.EditText();
            this.staticText2 = new Nampula.UI.StaticText();
            this.staticText1 = new Nampula.UI.StaticText();
            this.groupBox2 = new Nampula.UI.GroupBox();
            this.cmdRemove = new Nampula.UI.Button();
            this.modulesGrid = new Nampula.UI.DataGrid();
            this.modulesView = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.modulesStatic = new Nampula.UI.StaticText();
            this.dateExpirationEdit = new Nampula.UI.EditText();
            this.staticText6 = new Nampula.UI.StaticText();
            this.licenseTypeEdit = new Nampula.UI.EditText();
            this.staticText5 = new Nampula.UI.StaticText();
            this.productNameEdit = new Nampula.UI.EditText();
            this.staticText4 = new Nampula.UI.StaticText();
            this.cmdImport = new Nampula.UI.Button();
            this.licenseFielEdit = new Nampula.UI.EditTextButton();
            this.staticText3 = new Nampula.UI.StaticText();
            this.cmdOK = new Nampula.UI.Button();
            this.cmdRegistroOnline = new Nampula.UI.Button();
            this.usuariosAtribuidosBtn = new Nampula.UI.Button();
            this.groupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.productInfoEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.sapVersionEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.systemNumberEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.installNumberEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.hardwareKeyEdit.Properties)).BeginInit();
            this.groupBox2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.modulesGrid)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.modulesView)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dateExpirationEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.licenseTypeEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.productNameEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.licenseFielEdit.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            this.groupBox1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBox1.Controls.Add(this.productInfoEdit);
            this.groupBox1.Controls.Add(this.staticText9);
            this.groupBox1.Controls.Add(this.sapVersionEdit);
            this.groupBox1.Controls.Add(this.systemNumberEdit);
            this.groupBox1.Controls.Add(this.staticText8);
            this.groupBox1.Controls.Add(this.installNumberEdit);
            this.groupBox1.Controls.Add(this.staticText7);
            this.groupBox1.Controls.Add(this.hardwareKeyEdit);
            this.groupBox1.Controls.Add(this.staticText2);
            this.groupBox1.Controls.Add(this.staticText1);
            this.groupBox1.Location = new System.Drawing.Point(6, 6);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(585, 88);
            this.groupBox1.TabIndex = 0;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Informações do sistema";
            // 
            // productInfoEdit
            // 
            this.productInfoEdit.DataSourceInformation = null;
            this.productInfoEdit.Location = new System.Drawing.Point(110, 22);
            this.productInfoEdit.Name = "productInfoEdit";
            this.productInfoEdit.Properties.Appearance.Font = new System.Drawing.Font("Tahoma", 7.25F);
            this.productInfoEdit.Properties.Appearance.Options.UseFont = true;
            this.productInfoEdit.Properties.Appearance.Options.UseTextOptions = true;
            this.productInfoEdit.Properties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.productInfoEdit.Properties.AppearanceDisabled.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(217)))), ((int)(((byte)(229)))), ((int)(((byte)(242)))));
            this.productInfoEdit.Properties.AppearanceDisabled.Options.UseBackColor = true;
            this.productInfoEdit.Properties.AppearanceDisabled.Options.UseForeColor = true;
            this.productInfoEdit.Properties.AppearanceFocused.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(243)))), ((int)(((byte)(156)))));
            this.productInfoEdit.Properties.AppearanceFocused.Options.UseBackColor = true;
            this.productInfoEdit.Properties.AppearanceFocused.Options.UseForeColor = true;
            this.productInfoEdit.Properties.AppearanceReadOnly.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(217)))), ((int)(((byte)(229)))), ((int)(((byte)(242)))));
            this.productInfoEdit.Properties.AppearanceReadOnly.Options.UseBackColor = true;
            this.productInfoEdit.Properties.AppearanceReadOnly.Options.UseForeColor = true;
            this.productInfoEdit.Properties.AutoHeight = false;
            this.productInfoEdit.Properties.DisplayFormat.FormatString = "f0";
            this.productInfoEdit.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.productInfoEdit.Properties.EditFormat.FormatString = "f0";
            this.productInfoEdit.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.productInfoEdit.Properties.ReadOnly = true;
            this.productInfoEdit.Size = new System.Drawing.Size(169, 17);
            this.productInfoEdit.TabIndex = 7;
            // 
            // staticText9
            // 
            this.staticText9.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(40)))), ((int)(((byte)(40)))), ((int)(((byte)(40)))));
            this.staticText9.LinkedTo = this.productInfoEdit;
            this.staticText9.Location = new System.Drawing.Point(12, 22);
            this.staticText9.Name = "staticText9";
            this.staticText9.Size = new System.Drawing.Size(98, 17);
            this.staticText9.TabIndex = 6;
            this.staticText9.Text = "Produto";
            // 
            // sapVersionEdit
            // 
            this.sapVersionEdit.DataSourceInformation = null;
            this.sapVersionEdit.Location = new System.Drawing.Point(407, 22);
            this.sapVersionEdit.Name = "sapVersionEdit";
            this.sapVersionEdit.Properties.Appearance.Font = new System.Drawing.Font("Tahoma", 7.25F);
            this.sapVersionEdit.Properties.Appearance.Options.UseFont = true;
            this.sapVersionEdit.Properties.Appearance.Options.UseTextOptions = true;
            this.sapVersionEdit.Properties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.sapVersionEdit.Properties.AppearanceDisabled.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(217)))), ((int)(((byte)(229)))), ((int)(((byte)(242)))));
            this.sapVersionEdit.Properties.AppearanceDisabled.Options.UseBackColor = true;
            this.sapVersionEdit.Properties.AppearanceDisabled.Options.UseForeColor = true;
            this.sapVersionEdit.Properties.AppearanceFocused.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(243)))), ((int)(((byte)(156)))));
            this.sapVersionEdit.Properties.AppearanceFocused.Options.UseBackColor = true;
            this.sapVersionEdit.Properties.AppearanceFocused.Options.UseForeColor = true;
            this.sapVersionEdit.Properties.AppearanceReadOnly.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(217)))), ((int)(((byte)(229)))), ((int)(((byte)(242)))));
            this.sapVersionEdit.Properties.AppearanceReadOnly.Options.UseBackColor = true;
            this.sapVersionEdit.Properties.AppearanceReadOnly.Options.UseForeColor = true;
            this.sapVersionEdit.Properties.AutoHeight = false;
            this.sapVersionEdit.Properties.DisplayFormat.FormatString = "f0";
            this.sapVersionEdit.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.sapVersionEdit.Properties.EditFormat.FormatString = "f0";
            this.sapVersionEdit.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.sapVersionEdit.Properties.ReadOnly = true;
            this.sapVersionEdit.Size = new System.Drawing.Size(169, 17);
            this.sapVersionEdit.TabIndex = 3;
            // 
            // systemNumberEdit
            // 
            this.systemNumberEdit.DataSourceInformation = null;
            this.systemNumberEdit.Location = new System.Drawing.Point(110, 42);
            this.systemNumberEdit.Name = "systemNumberEdit";
            this.systemNumberEdit.Properties.Appearance.Font = new System.Drawing.Font("Tahoma", 7.25F);
            this.systemNumberEdit.Properties.Appearance.Options.UseFont = true;
            this.systemNumberEdit.Properties.Appearance.Options.UseTextOptions = true;
            this.systemNumberEdit.Properties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.systemNumberEdit.Properties.AppearanceDisabled.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(217)))), ((int)(((byte)(229)))), ((int)(((byte)(242)))));
            this.systemNumberEdit.Properties.AppearanceDisabled.Options.UseBackColor = true;
            this.systemNumberEdit.Properties.AppearanceDisabled.Options.UseForeColor = true;
            this.systemNumberEdit.Properties.AppearanceFocused.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(243)))), ((int)(((byte)(156)))));
            this.systemNumberEdit.Properties.AppearanceFocused.Options.UseBackColor = true;
            this.systemNumberEdit.Properties.AppearanceFocused.Options.UseForeColor = true;
            this.systemNumberEdit.Properties.AppearanceReadOnly.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(217)))), ((int)(((byte)(229)))), ((int)(((byte)(242)))));
            this.systemNumberEdit.Properties.AppearanceReadOnly.Options.UseBackColor = true;
            this.systemNumberEdit.Properties.AppearanceReadOnly.Options.UseForeColor = true;
            this.systemNumberEdit.Properties.AutoHeight = false;
            this.systemNumberEdit.Properties.DisplayFormat.FormatString = "f0";
            this.systemNumberEdit.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.systemNumberEdit.Properties.EditFormat.FormatString = "f0";
            this.systemNumberEdit.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.systemNumberEdit.Properties.ReadOnly = true;
            this.systemNumberEdit.Size = new System.Drawing.Size(169, 17);
            this.systemNumberEdit.TabIndex = 2;
            // 
            // staticText8
            // 
            this.staticText8.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(40)))), ((int)(((byte)(40)))), ((int)(((byte)(40)))));
            this.staticText8.LinkedTo = this.systemNumberEdit;
            this.staticText8.Location = new System.Drawing.Point(12, 42);
            this.staticText8.Name = "staticText8";
            this.staticText8.Size = new System.Drawing.Size(98, 17);
            this.staticText8.TabIndex = 1;
            this.staticText8.Text = "System Number";
            // 
            // installNumberEdit
            // 
            this.installNumberEdit.DataSourceInformation = null;
            this.installNumberEdit.Location = new System.Drawing.Point(110, 62);
            this.installNumberEdit.Name = "installNumberEdit";
            this.installNumberEdit.Properties.Appearance.Font = new System.Drawing.Font("Tahoma", 7.25F);
            this.installNumberEdit.Properties.Appearance.Options.UseFont = true;
            this.installNumberEdit.Properties.Appearance.Options.UseTextOptions = true;
            this.installNumberEdit.Properties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.installNumberEdit.Properties.AppearanceDisabled.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(217)))), ((int)(((byte)(229)))), ((int)(((byte)(242)))));
            this.installNumberEdit.Properties.AppearanceDisabled.Options.UseBackColor = true;
            this.installNumberEdit.Properties.AppearanceDisabled.Options.UseForeColor = true;
            this.installNumberEdit.Properties.AppearanceFocused.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(243)))), ((int)(((byte)(156)))));
            this.installNumberEdit.Properties.AppearanceFocused.Options.UseBackColor = true;
            this.installNumberEdit.Properties.AppearanceFocused.Options.UseForeColor = true;
            this.installNumberEdit.Properties.AppearanceReadOnly.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(217)))), ((int)(((byte)(229)))), ((int)(((byte)(242)))));
            this.installNumberEdit.Properties.AppearanceReadOnly.Options.UseBackColor = true;
            this.installNumberEdit.Properties.AppearanceReadOnly.Options.UseForeColor = true;
            this.installNumberEdit.Properties.AutoHeight = false;
            this.installNumberEdit.Properties.DisplayFormat.FormatString = "f0";
            this.installNumberEdit.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.installNumberEdit.Properties.EditFormat.FormatString = "f0";
            this.installNumberEdit.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.installNumberEdit.Properties.ReadOnly = true;
            this.installNumberEdit.Size = new System.Drawing.Size(169, 17);
            this.installNumberEdit.TabIndex = 2;
            // 
            // staticText7
            // 
            this.staticText7.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(40)))), ((int)(((byte)(40)))), ((int)(((byte)(40)))));
            this.staticText7.LinkedTo = this.installNumberEdit;
            this.staticText7.Location = new System.Drawing.Point(12, 62);
            this.staticText7.Name = "staticText7";
            this.staticText7.Size = new System.Drawing.Size(98, 17);
            this.staticText7.TabIndex = 1;
            this.staticText7.Text = "Install Number";
            // 
            // hardwareKeyEdit
            // 
            this.hardwareKeyEdit.DataSourceInformation = null;
            this.hardwareKeyEdit.Location = new System.Drawing.Point(407, 42);
            this.hardwareKeyEdit.Name = "hardwareKeyEdit";
            this.hardwareKeyEdit.Properties.Appearance.Font = new System.Drawing.Font("Tahoma", 7.25F);
            this.hardwareKeyEdit.Properties.Appearance.Options.UseFont = true;
            this.hardwareKeyEdit.Properties.Appearance.Options.UseTextOptions = true;
            this.hardwareKeyEdit.Properties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.hardwareKeyEdit.Properties.AppearanceDisabled.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(217)))), ((int)(((byte)(229)))), ((int)(((byte)(242)))));
            this.hardwareKeyEdit.Properties.AppearanceDisabled.Options.UseBackColor = true;
            this.hardwareKeyEdit.Properties.AppearanceDisabled.Options.UseForeColor = true;
            this.hardwareKeyEdit.Properties.AppearanceFocused.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(243)))), ((int)(((byte)(156)))));
            this.hardwareKeyEdit.Properties.AppearanceFocused.Options.UseBackColor = true;
            this.hardwareKeyEdit.Properties.AppearanceFocused.Options.UseForeColor = true;
            this.hardwareKeyEdit.Properties.AppearanceReadOnly.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(217)))), ((int)(((byte)(229)))), ((int)(((byte)(242)))));
            this.hardwareKeyEdit.Properties.AppearanceReadOnly.Options.UseBackColor = true;
            this.hardwareKeyEdit.Properties.AppearanceReadOnly.Options.UseForeColor = true;
            this.hardwareKeyEdit.Properties.AutoHeight = false;
            this.hardwareKeyEdit.Properties.DisplayFormat.FormatString = "f0";
            this.hardwareKeyEdit.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.hardwareKeyEdit.Properties.EditFormat.FormatString = "f0";
            this.hardwareKeyEdit.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.hardwareKeyEdit.Properties.ReadOnly = true;
            this.hardwareKeyEdit.Size = new System.Drawing.Size(169, 17);
            this.hardwareKeyEdit.TabIndex = 2;
            // 
            // staticText2
            // 
            this.staticText2.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(40)))), ((int)(((byte)(40)))), ((int)(((byte)(40)))));
            this.staticText2.LinkedTo = this.hardwareKeyEdit;
            this.staticText2.Location = new System.Drawing.Point(309, 42);
            this.staticText2.Name = "staticText2";
            this.staticText2.Size = new System.Drawing.Size(98, 17);
            this.staticText2.TabIndex = 1;
            this.staticText2.Text = "Hardware Key";
            // 
            // staticText1
            // 
            this.staticText1.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(40)))), ((int)(((byte)(40)))), ((int)(((byte)(40)))));
            this.staticText1.LinkedTo = this.sapVersionEdit;
            this.staticText1.Location = new System.Drawing.Point(309, 22);
            this.staticText1.Name = "staticText1";
            this.staticText1.Size = new System.Drawing.Size(98, 17);
            this.staticText1.TabIndex = 0;
            this.staticText1.Text = "Versão SAP:";
            // 
            // groupBox2
            // 
            this.groupBox2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBox2.Controls.Add(this.cmdRemove);
            this.groupBox2.Controls.Add(this.modulesGrid);
            this.groupBox2.Controls.Add(this.modulesStatic);
            this.groupBox2.Controls.Add(this.dateExpirationEdit);
            this.groupBox2.Controls.Add(this.staticText6);
            this.groupBox2.Controls.Add(this.licenseTypeEdit);
            this.groupBox2.Controls.Add(this.staticText5);
            this.groupBox2.Controls.Add(this.productNameEdit);
            this.groupBox2.Controls.Add(this.staticText4);
            this.groupBox2.Controls.Add(this.cmdImport);
            this.groupBox2.Controls.Add(this.licenseFielEdit);
            this.groupBox2.Controls.Add(this.staticText3);
            this.groupBox2.Location = new System.Drawing.Point(6, 100);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(585, 202);
            this.groupBox2.TabIndex = 1;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "Informações da Licença";
            // 
            // cmdRemove
            // 
            this.cmdRemove.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.cmdRemove.Location = new System.Drawing.Point(504, 45);
            this.cmdRemove.Name = "cmdRemove";
            this.cmdRemove.Size = new System.Drawing.Size(76, 21);
            this.cmdRemove.TabIndex = 12;
            this.cmdRemove.Text = "Remover";
            this.cmdRemove.Click += new System.EventHandler(this.cmdRemove_Click);
            // 
            // modulesGrid
            // 
            this.modulesGrid.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.modulesGrid.DontSavePosition = false;
            this.modulesGrid.Font = new System.Drawing.Font("Tahoma", 7.25F);
            this.modulesGrid.Location = new System.Drawing.Point(110, 85);
            this.modulesGrid.MainView = this.modulesView;
            this.modulesGrid.Name = "modulesGrid";
            this.modulesGrid.Size = new System.Drawing.Size(463, 111);
            this.modulesGrid.TabIndex = 11;
            this.modulesGrid.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.modulesView});
            // 
            // modulesView
            // 
            this.modulesView.Appearance.FocusedCell.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(244)))), ((int)(((byte)(231)))), ((int)(((byte)(156)))));
            this.modulesView.Appearance.FocusedCell.ForeColor = System.Drawing.Color.Black;
            this.modulesView.Appearance.FocusedRow.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(244)))), ((int)(((byte)(231)))), ((int)(((byte)(156)))));
            this.modulesView.Appearance.FocusedRow.ForeColor = System.Drawing.Color.Black;
            this.modulesView.Appearance.HideSelectionRow.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(244)))), ((int)(((byte)(231)))), ((int)(((byte)(156)))));
            this.modulesView.Appearance.HideSelectionRow.ForeColor = System.Drawing.Color.Black;
            this.modulesView.Appearance.SelectedRow.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(244)))), ((int)(((byte)(231)))), ((int)(((byte)(156)))));
            this.modulesView.Appearance.SelectedRow.ForeColor = System.Drawing.Color.Black;
            this.modulesView.GridControl = this.modulesGrid;
            this.modulesView.GroupPanelText = "Arraste as colunas aqui para poder agrupa-las";
            this.modulesView.Name = "modulesView";
            this.modulesView.OptionsView.ShowDetailButtons = false;
            this.modulesView.OptionsView.ShowFilterPanelMode = DevExpress.XtraGrid.Views.Base.ShowFilterPanelMode.Never;
            this.modulesView.OptionsView.ShowGroupExpandCollapseButtons = false;
            this.modulesView.OptionsView.ShowGroupPanel = false;
            // 
            // modulesStatic
            // 
            this.modulesStatic.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(40)))), ((int)(((byte)(40)))), ((int)(((byte)(40)))));
            this.modulesStatic.LinkedTo = this.modulesGrid;
            this.modulesStatic.Location = new System.Drawing.Point(12, 85);
            this.modulesStatic.Name = "modulesStatic";
            this.modulesStatic.Size = new System.Drawing.Size(98, 111);
            this.modulesStatic.TabIndex = 10;
            this.modulesStatic.Text = "Modulos";
            // 
            // dateExpirationEdit
            // 
            this.dateExpirationEdit.DataSourceInformation = null;
            this.dateExpirationEdit.DataType = Nampula.UI.BoDataType.Date;
            this.dateExpirationEdit.Location = new System.Drawing.Point(382, 45);
            this.dateExpirationEdit.Name = "dateExpirationEdit";
            this.dateExpirationEdit.Properties.AllowMouseWheel = false;
            this.dateExpirationEdit.Properties.Appearance.Font = new System.Drawing.Font("Tahoma", 7.25F);
            this.dateExpirationEdit.Properties.Appearance.Options.UseFont = true;
            this.dateExpirationEdit.Properties.Appearance.Options.UseTextOptions = true;
            this.dateExpirationEdit.Properties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.dateExpirationEdit.Properties.AppearanceDisabled.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(217)))), ((int)(((byte)(229)))), ((int)(((byte)(242)))));
            this.dateExpirationEdit.Properties.AppearanceDisabled.Options.UseBackColor = true;
            this.dateExpirationEdit.Properties.AppearanceDisabled.Options.UseForeColor = true;
            this.dateExpirationEdit.Properties.AppearanceFocused.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(243)))), ((int)(((byte)(156)))));
            this.dateExpirationEdit.Properties.AppearanceFocused.Options.UseBackColor = true;
            this.dateExpirationEdit.Properties.AppearanceFocused.Options.UseForeColor = true;
            this.dateExpirationEdit.Properties.AppearanceReadOnly.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(217)))), ((int)(((byte)(229)))), ((int)(((byte)(242)))));
            this.dateExpirationEdit.Properties.AppearanceReadOnly.Options.UseBackColor = true;
            this.dateExpirationEdit.Properties.AppearanceReadOnly.Options.UseForeColor = true;
            this.dateExpirationEdit.Properties.AutoHeight = false;
            this.dateExpirationEdit.Properties.DisplayFormat.FormatString = "d";
            this.dateExpirationEdit.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.DateTime;
            this.dateExpirationEdit.Properties.EditFormat.FormatString = "d";
            this.dateExpirationEdit.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.DateTime;
            this.dateExpirationEdit.Properties.Mask.EditMask = "([012]?[1-9]|[123]0|31)/(0?[1-9]|1[012])/([123][0-9])?[0-9][0-9]";
            this.dateExpirationEdit.Properties.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.RegEx;
            this.dateExpirationEdit.Properties.Mask.ShowPlaceHolders = false;
            this.dateExpirationEdit.Properties.Mask.UseMaskAsDisplayFormat = true;
            this.dateExpirationEdit.Properties.ReadOnly = true;
            this.dateExpirationEdit.Size = new System.Drawing.Size(115, 17);
            this.dateExpirationEdit.TabIndex = 9;
            // 
            // staticText6
            // 
            this.staticText6.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(40)))), ((int)(((byte)(40)))), ((int)(((byte)(40)))));
            this.staticText6.LinkedTo = this.dateExpirationEdit;
            this.staticText6.Location = new System.Drawing.Point(285, 45);
            this.staticText6.Name = "staticText6";
            this.staticText6.Size = new System.Drawing.Size(97, 17);
            this.staticText6.TabIndex = 8;
            this.staticText6.Text = "Data de Expiração";
            // 
            // licenseTypeEdit
            // 
            this.licenseTypeEdit.DataSourceInformation = null;
            this.licenseTypeEdit.Location = new System.Drawing.Point(110, 62);
            this.licenseTypeEdit.Name = "licenseTypeEdit";
            this.licenseTypeEdit.Properties.Appearance.Font = new System.Drawing.Font("Tahoma", 7.25F);
            this.licenseTypeEdit.Properties.Appearance.Options.UseFont = true;
            this.licenseTypeEdit.Properties.Appearance.Options.UseTextOptions = true;
            this.licenseTypeEdit.Properties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.licenseTypeEdit.Properties.AppearanceDisabled.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(217)))), ((int)(((byte)(229)))), ((int)(((byte)(242)))));
            this.licenseTypeEdit.Properties.AppearanceDisabled.Options.UseBackColor = true;
            this.licenseTypeEdit.Properties.AppearanceDisabled.Options.UseForeColor = true;
            this.licenseTypeEdit.Properties.AppearanceFocused.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(243)))), ((int)(((byte)(156)))));
            this.licenseTypeEdit.Properties.AppearanceFocused.Options.UseBackColor = true;
            this.licenseTypeEdit.Properties.AppearanceFocused.Options.UseForeColor = true;
            this.licenseTypeEdit.Properties.AppearanceReadOnly.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(217)))), ((int)(((byte)(229)))), ((int)(((byte)(242)))));
            this.licenseTypeEdit.Properties.AppearanceReadOnly.Options.UseBackColor = true;
            this.licenseTypeEdit.Properties.AppearanceReadOnly.Options.UseForeColor = true;
            this.licenseTypeEdit.Properties.AutoHeight = false;
            this.licenseTypeEdit.Properties.DisplayFormat.FormatString = "f0";
            this.licenseTypeEdit.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.licenseTypeEdit.Properties.EditFormat.FormatString = "f0";
            this.licenseTypeEdit.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.licenseTypeEdit.Properties.ReadOnly = true;
            this.licenseTypeEdit.Size = new System.Drawing.Size(169, 17);
            this.licenseTypeEdit.TabIndex = 7;
            // 
            // staticText5
            // 
            this.staticText5.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(40)))), ((int)(((byte)(40)))), ((int)(((byte)(40)))));
            this.staticText5.LinkedTo = this.licenseTypeEdit;
            this.staticText5.Location = new System.Drawing.Point(11, 62);
            this.staticText5.Name = "staticText5";
            this.staticText5.Size = new System.Drawing.Size(99, 17);
            this.staticText5.TabIndex = 6;
            this.staticText5.Text = "Tipo Licença";
            // 
            // productNameEdit
            // 
            this.productNameEdit.DataSourceInformation = null;
            this.productNameEdit.Location = new System.Drawing.Point(110, 42);
            this.productNameEdit.Name = "productNameEdit";
            this.productNameEdit.Properties.Appearance.Font = new System.Drawing.Font("Tahoma", 7.25F);
            this.productNameEdit.Properties.Appearance.Options.UseFont = true;
            this.productNameEdit.Properties.Appearance.Options.UseTextOptions = true;
            this.productNameEdit.Properties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.productNameEdit.Properties.AppearanceDisabled.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(217)))), ((int)(((byte)(229)))), ((int)(((byte)(242)))));
            this.productNameEdit.Properties.AppearanceDisabled.Options.UseBackColor = true;
            this.productNameEdit.Properties.AppearanceDisabled.Options.UseForeColor = true;
            this.productNameEdit.Properties.AppearanceFocused.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(243)))), ((int)(((byte)(156)))));
            this.productNameEdit.Properties.AppearanceFocused.Options.UseBackColor = true;
            this.productNameEdit.Properties.AppearanceFocused.Options.UseForeColor = true;
            this.productNameEdit.Properties.AppearanceReadOnly.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(217)))), ((int)(((byte)(229)))), ((int)(((byte)(242)))));
            this.productNameEdit.Properties.AppearanceReadOnly.Options.UseBackColor = true;
            this.productNameEdit.Properties.AppearanceReadOnly.Options.UseForeColor = true;
            this.productNameEdit.Properties.AutoHeight = false;
            this.productNameEdit.Properties.DisplayFormat.FormatString = "f0";
            this.productNameEdit.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.productNameEdit.Properties.EditFormat.FormatString = "f0";
            this.productNameEdit.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.productNameEdit.Properties.ReadOnly = true;
            this.productNameEdit.Size = new System.Drawing.Size(169, 17);
            this.productNameEdit.TabIndex = 5;
            // 
            // staticText4
            // 
            this.staticText4.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(40)))), ((int)(((byte)(40)))), ((int)(((byte)(40)))));
            this.staticText4.LinkedTo = this.productNameEdit;
            this.staticText4.Location = new System.Drawing.Point(11, 42);
            this.staticText4.Name = "staticText4";
            this.staticText4.Size = new System.Drawing.Size(99, 17);
            this.staticText4.TabIndex = 4;
            this.staticText4.Text = "Produto";
            // 
            // cmdImport
            // 
            this.cmdImport.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.cmdImport.Location = new System.Drawing.Point(504, 18);
            this.cmdImport.Name = "cmdImport";
            this.cmdImport.Size = new System.Drawing.Size(76, 21);
            this.cmdImport.TabIndex = 2;
            this.cmdImport.Text = "Instalar";
            this.cmdImport.Click += new System.EventHandler(this.cmdImport_Click);
            // 
            // licenseFielEdit
            // 
            this.licenseFielEdit.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.licenseFielEdit.DataSourceInformation = null;
            this.licenseFielEdit.Location = new System.Drawing.Point(110, 19);
            this.licenseFielEdit.Name = "licenseFielEdit";
            this.licenseFielEdit.Properties.Appearance.Font = new System.Drawing.Font("Tahoma", 7.25F);
            this.licenseFielEdit.Properties.Appearance.Options.UseFont = true;
            this.licenseFielEdit.Properties.Appearance.Options.UseTextOptions = true;
            this.licenseFielEdit.Properties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.licenseFielEdit.Properties.AppearanceDisabled.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(217)))), ((int)(((byte)(229)))), ((int)(((byte)(242)))));
            this.licenseFielEdit.Properties.AppearanceDisabled.Options.UseBackColor = true;
            this.licenseFielEdit.Properties.AppearanceDisabled.Options.UseForeColor = true;
            this.licenseFielEdit.Properties.AppearanceDisabled.Options.UseTextOptions = true;
            this.licenseFielEdit.Properties.AppearanceDisabled.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.licenseFielEdit.Properties.AppearanceFocused.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(243)))), ((int)(((byte)(156)))));
            this.licenseFielEdit.Properties.AppearanceFocused.Options.UseBackColor = true;
            this.licenseFielEdit.Properties.AppearanceFocused.Options.UseForeColor = true;
            this.licenseFielEdit.Properties.AppearanceFocused.Options.UseTextOptions = true;
            this.licenseFielEdit.Properties.AppearanceFocused.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.licenseFielEdit.Properties.AppearanceReadOnly.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(217)))), ((int)(((byte)(229)))), ((int)(((byte)(242)))));
            this.licenseFielEdit.Properties.AppearanceReadOnly.Options.UseBackColor = true;
            this.licenseFielEdit.Properties.AppearanceReadOnly.Options.UseForeColor = true;
            this.licenseFielEdit.Properties.AppearanceReadOnly.Options.UseTextOptions = true;
            this.licenseFielEdit.Properties.AppearanceReadOnly.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.licenseFielEdit.Properties.AutoHeight = false;
            this.licenseFielEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.licenseFielEdit.Properties.DisplayFormat.FormatString = "f0";
            this.licenseFielEdit.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.licenseFielEdit.Properties.EditFormat.FormatString = "f0";
            this.licenseFielEdit.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.licenseFielEdit.Size = new System.Drawing.Size(388, 17);
            this.licenseFielEdit.TabIndex = 1;
            this.licenseFielEdit.ButtonClick += new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(this.txtLicenceFile_ButtonClick);
            // 
            // staticText3
            // 
            this.staticText3.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.staticText3.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(40)))), ((int)(((byte)(40)))), ((int)(((byte)(40)))));
            this.staticText3.LinkedTo = this.licenseFielEdit;
            this.staticText3.Location = new System.Drawing.Point(11, 19);
            this.staticText3.Name = "staticText3";
            this.staticText3.Size = new System.Drawing.Size(99, 17);
            this.staticText3.TabIndex = 0;
            this.staticText3.Text = "Arquivo";
            // 
            // cmdOK
            // 
            this.cmdOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.cmdOK.Location = new System.Drawing.Point(6, 308);
            this.cmdOK.Name = "cmdOK";
            this.cmdOK.Size = new System.Drawing.Size(75, 23);
            this.cmdOK.TabIndex = 2;
            this.cmdOK.Text = "Fechar";
            this.cmdOK.Click += new System.EventHandler(this.cmdOK_Click);
            // 
            // cmdRegistroOnline
            // 
            this.cmdRegistroOnline.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.cmdRegistroOnline.Location = new System.Drawing.Point(494, 308);
            this.cmdRegistroOnline.Name = "cmdRegistroOnline";
            this.cmdRegistroOnline.Size = new System.Drawing.Size(97, 23);
            this.cmdRegistroOnline.TabIndex = 3;
            this.cmdRegistroOnline.Text = "Registro Online";
            this.cmdRegistroOnline.Click += new System.EventHandler(this.cmdRegistroOnline_Click);
            // 
            // usuariosAtribuidosBtn
            // 
            this.usuariosAtribuidosBtn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.usuariosAtribuidosBtn.Location = new System.Drawing.Point(370, 308);
            this.usuariosAtribuidosBtn.Name = "usuariosAtribuidosBtn";
            this.usuariosAtribuidosBtn.Size = new System.Drawing.Size(118, 23);
            this.usuariosAtribuidosBtn.TabIndex = 4;
            this.usuariosAtribuidosBtn.Text = "Licenças de usuários";
            this.usuariosAtribuidosBtn.Click += new System.EventHandler(this.usuariosAtribuidosBtn_Click);
            // 
            // LicenseForm
            // 
            this.Appearance.Options.UseFont = true;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(609, 333);
            this.Controls.Add(this.usuariosAtribuidosBtn);
            this.Controls.Add(this.cmdRegistroOnline);
            this.Controls.Add(this.cmdOK);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.groupBox1);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "LicenseForm";
            this.Text = "Licença";
            this.TopMost = true;
            this.groupBox1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.productInfoEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.sapVersionEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.systemNumberEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.installNumberEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.hardwareKeyEdit.Properties)).EndInit();
            this.groupBox2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.modulesGrid)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.modulesView)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dateExpirationEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.licenseTypeEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.productNameEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.licenseFielEdit.Properties)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private GroupBox groupBox1;
        private GroupBox groupBox2;
        private EditText sapVersionEdit;
        private EditText hardwareKeyEdit;
        private StaticText staticText2;
        private StaticText staticText1;
        private Button cmdImport;
        private EditTextButton licenseFielEdit;
        private StaticText staticText3;
        private EditText productNameEdit;
        private StaticText staticText4;
        private EditText licenseTypeEdit;
        private StaticText staticText5;
        private EditText dateExpirationEdit;
        private StaticText staticText6;
        private Button cmdOK;
        private EditText systemNumberEdit;
        private StaticText staticText8;
        private EditText installNumberEdit;
        private StaticText staticText7;
        private EditText productInfoEdit;
        private StaticText staticText9;
        private StaticText modulesStatic;
        /// <summary>
        /// Displays modulesView, whose columns FormatModules adds at construction.
        /// </summary>
        private DataGrid modulesGrid;
        private DevExpress.XtraGrid.Views.Grid.GridView modulesView;
        private Button cmdRegistroOnline;
        private Button cmdRemove;
        private Button usuariosAtribuidosBtn;
    }
}
