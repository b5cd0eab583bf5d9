/*
 * Shows the About dialog, filling its title, labels and read-only description from ipSystem's
 * assembly attributes; its single OK button serves as both Accept and Cancel, so Enter or Escape
 * closes it.
 */
using System.Windows.Forms;
using IntegrationApp.Common;

namespace IntegrationApp
{
    /// <summary>
    /// Help > About: the assembly attributes as ipSystem reports them.
    /// </summary>
    public partial class frmAbout : Form
    {
        public frmAbout()
        {
            InitializeComponent();
            Text = "About " + ipSystem.AssemblyTitle;
            lblProductName.Text = ipSystem.AssemblyProduct;
            lblVersion.Text = "Version " + ipSystem.AssemblyVersion;
            lblCopyright.Text = ipSystem.AssemblyCopyright;
            lblCompanyName.Text = ipSystem.AssemblyCompany;
            txtDescription.Text = ipSystem.AssemblyDescription;
        }
    }
}
