/*
 * Edits a stored company in a dialog. Load copies the given company into the controls. OK writes
 * the controls back, saves through ipCompanyBL and closes with DialogResult.OK only when nothing
 * threw.
 */
using System;
using System.Windows.Forms;
using IntegrationCommon.Classes;
using IntegrationCommon.Common;
using IntegrationApp.Common;

namespace IntegrationApp.Company
{
    /// <summary>
    /// Adds or edits one QuickBooks company. A null ipCompany means a new company.
    /// </summary>
    public partial class frmCompanyEdit : Form
    {
        /// <summary>
        /// Set before the dialog is shown; after OK it holds the saved company, including one
        /// created here.
        /// </summary>
        public ipCompany ipCompany { get; set; }

        public frmCompanyEdit()
        {
            InitializeComponent();
        }

        private void frmCompanyEdit_Load(object sender, EventArgs e)
        {
            // A new company keeps the designer defaults: empty text, AssociationId 0 and Active
            // checked.
            if (ipCompany == null)
            {
                Text = "Add Company";
                return;
            }

            txtTitle.Text = ipCompany.Title;
            txtFilePath.Text = ipCompany.FilePath;
            // Setting Value throws for a negative AssociationId, since Minimum stays at 0 and
            // Maximum is int.MaxValue.
            numAssociationId.Value = ipCompany.AssociationId;
            chkIsActive.Checked = ipCompany.isActive;
        }

        private void btnBrowse_Click(object sender, EventArgs e)
        {
            using (var dlg = new OpenFileDialog())
            {
                // Only .qbw files are offered; the dialog starts at the current path, and Cancel
                // leaves the text unchanged.
                dlg.Filter = "QuickBooks company file (*.qbw)|*.qbw";
                dlg.FileName = txtFilePath.Text;
                if (dlg.ShowDialog() == DialogResult.OK)
                    txtFilePath.Text = dlg.FileName;
            }
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            try
            {
                ipLog.WriteMessageToLogFile("start frmCompanyEdit.Save", false, false);

                if (ipCompany == null)
                {
                    ipCompany = new ipCompany();
                    // A non-numeric FirmId throws here and ends in the message box.
                    ipCompany.FirmId = int.Parse(ipGlobal.FirmId);
                    ipCompany.LocalCompanyId = ipCompanyBL.GetLocalCompanyId();
                    ipCompany.CreateDate = DateTime.Now;
                    // A new company starts unverified, so the daily integration run leaves it out.
                    ipCompany.AccessVerified = false;
                }
                // The typed text, not Value: Mono's NumericUpDown can leave Value behind the first edit of its text.
                else if (ipCompany.AssociationId != int.Parse(numAssociationId.Text))
                {
                    // SaveCompany matches on LocalCompanyId and AssociationId, so the entry
                    // under the old AssociationId is removed first.
                    var llCompany = ipCompanyBL.GetCompanyList();
                    llCompany.RemoveAll(i => i.LocalCompanyId == ipCompany.LocalCompanyId && i.AssociationId == ipCompany.AssociationId);
                    ipCompanyBL.SaveCompanyList(llCompany);
                }

                ipCompany.Title = txtTitle.Text.Trim();
                ipCompany.FilePath = txtFilePath.Text.Trim();
                // int.Parse throws on empty or non-numeric text; the catch shows a message and the
                // dialog stays open.
                ipCompany.AssociationId = int.Parse(numAssociationId.Text);
                ipCompany.isActive = chkIsActive.Checked;

                ipCompanyBL.SaveCompany(ipCompany);
                DialogResult = DialogResult.OK;
            }
            catch (Exception ex)
            {
                Log.WriteExeptionToLogFile(ex);
                MessageBox.Show(ipMessages.GetMessage("UnhandledException"));
            }
            finally
            {
                ipLog.WriteMessageToLogFile("end frmCompanyEdit.Save", false, true);
            }
        }
    }
}
