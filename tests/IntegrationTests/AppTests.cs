/*
 * Exercises app-level jobs against the shared service fixture. The fixture's Folder on disk holds
 * what the service receives and what it serves. The send-log test reads that folder to see what a
 * job delivered. WithUpdateFolder briefly replaces the served Update folder with a known set of
 * dated files, so the update checks compare against fixed dates. Tests in the Service collection
 * all receive the same fixture instance through their constructor.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using IntegrationApp;
using IntegrationApp.Common;
using IntegrationCommon.Common;
using Xunit;

namespace IntegrationTests
{
    /// <summary>
    /// The app's service jobs against the stand-in.
    /// </summary>
    [Collection("Service")]
    public class AppTests
    {
        /// <summary>
        /// Gives the service's folder on disk; xUnit injects it for the Service collection.
        /// </summary>
        private readonly ServiceFixture service;

        public AppTests(ServiceFixture service)
        {
            this.service = service;
        }

        [Fact]
        public void SendLog_DeliversTheZippedLogsToTheService()
        {
            // Writing a line makes today's log file exist, and the zip check below looks for an
            // entry ending in today's date and .log.
            ipLog.WriteMessageToLogFile("AppTests.SendLog");
            // Other jobs send the log too: only what arrives from here on counts.
            foreach (var earlier in Directory.CreateDirectory(Path.Combine(service.Folder, "Log", "QB")).GetFiles())
                earlier.Delete();
            // Backing off one second keeps a zip written in the same second as this line from
            // being missed when its write time is compared below.
            var start = DateTime.Now.AddSeconds(-1);

            // SendLog reports success as true.
            Assert.True(ipTasks.SendLog());

            // Sent zips are named after the firm id and an underscore. Only those written since
            // start count, and exactly one must be there.
            var sent = new DirectoryInfo(Path.Combine(service.Folder, "Log", "QB")).GetFiles(ServiceFixture.FirmId + "_*.zip").Where(i => i.LastWriteTime >= start).ToList();
            var zip = Assert.Single(sent);
            using (var archive = Ionic.Zip.ZipFile.Read(zip.FullName))
                Assert.Contains(archive.EntryFileNames, i => i.EndsWith(DateTime.Today.ToString("yyyy-MM-dd") + ".log"));
            // The client log folder must hold no zip afterwards, so the local archive does not
            // outlive the upload.
            Assert.Empty(Directory.GetFiles(ipFolder.ClientLogFolder, "*.zip"));
        }

        [Fact]
        public void MainForm_Closing_HidesToTheTrayButLetsAWindowsShutdownClose()
        {
            using (var frm = new frmMainForm())
            {
                // The closing handler is private, so it is called through reflection with the form
                // as sender.
                var closing = typeof(frmMainForm).GetMethod("MainForm_FormClosing", BindingFlags.NonPublic | BindingFlags.Instance);
                var userClosing = new FormClosingEventArgs(CloseReason.UserClosing, false);
                var shutdown = new FormClosingEventArgs(CloseReason.WindowsShutDown, false);
                // Each call gets its own event args, so Cancel set on one cannot carry over to the
                // other.
                closing.Invoke(frm, new object[] { frm, userClosing });
                closing.Invoke(frm, new object[] { frm, shutdown });
                // A user close is cancelled, while a Windows shutdown keeps Cancel false so the
                // app can exit.
                Assert.True(userClosing.Cancel);
                Assert.False(shutdown.Cancel);
            }
        }

        /// <summary>
        /// Swaps the stand-in's Update folder for one holding only the given files (name, bytes, date).
        /// </summary>
        private void WithUpdateFolder(Action test, params (string Name, byte[] Bytes, DateTime Date)[] files)
        {
            var update = Path.Combine(service.Folder, "Update");
            // Moving rather than copying keeps the served folder intact, and the finally block
            // puts it back even when the test throws. A leftover .saved folder makes this Move
            // throw before anything changes.
            Directory.Move(update, update + ".saved");
            try
            {
                foreach (var file in files)
                {
                    var path = Path.Combine(update, file.Name);
                    // Names may hold subfolders, such as Config/AppTestsUpdate.xml. Creating the
                    // file's folder also recreates the Update folder the move just took away.
                    Directory.CreateDirectory(Path.GetDirectoryName(path));
                    File.WriteAllBytes(path, file.Bytes);
                    // The date is set after the bytes, since writing stamps the file with the
                    // current time; the update checks compare these dates.
                    File.SetLastWriteTime(path, file.Date);
                }
                test();
            }
            finally
            {
                Directory.Delete(update, true);
                Directory.Move(update + ".saved", update);
            }
        }

        [Fact]
        public void CheckUpdate_SeesOnlyAServedFileNewerThanTheLocalOne()
        {
            // The served copy is dated a day back, and the local copy goes from absent, to two
            // days old, to current.
            var local = Path.Combine(ipFolder.ClientConfigFolder, "AppTestsUpdate.xml");
            WithUpdateFolder(() =>
            {
                try
                {
                    // With no local file, the served one counts as an update.
                    Assert.True(ipCommon.CheckUpdate());
                    File.WriteAllText(local, "<old/>");
                    File.SetLastWriteTime(local, DateTime.Now.AddDays(-2));
                    // Local is two days old and served is one day old, so served is newer and an
                    // update is seen.
                    Assert.True(ipCommon.CheckUpdate());
                    File.SetLastWriteTime(local, DateTime.Now);
                    // Local is now and served is a day old, so nothing is newer.
                    Assert.False(ipCommon.CheckUpdate());
                }
                finally
                {
                    File.Delete(local);
                }
            }, (Path.Combine("Config", "AppTestsUpdate.xml"), System.Text.Encoding.UTF8.GetBytes("<new/>"), DateTime.Now.AddDays(-1)));
        }

        [Fact]
        public void AppUpdate_FetchesTheUpdaterBesideTheProgram()
        {
            // Under the test host the program's folder is the SDK's test host folder: the updater
            // written there is removed again.
            var target = Path.Combine(Application.StartupPath, "IntegrationAppUpdater.exe");
            // The bytes served are those of the built updater, so the copy written below can be
            // compared byte for byte.
            var served = File.ReadAllBytes(Path.Combine(ServiceFixture.BuildOutput("002_IntegrationAppUpdater"), "IntegrationAppUpdater.exe"));
            // With no updater there beforehand, the file compared below can only be the one the
            // update wrote.
            Assert.False(File.Exists(target));
            WithUpdateFolder(() =>
            {
                try
                {
                    ipAppUpdate.AppUpdate();
                    // The fetched file must equal the served bytes exactly.
                    Assert.Equal(served, File.ReadAllBytes(target));
                }
                finally
                {
                    File.Delete(target);
                }
            }, ("IntegrationAppUpdater.exe", served, DateTime.Now.AddDays(-1)));
        }
    }
}
