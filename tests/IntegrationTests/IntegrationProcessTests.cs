/*
 * Runs the jobs of ipIntegrationProcess through the ProcessTests base, which supplies Company, Run
 * and the service. Results reads the per-import JSON files found under
 * FirmData/<firm>/ImportProcess. Jobs receive explicit params, a null list for the daily run, or a
 * queued import read back through GetImportList. The tests check which companies were sent, which
 * reports each carries and how the stored last-import dates moved. One test drives the main form's
 * own background workers to cover the threaded path.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using IntegrationApp;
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
    public class IntegrationProcessTests : ProcessTests
    {
        /// <summary>
        /// Holds one JSON file per import sent for the test firm.
        /// </summary>
        private readonly string resultFolder;

        public IntegrationProcessTests(ServiceFixture service) : base(service)
        {
            resultFolder = Path.Combine(service.Folder, "FirmData", ServiceFixture.FirmId, "ImportProcess");
            // xUnit builds a new instance for each test, so clearing here keeps Results from
            // mixing in earlier runs.
            if (Directory.Exists(resultFolder))
                Directory.Delete(resultFolder, true);
        }

        private static ipImportRequestParams Params(int id, bool transactionReport, DateTime? from = null)
        {
            // One id serves as both LocalCompanyId and AssociationId, and from sets both
            // last-import dates, with null meaning none given. The customer report is always asked
            // for; the transaction report only when requested.
            return new ipImportRequestParams { LocalCompanyId = id, AssociationId = id, LastImportDateCustomer = from, LastImportDateTransaction = from,
                isDoCustomerReport = true, isDoTransactionReport = transactionReport, QBVersion = "Integration" };
        }

        /// <summary>Runs a job with the main form's progress rows; returns the rows' statuses.</summary>
        private static List<string> Run(Action<ipIntegrationProcess> job)
        {
            // The base Run hands over a worker and grid and returns each row's cells; cell 1 is
            // the status text.
            return Run((bw, grid) => job(new ipIntegrationProcess(bw, grid))).Select(r => r[1]).ToList();
        }

        private List<ipImportProcess> Results()
        {
            // Sorting by file name gives a stable order, and a missing folder means nothing was
            // sent.
            return Directory.Exists(resultFolder) ? Directory.GetFiles(resultFolder).OrderBy(f => f)
                .Select(f => JsonConvert.DeserializeObject<ipImportProcess>(File.ReadAllText(f))).ToList() : new List<ipImportProcess>();
        }

        [Fact]
        public void StartIntegration_GivenParams_SendsTheReportsAndAdvancesTheirDates()
        {
            var old = new DateTime(2024, 1, 1);
            // Company 2 gets older stored dates so the test can see which ones the run advances.
            var second = Company(2, "Company2.qbw");
            second.LastImportDateCustomer = second.LastImportDateTransaction = old;
            ipCompanyBL.SaveCompanyList(new List<ipCompany> { Company(1, "Company1.qbw"), second });
            var start = DateTime.Now;

            // Company 1 asks for both reports with no start date. Company 2 asks only for
            // customers, from the old date.
            var statuses = Run(p => p.StartIntegration(new List<ipImportRequestParams> { Params(1, true), Params(2, false, old) }));

            // No progress row may read Error.
            Assert.DoesNotContain("Error", statuses);
            var results = Results();
            Assert.Equal(new[] { 1, 2 }, results.Select(i => i.LocalCompanyId).OrderBy(i => i));
            var first = results.Single(i => i.LocalCompanyId == 1);
            Assert.Contains("Bob Baker", first.CustomerResult);
            Assert.Contains("<DataRow", first.TransactionResult);
            // A run from given params carries ImportId 0, unlike the queued run below, which
            // carries 77.
            Assert.Equal(0, first.ImportId);
            Assert.Null(first.Errors);
            Assert.Equal("13.0", first.QBXMLVersion);
            Assert.Contains("Carol Cole", results.Single(i => i.LocalCompanyId == 2).CustomerResult);
            // No transaction report was asked for company 2, so none is sent.
            Assert.Null(results.Single(i => i.LocalCompanyId == 2).TransactionResult);

            var llCompany = ipCompanyBL.GetCompanyList();
            // Both dates of company 1 advance to the run time.
            Assert.True(llCompany[0].LastImportDateCustomer >= start && llCompany[0].LastImportDateTransaction >= start);
            Assert.True(llCompany[1].LastImportDateCustomer >= start);
            // Company 2's transaction date stays as it was because no transaction report ran.
            Assert.Equal(old, llCompany[1].LastImportDateTransaction);
        }

        [Fact]
        public void MainForm_ManualIntegrationThenPayments_RunOnTheWorkersAndEnd()
        {
            ipCompanyBL.SaveCompanyList(new List<ipCompany> { Company(1, "Company1.qbw") });
            // As on .NET under a debugger, a control touched off its own thread throws.
            Control.CheckForIllegalCrossThreadCalls = true;
            // With this context, worker progress and completion events are posted back to this
            // thread.
            SynchronizationContext.SetSynchronizationContext(new WindowsFormsSynchronizationContext());
            try
            {
                using (var frm = new frmMainForm())
                {
                    // Shown as the tray's Open shows it, without the first showing's update check.
                    frm.Shown -= (EventHandler)Delegate.CreateDelegate(typeof(EventHandler), frm, "frmMainForm_Shown");
                    frm.Show();
                    // The workers, grid and menu are private fields, read through reflection.
                    Func<string, object> field = name => typeof(frmMainForm).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(frm);
                    var grid = (DataGridView)field("grdIntegration");
                    foreach (var (worker, argument, finished) in new (string, object, string)[] {
                        ("bwIntegration", new List<ipImportRequestParams> { Params(1, true) }, "Finished Integration"),
                        ("bwPayment", new List<ipExternalPaymentList>(), "Finished ApplyPayment") })
                    {
                        var bw = (BackgroundWorker)field(worker);
                        // Each worker gets the argument its job expects: a params list for
                        // integration, an empty payment list for payments.
                        bw.RunWorkerAsync(argument);
                        // Pumping messages until the worker is idle lets its progress and
                        // completion events reach the grid on this thread.
                        while (bw.IsBusy)
                            Application.DoEvents();
                        // The last row must show the finish message, and the menu must be enabled
                        // again after each job.
                        Assert.Equal(finished, grid.Rows.Cast<DataGridViewRow>().LastOrDefault()?.Cells[1].Value);
                        Assert.True(((MenuStrip)field("TopMenu")).Enabled);
                    }
                }
            }
            finally
            {
                // Restored in finally so the cross-thread check and the context do not reach other
                // tests.
                Control.CheckForIllegalCrossThreadCalls = false;
                SynchronizationContext.SetSynchronizationContext(null);
            }
            // Only the integration sends an import; the empty payment run adds none.
            Assert.Equal(1, Results().Single().LocalCompanyId);
        }

        [Fact]
        public void StartIntegration_DailyRun_TakesOnlyActiveVerifiedCompanies()
        {
            // Company 3 is inactive and company 4 unverified, so only 1 and 2 qualify.
            ipCompanyBL.SaveCompanyList(new List<ipCompany> { Company(1, "Company1.qbw"), Company(2, "Company2.qbw"),
                Company(3, "Company1.qbw", active: false), Company(4, "Company2.qbw", verified: false) });

            // A null list makes the run choose the companies itself.
            Run(p => p.StartIntegration(null));

            var results = Results();
            Assert.Equal(new[] { 1, 2 }, results.Select(i => i.LocalCompanyId).OrderBy(i => i));
            // The daily run sends both reports for each company.
            Assert.All(results, i => Assert.True(i.CustomerResult != null && i.TransactionResult != null));
        }

        [Fact]
        public void StartRequestIntegration_QueuedImport_CarriesItsImportIdAndLeavesTheQueue()
        {
            ipCompanyBL.SaveCompanyList(new List<ipCompany> { Company(1, "Company1.qbw") });
            // Queued imports are JSON files under Import/<firm>, named after their ImportId.
            var queued = Path.Combine(service.Folder, "Import", ServiceFixture.FirmId, "77.json");
            // Params holds the request list as clSerialize XML text, which is read back with
            // clDeSerialize below.
            File.WriteAllText(queued, JsonConvert.SerializeObject(new ipImportList { ImportId = 77, FirmId = 101, MgmtSoftwareId = 7,
                Params = ipCommon.clSerialize(typeof(List<ipImportRequestParams>), new List<ipImportRequestParams> { Params(1, true) }) }));

            // As the main form's StartIntegrationRequest takes the queue.
            var item = ipBLayer.GetImportList().Single(i => i.ImportId == 77);
            Run(p => p.StartRequestIntegration(item, (List<ipImportRequestParams>)ipCommon.clDeSerialize(item.Params, typeof(List<ipImportRequestParams>))));

            var result = Results().Single();
            Assert.Equal(77, result.ImportId);
            Assert.Contains("<DataRow", result.TransactionResult);
            // Running the queued import removes its file, and GetImportList no longer lists it.
            Assert.False(File.Exists(queued));
            Assert.DoesNotContain(ipBLayer.GetImportList(), i => i.ImportId == 77);
        }

        [Fact]
        public void StartIntegration_Sage_SendsCustomersAndReceipts()
        {
            // The value saved here comes back in the result's MgmtSoftwareId.
            ipAppConfig.ConfigSave("MgmtSoftwareId", "8");
            ServiceFixture.WithSageData(sageData =>
            {
                var company = Company(5, "BIRCHPARK.xml");
                // SageGuid links the company to one in the Sage data that WithSageData provides.
                company.SageGuid = new Guid("f7b8f85e-10ed-4d64-a43c-ebc5d0c2edbc");
                ipCompanyBL.SaveCompanyList(new List<ipCompany> { company });

                var statuses = Run(p => p.StartIntegration(new List<ipImportRequestParams> { Params(5, true) }));

                Assert.DoesNotContain("Error", statuses);
                var result = Results().Single();
                Assert.Equal(8, result.MgmtSoftwareId);
                Assert.Contains("Dana Dunn", result.CustomerResult);
                Assert.Contains("EP-2001", result.TransactionResult);
                // The run stores a transaction date for the company.
                Assert.NotNull(ipCompanyBL.GetCompanyList()[0].LastImportDateTransaction);
            });
        }
    }
}
