namespace LicenseControlLib
{
    partial class RegistroForm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.cmdRegistrar = new Nampula.UI.Button();
            this.cmdClose = new Nampula.UI.Button();
            this.staticText4 = new Nampula.UI.StaticText();
            this.comboPessoa = new DevExpress.XtraEditors.ComboBoxEdit();
            this.comboAmbiente = new DevExpress.XtraEditors.ComboBoxEdit();
            this.staticText3 = new Nampula.UI.StaticText();
            this.cnpjComboBoxEdit = new Nampula.UI.ComboBox();
            this.cpfComboBoxEdit = new Nampula.UI.ComboBox();
            this.labelCPF = new Nampula.UI.StaticText();
            this.labelCnpj = new Nampula.UI.StaticText();
            this.comboPessoa.Properties.BeginInit();
            this.comboAmbiente.Properties.BeginInit();
            this.cnpjComboBoxEdit.Properties.BeginInit();
            this.cpfComboBoxEdit.Properties.BeginInit();
            this.SuspendLayout();
            // 
            // cmdRegistrar
            // 
            this.cmdRegistrar.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.cmdRegistrar.Location = new System.Drawing.Point(20, 85);
            this.cmdRegistrar.Name = "cmdRegistrar";
            this.cmdRegistrar.Size = new System.Drawing.Size(76, 21);
            this.cmdRegistrar.TabIndex = 4;
            this.cmdRegistrar.Text = "Registrar";
            this.cmdRegistrar.Click += new System.EventHandler(this.cmdRegistrar_Click);
            // 
            // cmdClose
            // 
            this.cmdClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.cmdClose.Location = new System.Drawing.Point(102, 85);
            this.cmdClose.Name = "cmdClose";
            this.cmdClose.Size = new System.Drawing.Size(76, 21);
            this.cmdClose.TabIndex = 9;
            this.cmdClose.Text = "Fechar";
            this.cmdClose.Click += new System.EventHandler(this.cmdClose_Click);
            // 
            // staticText4
            // 
            this.staticText4.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.staticText4.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(40)))), ((int)(((byte)(40)))), ((int)(((byte)(40)))));
            this.staticText4.LinkedTo = this.comboPessoa;
            this.staticText4.Location = new System.Drawing.Point(408, 11);
            this.staticText4.Name = "staticText4";
            this.staticText4.Size = new System.Drawing.Size(62, 20);
            this.staticText4.TabIndex = 13;
            this.staticText4.Text = "Pessoa";
            // 
            // comboPessoa
            // 
            this.comboPessoa.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.comboPessoa.EditValue = "Juridica";
            this.comboPessoa.Location = new System.Drawing.Point(470, 11);
            this.comboPessoa.Name = "comboPessoa";
            this.comboPessoa.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.comboPessoa.Properties.Items.AddRange(new object[] {
            "Juridica",
            "Fisica"});
            this.comboPessoa.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            this.comboPessoa.Size = new System.Drawing.Size(99, 20);
            this.comboPessoa.TabIndex = 16;
            this.comboPessoa.SelectedIndexChanged += new System.EventHandler(this.comboPessoa_SelectedIndexChanged);
            // 
            // comboAmbiente
            // 
            this.comboAmbiente.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.comboAmbiente.EditValue = "Homologação";
            this.comboAmbiente.Location = new System.Drawing.Point(470, 37);
            this.comboAmbiente.Name = "comboAmbiente";
            this.comboAmbiente.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.comboAmbiente.Properties.Items.AddRange(new object[] {
            "Homologação",
            "Produção"});
            this.comboAmbiente.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            this.comboAmbiente.Size = new System.Drawing.Size(99, 20);
            this.comboAmbiente.TabIndex = 18;
            // 
            // staticText3
            // 
            this.staticText3.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.staticText3.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(40)))), ((int)(((byte)(40)))), ((int)(((byte)(40)))));
            this.staticText3.LinkedTo = this.comboAmbiente;
            this.staticText3.Location = new System.Drawing.Point(408, 37);
            this.staticText3.Name = "staticText3";
            this.staticText3.Size = new System.Drawing.Size(62, 20);
            this.staticText3.TabIndex = 17;
            this.staticText3.Text = "Ambiente";
            // 
            // cnpjComboBoxEdit
            // 
            this.cnpjComboBoxEdit.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.cnpjComboBoxEdit.DataSourceInformation = null;
            this.cnpjComboBoxEdit.EditValue = "";
            this.cnpjComboBoxEdit.Location = new System.Drawing.Point(87, 11);
            this.cnpjComboBoxEdit.Name = "cnpjComboBoxEdit";
            this.cnpjComboBoxEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cnpjComboBoxEdit.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            this.cnpjComboBoxEdit.ShowTextCombo = Nampula.UI.eShowTextCombo.DESCRIPTION;
            this.cnpjComboBoxEdit.Size = new System.Drawing.Size(245, 20);
            this.cnpjComboBoxEdit.TabIndex = 20;
            this.cnpjComboBoxEdit.ValueAlign = Nampula.UI.eValueAlign.VALUE_TO_DESCRIPTION;
            // 
            // cpfComboBoxEdit
            // 
            this.cpfComboBoxEdit.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.cpfComboBoxEdit.DataSourceInformation = null;
            this.cpfComboBoxEdit.EditValue = "";
            this.cpfComboBoxEdit.Location = new System.Drawing.Point(87, 11);
            this.cpfComboBoxEdit.Name = "cpfComboBoxEdit";
            this.cpfComboBoxEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cpfComboBoxEdit.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            this.cpfComboBoxEdit.ShowTextCombo = Nampula.UI.eShowTextCombo.DESCRIPTION;
            this.cpfComboBoxEdit.Size = new System.Drawing.Size(246, 20);
            this.cpfComboBoxEdit.TabIndex = 22;
            this.cpfComboBoxEdit.ValueAlign = Nampula.UI.eValueAlign.VALUE_TO_DESCRIPTION;
            // 
            // labelCPF
            // 
            this.labelCPF.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(40)))), ((int)(((byte)(40)))), ((int)(((byte)(40)))));
            this.labelCPF.LinkedTo = this.cpfComboBoxEdit;
            this.labelCPF.Location = new System.Drawing.Point(20, 11);
            this.labelCPF.Name = "labelCPF";
            this.labelCPF.Size = new System.Drawing.Size(67, 20);
            this.labelCPF.TabIndex = 23;
            this.labelCPF.Text = "CPF";
            // 
            // labelCnpj
            // 
            this.labelCnpj.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(40)))), ((int)(((byte)(40)))), ((int)(((byte)(40)))));
            this.labelCnpj.LinkedTo = this.cnpjComboBoxEdit;
            this.labelCnpj.Location = new System.Drawing.Point(22, 11);
            this.labelCnpj.Name = "labelCnpj";
            this.labelCnpj.Size = new System.Drawing.Size(65, 20);
            this.labelCnpj.TabIndex = 24;
            this.labelCnpj.Text = "CNPJ";
            // 
            // RegistroForm
            // 
            this.Appearance.Options.UseFont = true;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(581, 112);
            this.Controls.Add(this.labelCnpj);
            this.Controls.Add(this.labelCPF);
            this.Controls.Add(this.cpfComboBoxEdit);
            this.Controls.Add(this.cnpjComboBoxEdit);
            this.Controls.Add(this.comboAmbiente);
            this.Controls.Add(this.staticText3);
            this.Controls.Add(this.comboPessoa);
            this.Controls.Add(this.staticText4);
            this.Controls.Add(this.cmdClose);
            this.Controls.Add(this.cmdRegistrar);
            this.Name = "RegistroForm";
            this.Text = "Registro de Sistema";
            this.comboPessoa.Properties.EndInit();
            this.comboAmbiente.Properties.EndInit();
            this.cnpjComboBoxEdit.Properties.EndInit();
            this.cpfComboBoxEdit.Properties.EndInit();
            this.ResumeLayout(false);

        }

        #endregion
    }
}
