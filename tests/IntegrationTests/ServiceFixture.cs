using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using IntegrationCommon.Common;
using Xunit;

namespace IntegrationTests
{
    /// <summary>
    /// Runs the web service stand-in (its build output, copied with its sample data to a scratch
    /// folder) on a free loopback port and points WCFService, FirmId and AuthCode at it; logs to the
    /// client folders, which it creates, as Program.Main does.
    /// </summary>
    public class ServiceFixture : IDisposable
    {
        public const string FirmId = "101";
        public const string AuthCode = "demo-101";

        public string Folder { get; }
        public string Url { get; }
        private readonly Process service;
        private readonly string[] saved;

        public ServiceFixture()
        {
            ipLog.Initialize(ipFolder.alleVioIntegrationFolder);
            ipFolder.CreateClientFolder();
            Folder = ScratchCopy(BuildOutput("stubs", "IntegrationService"));
            Directory.CreateDirectory(Path.Combine(Folder, "Update"));
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            var port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            Url = "http://localhost:" + port + "/IntegrationService/";

            var start = new ProcessStartInfo("mono", "IntegrationService.exe " + port) { WorkingDirectory = Folder, UseShellExecute = false };
            // MONO_IOMAP=all makes Mono resolve file paths without regard to case or separator
            // style.
            start.EnvironmentVariables["MONO_IOMAP"] = "all";
            service = Process.Start(start);
            // Polls every 100 ms and gives up after 100 failed tries, about ten seconds, or as
            // soon as the process has exited.
            for (var i = 0; !Answers(); i++)
            {
                if (i == 100 || service.HasExited)
                    throw new InvalidOperationException("The service stand-in does not answer at " + Url);
                Thread.Sleep(100);
            }

            // Reads the values in effect before Settings overwrites them, so that Dispose can put
            // them back.
            saved = new[] { ipGlobal.WCFService, ipGlobal.FirmId, ipGlobal.AuthCode };
            Settings(Url, FirmId, AuthCode);
        }

        /// <summary>The net48 build output of a project of this repository, e.g. ("stubs", "IntegrationService").</summary>
        public static string BuildOutput(params string[] project)
        {
            // The trailing separator is removed so that Name and Parent start from the output
            // folder itself.
            var bin = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory.TrimEnd(Path.DirectorySeparatorChar));
            // Five levels up from the test output folder. For example,
            // <root>/tests/IntegrationTests/bin/Debug/net48 gives <root>, and ("stubs",
            // "IntegrationService") then gives <root>/stubs/IntegrationService/bin/Debug/net48.
            var root = bin.Parent.Parent.Parent.Parent.Parent.FullName;
            return Path.Combine(Path.Combine(root, Path.Combine(project)), "bin", bin.Parent.Name, bin.Name);
        }

        public static string ScratchCopy(string folder)
        {
            // Each call gets a new temp folder, so copies never collide and File.Copy below needs
            // no overwrite.
            var copy = Path.Combine(Path.GetTempPath(), "it-" + Guid.NewGuid().ToString("N"));
            // Substring keeps the part after the source prefix, including its leading separator.
            // For example, /x/data/a/b.txt copied from /x/data becomes copy + "/a/b.txt". This
            // assumes folder has no trailing separator.
            foreach (var dir in Directory.GetDirectories(folder, "*", SearchOption.AllDirectories))
                Directory.CreateDirectory(copy + dir.Substring(folder.Length));
            // Creates the root folder even when the source has no subfolders.
            Directory.CreateDirectory(copy);
            foreach (var file in Directory.GetFiles(folder, "*", SearchOption.AllDirectories))
                File.Copy(file, copy + file.Substring(folder.Length));
            return copy;
        }

        /// <summary>
        /// Runs a test against a scratch copy of the Sage stand-in's sample companies (SAGE_DATA_FOLDER), with
        /// an application key set; both are taken back afterwards.
        /// </summary>
        public static void WithSageData(Action<string> test)
        {
            var sageData = ScratchCopy(Path.Combine(BuildOutput("stubs", "Sage.Peachtree.API"), "SageData"));
            Environment.SetEnvironmentVariable("SAGE_DATA_FOLDER", sageData);
            ipAppConfig.ConfigSave("SageAppKeyId", "test-key");
            // The finally block undoes the key, the variable and the copy even when the test
            // throws.
            try
            {
                test(sageData);
            }
            finally
            {
                ipAppConfig.ConfigRemove("SageAppKeyId");
                Environment.SetEnvironmentVariable("SAGE_DATA_FOLDER", null);
                Directory.Delete(sageData, true);
            }
        }

        /// <summary>
        /// Only a successful GET of the Authorization path counts as answering. Any WebException,
        /// whether from a refused connection or an error status, means not yet.
        /// </summary>
        private bool Answers()
        {
            try
            {
                using (var client = new WebClient())
                    client.DownloadString(Url + "Authorization");
                return true;
            }
            catch (WebException)
            {
                return false;
            }
        }

        private static void Settings(string wcfService, string firmId, string authCode)
        {
            ipAppConfig.ConfigSave("WCFService", wcfService);
            ipAppConfig.ConfigSave("FirmId", firmId);
            ipAppConfig.ConfigSave("AuthCode", authCode);
        }

        public void Dispose()
        {
            // Settings are restored first, before the process is stopped.
            Settings(saved[0], saved[1], saved[2]);
            if (!service.HasExited)
                service.Kill();
            // Waits up to five seconds for the process to end so its files are released before the
            // folder is deleted.
            service.WaitForExit(5000);
            Directory.Delete(Folder, true);
        }
    }

    /// <summary>
    /// Every test class marked [Collection("Service")] shares one ServiceFixture, created before
    /// the first test and disposed after the last. xUnit runs the tests of one collection one at a
    /// time.
    /// </summary>
    [CollectionDefinition("Service")]
    public class ServiceCollection : ICollectionFixture<ServiceFixture>
    {
    }
}
