namespace IntegrationApp
{
	partial class frmMainForm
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

		#region Windows Form Designer generated code

		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmMainForm));
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
			this.TopMenu = new System.Windows.Forms.MenuStrip();
			this.fileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.TopMenuIntegration = new System.Windows.Forms.ToolStripMenuItem();
			this.TopMenuPayment = new System.Windows.Forms.ToolStripMenuItem();
			this.TopMenuCompanies = new System.Windows.Forms.ToolStripMenuItem();
			this.TopMenuIntegrationLog = new System.Windows.Forms.ToolStripMenuItem();
			this.TopMenuSetup = new System.Windows.Forms.ToolStripMenuItem();
			this.TopMenuExit = new System.Windows.Forms.ToolStripMenuItem();
			this.helpToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.checkUpdatesToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.TopMenuSendLog = new System.Windows.Forms.ToolStripMenuItem();
			this.TopMenuAbout = new System.Windows.Forms.ToolStripMenuItem();
			this.TrayMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.TrayMenuOpen = new System.Windows.Forms.ToolStripMenuItem();
			this.TrayMenuIntegration = new System.Windows.Forms.ToolStripMenuItem();
			this.TrayMenuExit = new System.Windows.Forms.ToolStripMenuItem();
			this.StatusBar = new System.Windows.Forms.StatusStrip();
			this.barStatusLabel = new System.Windows.Forms.ToolStripStatusLabel();
			this.barProgressBar = new System.Windows.Forms.ToolStripProgressBar();
			this.TrayIcon = new System.Windows.Forms.NotifyIcon(this.components);
			this.MainTimer = new System.Windows.Forms.Timer(this.components);
			this.grdIntegration = new System.Windows.Forms.DataGridView();
			this.Time = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.Method = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.Company = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.Status = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.bwIntegration = new System.ComponentModel.BackgroundWorker();
			this.bwPayment = new System.ComponentModel.BackgroundWorker();
			this.SeconTimer = new System.Windows.Forms.Timer(this.components);
			this.TopMenu.SuspendLayout();
			this.TrayMenu.SuspendLayout();
			this.StatusBar.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.grdIntegration)).BeginInit();
			this.SuspendLayout();
			// 
			// TopMenu
			// 
			this.TopMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.fileToolStripMenuItem,
			this.helpToolStripMenuItem});
			this.TopMenu.Location = new System.Drawing.Point(0, 0);
			this.TopMenu.Name = "TopMenu";
			this.TopMenu.Size = new System.Drawing.Size(995, 24);
			this.TopMenu.TabIndex = 0;
			this.TopMenu.Text = "menuStrip1";
			// 
			// fileToolStripMenuItem
			// 
			this.fileToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.TopMenuIntegration,
			this.TopMenuPayment,
			this.TopMenuCompanies,
			this.TopMenuIntegrationLog,
			this.TopMenuSetup,
			this.TopMenuExit});
			this.fileToolStripMenuItem.Name = "fileToolStripMenuItem";
			this.fileToolStripMenuItem.Size = new System.Drawing.Size(37, 20);
			this.fileToolStripMenuItem.Text = "File";
			// 
			// TopMenuIntegration
			// 
			this.TopMenuIntegration.Enabled = false;
			this.TopMenuIntegration.Name = "TopMenuIntegration";
			this.TopMenuIntegration.Size = new System.Drawing.Size(159, 22);
			this.TopMenuIntegration.Text = "Start Integration";
			this.TopMenuIntegration.Click += new System.EventHandler(this.TopMenuIntegration_Click);
			// 
			// TopMenuPayment
			// 
			this.TopMenuPayment.Name = "TopMenuPayment";
			this.TopMenuPayment.Size = new System.Drawing.Size(159, 22);
			this.TopMenuPayment.Text = "Payments";
			this.TopMenuPayment.Visible = false;
			this.TopMenuPayment.Click += new System.EventHandler(this.TopMenuPayment_Click);
			// 
			// TopMenuCompanies
			// 
			this.TopMenuCompanies.Name = "TopMenuCompanies";
			this.TopMenuCompanies.Size = new System.Drawing.Size(159, 22);
			this.TopMenuCompanies.Text = "Companies";
			this.TopMenuCompanies.Click += new System.EventHandler(this.TopMenuCompanies_Click);
			// 
			// TopMenuIntegrationLog
			// 
			this.TopMenuIntegrationLog.Name = "TopMenuIntegrationLog";
			this.TopMenuIntegrationLog.Size = new System.Drawing.Size(159, 22);
			this.TopMenuIntegrationLog.Text = "Integration Log";
			this.TopMenuIntegrationLog.Click += new System.EventHandler(this.TopMenuIntegrationLog_Click);
			// 
			// TopMenuSetup
			// 
			this.TopMenuSetup.Name = "TopMenuSetup";
			this.TopMenuSetup.Size = new System.Drawing.Size(159, 22);
			this.TopMenuSetup.Text = "Setup";
			this.TopMenuSetup.Click += new System.EventHandler(this.TopMenuSetup_Click);
			// 
			// TopMenuExit
			// 
			this.TopMenuExit.Name = "TopMenuExit";
			this.TopMenuExit.Size = new System.Drawing.Size(159, 22);
			this.TopMenuExit.Text = "Exit";
			this.TopMenuExit.Click += new System.EventHandler(this.TopMenuExit_Click);
			// 
			// helpToolStripMenuItem
			// 
			this.helpToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.checkUpdatesToolStripMenuItem,
			this.TopMenuSendLog,
			this.TopMenuAbout});
			this.helpToolStripMenuItem.Name = "helpToolStripMenuItem";
			this.helpToolStripMenuItem.Size = new System.Drawing.Size(44, 20);
			this.helpToolStripMenuItem.Text = "Help";
			// 
			// checkUpdatesToolStripMenuItem
			// 
			this.checkUpdatesToolStripMenuItem.Name = "checkUpdatesToolStripMenuItem";
			this.checkUpdatesToolStripMenuItem.Size = new System.Drawing.Size(153, 22);
			this.checkUpdatesToolStripMenuItem.Text = "Check Updates";
			this.checkUpdatesToolStripMenuItem.Visible = false;
			this.checkUpdatesToolStripMenuItem.Click += new System.EventHandler(this.TopMenuCheckUpdate_Click);
			// 
			// TopMenuSendLog
			// 
			this.TopMenuSendLog.Name = "TopMenuSendLog";
			this.TopMenuSendLog.Size = new System.Drawing.Size(153, 22);
			this.TopMenuSendLog.Text = "Send Log";
			this.TopMenuSendLog.Visible = false;
			this.TopMenuSendLog.Click += new System.EventHandler(this.TopMenuSendLog_Click);
			// 
			// TopMenuAbout
			// 
			this.TopMenuAbout.Name = "TopMenuAbout";
			this.TopMenuAbout.Size = new System.Drawing.Size(153, 22);
			this.TopMenuAbout.Text = "About";
			this.TopMenuAbout.Click += new System.EventHandler(this.TopMenuAbout_Click);
			// 
			// TrayMenu
			// 
			this.TrayMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.TrayMenuOpen,
			this.TrayMenuIntegration,
			this.TrayMenuExit});
			this.TrayMenu.Name = "TrayMenu";
			this.TrayMenu.Size = new System.Drawing.Size(160, 70);
			// 
			// TrayMenuOpen
			// 
			this.TrayMenuOpen.Name = "TrayMenuOpen";
			this.TrayMenuOpen.Size = new System.Drawing.Size(159, 22);
			this.TrayMenuOpen.Text = "Open";
			this.TrayMenuOpen.Click += new System.EventHandler(this.TrayMenuOpen_Click);
			// 
			// TrayMenuIntegration
			// 
			this.TrayMenuIntegration.Name = "TrayMenuIntegration";
			this.TrayMenuIntegration.Size = new System.Drawing.Size(159, 22);
			this.TrayMenuIntegration.Text = "Start Integration";
			this.TrayMenuIntegration.Visible = false;
			this.TrayMenuIntegration.Click += new System.EventHandler(this.TrayMenuIntegration_Click);
			// 
			// TrayMenuExit
			// 
			this.TrayMenuExit.Name = "TrayMenuExit";
			this.TrayMenuExit.Size = new System.Drawing.Size(159, 22);
			this.TrayMenuExit.Text = "Exit";
			this.TrayMenuExit.Click += new System.EventHandler(this.TrayMenuExit_Click);
			// 
			// StatusBar
			// 
			this.StatusBar.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.barStatusLabel,
			this.barProgressBar});
			this.StatusBar.Location = new System.Drawing.Point(0, 452);
			this.StatusBar.Name = "StatusBar";
			this.StatusBar.Size = new System.Drawing.Size(995, 22);
			this.StatusBar.TabIndex = 2;
			this.StatusBar.Text = "statusStrip1";
			// 
			// barStatusLabel
			// 
			this.barStatusLabel.Name = "barStatusLabel";
			this.barStatusLabel.Size = new System.Drawing.Size(39, 17);
			this.barStatusLabel.Text = "Ready";
			// 
			// barProgressBar
			// 
			this.barProgressBar.MarqueeAnimationSpeed = 30;
			this.barProgressBar.Name = "barProgressBar";
			this.barProgressBar.Size = new System.Drawing.Size(150, 16);
			this.barProgressBar.Visible = false;
			// 
			// TrayIcon
			// 
			this.TrayIcon.ContextMenuStrip = this.TrayMenu;
			this.TrayIcon.Icon = ((System.Drawing.Icon)(resources.GetObject("TrayIcon.Icon")));
			this.TrayIcon.Text = "alleVio to Quickbooks integration app";
			this.TrayIcon.Visible = true;
			this.TrayIcon.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.TrayIcon_MouseDoubleClick);
			// 
			// MainTimer
			// 
			this.MainTimer.Interval = 1000;
			this.MainTimer.Tick += new System.EventHandler(this.MainTimer_Tick);
			// 
			// grdIntegration
			// 
			this.grdIntegration.AllowUserToAddRows = false;
			this.grdIntegration.AllowUserToDeleteRows = false;
			this.grdIntegration.AllowUserToResizeRows = false;
			this.grdIntegration.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
			this.grdIntegration.AutoSizeRowsMode = System.Windows.Forms.DataGridViewAutoSizeRowsMode.AllCells;
			this.grdIntegration.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
			this.Time,
			this.Method,
			this.Company,
			this.Status});
			this.grdIntegration.Dock = System.Windows.Forms.DockStyle.Fill;
			this.grdIntegration.Location = new System.Drawing.Point(0, 24);
			this.grdIntegration.Margin = new System.Windows.Forms.Padding(2);
			this.grdIntegration.MultiSelect = false;
			this.grdIntegration.Name = "grdIntegration";
			this.grdIntegration.ReadOnly = true;
			this.grdIntegration.RowHeadersVisible = false;
			this.grdIntegration.RowTemplate.Height = 24;
			this.grdIntegration.RowTemplate.Resizable = System.Windows.Forms.DataGridViewTriState.True;
			this.grdIntegration.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
			this.grdIntegration.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
			this.grdIntegration.Size = new System.Drawing.Size(995, 428);
			this.grdIntegration.TabIndex = 3;
			// 
			// Time
			// 
			this.Time.FillWeight = 57F;
			this.Time.HeaderText = "Time";
			this.Time.Name = "Time";
			this.Time.ReadOnly = true;
			// 
			// Method
			// 
			this.Method.FillWeight = 75F;
			this.Method.HeaderText = "Method";
			this.Method.Name = "Method";
			this.Method.ReadOnly = true;
			// 
			// Company
			// 
			this.Company.DataPropertyName = "Title";
			dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
			this.Company.DefaultCellStyle = dataGridViewCellStyle1;
			this.Company.FillWeight = 150F;
			this.Company.HeaderText = "Company";
			this.Company.MaxInputLength = 256;
			this.Company.Name = "Company";
			this.Company.ReadOnly = true;
			// 
			// Status
			// 
			dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
			this.Status.DefaultCellStyle = dataGridViewCellStyle2;
			this.Status.FillWeight = 50F;
			this.Status.HeaderText = "Status";
			this.Status.MaxInputLength = 50;
			this.Status.Name = "Status";
			this.Status.ReadOnly = true;
			this.Status.Resizable = System.Windows.Forms.DataGridViewTriState.False;
			// 
			// bwIntegration
			// 
			this.bwIntegration.WorkerReportsProgress = true;
			this.bwIntegration.DoWork += new System.ComponentModel.DoWorkEventHandler(this.bwIntegration_DoWork);
			this.bwIntegration.ProgressChanged += new System.ComponentModel.ProgressChangedEventHandler(this.bwIntegration_ProgressChanged);
			// 
			// bwPayment
			// 
			this.bwPayment.WorkerReportsProgress = true;
			this.bwPayment.DoWork += new System.ComponentModel.DoWorkEventHandler(this.bwPayment_DoWork);
			this.bwPayment.ProgressChanged += new System.ComponentModel.ProgressChangedEventHandler(this.bwPayment_ProgressChanged);
			// 
			// SeconTimer
			// 
			this.SeconTimer.Interval = 600000;
			this.SeconTimer.Tick += new System.EventHandler(this.SeconTimer_Tick);
			// 
			// frmMainForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(995, 474);
			this.Controls.Add(this.grdIntegration);
			this.Controls.Add(this.StatusBar);
			this.Controls.Add(this.TopMenu);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MainMenuStrip = this.TopMenu;
			this.Name = "frmMainForm";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.MainForm_FormClosing);
			this.Load += new System.EventHandler(this.MainForm_Load);
			this.Shown += new System.EventHandler(this.frmMainForm_Shown);
			this.Resize += new System.EventHandler(this.MainForm_Resize);
			this.TopMenu.ResumeLayout(false);
			this.TopMenu.PerformLayout();
			this.TrayMenu.ResumeLayout(false);
			this.StatusBar.ResumeLayout(false);
			this.StatusBar.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.grdIntegration)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		#endregion

		private System.Windows.Forms.MenuStrip TopMenu;
		private System.Windows.Forms.ContextMenuStrip TrayMenu;
		private System.Windows.Forms.StatusStrip StatusBar;
		private System.Windows.Forms.NotifyIcon TrayIcon;
		private System.Windows.Forms.ToolStripMenuItem TrayMenuOpen;
		private System.Windows.Forms.ToolStripMenuItem TrayMenuIntegration;
		private System.Windows.Forms.ToolStripMenuItem TrayMenuExit;
		private System.Windows.Forms.ToolStripMenuItem fileToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem TopMenuIntegration;
		private System.Windows.Forms.ToolStripMenuItem TopMenuCompanies;
		private System.Windows.Forms.ToolStripMenuItem TopMenuSetup;
		private System.Windows.Forms.ToolStripMenuItem TopMenuExit;
		private System.Windows.Forms.ToolStripMenuItem helpToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem checkUpdatesToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem TopMenuAbout;
		private System.Windows.Forms.ToolStripMenuItem TopMenuSendLog;
		private System.Windows.Forms.Timer MainTimer;
		private System.Windows.Forms.DataGridView grdIntegration;
		private System.Windows.Forms.ToolStripStatusLabel barStatusLabel;
		private System.Windows.Forms.ToolStripProgressBar barProgressBar;
		private System.ComponentModel.BackgroundWorker bwIntegration;
		private System.Windows.Forms.ToolStripMenuItem TopMenuPayment;
		private System.ComponentModel.BackgroundWorker bwPayment;
		private System.Windows.Forms.Timer SeconTimer;
		private System.Windows.Forms.ToolStripMenuItem TopMenuIntegrationLog;
		private System.Windows.Forms.DataGridViewTextBoxColumn Status;
		private System.Windows.Forms.DataGridViewTextBoxColumn Company;
		private System.Windows.Forms.DataGridViewTextBoxColumn Method;
		private System.Windows.Forms.DataGridViewTextBoxColumn Time;
	}
}
