using System.Windows.Forms;
using IntegrationCommon.Common;

namespace IntegrationApp
{
    /// <summary>
    /// Small wait window shown while a long call runs; the caller closes it.
    /// </summary>
    public partial class frmProgress : Form
    {
        public frmProgress()
        {
            InitializeComponent();
            lblMessage.Text = ipMessages.GetMessage("Processing") + "...";
        }

        /// <summary>
        /// Mono ignores Close on a modeless form while a modal one is active (the company list
        /// shows this window so), so the window is disposed instead.
        /// </summary>
        public new void Close()
        {
            Dispose();
        }
    }
}
