/*
 * Starts the desktop app by registering a process-wide exception handler, setting up the log and
 * client folder, running setting and data-folder fixups, and loading message texts. It then writes
 * product and machine details to the log. If ipCommon.CheckProcess returns false for the current
 * process name, it shows a warning and exits; otherwise it runs frmMainForm on the Windows Forms
 * message loop. Exceptions thrown inside the try are logged and reported with a stored message.
 */
using System;
using System.Diagnostics;
using System.Windows.Forms;
using IntegrationCommon.Common;

namespace IntegrationApp {
  internal static class Program {
    [STAThread]
    private static void Main() {
      // Registered before the try, so exceptions that the try does not catch still reach a
      // handler.
      System.AppDomain.CurrentDomain.UnhandledException += CurrentDomain_UnhandledException;
      try {
        // Runs first so that every later step, including the catch block, can write to the log.
        ipLog.Initialize(ipFolder.alleVioIntegrationFolder);
        ipFolder.CreateClientFolder();
        IntegrationApp.Common.ipHotFix.CheckAppSettings();
        IntegrationApp.Common.ipHotFix.MoveDataFolder();
        IntegrationApp.Common.ipHotFix.FirmConfigFileFixForLF211();
        // Loads the texts that GetMessage reads for the warning and error dialogs below.
        ipMessages.FillMessage();
        ipLog.WriteMessageToLogFile($"Assembly Product = {IntegrationApp.Common.ipSystem.AssemblyProduct}, version = {IntegrationApp.Common.ipSystem.AssemblyVersion}", false, false);
        ipLog.WriteMessageToLogFile($"MachineName = {IntegrationApp.Common.ipSystem.MachineName}, Platform = {IntegrationApp.Common.ipSystem.Platform}, version = {IntegrationApp.Common.ipSystem.UserName}", false, false);
        // When the check returns false, the method returns before any form is created.
        if (!ipCommon.CheckProcess(Process.GetCurrentProcess().ProcessName, false)) {
          MessageBox.Show(ipMessages.GetMessage("IntegrationApp_CheckProcess"), "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
          return;
        }
        Application.EnableVisualStyles();
        Application.SetCompatibleTextRenderingDefault(false);
        Application.Run(new frmMainForm());
      } catch (Exception exc) {
        IntegrationApp.Common.Log.WriteExeptionToLogFile(exc, null);
        MessageBox.Show(ipMessages.GetMessage("UnhandledException"));
      }
    }

    private static void CurrentDomain_UnhandledException(object sender, UnhandledExceptionEventArgs e) {
      // Only shows a fixed dialog; nothing is written to the log here.
      MessageBox.Show("An error just occurred that may be resolved with the latest version of the app.  Please go to Help | Check Updates to update to the latest version.  If the error still occurs please contact support at support@allevio.net.");
    }
  }
}
