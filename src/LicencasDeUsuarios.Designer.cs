namespace LicenseControlLib
{
    partial class LicencasDeUsuarios
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.usuariosDoSapComLicencasGrid = new Nampula.UI.DataGrid();
            this.usuariosDoSapComLicencasView = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.atribuirLicencasBtn = new Nampula.UI.Button();
            this.fecharBtn = new Nampula.UI.Button();
            this.infoLabel = new Nampula.UI.StaticText();
            this.quantidadeLicencasInfoLabel = new Nampula.UI.StaticText();
            this.quantidadeLicencasTxt = new Nampula.UI.EditText();
            ((System.ComponentModel.ISupportInitialize)(this.usuariosDoSapComLicencasGrid)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.usuariosDoSapComLicencasView)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.quantidadeLicencasTxt.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // usuariosDoSapComLicencasGrid
            // 
            this.usuariosDoSapComLicencasGrid.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.usuariosDoSapComLicencasGrid.DontSavePosition = false;
            this.usuariosDoSapComLicencasGrid.Font = new System.Drawing.Font("Tahoma", 7.25F);
            this.usuariosDoSapComLicencasGrid.Location = new System.Drawing.Point(12, 49);
            this.usuariosDoSapComLicencasGrid.Locked = false;
            this.usuariosDoSapComLicencasGrid.MainView = this.usuariosDoSapComLicencasView;
            this.usuariosDoSapComLicencasGrid.Name = "usuariosDoSapComLicencasGrid";
            this.usuariosDoSapComLicencasGrid.Size = new System.Drawing.Size(568, 236);
            this.usuariosDoSapComLicencasGrid.TabIndex = 12;
            this.usuariosDoSapComLicencasGrid.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.usuariosDoSapComLicencasView});
            // 
            // usuariosDoSapComLicencasView
            // 
            this.usuariosDoSapComLicencasView.Appearance.FocusedCell.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(244)))), ((int)(((byte)(231)))), ((int)(((byte)(156)))));
            this.usuariosDoSapComLicencasView.Appearance.FocusedCell.ForeColor = System.Drawing.Color.Black;
            this.usuariosDoSapComLicencasView.Appearance.FocusedRow.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(244)))), ((int)(((byte)(231)))), ((int)(((byte)(156)))));
            this.usuariosDoSapComLicencasView.Appearance.FocusedRow.ForeColor = System.Drawing.Color.Black;
            this.usuariosDoSapComLicencasView.Appearance.HideSelectionRow.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(244)))), ((int)(((byte)(231)))), ((int)(((byte)(156)))));
            this.usuariosDoSapComLicencasView.Appearance.HideSelectionRow.ForeColor = System.Drawing.Color.Black;
            this.usuariosDoSapComLicencasView.Appearance.SelectedRow.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(244)))), ((int)(((byte)(231)))), ((int)(((byte)(156)))));
            this.usuariosDoSapComLicencasView.Appearance.SelectedRow.ForeColor = System.Drawing.Color.Black;
            this.usuariosDoSapComLicencasView.GridControl = this.usuariosDoSapComLicencasGrid;
            this.usuariosDoSapComLicencasView.GroupPanelText = "Arraste as colunas aqui para poder agrupa-las";
            this.usuariosDoSapComLicencasView.Name = "usuariosDoSapComLicencasView";
            this.usuariosDoSapComLicencasView.OptionsBehavior.AutoPopulateColumns = false;
            this.usuariosDoSapComLicencasView.OptionsSelection.MultiSelect = true;
            this.usuariosDoSapComLicencasView.OptionsView.ShowDetailButtons = false;
            this.usuariosDoSapComLicencasView.OptionsView.ShowFilterPanelMode = DevExpress.XtraGrid.Views.Base.ShowFilterPanelMode.Never;
            this.usuariosDoSapComLicencasView.OptionsView.ShowGroupExpandCollapseButtons = false;
            this.usuariosDoSapComLicencasView.OptionsView.ShowGroupPanel = false;
            // 
            // atribuirLicencasBtn
            // 
            this.atribuirLicencasBtn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.atribuirLicencasBtn.Location = new System.Drawing.Point(479, 291);
            this.atribuirLicencasBtn.Name = "atribuirLicencasBtn";
            this.atribuirLicencasBtn.Size = new System.Drawing.Size(101, 21);
            this.atribuirLicencasBtn.TabIndex = 13;
            this.atribuirLicencasBtn.Text = "Atribuir licenças";
            this.atribuirLicencasBtn.Click += new System.EventHandler(this.atribuirLicencasBtn_Click);
            // 
            // fecharBtn
            // 
            this.fecharBtn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.fecharBtn.Location = new System.Drawing.Point(12, 291);
            this.fecharBtn.Name = "fecharBtn";
            this.fecharBtn.Size = new System.Drawing.Size(70, 21);
            this.fecharBtn.TabIndex = 14;
            this.fecharBtn.Text = "Fechar";
            this.fecharBtn.Click += new System.EventHandler(this.fecharBtn_Click);
            // 
            // infoLabel
            // 
            this.infoLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.infoLabel.CausesValidation = false;
            this.infoLabel.ForeColor = System.Drawing.Color.Black;
            this.infoLabel.LinkedTo = null;
            this.infoLabel.Location = new System.Drawing.Point(12, 9);
            this.infoLabel.Name = "infoLabel";
            this.infoLabel.Size = new System.Drawing.Size(289, 17);
            this.infoLabel.TabIndex = 15;
            this.infoLabel.Text = "Selecione os usuários para atribuir as licenças disponíveis";
            // 
            // quantidadeLicencasInfoLabel
            // 
            this.quantidadeLicencasInfoLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.quantidadeLicencasInfoLabel.CausesValidation = false;
            this.quantidadeLicencasInfoLabel.ForeColor = System.Drawing.Color.Black;
            this.quantidadeLicencasInfoLabel.LinkedTo = null;
            this.quantidadeLicencasInfoLabel.Location = new System.Drawing.Point(359, 9);
            this.quantidadeLicencasInfoLabel.Name = "quantidadeLicencasInfoLabel";
            this.quantidadeLicencasInfoLabel.Size = new System.Drawing.Size(182, 17);
            this.quantidadeLicencasInfoLabel.TabIndex = 16;
            this.quantidadeLicencasInfoLabel.Text = "Quantidade de licenças disponíveis:";
            // 
            // quantidadeLicencasTxt
            // 
            this.quantidadeLicencasTxt.DataSourceInformation = null;
            this.quantidadeLicencasTxt.Location = new System.Drawing.Point(538, 9);
            this.quantidadeLicencasTxt.Name = "quantidadeLicencasTxt";
            this.quantidadeLicencasTxt.Properties.Appearance.Font = new System.Drawing.Font("Tahoma", 7.25F);
            this.quantidadeLicencasTxt.Properties.Appearance.Options.UseFont = true;
            this.quantidadeLicencasTxt.Properties.Appearance.Options.UseTextOptions = true;
            this.quantidadeLicencasTxt.Properties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.quantidadeLicencasTxt.Properties.AppearanceDisabled.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(217)))), ((int)(((byte)(229)))), ((int)(((byte)(242)))));
            this.quantidadeLicencasTxt.Properties.AppearanceDisabled.Options.UseBackColor = true;
            this.quantidadeLicencasTxt.Properties.AppearanceDisabled.Options.UseForeColor = true;
            this.quantidadeLicencasTxt.Properties.AppearanceFocused.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(243)))), ((int)(((byte)(156)))));
            this.quantidadeLicencasTxt.Properties.AppearanceFocused.Options.UseBackColor = true;
            this.quantidadeLicencasTxt.Properties.AppearanceFocused.Options.UseForeColor = true;
            this.quantidadeLicencasTxt.Properties.AppearanceReadOnly.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(217)))), ((int)(((byte)(229)))), ((int)(((byte)(242)))));
            this.quantidadeLicencasTxt.Properties.AppearanceReadOnly.Options.UseBackColor = true;
            this.quantidadeLicencasTxt.Properties.AppearanceReadOnly.Options.UseForeColor = true;
            this.quantidadeLicencasTxt.Properties.AutoHeight = false;
            this.quantidadeLicencasTxt.Properties.DisplayFormat.FormatString = "f0";
            this.quantidadeLicencasTxt.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.quantidadeLicencasTxt.Properties.EditFormat.FormatString = "f0";
            this.quantidadeLicencasTxt.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.quantidadeLicencasTxt.Properties.ReadOnly = true;
            this.quantidadeLicencasTxt.Size = new System.Drawing.Size(42, 17);
            this.quantidadeLicencasTxt.TabIndex = 17;
            // 
            // LicencasDeUsuarios
            // 
            this.Appearance.Options.UseFont = true;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(592, 318);
            this.Controls.Add(this.quantidadeLicencasTxt);
            this.Controls.Add(this.quantidadeLicencasInfoLabel);
            this.Controls.Add(this.infoLabel);
            this.Controls.Add(this.fecharBtn);
            this.Controls.Add(this.atribuirLicencasBtn);
            this.Controls.Add(this.usuariosDoSapComLicencasGrid);
            this.Name = "UsuariosDoSapComLicencasForm";
            this.Text = "Licenças de Usuários";
            ((System.ComponentModel.ISupportInitialize)(this.usuariosDoSapComLicencasGrid)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.usuariosDoSapComLicencasView)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.quantidadeLicencasTxt.Properties)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private Nampula.UI.DataGrid usuariosDoSapComLicencasGrid;
        private DevExpress.XtraGrid.Views.Grid.GridView usuariosDoSapComLicencasView;
        private Nampula.UI.Button atribuirLicencasBtn;
        private Nampula.UI.Button fecharBtn;
        private Nampula.UI.StaticText infoLabel;
        private Nampula.UI.StaticText quantidadeLicencasInfoLabel;
        private Nampula.UI.EditText quantidadeLicencasTxt;
    }
}
