namespace IntegrationApp
{
    partial class frmIntegrationParam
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
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.SelectColumn = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.LocalCompanyId = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.AssociationId = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.CompanyNameColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.isDoCustomerReport = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.LastImportCustomer = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.isDoTransactionReport = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.LastImportTransaction = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.TransactionReportName = new System.Windows.Forms.DataGridViewComboBoxColumn();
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
            this.SelectColumn,
            this.LocalCompanyId,
            this.AssociationId,
            this.CompanyNameColumn,
            this.isDoCustomerReport,
            this.LastImportCustomer,
            this.isDoTransactionReport,
            this.LastImportTransaction,
            this.TransactionReportName});
            this.grdCompany.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.grdCompany.Location = new System.Drawing.Point(3, 38);
            this.grdCompany.Margin = new System.Windows.Forms.Padding(2);
            this.grdCompany.MultiSelect = false;
            this.grdCompany.Name = "grdCompany";
            this.grdCompany.RowHeadersVisible = false;
            this.grdCompany.RowTemplate.Height = 24;
            this.grdCompany.Size = new System.Drawing.Size(850, 305);
            this.grdCompany.TabIndex = 1;
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.btnCancel);
            this.groupBox1.Controls.Add(this.btnOK);
            this.groupBox1.Controls.Add(this.grdCompany);
            this.groupBox1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBox1.Location = new System.Drawing.Point(0, 0);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(856, 346);
            this.groupBox1.TabIndex = 5;
            this.groupBox1.TabStop = false;
            // 
            // btnOK
            // 
            this.btnOK.Location = new System.Drawing.Point(3, 9);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(83, 24);
            this.btnOK.TabIndex = 4;
            this.btnOK.Text = "OK";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(91, 9);
            this.btnCancel.Margin = new System.Windows.Forms.Padding(2);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(90, 24);
            this.btnCancel.TabIndex = 6;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // SelectColumn
            // 
            this.SelectColumn.HeaderText = "Run";
            this.SelectColumn.Name = "SelectColumn";
            this.SelectColumn.Width = 40;
            // 
            // LocalCompanyId
            // 
            this.LocalCompanyId.HeaderText = "CompanyId";
            this.LocalCompanyId.Name = "LocalCompanyId";
            this.LocalCompanyId.ReadOnly = true;
            this.LocalCompanyId.Width = 70;
            // 
            // AssociationId
            // 
            this.AssociationId.HeaderText = "AssociationId";
            this.AssociationId.Name = "AssociationId";
            this.AssociationId.ReadOnly = true;
            this.AssociationId.Width = 80;
            // 
            // CompanyNameColumn
            // 
            this.CompanyNameColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.CompanyNameColumn.HeaderText = "Company Name";
            this.CompanyNameColumn.Name = "CompanyNameColumn";
            this.CompanyNameColumn.ReadOnly = true;
            // 
            // isDoCustomerReport
            // 
            this.isDoCustomerReport.HeaderText = "Customers";
            this.isDoCustomerReport.Name = "isDoCustomerReport";
            this.isDoCustomerReport.Width = 65;
            // 
            // LastImportCustomer
            // 
            this.LastImportCustomer.HeaderText = "Customers from";
            this.LastImportCustomer.Name = "LastImportCustomer";
            this.LastImportCustomer.Width = 100;
            // 
            // isDoTransactionReport
            // 
            this.isDoTransactionReport.HeaderText = "Transactions";
            this.isDoTransactionReport.Name = "isDoTransactionReport";
            this.isDoTransactionReport.Width = 75;
            // 
            // LastImportTransaction
            // 
            this.LastImportTransaction.HeaderText = "Transactions from";
            this.LastImportTransaction.Name = "LastImportTransaction";
            this.LastImportTransaction.Width = 100;
            // 
            // TransactionReportName
            // 
            this.TransactionReportName.HeaderText = "Transaction Report Template";
            this.TransactionReportName.Name = "TransactionReportName";
            this.TransactionReportName.Width = 180;
            // 
            // frmIntegrationParam
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(856, 346);
            this.Controls.Add(this.groupBox1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmIntegrationParam";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Start Integration";
            this.Load += new System.EventHandler(this.frmIntegrationParam_Load);
            ((System.ComponentModel.ISupportInitialize)(this.grdCompany)).EndInit();
            this.groupBox1.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        private System.Windows.Forms.DataGridView grdCompany;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.DataGridViewCheckBoxColumn SelectColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn LocalCompanyId;
        private System.Windows.Forms.DataGridViewTextBoxColumn AssociationId;
        private System.Windows.Forms.DataGridViewTextBoxColumn CompanyNameColumn;
        private System.Windows.Forms.DataGridViewCheckBoxColumn isDoCustomerReport;
        private System.Windows.Forms.DataGridViewTextBoxColumn LastImportCustomer;
        private System.Windows.Forms.DataGridViewCheckBoxColumn isDoTransactionReport;
        private System.Windows.Forms.DataGridViewTextBoxColumn LastImportTransaction;
        private System.Windows.Forms.DataGridViewComboBoxColumn TransactionReportName;
    }
}
