namespace IntegrationApp
{
    partial class frmSettings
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
            this.lblFirmId = new System.Windows.Forms.Label();
            this.txtFirmId = new System.Windows.Forms.TextBox();
            this.lblAuthCode = new System.Windows.Forms.Label();
            this.txtAuthCode = new System.Windows.Forms.TextBox();
            this.lblMgmtSoftware = new System.Windows.Forms.Label();
            this.cmbMgmtSoftware = new System.Windows.Forms.ComboBox();
            this.lblMainTimerInterval = new System.Windows.Forms.Label();
            this.numMainTimerInterval = new System.Windows.Forms.NumericUpDown();
            this.lblStarIntegrationTime = new System.Windows.Forms.Label();
            this.dtpStarIntegrationTime = new System.Windows.Forms.DateTimePicker();
            this.lblSageAppKeyId = new System.Windows.Forms.Label();
            this.txtSageAppKeyId = new System.Windows.Forms.TextBox();
            this.chkEnableIntegration = new System.Windows.Forms.CheckBox();
            this.chkEnablePayments = new System.Windows.Forms.CheckBox();
            this.chkEnableAutoPayments = new System.Windows.Forms.CheckBox();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.numMainTimerInterval)).BeginInit();
            this.SuspendLayout();
            // 
            // lblFirmId
            // 
            this.lblFirmId.AutoSize = true;
            this.lblFirmId.Location = new System.Drawing.Point(12, 15);
            this.lblFirmId.Name = "lblFirmId";
            this.lblFirmId.Text = "Firm Id";
            // 
            // txtFirmId
            // 
            this.txtFirmId.Location = new System.Drawing.Point(160, 12);
            this.txtFirmId.Name = "txtFirmId";
            this.txtFirmId.Size = new System.Drawing.Size(200, 20);
            this.txtFirmId.TabIndex = 0;
            // 
            // lblAuthCode
            // 
            this.lblAuthCode.AutoSize = true;
            this.lblAuthCode.Location = new System.Drawing.Point(12, 43);
            this.lblAuthCode.Name = "lblAuthCode";
            this.lblAuthCode.Text = "Authorization Code";
            // 
            // txtAuthCode
            // 
            this.txtAuthCode.Location = new System.Drawing.Point(160, 40);
            this.txtAuthCode.Name = "txtAuthCode";
            this.txtAuthCode.Size = new System.Drawing.Size(200, 20);
            this.txtAuthCode.TabIndex = 1;
            // 
            // lblMgmtSoftware
            // 
            this.lblMgmtSoftware.AutoSize = true;
            this.lblMgmtSoftware.Location = new System.Drawing.Point(12, 71);
            this.lblMgmtSoftware.Name = "lblMgmtSoftware";
            this.lblMgmtSoftware.Text = "Accounting Software";
            // 
            // cmbMgmtSoftware
            // 
            this.cmbMgmtSoftware.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbMgmtSoftware.Items.AddRange(new object[] {
            "QuickBooks",
            "Sage 50"});
            this.cmbMgmtSoftware.Location = new System.Drawing.Point(160, 68);
            this.cmbMgmtSoftware.Name = "cmbMgmtSoftware";
            this.cmbMgmtSoftware.Size = new System.Drawing.Size(200, 21);
            this.cmbMgmtSoftware.TabIndex = 2;
            // 
            // lblMainTimerInterval
            // 
            this.lblMainTimerInterval.AutoSize = true;
            this.lblMainTimerInterval.Location = new System.Drawing.Point(12, 99);
            this.lblMainTimerInterval.Name = "lblMainTimerInterval";
            this.lblMainTimerInterval.Text = "Timer Interval (minutes)";
            // 
            // numMainTimerInterval
            // 
            this.numMainTimerInterval.Location = new System.Drawing.Point(160, 96);
            this.numMainTimerInterval.Maximum = new decimal(new int[] { 1440, 0, 0, 0 });
            this.numMainTimerInterval.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            this.numMainTimerInterval.Name = "numMainTimerInterval";
            this.numMainTimerInterval.Size = new System.Drawing.Size(80, 20);
            this.numMainTimerInterval.TabIndex = 3;
            this.numMainTimerInterval.Value = new decimal(new int[] { 5, 0, 0, 0 });
            // 
            // lblStarIntegrationTime
            // 
            this.lblStarIntegrationTime.AutoSize = true;
            this.lblStarIntegrationTime.Location = new System.Drawing.Point(12, 127);
            this.lblStarIntegrationTime.Name = "lblStarIntegrationTime";
            this.lblStarIntegrationTime.Text = "Start Integration Time";
            // 
            // dtpStarIntegrationTime
            // 
            this.dtpStarIntegrationTime.CustomFormat = "HH:mm";
            this.dtpStarIntegrationTime.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dtpStarIntegrationTime.Location = new System.Drawing.Point(160, 124);
            this.dtpStarIntegrationTime.Name = "dtpStarIntegrationTime";
            this.dtpStarIntegrationTime.ShowUpDown = true;
            this.dtpStarIntegrationTime.Size = new System.Drawing.Size(80, 20);
            this.dtpStarIntegrationTime.TabIndex = 4;
            // 
            // lblSageAppKeyId
            // 
            this.lblSageAppKeyId.AutoSize = true;
            this.lblSageAppKeyId.Location = new System.Drawing.Point(12, 155);
            this.lblSageAppKeyId.Name = "lblSageAppKeyId";
            this.lblSageAppKeyId.Text = "Sage App Key Id";
            // 
            // txtSageAppKeyId
            // 
            this.txtSageAppKeyId.Location = new System.Drawing.Point(160, 152);
            this.txtSageAppKeyId.Name = "txtSageAppKeyId";
            this.txtSageAppKeyId.Size = new System.Drawing.Size(200, 20);
            this.txtSageAppKeyId.TabIndex = 5;
            // 
            // chkEnableIntegration
            // 
            this.chkEnableIntegration.AutoSize = true;
            this.chkEnableIntegration.Location = new System.Drawing.Point(160, 182);
            this.chkEnableIntegration.Name = "chkEnableIntegration";
            this.chkEnableIntegration.TabIndex = 6;
            this.chkEnableIntegration.Text = "Enable Integration";
            // 
            // chkEnablePayments
            // 
            this.chkEnablePayments.AutoSize = true;
            this.chkEnablePayments.Location = new System.Drawing.Point(160, 206);
            this.chkEnablePayments.Name = "chkEnablePayments";
            this.chkEnablePayments.TabIndex = 7;
            this.chkEnablePayments.Text = "Enable Payments";
            // 
            // chkEnableAutoPayments
            // 
            this.chkEnableAutoPayments.AutoSize = true;
            this.chkEnableAutoPayments.Location = new System.Drawing.Point(160, 230);
            this.chkEnableAutoPayments.Name = "chkEnableAutoPayments";
            this.chkEnableAutoPayments.TabIndex = 8;
            this.chkEnableAutoPayments.Text = "Enable Automatic Payments";
            // 
            // btnOK
            // 
            this.btnOK.Location = new System.Drawing.Point(204, 264);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 24);
            this.btnOK.TabIndex = 9;
            this.btnOK.Text = "OK";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(285, 264);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 24);
            this.btnCancel.TabIndex = 10;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // frmSettings
            // 
            this.AcceptButton = this.btnOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(374, 300);
            this.Controls.Add(this.lblFirmId);
            this.Controls.Add(this.txtFirmId);
            this.Controls.Add(this.lblAuthCode);
            this.Controls.Add(this.txtAuthCode);
            this.Controls.Add(this.lblMgmtSoftware);
            this.Controls.Add(this.cmbMgmtSoftware);
            this.Controls.Add(this.lblMainTimerInterval);
            this.Controls.Add(this.numMainTimerInterval);
            this.Controls.Add(this.lblStarIntegrationTime);
            this.Controls.Add(this.dtpStarIntegrationTime);
            this.Controls.Add(this.lblSageAppKeyId);
            this.Controls.Add(this.txtSageAppKeyId);
            this.Controls.Add(this.chkEnableIntegration);
            this.Controls.Add(this.chkEnablePayments);
            this.Controls.Add(this.chkEnableAutoPayments);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmSettings";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Setup";
            this.Load += new System.EventHandler(this.frmSettings_Load);
            ((System.ComponentModel.ISupportInitialize)(this.numMainTimerInterval)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        private System.Windows.Forms.Label lblFirmId;
        private System.Windows.Forms.TextBox txtFirmId;
        private System.Windows.Forms.Label lblAuthCode;
        private System.Windows.Forms.TextBox txtAuthCode;
        private System.Windows.Forms.Label lblMgmtSoftware;
        private System.Windows.Forms.ComboBox cmbMgmtSoftware;
        private System.Windows.Forms.Label lblMainTimerInterval;
        private System.Windows.Forms.NumericUpDown numMainTimerInterval;
        private System.Windows.Forms.Label lblStarIntegrationTime;
        private System.Windows.Forms.DateTimePicker dtpStarIntegrationTime;
        private System.Windows.Forms.Label lblSageAppKeyId;
        private System.Windows.Forms.TextBox txtSageAppKeyId;
        private System.Windows.Forms.CheckBox chkEnableIntegration;
        private System.Windows.Forms.CheckBox chkEnablePayments;
        private System.Windows.Forms.CheckBox chkEnableAutoPayments;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.Button btnCancel;
    }
}
