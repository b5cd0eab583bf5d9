/*
 * Tests the per-firm company list kept in a config file. The constructor switches the saved FirmId
 * to a scratch firm. Dispose deletes that firm's file and restores the earlier FirmId. Companies
 * come from NewCompany, are saved through ipCompanyBL and are read back with GetCompanyList. Some
 * tests drive the edit and list forms directly or run the Sage import and the hotfix, then check
 * which companies were added or marked verified.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using IntegrationApp.Common;
using IntegrationApp.Company;
using IntegrationCommon.Classes;
using IntegrationCommon.Common;
using Sage.Peachtree.API;
using Xunit;

namespace IntegrationTests
{
    /// <summary>
    /// The company list of a scratch firm in the client config folder; the firm's file is removed and
    /// FirmId restored after each test.
    /// </summary>
    public class CompanyTests : IDisposable
    {
        /// <summary>
        /// Field initializers run before the constructor body, so this captures the firm in force
        /// before the switch below.
        /// </summary>
        private readonly string savedFirmId = ipGlobal.FirmId;

        public CompanyTests()
        {
            // NewCompany reads this value back through ipGlobal.FirmId, and FirmConfigFile follows
            // it.
            ipAppConfig.ConfigSave("FirmId", "9901");
        }

        public void Dispose()
        {
            // Deletes the file of whichever firm is current at this point, which is 211 after the
            // hotfix test switches firms.
            File.Delete(ipCompanyBL.FirmConfigFile);
            ipAppConfig.ConfigSave("FirmId", savedFirmId);
        }

        private static ipCompany NewCompany(string title)
        {
            // The FilePath is a /tmp path that need not exist unless a test copies a file there.
            return new ipCompany { FirmId = int.Parse(ipGlobal.FirmId), LocalCompanyId = ipCompanyBL.GetLocalCompanyId(), Title = title, FilePath = "/tmp/" + title + ".qbw", CreateDate = DateTime.Now, isActive = true };
        }

        [Fact]
        public void CompanyList_SaveEditReloadDelete_KeepsTheOthers()
        {
            var first = NewCompany("First");
            var second = NewCompany("Second");
            var third = NewCompany("Third");
            // Two builds in a row must give consecutive ids, for example 7 then 8, even before
            // either company is saved.
            Assert.Equal(first.LocalCompanyId + 1, second.LocalCompanyId);
            foreach (var company in new[] { first, second, third })
                ipCompanyBL.SaveCompany(company);

            // Saving again with the same LocalCompanyId and AssociationId replaces the entry.
            second.Title = "Second edited";
            ipCompanyBL.SaveCompany(second);
            // Entries come back in first-save order, and the edited entry keeps its place.
            var llCompany = ipCompanyBL.GetCompanyList();
            Assert.Equal(new[] { "First", "Second edited", "Third" }, llCompany.Select(i => i.Title));

            // Deleting as the company list does: remove the entry, save the whole list.
            llCompany.RemoveAll(i => i.LocalCompanyId == first.LocalCompanyId);
            ipCompanyBL.SaveCompanyList(llCompany);
            var reloaded = ipCompanyBL.GetCompanyList();
            // Only the remaining two ids come back, still in order.
            Assert.Equal(new[] { second.LocalCompanyId, third.LocalCompanyId }, reloaded.Select(i => i.LocalCompanyId));
            // The second entry is Third, which shows that FilePath survives a full-list save.
            Assert.Equal("/tmp/Third.qbw", reloaded[1].FilePath);
        }

        [Fact]
        public void CompanyEdit_OK_SavesTheAssociationIdTypedOverTheBoxsZero_WhenEditingAndAdding()
        {
            // A new company's AssociationId starts at 0.
            ipCompanyBL.SaveCompany(NewCompany("Zero"));
            // The first pass edits the saved company. The second passes null, so the form adds a
            // new one.
            foreach (var (company, typed) in new[] { (ipCompanyBL.GetCompanyList().Single(), "5"), (null, "6") })
                using (var frm = new frmCompanyEdit { ipCompany = company })
                {
                    // The form is shown before typing so its controls exist as they do on screen.
                    frm.Show();
                    // The text goes into the numeric control's inner TextBox, as a user's typing
                    // would, rather than setting its value, and OK must pick up that text.
                    frm.Controls["numAssociationId"].Controls.OfType<TextBox>().Single().Text = typed;
                    ((Button)frm.Controls["btnOK"]).PerformClick();
                }
            // The edit gives 5 and the add gives 6, in list order.
            Assert.Equal(new[] { 5, 6 }, ipCompanyBL.GetCompanyList().Select(i => i.AssociationId));
        }

        [Fact]
        public void CompanyList_VerifyAgainWhileACheckRuns_IsIgnored()
        {
            var company = NewCompany("Checked");
            // A sample company file found relative to the stub build output is copied to the
            // company's path, so the check has a file to open.
            File.Copy(Path.Combine(ServiceFixture.BuildOutput("stubs", "QBXMLRP2Lib"), "..", "..", "..", "SampleData", "Company1.qbw"), company.FilePath, true);
            ipCompanyBL.SaveCompany(company);
            // A Windows Forms context lets the worker's completion be posted back to this thread
            // while DoEvents pumps messages.
            SynchronizationContext.SetSynchronizationContext(new WindowsFormsSynchronizationContext());
            using (var frm = new frmCompanyList())
            {
                frm.Show();
                var verify = typeof(frmCompanyList).GetMethod("VerifyAccess", BindingFlags.NonPublic | BindingFlags.Instance);
                var bw = (BackgroundWorker)typeof(frmCompanyList).GetField("bwIntegration", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(frm);
                // The second call comes while the worker is still busy. It must neither start
                // another check nor throw.
                verify.Invoke(frm, null);
                verify.Invoke(frm, null);
                // The check ends in a message: close it, then let the check end.
                while (bw.IsBusy)
                {
                    try
                    {
                        // Message boxes are found by their form type name and closed through
                        // BeginInvoke on their own thread.
                        foreach (var box in Application.OpenForms.OfType<Form>().Where(i => i.GetType().Name == "MessageBoxForm").ToList())
                            box.BeginInvoke((Action)box.Close);
                    }
                    catch (InvalidOperationException)
                    {
                        // The check's thread opened its message meanwhile.
                    }
                    // DoEvents lets the posted closes and the worker's completion run on this
                    // thread.
                    Application.DoEvents();
                }
            }
            // The context is reset so later tests on this thread do not pick it up.
            SynchronizationContext.SetSynchronizationContext(null);
            File.Delete(company.FilePath);
            // The one check that ran marked the company verified.
            Assert.True(ipCompanyBL.GetCompanyList().Single().AccessVerified);
        }

        [Fact]
        public void ImportSageCompany_AddsOnlyCompaniesItDoesNotHold()
        {
            ServiceFixture.WithSageData(sageData =>
            {
                var session = new PeachtreeSession();
                session.Begin(ipGlobal.SageAppKeyId);
                var sageCompanies = session.CompanyList();
                // At least two companies are needed: one already held, one to be added.
                Assert.True(sageCompanies.Count >= 2);

                var held = NewCompany("Held");
                held.SageGuid = sageCompanies[0].Guid;
                ipCompanyBL.SaveCompany(held);

                // Run twice, the second import must add nothing, so each Sage company is held
                // once.
                ipBLayer.ImportSageCompany(ipCompanyBL.GetCompanyList());
                ipBLayer.ImportSageCompany(ipCompanyBL.GetCompanyList());

                var llCompany = ipCompanyBL.GetCompanyList();
                // Sorted Guid lists must match, so every Sage company is held exactly once.
                Assert.Equal(sageCompanies.Select(i => i.Guid).OrderBy(i => i), llCompany.Select(i => i.SageGuid).OrderBy(i => i));
                Assert.Equal("Held", llCompany.Single(i => i.SageGuid == held.SageGuid).Title);
                var added = llCompany.Single(i => i.SageGuid == sageCompanies[1].Guid);
                Assert.Equal(sageCompanies[1].CompanyName, added.Title);
                Assert.Equal(sageCompanies[1].DatabaseName, added.SageDatabaseName);
                // An imported company starts unverified.
                Assert.False(added.AccessVerified);
            });
        }

        [Fact]
        public void FirmConfigFileFixForLF211_VerifiesOnlyThatFirmsUnverifiedCompanies()
        {
            var company = NewCompany("Unverified");
            ipCompanyBL.SaveCompany(company);
            // For the scratch firm, the fix leaves the unverified company alone.
            ipHotFix.FirmConfigFileFixForLF211();
            Assert.False(ipCompanyBL.GetCompanyList().Single().AccessVerified);

            // Dispose removes the file of firm 211.
            File.Delete(ipCompanyBL.FirmConfigFile);
            ipAppConfig.ConfigSave("FirmId", "211");
            ipCompanyBL.SaveCompany(company);
            ipHotFix.FirmConfigFileFixForLF211();
            var fixedCompany = ipCompanyBL.GetCompanyList().Single();
            Assert.True(fixedCompany.AccessVerified);
            // For firm 211, the fix also sets LastImportDateTransaction to five days before today.
            Assert.Equal(DateTime.Today.AddDays(-5), fixedCompany.LastImportDateTransaction);
        }
    }
}
