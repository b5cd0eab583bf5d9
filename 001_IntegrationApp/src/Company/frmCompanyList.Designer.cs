namespace IntegrationApp.Company
{
    partial class frmCompanyList
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.grdCompany = new System.Windows.Forms.DataGridView();
            this.btnAdd = new System.Windows.Forms.Button();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.btnImport = new System.Windows.Forms.Button();
            this.chkShowAll = new System.Windows.Forms.CheckBox();
            this.btnClose = new System.Windows.Forms.Button();
            this.bwIntegration = new System.ComponentModel.BackgroundWorker();
            this.Delete = new System.Windows.Forms.DataGridViewImageColumn();
            this.EditColumn = new System.Windows.Forms.DataGridViewImageColumn();
            this.LocalCompanyId = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.AssociationId = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.CompanyNameColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.FilePathColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.LastImportCustomer = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.LastImportTransaction = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.EnableIntegrationColumn = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.AccessVerifiedColumn = new System.Windows.Forms.DataGridViewImageColumn();
            this.QBVersion = new System.Windows.Forms.DataGridViewTextBoxColumn();
            ((System.ComponentModel.ISupportInitialize)(this.grdCompany)).BeginInit();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // grdCompany
            // 
            this.grdCompany.AllowUserToAddRows = false;
            this.grdCompany.AllowUserToDeleteRows = false;
            this.grdCompany.AllowUserToResizeRows = false;
            this.grdCompany.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.grdCompany.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.Delete,
            this.EditColumn,
            this.LocalCompanyId,
            this.AssociationId,
            this.CompanyNameColumn,
            this.FilePathColumn,
            this.LastImportCustomer,
            this.LastImportTransaction,
            this.EnableIntegrationColumn,
            this.AccessVerifiedColumn,
            this.QBVersion});
            this.grdCompany.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.grdCompany.Location = new System.Drawing.Point(3, 38);
            this.grdCompany.Margin = new System.Windows.Forms.Padding(2);
            this.grdCompany.MultiSelect = false;
            this.grdCompany.Name = "grdCompany";
            this.grdCompany.ReadOnly = true;
            this.grdCompany.RowHeadersVisible = false;
            this.grdCompany.RowTemplate.Height = 24;
            this.grdCompany.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.grdCompany.Size = new System.Drawing.Size(950, 355);
            this.grdCompany.TabIndex = 1;
            this.grdCompany.CellContentClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.grdCompany_CellContentClick);
            this.grdCompany.CellMouseDoubleClick += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.grdCompany_CellMouseDoubleClick);
            // 
            // btnAdd
            // 
            this.btnAdd.Location = new System.Drawing.Point(3, 9);
            this.btnAdd.Name = "btnAdd";
            this.btnAdd.Size = new System.Drawing.Size(83, 24);
            this.btnAdd.TabIndex = 4;
            this.btnAdd.Text = "Add";
            this.btnAdd.UseVisualStyleBackColor = true;
            this.btnAdd.Click += new System.EventHandler(this.btnAdd_Click);
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.btnImport);
            this.groupBox1.Controls.Add(this.chkShowAll);
            this.groupBox1.Controls.Add(this.btnClose);
            this.groupBox1.Controls.Add(this.grdCompany);
            this.groupBox1.Controls.Add(this.btnAdd);
            this.groupBox1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBox1.Location = new System.Drawing.Point(0, 0);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(956, 396);
            this.groupBox1.TabIndex = 5;
            this.groupBox1.TabStop = false;
            // 
            // btnImport
            // 
            this.btnImport.Location = new System.Drawing.Point(186, 9);
            this.btnImport.Name = "btnImport";
            this.btnImport.Size = new System.Drawing.Size(90, 24);
            this.btnImport.TabIndex = 8;
            this.btnImport.Text = "Import";
            this.btnImport.UseVisualStyleBackColor = true;
            this.btnImport.Visible = false;
            this.btnImport.Click += new System.EventHandler(this.btnImport_Click);
            // 
            // chkShowAll
            // 
            this.chkShowAll.AutoSize = true;
            this.chkShowAll.Checked = true;
            this.chkShowAll.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkShowAll.Location = new System.Drawing.Point(289, 15);
            this.chkShowAll.Name = "chkShowAll";
            this.chkShowAll.Size = new System.Drawing.Size(15, 14);
            this.chkShowAll.TabIndex = 7;
            this.chkShowAll.UseVisualStyleBackColor = true;
            this.chkShowAll.CheckedChanged += new System.EventHandler(this.chkShowAll_CheckedChanged);
            // 
            // btnClose
            // 
            this.btnClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnClose.Location = new System.Drawing.Point(91, 9);
            this.btnClose.Margin = new System.Windows.Forms.Padding(2);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(90, 24);
            this.btnClose.TabIndex = 6;
            this.btnClose.Text = "Close";
            this.btnClose.UseVisualStyleBackColor = true;
            // 
            // bwIntegration
            // 
            this.bwIntegration.DoWork += new System.ComponentModel.DoWorkEventHandler(this.bwIntegration_DoWork);
            this.bwIntegration.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.bwIntegration_RunWorkerCompleted);
            // 
            // Delete
            // 
            this.Delete.HeaderText = "Delete";
            this.Delete.Image = global::IntegrationApp.Properties.Resources.Delete;
            this.Delete.Name = "Delete";
            this.Delete.ReadOnly = true;
            this.Delete.Width = 45;
            // 
            // EditColumn
            // 
            this.EditColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.ColumnHeader;
            this.EditColumn.FillWeight = 3.457815F;
            this.EditColumn.HeaderText = "Edit";
            this.EditColumn.Image = global::IntegrationApp.Properties.Resources.Edit;
            this.EditColumn.Name = "EditColumn";
            this.EditColumn.ReadOnly = true;
            this.EditColumn.Width = 31;
            // 
            // LocalCompanyId
            // 
            this.LocalCompanyId.DataPropertyName = "LocalCompanyId";
            this.LocalCompanyId.HeaderText = "CompanyId";
            this.LocalCompanyId.Name = "LocalCompanyId";
            this.LocalCompanyId.ReadOnly = true;
            this.LocalCompanyId.Width = 70;
            // 
            // AssociationId
            // 
            this.AssociationId.DataPropertyName = "AssociationId";
            this.AssociationId.HeaderText = "AssociationId";
            this.AssociationId.Name = "AssociationId";
            this.AssociationId.ReadOnly = true;
            this.AssociationId.Width = 80;
            // 
            // CompanyNameColumn
            // 
            this.CompanyNameColumn.DataPropertyName = "Title";
            this.CompanyNameColumn.FillWeight = 76.71604F;
            this.CompanyNameColumn.HeaderText = "Company Name";
            this.CompanyNameColumn.MaxInputLength = 256;
            this.CompanyNameColumn.Name = "CompanyNameColumn";
            this.CompanyNameColumn.ReadOnly = true;
            this.CompanyNameColumn.Width = 160;
            // 
            // FilePathColumn
            // 
            this.FilePathColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.FilePathColumn.DataPropertyName = "FilePath";
            this.FilePathColumn.FillWeight = 143.1287F;
            this.FilePathColumn.HeaderText = "Location of Company File";
            this.FilePathColumn.MaxInputLength = 256;
            this.FilePathColumn.Name = "FilePathColumn";
            this.FilePathColumn.ReadOnly = true;
            // 
            // LastImportCustomer
            // 
            this.LastImportCustomer.HeaderText = "LastImport Customer";
            this.LastImportCustomer.Name = "LastImportCustomer";
            this.LastImportCustomer.ReadOnly = true;
            this.LastImportCustomer.Width = 85;
            // 
            // LastImportTransaction
            // 
            this.LastImportTransaction.HeaderText = "LastImport Transaction";
            this.LastImportTransaction.Name = "LastImportTransaction";
            this.LastImportTransaction.ReadOnly = true;
            // 
            // EnableIntegrationColumn
            // 
            this.EnableIntegrationColumn.DataPropertyName = "IsActive";
            this.EnableIntegrationColumn.FillWeight = 235.2502F;
            this.EnableIntegrationColumn.HeaderText = "Active";
            this.EnableIntegrationColumn.Name = "EnableIntegrationColumn";
            this.EnableIntegrationColumn.ReadOnly = true;
            this.EnableIntegrationColumn.Width = 60;
            // 
            // AccessVerifiedColumn
            // 
            this.AccessVerifiedColumn.HeaderText = "Verified";
            this.AccessVerifiedColumn.Name = "AccessVerifiedColumn";
            this.AccessVerifiedColumn.ReadOnly = true;
            this.AccessVerifiedColumn.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.AccessVerifiedColumn.Width = 60;
            // 
            // QBVersion
            // 
            this.QBVersion.DataPropertyName = "QBVersion";
            this.QBVersion.HeaderText = "QB Version";
            this.QBVersion.Name = "QBVersion";
            this.QBVersion.ReadOnly = true;
            this.QBVersion.Width = 90;
            // 
            // frmCompanyList
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnClose;
            this.ClientSize = new System.Drawing.Size(956, 396);
            this.Controls.Add(this.groupBox1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmCompanyList";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "frmCompanyList";
            this.Load += new System.EventHandler(this.frmCompanyList_Load);
            ((System.ComponentModel.ISupportInitialize)(this.grdCompany)).EndInit();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);

        }

        private System.Windows.Forms.DataGridView grdCompany;
        private System.Windows.Forms.Button btnAdd;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Button btnClose;
        private System.Windows.Forms.CheckBox chkShowAll;
        private System.ComponentModel.BackgroundWorker bwIntegration;
        private System.Windows.Forms.Button btnImport;
        private System.Windows.Forms.DataGridViewImageColumn Delete;
        private System.Windows.Forms.DataGridViewImageColumn EditColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn LocalCompanyId;
        private System.Windows.Forms.DataGridViewTextBoxColumn AssociationId;
        private System.Windows.Forms.DataGridViewTextBoxColumn CompanyNameColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn FilePathColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn LastImportCustomer;
        private System.Windows.Forms.DataGridViewTextBoxColumn LastImportTransaction;
        private System.Windows.Forms.DataGridViewCheckBoxColumn EnableIntegrationColumn;
        private System.Windows.Forms.DataGridViewImageColumn AccessVerifiedColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn QBVersion;
    }
}
