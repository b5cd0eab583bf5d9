/*
 * Fills the list with the name of every file in ClientIntegrationLogFolder and shows the chosen
 * file in the grid. Load sorts the names by last write time and selects the first one, which
 * raises lstFiles_SelectedIndexChanged. That handler reads the whole file and adds one grid row
 * per record. Both handlers send any exception to ipLog and do not show it to the user.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using IntegrationCommon.Common;

namespace IntegrationApp
{
    /// <summary>
    /// Lists the integration and payment log files, newest first, and shows the chosen one: each
    /// line ends with "\u001B" and holds Time;Method;Company;Status.
    /// </summary>
    public partial class frmIntegrationLog : Form
    {
        public frmIntegrationLog()
        {
            InitializeComponent();
        }

        private void frmIntegrationLog_Load(object sender, EventArgs e)
        {
            try
            {
                // A missing folder leaves the list and grid empty, and nothing is logged.
                if (!Directory.Exists(ipFolder.ClientIntegrationLogFolder))
                    return;

                var files = new DirectoryInfo(ipFolder.ClientIntegrationLogFolder).GetFiles()
                    .OrderByDescending(i => i.LastWriteTime).Select(i => i.Name).ToArray();
                lstFiles.Items.AddRange(files);
                // Setting SelectedIndex raises SelectedIndexChanged, so the newest file is shown
                // as soon as the form opens.
                if (lstFiles.Items.Count > 0)
                    lstFiles.SelectedIndex = 0;
            }
            catch (Exception ex)
            {
                ipLog.WriteExeptionToLogFile(ex, null);
            }
        }

        private void lstFiles_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Clearing before the null check means a deselection or a failed read never leaves
            // rows from the previous file.
            grdLog.Rows.Clear();
            if (lstFiles.SelectedItem == null)
                return;

            try
            {
                string text = File.ReadAllText(Path.Combine(ipFolder.ClientIntegrationLogFolder, lstFiles.SelectedItem.ToString()));
                foreach (string line in text.Split('\u001B'))
                {
                    // Line breaks next to each separator are stripped, e.g.
                    // "\r\n10:00;Import;A;OK" becomes "10:00;Import;A;OK".
                    string row = line.Trim('\r', '\n');
                    // The first line of a file is the header.
                    if (row == "" || row == "Time;Method;Company;Status")
                        continue;
                    // With a limit of 4, any further ';' stays inside the Status text; a record
                    // with fewer fields fills only the leading cells.
                    grdLog.Rows.Add(row.Split(new char[] { ';' }, 4));
                }
            }
            catch (Exception ex)
            {
                ipLog.WriteExeptionToLogFile(ex, null);
            }
        }
    }
}
