namespace IntegrationApp
{
    partial class frmPayments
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
            this.grdPayments = new System.Windows.Forms.DataGridView();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.CompanyTitle = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.AccountName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.PaymentDate = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Amount = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ExternalPaymentId = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.PaymentMemo = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.EnablePayment = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.ForcePayment = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            ((System.ComponentModel.ISupportInitialize)(this.grdPayments)).BeginInit();
            this.SuspendLayout();
            // 
            // grdPayments
            // 
            this.grdPayments.AllowUserToAddRows = false;
            this.grdPayments.AllowUserToDeleteRows = false;
            this.grdPayments.AllowUserToResizeRows = false;
            this.grdPayments.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.grdPayments.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.grdPayments.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.CompanyTitle,
            this.AccountName,
            this.PaymentDate,
            this.Amount,
            this.ExternalPaymentId,
            this.PaymentMemo,
            this.EnablePayment,
            this.ForcePayment});
            this.grdPayments.Location = new System.Drawing.Point(3, 38);
            this.grdPayments.Margin = new System.Windows.Forms.Padding(2);
            this.grdPayments.MultiSelect = false;
            this.grdPayments.Name = "grdPayments";
            this.grdPayments.RowHeadersVisible = false;
            this.grdPayments.RowTemplate.Height = 24;
            this.grdPayments.Size = new System.Drawing.Size(950, 355);
            this.grdPayments.TabIndex = 1;
            // 
            // btnOK
            // 
            this.btnOK.Location = new System.Drawing.Point(3, 9);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(83, 24);
            this.btnOK.TabIndex = 2;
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
            this.btnCancel.TabIndex = 3;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // CompanyTitle
            // 
            this.CompanyTitle.DataPropertyName = "CompanyTitle";
            this.CompanyTitle.HeaderText = "Company";
            this.CompanyTitle.Name = "CompanyTitle";
            this.CompanyTitle.ReadOnly = true;
            this.CompanyTitle.Width = 160;
            // 
            // AccountName
            // 
            this.AccountName.DataPropertyName = "AccountName";
            this.AccountName.HeaderText = "Customer";
            this.AccountName.Name = "AccountName";
            this.AccountName.ReadOnly = true;
            this.AccountName.Width = 160;
            // 
            // PaymentDate
            // 
            this.PaymentDate.DataPropertyName = "Date";
            this.PaymentDate.DefaultCellStyle.Format = "MM/dd/yyyy";
            this.PaymentDate.HeaderText = "Date";
            this.PaymentDate.Name = "PaymentDate";
            this.PaymentDate.ReadOnly = true;
            this.PaymentDate.Width = 85;
            // 
            // Amount
            // 
            this.Amount.DataPropertyName = "Amount";
            this.Amount.DefaultCellStyle.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            this.Amount.DefaultCellStyle.Format = "0.00";
            this.Amount.HeaderText = "Amount";
            this.Amount.Name = "Amount";
            this.Amount.ReadOnly = true;
            this.Amount.Width = 80;
            // 
            // ExternalPaymentId
            // 
            this.ExternalPaymentId.DataPropertyName = "ExternalPaymentId";
            this.ExternalPaymentId.HeaderText = "Reference";
            this.ExternalPaymentId.Name = "ExternalPaymentId";
            this.ExternalPaymentId.ReadOnly = true;
            this.ExternalPaymentId.Width = 110;
            // 
            // PaymentMemo
            // 
            this.PaymentMemo.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.PaymentMemo.DataPropertyName = "PaymentMemo";
            this.PaymentMemo.HeaderText = "Memo";
            this.PaymentMemo.Name = "PaymentMemo";
            this.PaymentMemo.ReadOnly = true;
            // 
            // EnablePayment
            // 
            this.EnablePayment.DataPropertyName = "EnablePayment";
            this.EnablePayment.HeaderText = "Enable";
            this.EnablePayment.Name = "EnablePayment";
            this.EnablePayment.Width = 60;
            // 
            // ForcePayment
            // 
            this.ForcePayment.DataPropertyName = "ForcePayment";
            this.ForcePayment.HeaderText = "Force";
            this.ForcePayment.Name = "ForcePayment";
            this.ForcePayment.Width = 60;
            // 
            // frmPayments
            // 
            this.AcceptButton = this.btnOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(956, 396);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.grdPayments);
            this.MinimizeBox = false;
            this.Name = "frmPayments";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Payments";
            this.Load += new System.EventHandler(this.frmPayments_Load);
            ((System.ComponentModel.ISupportInitialize)(this.grdPayments)).EndInit();
            this.ResumeLayout(false);

        }

        private System.Windows.Forms.DataGridView grdPayments;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.DataGridViewTextBoxColumn CompanyTitle;
        private System.Windows.Forms.DataGridViewTextBoxColumn AccountName;
        private System.Windows.Forms.DataGridViewTextBoxColumn PaymentDate;
        private System.Windows.Forms.DataGridViewTextBoxColumn Amount;
        private System.Windows.Forms.DataGridViewTextBoxColumn ExternalPaymentId;
        private System.Windows.Forms.DataGridViewTextBoxColumn PaymentMemo;
        private System.Windows.Forms.DataGridViewCheckBoxColumn EnablePayment;
        private System.Windows.Forms.DataGridViewCheckBoxColumn ForcePayment;
    }
}
