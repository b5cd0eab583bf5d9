using System;
using System.Configuration;
using System.Diagnostics;
using System.IO;
using Xunit;

namespace IntegrationTests
{
    [Collection("Service")]
    public class UpdaterTests
    {
        private readonly ServiceFixture service;

        public UpdaterTests(ServiceFixture service)
        {
            this.service = service;
        }

        [Fact]
        public void Updater_FetchesTheNewerFileButNotItself_AndExits()
        {
            var folder = ServiceFixture.ScratchCopy(ServiceFixture.BuildOutput("002_IntegrationAppUpdater"));
            try
            {
                // Only the scratch copy's config is edited, so the updater's build output keeps
                // its own setting.
                var config = ConfigurationManager.OpenMappedExeConfiguration(
                    new ExeConfigurationFileMap { ExeConfigFilename = Path.Combine(folder, "IntegrationAppUpdater.exe.config") }, ConfigurationUserLevel.None);
                config.AppSettings.Settings["WCFService"].Value = service.Url;
                config.Save();

                // The stand-in offers a newer Offered.txt and a newer updater exe.
                var update = Path.Combine(service.Folder, "Update");
                // Emptying the folder leaves exactly the two offered files checked below.
                Directory.Delete(update, true);
                Directory.CreateDirectory(update);
                // Random bytes make the downloaded content recognisable and different from the
                // executable.
                var offered = Guid.NewGuid().ToByteArray();
                File.WriteAllBytes(Path.Combine(update, "Offered.txt"), offered);
                File.WriteAllBytes(Path.Combine(update, "IntegrationAppUpdater.exe"), offered);
                var local = Path.Combine(folder, "Offered.txt");
                File.WriteAllText(local, "old");
                // Dating the local file a day back makes the offered copy, written just now, the
                // newer one.
                File.SetLastWriteTime(local, DateTime.Now.AddDays(-1));
                var exe = File.ReadAllBytes(Path.Combine(folder, "IntegrationAppUpdater.exe"));

                var start = new ProcessStartInfo("mono", "IntegrationAppUpdater.exe") { WorkingDirectory = folder, UseShellExecute = false };
                start.EnvironmentVariables["MONO_IOMAP"] = "all";
                using (var updater = Process.Start(start))
                {
                    // A hung updater is killed after 60 seconds so the finally block can still
                    // delete its folder.
                    var exited = updater.WaitForExit(60000);
                    if (!exited)
                        updater.Kill();
                    Assert.True(exited);
                }

                Assert.Equal(offered, File.ReadAllBytes(local));
                Assert.Equal(exe, File.ReadAllBytes(Path.Combine(folder, "IntegrationAppUpdater.exe")));
            }
            finally
            {
                Directory.Delete(folder, true);
            }
        }
    }
}
