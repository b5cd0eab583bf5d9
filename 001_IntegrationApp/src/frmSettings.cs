/*
 * Copies the current settings from ipGlobal into the setup controls on load and, on OK, writes
 * each control back through ipAppConfig.ConfigSave under a fixed key before closing with
 * DialogResult.OK. Both handlers catch and log any exception: a failure on load leaves the later
 * controls at their designer defaults, and a failure on save keeps the dialog open. Cancel closes
 * through the designer's CancelButton without saving.
 */
using System;
using System.Windows.Forms;
using IntegrationApp.Common;
using IntegrationCommon.Classes;
using IntegrationCommon.Common;

namespace IntegrationApp
{
    /// <summary>
    /// Setup: edits the app settings and saves them to the exe's config file on OK.
    /// </summary>
    public partial class frmSettings : Form
    {
        public frmSettings()
        {
            InitializeComponent();
        }

        private void frmSettings_Load(object sender, EventArgs e)
        {
            try
            {
                txtFirmId.Text = ipGlobal.FirmId;
                txtAuthCode.Text = ipGlobal.AuthCode;
                // Index 0 is QuickBooks, 1 is Sage 50 (Peachtree).
                cmbMgmtSoftware.SelectedIndex = ipGlobal.MgmtSoftware == MgmtSoftwareType.Peachtree ? 1 : 0;
                // The stored interval is divided by 60000 to show minutes, then clamped to the
                // control's 1 to 1440 range, because setting Value outside that range throws;
                // 300000 shows as 5 and 0 shows as 1.
                numMainTimerInterval.Value = Math.Max(numMainTimerInterval.Minimum, Math.Min(numMainTimerInterval.Maximum, ipGlobal.MainTimerInterval / 60000));
                // The picker needs a full DateTime, so the stored time of day is added to today's
                // date; only the hour and minute are shown and saved.
                dtpStarIntegrationTime.Value = DateTime.Today.Add(ipGlobal.StarIntegrationTime);
                chkEnableIntegration.Checked = ipGlobal.isEnableIntegration;
                chkEnablePayments.Checked = ipGlobal.isEnablePayments;
                chkEnableAutoPayments.Checked = ipGlobal.isEnableAutoPayments;
                txtSageAppKeyId.Text = ipGlobal.SageAppKeyId;
            }
            catch (Exception ex)
            {
                Log.WriteExeptionToLogFile(ex);
            }
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            try
            {
                ipLog.WriteMessageToLogFile("start frmSettings.Save", false, false);

                ipAppConfig.ConfigSave("FirmId", txtFirmId.Text.Trim());
                ipAppConfig.ConfigSave("AuthCode", txtAuthCode.Text.Trim());
                // Index 1 saves the Peachtree value, and any other index saves QuickBooks; that
                // includes -1 when load failed before selecting an entry.
                ipAppConfig.ConfigSave("MgmtSoftwareId", ((int)(cmbMgmtSoftware.SelectedIndex == 1 ? MgmtSoftwareType.Peachtree : MgmtSoftwareType.QuickBooks)).ToString());
                ipAppConfig.ConfigSave("MainTimerInterval", ((int)numMainTimerInterval.Value).ToString());
                ipAppConfig.ConfigSave("StarIntegrationTime", dtpStarIntegrationTime.Value.ToString("HH:mm"));
                ipAppConfig.ConfigSave("isEnableIntegration", chkEnableIntegration.Checked.ToString());
                ipAppConfig.ConfigSave("isEnablePayments", chkEnablePayments.Checked.ToString());
                ipAppConfig.ConfigSave("isEnableAutoPayments", chkEnableAutoPayments.Checked.ToString());
                ipAppConfig.ConfigSave("SageAppKeyId", txtSageAppKeyId.Text.Trim());

                DialogResult = DialogResult.OK;
            }
            catch (Exception ex)
            {
                Log.WriteExeptionToLogFile(ex);
            }
            finally
            {
                ipLog.WriteMessageToLogFile("end frmSettings.Save", false, true);
            }
        }
    }
}
