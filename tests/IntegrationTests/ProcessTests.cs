using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using IntegrationCommon.Classes;
using IntegrationCommon.Common;

namespace IntegrationTests
{
    /// <summary>
    /// What the payment and integration process tests share: scratch copies of the QuickBooks stand-in's
    /// company files, and the company list, settings and client Config and Integration Log files that a
    /// test changes, restored afterwards; and a run with the main form's progress rows.
    /// </summary>
    public abstract class ProcessTests : IDisposable
    {
        private static readonly string[] Folders = { ipFolder.ClientConfigFolder, ipFolder.ClientIntegrationLogFolder };
        protected readonly ServiceFixture service;
        protected readonly string qbData;
        private readonly string savedCompanies, savedMgmtSoftwareId = ipGlobal.MgmtSoftware.ToString("d");
        private readonly string[] before;

        protected ProcessTests(ServiceFixture service)
        {
            this.service = service;
            before = Folders.SelectMany(Directory.GetFiles).ToArray();
            savedCompanies = File.Exists(ipCompanyBL.FirmConfigFile) ? File.ReadAllText(ipCompanyBL.FirmConfigFile) : null;
            ipAppConfig.ConfigSave("WaitCloseQBFile", "0");
            ipAppConfig.ConfigSave("MgmtSoftwareId", "7");
            qbData = ServiceFixture.ScratchCopy(Path.GetFullPath(Path.Combine(ServiceFixture.BuildOutput("stubs", "QBXMLRP2Lib"), "..", "..", "..", "SampleData")));
        }

        public void Dispose()
        {
            foreach (var file in Folders.SelectMany(Directory.GetFiles).Except(before))
                File.Delete(file);
            if (savedCompanies != null)
                File.WriteAllText(ipCompanyBL.FirmConfigFile, savedCompanies);
            else
                File.Delete(ipCompanyBL.FirmConfigFile);
            ipAppConfig.ConfigSave("MgmtSoftwareId", savedMgmtSoftwareId);
            Directory.Delete(qbData, true);
        }

        /// <summary>A company of firm 101 whose LocalCompanyId and AssociationId are id, on a scratch company file.</summary>
        protected ipCompany Company(int id, string file, bool active = true, bool verified = true)
        {
            return new ipCompany { LocalCompanyId = id, AssociationId = id, FirmId = 101, Title = "Company " + id, FilePath = Path.Combine(qbData, file),
                CreateDate = DateTime.Now, isActive = active, AccessVerified = verified, QBVersion = "Integration" };
        }

        /// <summary>Runs a job with the main form's progress rows; returns each row's Company and Status text.</summary>
        protected static List<string[]> Run(Action<BackgroundWorker, DataGridView> job)
        {
            using (var grid = new DataGridView { AllowUserToAddRows = false })
            {
                foreach (var name in new[] { "Time", "Method", "Company", "Status" })
                    grid.Columns.Add(name, name);
                var bw = new BackgroundWorker { WorkerReportsProgress = true };
                bw.ProgressChanged += (s, e) =>
                {
                    var v = (string[])e.UserState;
                    if (v[0] == "0")
                        grid.Rows.Add(DateTime.Now, v[1], v[2], v[3]);
                    else if (grid.RowCount > 0)
                    {
                        var row = grid.Rows[grid.RowCount - 1];
                        row.Cells["Company"].Value = row.Cells["Company"].Value + v[2];
                        row.Cells["Status"].Value = v[1];
                    }
                };
                job(bw, grid);
                return grid.Rows.Cast<DataGridViewRow>().Select(r => new[] { r.Cells["Company"].Value + "", r.Cells["Status"].Value + "" }).ToList();
            }
        }
    }
}
