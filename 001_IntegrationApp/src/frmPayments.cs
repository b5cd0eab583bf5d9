using System;
using System.Collections.Generic;
using System.Windows.Forms;
using IntegrationCommon.Classes;
using IntegrationApp.Common;

namespace IntegrationApp
{
    public partial class frmPayments : Form
    {
        public List<ipExternalPaymentList> llExternalPaymentList = new List<ipExternalPaymentList>();

        public frmPayments()
        {
            InitializeComponent();
        }

        private void frmPayments_Load(object sender, EventArgs e)
        {
            // The grid is bound to the list, so the EnablePayment and ForcePayment check boxes
            // write straight into the payments returned by OK.
            llExternalPaymentList = ipExternalPaymentProcess.GetExternalPaymentList();
            grdPayments.AutoGenerateColumns = false;
            grdPayments.DataSource = llExternalPaymentList;
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            // Commits a check box that is still being edited.
            grdPayments.EndEdit();
            DialogResult = DialogResult.OK;
        }
    }
}
