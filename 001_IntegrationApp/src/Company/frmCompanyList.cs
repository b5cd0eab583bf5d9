/*
 * Lists the stored companies in a grid and lets the user add, edit, delete, import and
 * access-check them. LoadCompanies is the hub: it re-reads the company list into llCompany, fills
 * the grid by hand and sets button visibility, and every action calls it again afterwards. Grid
 * rows are mapped back to list entries by the pair of LocalCompanyId and AssociationId read from
 * the row's cells. An access check runs on a BackgroundWorker, with a progress window shown before
 * the worker starts and closed when it completes.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using IntegrationCommon.Common;
using IntegrationCommon.Classes;
using IntegrationApp.Common;

namespace IntegrationApp.Company
{
    public partial class frmCompanyList : Form
    {
        /// <summary>
        /// Holds every company from the last load, including inactive ones the grid hides, so
        /// saving after a delete keeps the hidden entries.
        /// </summary>
        List<ipCompany> llCompany = new List<ipCompany>();

        /// <summary>
        /// Shared between VerifyAccess, which creates and shows it, and the completion handler,
        /// which closes it.
        /// </summary>
        private frmProgress frmProgress = null;

        public frmCompanyList()
        {
            InitializeComponent();
        }

        private void frmCompanyList_Load(object sender, EventArgs e)
        {
            // Localizes the window title and the checkbox caption before the first load.
            this.Text = ipMessages.GetMessage("frmCompanyList");
            chkShowAll.Text = ipMessages.GetMessage("chkShowAll");
            // The QB Version column only applies to QuickBooks.
            grdCompany.Columns["QBVersion"].Visible =  ipGlobal.MgmtSoftware == MgmtSoftwareType.QuickBooks;
            LoadCompanies();

        }

        private void VerifyAccess()
        {
            if (grdCompany.SelectedRows.Count == 0)
            {
                MessageBox.Show(ipMessages.GetMessage("SelectACompany"));
            }
            else
            {
                // The row's two ids together identify the list entry; parsing assumes both cells
                // hold integers.
                var LocalCompanyId = int.Parse(grdCompany.SelectedRows[0].Cells["LocalCompanyId"].Value.ToString());
                var AssociationId = int.Parse(grdCompany.SelectedRows[0].Cells["AssociationId"].Value.ToString());
                var ipCompany = llCompany.Where(i => i.LocalCompanyId == LocalCompanyId && i.AssociationId == AssociationId).FirstOrDefault();
                // The BackgroundWorker runs one check at a time: a click while a check runs is ignored.
                if (bwIntegration.IsBusy)
                    return;
                frmProgress = new frmProgress();
                frmProgress.Show();
                bwIntegration.RunWorkerAsync(ipCompany);
            }
        }

        /// <summary>
        /// For QuickBooks an empty edit dialog is opened to enter a new company; for Peachtree
        /// companies are imported against the current list. The grid is reloaded either way.
        /// </summary>
        private void btnAdd_Click(object sender, EventArgs e)
        {
            if (ipGlobal.MgmtSoftware == MgmtSoftwareType.QuickBooks)
            {
                using (var frm = new frmCompanyEdit())
                {
                    frm.ShowDialog();
                }
            }
            else if (ipGlobal.MgmtSoftware == MgmtSoftwareType.Peachtree)
            {
                ipBLayer.ImportSageCompany(llCompany);
            }
            LoadCompanies();
        }

        private void LoadCompanies()
        {

            var index = 0;
            Image img = null;
            string LastImportCustomer = "";
            string LastImportTransaction = "";
            string FilePath = "";

            // Rows are added manually rather than bound, so generated columns would duplicate the
            // designer's.
            grdCompany.AutoGenerateColumns = false;
            grdCompany.Rows.Clear();

            llCompany = ipCompanyBL.GetCompanyList();
            foreach (ipCompany ipCompany in llCompany)
            {
                // The checkbox starts checked, and while checked, inactive companies are skipped.
                if (chkShowAll.Checked && !ipCompany.isActive)
                {
                    continue;
                }

                // A green or red icon shows whether access has been verified.
                img = (ipCompany.AccessVerified) ? Properties.Resources.c_green : Properties.Resources.c_red;
                // Missing import dates become empty cells; present ones are formatted as two-digit
                // month, day and four-digit year separated by slashes.
                LastImportCustomer = (ipCompany.LastImportDateCustomer == null) ? "" : ((DateTime)ipCompany.LastImportDateCustomer).ToString("MM/dd/yyyy");
                LastImportTransaction = (ipCompany.LastImportDateTransaction == null) ? "" : ((DateTime)ipCompany.LastImportDateTransaction).ToString("MM/dd/yyyy");
                FilePath = ipCompany.FilePath;

                // Values follow the designer's column order; the first two are null because the
                // Delete and Edit image columns show their own fixed images.
                index = grdCompany.Rows.Add(new object[] { null, null,
                                                               ipCompany.LocalCompanyId,
                                                               ipCompany.AssociationId,
                                                               ipCompany.Title,
                                                               FilePath,
                                                               LastImportCustomer,
                                                               LastImportTransaction,
                                                               ipCompany.isActive,
                                                               img,
                                                               ipCompany.QBVersion
                                                             });

                // Only QuickBooks entries have their file path checked on disk; a missing file
                // gets a note appended on a new line and a red cell.
                if (ipGlobal.MgmtSoftware == MgmtSoftwareType.QuickBooks)
                {
                    if (!File.Exists(FilePath))
                    {
                        DataGridViewCell cell = grdCompany.Rows[index].Cells["FilePathColumn"];
                        cell.Value = cell.Value + "\nFile Does not exists";
                        grdCompany.Rows[index].Cells["FilePathColumn"].Style.BackColor = Color.Red;
                    }
                }
            }

            btnAdd.Visible = ipGlobal.isEnableIntegration;
            // Import needs integration enabled, QuickBooks, and at least one company, because it
            // scans the folder of the first company's file.
            btnImport.Visible = (ipGlobal.isEnableIntegration && ipGlobal.MgmtSoftware == MgmtSoftwareType.QuickBooks && llCompany.Count > 0);
        }

        private void grdCompany_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {

            var LocalCompanyId = int.Parse(grdCompany.SelectedRows[0].Cells["LocalCompanyId"].Value.ToString());
            var AssociationId = int.Parse(grdCompany.SelectedRows[0].Cells["AssociationId"].Value.ToString());
            var ipCompany = llCompany.Where(i => i.LocalCompanyId == LocalCompanyId && i.AssociationId == AssociationId).FirstOrDefault();

            var grdCol = grdCompany.Columns[e.ColumnIndex].Name;

            // Deletion is only offered with integration enabled.
            if (ipGlobal.isEnableIntegration && grdCol == "Delete")
            {
                // Companies with an AssociationId above zero are refused with a warning instead of
                // being deleted.
                if (ipCompany.AssociationId > 0)
                    MessageBox.Show(ipMessages.GetMessage("DeleteImportedCompany"), "Warning");
                else
                {
                    // The question defaults to No; on Yes the entry is removed from the full list,
                    // the whole list is saved and the grid rebuilt.
                    DialogResult result1 = MessageBox.Show(ipMessages.GetMessage("DeleteCompany") + " " + ipCompany.Title, "Confirm", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2);
                    if (result1 == DialogResult.Yes && e.RowIndex >= 0)
                    {
                        llCompany.Remove(ipCompany);
                        ipCompanyBL.SaveCompanyList(llCompany);
                        LoadCompanies();
                    }
                }
            }
            else if (grdCol == "EditColumn")
                grdCompany_CellMouseDoubleClick(sender, null);
            else if (grdCol == "AccessVerifiedColumn")
            {
                // An already verified company asks for confirmation before being checked again; an
                // unverified one is checked straight away.
                if (ipCompany.AccessVerified)
                {
                    DialogResult result1 = MessageBox.Show(ipMessages.GetMessage("VerifyCompany") + " " + ipCompany.Title, "Confirm", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2);
                    if (result1 == DialogResult.Yes)
                        VerifyAccess();
                }
                else
                    VerifyAccess();

            }


        }

        private void grdCompany_CellMouseDoubleClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            if (grdCompany.SelectedRows.Count == 0)
                return;

            var LocalCompanyId = int.Parse(grdCompany.SelectedRows[0].Cells["LocalCompanyId"].Value.ToString());
            var AssociationId = int.Parse(grdCompany.SelectedRows[0].Cells["AssociationId"].Value.ToString());
            var ipCompany = llCompany.Where(i => i.LocalCompanyId == LocalCompanyId && i.AssociationId == AssociationId).FirstOrDefault();

            // The dialog edits the looked-up company, and the grid is reloaded after it closes.
            using (var frm = new frmCompanyEdit())
            {
                frm.ipCompany = ipCompany;
                frm.ShowDialog();
            }

            LoadCompanies();
        }

        private void chkShowAll_CheckedChanged(object sender, EventArgs e)
        {
            LoadCompanies();
        }

        /// <summary>
        /// Runs on the worker thread and picks the access check by management software; for any
        /// other type nothing runs. An exception here reaches the completion handler as e.Error.
        /// </summary>
        private void bwIntegration_DoWork(object sender, DoWorkEventArgs e)
        {

            if (ipGlobal.MgmtSoftware == MgmtSoftwareType.QuickBooks)
                ipBLayer.VerifyAccessCompanyFileQB((ipCompany)e.Argument);
            else if (ipGlobal.MgmtSoftware == MgmtSoftwareType.Peachtree)
                ipBLayer.VerifyAccessCompanyFileSage((ipCompany)e.Argument);

        }

        private void bwIntegration_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // Closes the progress window opened in VerifyAccess, then logs and reports any
            // failure, and reloads so the icon reflects the stored result.
            frmProgress.Close();
            if (e.Error != null)
            {
                ipLog.WriteExeptionToLogFile(e.Error, null);
                MessageBox.Show(ipMessages.GetMessage("AccessFailed"));
            }
            LoadCompanies();
        }

        private void btnImport_Click(object sender, EventArgs e)
        {
            if (llCompany.Count == 0) return;

            try
            {
                ipLog.WriteMessageToLogFile("start btnImport_Click", false, false);

                DialogResult result1 = MessageBox.Show(ipMessages.GetMessage("ImportCompany"), "Confirm", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2);
                if (result1 != DialogResult.Yes) return;

                // Only the top level of the folder holding the first company's file is scanned:
                // QuickBooks files by the .qbw extension, otherwise every file.
                var DirectoryName = new FileInfo(llCompany.First().FilePath).Directory.FullName;
                var strPattern = (ipGlobal.MgmtSoftware == MgmtSoftwareType.QuickBooks) ? "*.qbw" : "*.*";

                string[] array = Directory.GetFiles(DirectoryName, strPattern, SearchOption.TopDirectoryOnly);

                foreach (string file in array)
                {
                    // An existing entry is matched by its path, ignoring case as Windows paths do.
                    if (llCompany.Where(i => string.Equals(i.FilePath, file, StringComparison.OrdinalIgnoreCase)).Count() > 0)
                    {
                        continue;
                    }

                    FileInfo info = new FileInfo(file);

                    // Each new file becomes an active, unverified company titled with its file
                    // name, extension included, and with a freshly issued LocalCompanyId.
                    ipCompany ipCompany = new ipCompany();

                    // FirmId is stored as a string globally; if it does not parse, the exception
                    // is caught below and the loop stops.
                    ipCompany.FirmId = int.Parse(ipGlobal.FirmId);
                    ipCompany.LocalCompanyId = ipCompanyBL.GetLocalCompanyId();
                    ipCompany.CreateDate = DateTime.Now;
                    ipCompany.AccessVerified = false;
                    ipCompany.FilePath = file;
                    ipCompany.Title = info.Name;
                    ipCompany.Description = null;
                    ipCompany.isActive = true;

                    // Each company is saved as soon as it is built, so an exception part way
                    // through leaves the earlier files saved.
                    ipCompanyBL.SaveCompany(ipCompany);

                }

            }
            catch (Exception ex)
            {
                // Any failure is logged and shown as a generic message; the grid is still reloaded
                // after the finally block.
                ipLog.WriteExeptionToLogFile(ex, null);
                MessageBox.Show(ipMessages.GetMessage("UnhandledException"));
            }
            finally
            {
                ipLog.WriteMessageToLogFile("end btnImport_Click", false, true);
            }

            LoadCompanies();
        }
    }
}
