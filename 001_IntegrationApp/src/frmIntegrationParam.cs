/*
 * Shows the active companies in a grid with every row preset to run both reports from the
 * company's last import dates, using the default transaction template. On OK, each checked row's
 * dates are validated and the row becomes an ipImportRequestParams. The whole set is published
 * only if every checked row passes. The template column and its file list appear only for
 * QuickBooks, but the template name is always copied into each request.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using IntegrationCommon.Common;
using IntegrationCommon.Classes;

namespace IntegrationApp
{
    /// <summary>
    /// Start Integration: one row per active company with its choice, the two report choices and
    /// their from-dates (the company's last import dates; an empty date means the whole history).
    /// OK fills llRequestParams with the chosen companies; Cancel leaves it empty.
    /// </summary>
    public partial class frmIntegrationParam : Form
    {
        /// <summary>
        /// Public so the caller can read it after ShowDialog; btnOK_Click replaces it as a whole
        /// and never appends to it.
        /// </summary>
        public List<ipImportRequestParams> llRequestParams = new List<ipImportRequestParams>();

        /// <summary>
        /// Kept from Load so OK can look up each row's QBVersion, which has no grid column.
        /// </summary>
        List<ipCompany> llCompany = new List<ipCompany>();

        /// <summary>
        /// Used for display and for the error hint only; parsing accepts any layout the invariant
        /// culture understands.
        /// </summary>
        const string DateFormat = "MM/dd/yyyy";
        /// <summary>
        /// Every row's template cell is preset to this name, so it must be among the combo column's
        /// items, or the grid rejects the cell value.
        /// </summary>
        const string DefaultTransactionReport = "QBTransactionRequest.xml";

        public frmIntegrationParam()
        {
            InitializeComponent();
        }

        private void frmIntegrationParam_Load(object sender, EventArgs e)
        {
            bool isQB = ipGlobal.MgmtSoftware == MgmtSoftwareType.QuickBooks;
            TransactionReportName.Visible = isQB;

            // The transaction templates in the config folder; the default one is always listed.
            TransactionReportName.Items.Add(DefaultTransactionReport);
            // Template names are listed in name order, skipping the default so it is not added
            // twice.
            if (isQB && Directory.Exists(ipFolder.ClientConfigFolder))
                foreach (string file in Directory.GetFiles(ipFolder.ClientConfigFolder, "QB*Transaction*.xml").Select(Path.GetFileName).OrderBy(i => i))
                    if (file != DefaultTransactionReport)
                        TransactionReportName.Items.Add(file);

            grdCompany.AutoGenerateColumns = false;
            // Grid rows are added in the order of llCompany.
            llCompany = ipCompanyBL.GetCompanyList().Where(i => i.isActive).ToList();
            foreach (ipCompany ipCompany in llCompany)
            {
                // Values follow the designer column order: Run, ids, name, customer flag and date,
                // transaction flag and date, template.
                grdCompany.Rows.Add(new object[] { true,
                                                   ipCompany.LocalCompanyId,
                                                   ipCompany.AssociationId,
                                                   ipCompany.Title,
                                                   true,
                                                   FormatDate(ipCompany.LastImportDateCustomer),
                                                   true,
                                                   FormatDate(ipCompany.LastImportDateTransaction),
                                                   DefaultTransactionReport
                                                 });
            }
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            // Commits a pending edit so that a box just clicked or a date just typed is counted.
            grdCompany.EndEdit();
            var llParams = new List<ipImportRequestParams>();
            DateTime? CustomerDate, TransactionDate;

            // Results go to a local list so that one bad date discards every row.
            foreach (DataGridViewRow row in grdCompany.Rows)
            {
                if (!IsChecked(row, "SelectColumn"))
                    continue;

                // Returning without setting DialogResult keeps the dialog open and llRequestParams
                // unchanged; if the customer date fails, the transaction date is not checked.
                if (!ParseDate(row, "LastImportCustomer", out CustomerDate) || !ParseDate(row, "LastImportTransaction", out TransactionDate))
                    return;

                var LocalCompanyId = int.Parse(row.Cells["LocalCompanyId"].Value.ToString());
                var AssociationId = int.Parse(row.Cells["AssociationId"].Value.ToString());
                // The id pair finds the loaded company; if two companies share a pair, the first
                // one's QBVersion is used.
                var ipCompany = llCompany.First(i => i.LocalCompanyId == LocalCompanyId && i.AssociationId == AssociationId);

                llParams.Add(new ipImportRequestParams
                {
                    LocalCompanyId = LocalCompanyId,
                    AssociationId = AssociationId,
                    LastImportDateCustomer = CustomerDate,
                    LastImportDateTransaction = TransactionDate,
                    isDoCustomerReport = IsChecked(row, "isDoCustomerReport"),
                    isDoTransactionReport = IsChecked(row, "isDoTransactionReport"),
                    TransactionReportName = (string)row.Cells["TransactionReportName"].Value,
                    QBVersion = ipCompany.QBVersion
                });
            }

            // Setting DialogResult closes the modal dialog; if no row is checked, the result is
            // still OK with an empty list.
            llRequestParams = llParams;
            DialogResult = DialogResult.OK;
        }

        static string FormatDate(DateTime? date)
        {
            // Null shows as an empty cell, which ParseDate turns back into null.
            return date == null ? "" : date.Value.ToString(DateFormat, CultureInfo.InvariantCulture);
        }

        static bool IsChecked(DataGridViewRow row, string column)
        {
            // A null or non-bool cell counts as unchecked.
            return row.Cells[column].Value is bool && (bool)row.Cells[column].Value;
        }

        /// <summary>
        /// An empty cell gives null; text that is not a date is shown to the user and stops OK.
        /// </summary>
        bool ParseDate(DataGridViewRow row, string column, out DateTime? date)
        {
            date = null;
            // A null cell or whitespace-only text counts as empty.
            string text = (row.Cells[column].Value ?? "").ToString().Trim();
            if (text == "")
                return true;

            DateTime value;
            if (DateTime.TryParse(text, CultureInfo.InvariantCulture, DateTimeStyles.None, out value))
            {
                date = value;
                return true;
            }

            // Moves focus to the bad cell before showing its header, its text and the expected
            // format.
            grdCompany.CurrentCell = row.Cells[column];
            MessageBox.Show(string.Format("{0}: {1} ({2})", grdCompany.Columns[column].HeaderText, text, DateFormat));
            return false;
        }
    }
}
