using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using IntegrationApp.Common;
using IntegrationCommon.Classes;
using IntegrationCommon.Common;
using Newtonsoft.Json;
using Xunit;

namespace IntegrationTests
{
    /// <summary>
    /// The integration jobs through ipIntegrationProcess against the service, QuickBooks and Sage
    /// stand-ins (scratch copies of their sample data). Files the tests add to the client Config and
    /// Integration Log folders are removed afterwards, and the firm's company list is restored.
    /// </summary>
    [Collection("Service")]
    public class IntegrationProcessTests : IDisposable
    {
        private static readonly string[] Folders = { ipFolder.ClientConfigFolder, ipFolder.ClientIntegrationLogFolder };
        private readonly ServiceFixture service;
        private readonly string qbData, resultFolder, savedCompanies, savedMgmtSoftwareId = ipGlobal.MgmtSoftware.ToString("d");
        private readonly string[] before;

        public IntegrationProcessTests(ServiceFixture service)
        {
            this.service = service;
            ipFolder.CreateClientFolder();
            before = Folders.SelectMany(Directory.GetFiles).ToArray();
            savedCompanies = File.Exists(ipCompanyBL.FirmConfigFile) ? File.ReadAllText(ipCompanyBL.FirmConfigFile) : null;
            ipAppConfig.ConfigSave("WaitCloseQBFile", "0");
            ipAppConfig.ConfigSave("MgmtSoftwareId", "7");
            qbData = ServiceFixture.ScratchCopy(Path.GetFullPath(Path.Combine(ServiceFixture.BuildOutput("stubs", "QBXMLRP2Lib"), "..", "..", "..", "SampleData")));
            resultFolder = Path.Combine(service.Folder, "FirmData", ServiceFixture.FirmId, "ImportProcess");
            if (Directory.Exists(resultFolder))
                Directory.Delete(resultFolder, true);
        }

        public void Dispose()
        {
            foreach (var file in Folders.SelectMany(Directory.GetFiles).Except(before))
                File.Delete(file);
            if (savedCompanies != null)
                File.WriteAllText(ipCompanyBL.FirmConfigFile, savedCompanies);
            ipAppConfig.ConfigSave("MgmtSoftwareId", savedMgmtSoftwareId);
            Directory.Delete(qbData, true);
        }

        private ipCompany Company(int id, string file, bool active = true, bool verified = true)
        {
            return new ipCompany { LocalCompanyId = id, AssociationId = id, FirmId = 101, Title = "Company " + id, FilePath = Path.Combine(qbData, file),
                CreateDate = DateTime.Now, isActive = active, AccessVerified = verified, QBVersion = "Integration" };
        }

        private static ipImportRequestParams Params(int id, bool transactionReport, DateTime? from = null)
        {
            return new ipImportRequestParams { LocalCompanyId = id, AssociationId = id, LastImportDateCustomer = from, LastImportDateTransaction = from,
                isDoCustomerReport = true, isDoTransactionReport = transactionReport, QBVersion = "Integration" };
        }

        /// <summary>Runs a job with the main form's progress rows; returns the rows' statuses.</summary>
        private static List<string> Run(Action<ipIntegrationProcess> job)
        {
            using (var grid = new DataGridView())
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
                        grid.Rows[grid.RowCount - 1].Cells["Status"].Value = v[1];
                };
                job(new ipIntegrationProcess(bw, grid));
                return grid.Rows.Cast<DataGridViewRow>().Select(r => (string)r.Cells["Status"].Value).ToList();
            }
        }

        private List<ipImportProcess> Results()
        {
            return Directory.Exists(resultFolder) ? Directory.GetFiles(resultFolder).OrderBy(f => f)
                .Select(f => JsonConvert.DeserializeObject<ipImportProcess>(File.ReadAllText(f))).ToList() : new List<ipImportProcess>();
        }

        [Fact]
        public void StartIntegration_GivenParams_SendsTheReportsAndAdvancesTheirDates()
        {
            var old = new DateTime(2024, 1, 1);
            var second = Company(2, "Company2.qbw");
            second.LastImportDateCustomer = second.LastImportDateTransaction = old;
            ipCompanyBL.SaveCompanyList(new List<ipCompany> { Company(1, "Company1.qbw"), second });
            var start = DateTime.Now;

            var statuses = Run(p => p.StartIntegration(new List<ipImportRequestParams> { Params(1, true), Params(2, false, old) }));

            Assert.DoesNotContain("Error", statuses);
            var results = Results();
            Assert.Equal(new[] { 1, 2 }, results.Select(i => i.LocalCompanyId).OrderBy(i => i));
            var first = results.Single(i => i.LocalCompanyId == 1);
            Assert.Contains("Bob Baker", first.CustomerResult);
            Assert.Contains("<DataRow", first.TransactionResult);
            Assert.Equal(0, first.ImportId);
            Assert.Null(first.Errors);
            Assert.Equal("13.0", first.QBXMLVersion);
            Assert.Contains("Carol Cole", results.Single(i => i.LocalCompanyId == 2).CustomerResult);
            Assert.Null(results.Single(i => i.LocalCompanyId == 2).TransactionResult);

            var llCompany = ipCompanyBL.GetCompanyList();
            Assert.True(llCompany[0].LastImportDateCustomer >= start && llCompany[0].LastImportDateTransaction >= start);
            Assert.True(llCompany[1].LastImportDateCustomer >= start);
            Assert.Equal(old, llCompany[1].LastImportDateTransaction);
        }

        [Fact]
        public void StartIntegration_DailyRun_TakesOnlyActiveVerifiedCompanies()
        {
            ipCompanyBL.SaveCompanyList(new List<ipCompany> { Company(1, "Company1.qbw"), Company(2, "Company2.qbw"),
                Company(3, "Company1.qbw", active: false), Company(4, "Company2.qbw", verified: false) });

            Run(p => p.StartIntegration(null));

            var results = Results();
            Assert.Equal(new[] { 1, 2 }, results.Select(i => i.LocalCompanyId).OrderBy(i => i));
            Assert.All(results, i => Assert.True(i.CustomerResult != null && i.TransactionResult != null));
        }

        [Fact]
        public void StartRequestIntegration_QueuedImport_CarriesItsImportIdAndLeavesTheQueue()
        {
            ipCompanyBL.SaveCompanyList(new List<ipCompany> { Company(1, "Company1.qbw") });
            var queued = Path.Combine(service.Folder, "Import", ServiceFixture.FirmId, "77.json");
            File.WriteAllText(queued, JsonConvert.SerializeObject(new ipImportList { ImportId = 77, FirmId = 101, MgmtSoftwareId = 7,
                Params = ipCommon.clSerialize(typeof(List<ipImportRequestParams>), new List<ipImportRequestParams> { Params(1, true) }) }));

            // As the main form's StartIntegrationRequest takes the queue.
            var item = ipBLayer.GetImportList().Single(i => i.ImportId == 77);
            Run(p => p.StartRequestIntegration(item, (List<ipImportRequestParams>)ipCommon.clDeSerialize(item.Params, typeof(List<ipImportRequestParams>))));

            var result = Results().Single();
            Assert.Equal(77, result.ImportId);
            Assert.Contains("<DataRow", result.TransactionResult);
            Assert.False(File.Exists(queued));
            Assert.DoesNotContain(ipBLayer.GetImportList(), i => i.ImportId == 77);
        }

        [Fact]
        public void StartIntegration_Sage_SendsCustomersAndReceipts()
        {
            var sageData = ServiceFixture.ScratchCopy(Path.Combine(ServiceFixture.BuildOutput("stubs", "Sage.Peachtree.API"), "SageData"));
            var savedSageFolder = Environment.GetEnvironmentVariable("SAGE_DATA_FOLDER");
            Environment.SetEnvironmentVariable("SAGE_DATA_FOLDER", sageData);
            ipAppConfig.ConfigSave("MgmtSoftwareId", "8");
            ipAppConfig.ConfigSave("SageAppKeyId", "test-key");
            try
            {
                var company = Company(5, "BIRCHPARK.xml");
                company.SageGuid = new Guid("f7b8f85e-10ed-4d64-a43c-ebc5d0c2edbc");
                ipCompanyBL.SaveCompanyList(new List<ipCompany> { company });

                var statuses = Run(p => p.StartIntegration(new List<ipImportRequestParams> { Params(5, true) }));

                Assert.DoesNotContain("Error", statuses);
                var result = Results().Single();
                Assert.Equal(8, result.MgmtSoftwareId);
                Assert.Contains("Dana Dunn", result.CustomerResult);
                Assert.Contains("EP-2001", result.TransactionResult);
                Assert.NotNull(ipCompanyBL.GetCompanyList()[0].LastImportDateTransaction);
            }
            finally
            {
                Environment.SetEnvironmentVariable("SAGE_DATA_FOLDER", savedSageFolder);
                Directory.Delete(sageData, true);
            }
        }
    }
}
