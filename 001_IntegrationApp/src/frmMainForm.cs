/*
 * Runs a tray-resident scheduler that drives integration and payment runs on two background
 * workers and shows their progress in one shared grid. MainTimer_Tick stops the main timer, checks
 * authorization, and then does hourly update checks and daily log sending and log deletion. After
 * the configured time of day it starts a daily payment run and a daily integration run, and on
 * every free tick it starts a request-driven integration run. The workers report string arrays
 * back to the UI thread, where progress 100 ends a run with a "Finished" row and 200 ends a
 * request run without one; both re-enable the menus and restart the timer. Every dialog and worker
 * stops the main timer first, and SeconTimer restarts it if it stays stopped more than 8 hours.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using System.Diagnostics;

using IntegrationApp.Common;
using IntegrationCommon.Classes;
using IntegrationCommon.Common;

namespace IntegrationApp
{
	public partial class frmMainForm : Form
	{
        /// <summary>
        /// Created in MainForm_Load around bwIntegration and the grid; the integration worker and
        /// its progress handler, which reads its company counters, both use it.
        /// </summary>
        private ipIntegrationProcess ipIntegrationProcess;
        /// <summary>
        /// Created in MainForm_Load around bwPayment and the same grid; the payment progress
        /// handler reads its payment counters.
        /// </summary>
        private ipExternalPaymentProcess ipExternalPaymentProcess;


        public frmMainForm()
		{
			InitializeComponent();
		}

		#region Tray menu

		private void TrayMenuOpen_Click(object sender, System.EventArgs e)
		{
			// The double-click handler never reads its event arguments, so passing null is
			// harmless here.
			TrayIcon_MouseDoubleClick(sender, null);
		}
		
		private void TrayMenuIntegration_Click(object sender, System.EventArgs e)
		{
			// The window is restored first so the parameter dialog opened next has a visible owner
			// instead of a form hidden in the tray.
			TrayIcon_MouseDoubleClick(sender, null);
			TopMenuIntegration_Click(sender, e);
		}

		private void TrayMenuExit_Click(object sender, System.EventArgs e)
		{
			// DoClose must be set before Application.Exit, or MainForm_FormClosing cancels the
			// close and only hides the form.
			DoClose = true;
			Application.Exit();
		}

		private void TrayIcon_MouseDoubleClick(object sender, MouseEventArgs e)
		{
			// FormClosing and Resize clear ShowInTaskbar when hiding, so it is set back before the
			// form is shown; setting WindowState after Activate restores a minimized window.
			ShowInTaskbar = true;
			Show();
			Activate();
			WindowState = FormWindowState.Normal;
		}

		#endregion

		/// <summary>
		/// Set to true only right before Application.Exit, by the two Exit items and the update
		/// path.
		/// </summary>
		private bool DoClose = false;
		/// <summary>
		/// The window close button only hides the form to the tray. A real shutdown happens only
		/// when DoClose is set, or when Windows logs off or shuts down.
		/// </summary>
		private void MainForm_FormClosing(object sender, FormClosingEventArgs e)
		{
            try
            {
                if (DoClose || e.CloseReason == CloseReason.WindowsShutDown)
                {
                    // Both timers are disabled first so no tick can start a run while the form is
                    // closing; the log is then sent one last time.
                    MainTimer.Enabled = false;
                    SeconTimer.Enabled = false;
                    ipTasks.SendLog();
                    // Removed from the tray now: left to the finalizer, Mono removes it after the
                    // display is gone and the process does not end.
                    TrayIcon.Dispose();
                }
                else
                {
                    // Set before Hide: under Mono, changing ShowInTaskbar on a hidden form shows it again.
                    ShowInTaskbar = false;
                    this.Hide();
                    // Cancelling keeps the form and its timers alive, so scheduled runs continue
                    // while only the tray icon shows.
                    e.Cancel = true;
                }
            }
            catch (Exception ex)
            {
                // If Hide throws before e.Cancel is set, the close is not cancelled and the form
                // really closes.
                Common.Log.WriteExeptionToLogFile(ex);
                MessageBox.Show(IntegrationCommon.Common.ipMessages.GetMessage("UnhandledException"));
            }
		}

		private void MainForm_Resize(object sender, System.EventArgs e)
		{
			// Minimizing drops the taskbar button so the app lives only in the tray; any other
			// state brings the button back.
			ShowInTaskbar = (WindowState != FormWindowState.Minimized);
		}

		private void MainForm_Load(object sender, System.EventArgs e)
		{
            try
            {
                // The designer gives SeconTimer 600000 ms (10 minutes); here it becomes
                // TimeSpan.FromMinutes(20), that is 1,200,000 ms.
                MainTimer.Interval = ipGlobal.MainTimerInterval;
                SeconTimer.Interval = (int)TimeSpan.FromMinutes(20).TotalMilliseconds;
                // Ticks are handled through the UI message loop, so the process objects created
                // below exist before the first tick runs.
                MainTimer.Enabled = true;
                SeconTimer.Enabled = true;
                Text = ipBLayer.GetApplicationTitle;
                TrayIcon.Text = Text;

                // Both process objects write to the same grid, which is why each progress handler
                // clears it at the start of a run.
                ipIntegrationProcess = new ipIntegrationProcess(bwIntegration, grdIntegration);
                ipExternalPaymentProcess = new ipExternalPaymentProcess(bwPayment, grdIntegration);

                CheckMenu();
            }
            catch (Exception ex)
            {
                Common.Log.WriteExeptionToLogFile(ex);
                MessageBox.Show(IntegrationCommon.Common.ipMessages.GetMessage("UnhandledException"));
            }
        }

		private void TopMenuIntegration_Click(object sender, EventArgs e)
		{
            // The timer stays stopped while a run is queued; restarting it is then left to the
            // progress handler when the worker reports 100 or more.
            StopMainTimer();
            using (frmIntegrationParam frm = new frmIntegrationParam())
			{
				// Cancelling the dialog or choosing no parameters starts nothing, so the timer is
				// restarted right away.
				if(frm.ShowDialog() == DialogResult.OK && frm.llRequestParams.Count>0 )
				{
					ipLog.WriteMessageToLogFile("start Manual Integration", false, false);
					bwIntegration.RunWorkerAsync(frm.llRequestParams);
				}
				else
					StartMainTimer();
			}
		}

		private void CheckMenu()
		{
			// With no FirmId there is nothing to update or send for; frmMainForm_Shown may set
			// Check Updates again once a firm exists.
			checkUpdatesToolStripMenuItem.Visible = TopMenuSendLog.Visible = !string.IsNullOrEmpty(ipGlobal.FirmId);
            TopMenuIntegration.Visible = ipGlobal.isEnableIntegration && !String.IsNullOrEmpty(ipGlobal.FirmId);
            TopMenuPayment.Visible = ipGlobal.isEnablePayments;
        }

        /// <summary>
        /// Runs on the integration worker thread from bwIntegration_DoWork; a null list comes from
        /// the daily automatic run.
        /// </summary>
        private void StartIntegration(List<ipImportRequestParams> llRequestParams)
		{
            try
            {
                ipLog.WriteMessageToLogFile("start StartIntegration", false, false);

                WriteStatusBar("Integration", ipMessages.GetMessage("Processing"));
                // Invoke is needed because this runs off the UI thread and the progress bar
                // belongs to the status strip.
                StatusBar.Invoke((MethodInvoker)(() => barProgressBar.Style = ProgressBarStyle.Marquee));
                Application.DoEvents();
                ipIntegrationProcess.StartIntegration(llRequestParams);
            }
            catch (Exception ex)
            {
                Log.WriteExeptionToLogFile(ex);
                // Example: an exception "timeout" reports {"1","Error","\r\ntimeout"}; the handler
                // appends the message to the last row's Company cell, sets its Status to Error,
                // then adds the "Finished Integration" row and restarts the timer.
                bwIntegration.ReportProgress(100, new string[] { "1", "Error", "\r\n" + ex.Message });
            }
            finally
            {
                ipLog.WriteMessageToLogFile("End StartIntegration", false, true);
            }
        }

        /// <summary>
        /// Payment counterpart of StartIntegration, run on bwPayment's thread; null means the daily
        /// automatic run.
        /// </summary>
        private void StartApplyPayment(List<ipExternalPaymentList> llExternalPaymentList)
        {
            try
            {
                ipLog.WriteMessageToLogFile("start StartApplyPayment", false, false);

                WriteStatusBar("ApplyPayment", ipMessages.GetMessage("Processing"));
                StatusBar.Invoke((MethodInvoker)(() => barProgressBar.Style = ProgressBarStyle.Marquee));
                Application.DoEvents();
                ipExternalPaymentProcess.StartApplyPayment(llExternalPaymentList);
            }
            catch (Exception ex)
            {
                Log.WriteExeptionToLogFile(ex);
                // Reporting 100 here still ends the run in the UI, so menus are re-enabled and the
                // main timer restarts even after a failure.
                bwPayment.ReportProgress(100, new string[] { "1", "Error", "\r\n" + ex.Message });
            }
            finally
            {
                ipLog.WriteMessageToLogFile("End StartApplyPayment", false, true);
            }
        }

        private void TopMenuCompanies_Click(object sender, EventArgs e)
		{
			// Every modal dialog is bracketed by Stop/StartMainTimer so no scheduled run can begin
			// while it is open.
			StopMainTimer();
			using (IntegrationApp.Company.frmCompanyList frm = new IntegrationApp.Company.frmCompanyList())
				frm.ShowDialog();
			StartMainTimer();
		}

		private void TopMenuSetup_Click(object sender, EventArgs e)
		{
			StopMainTimer();
			using (frmSettings frm = new frmSettings())
			{
				// On OK, a changed timer interval and the enable flags take effect at once; Start
				// Integration is enabled here because the designer starts it disabled.
				if (DialogResult.OK == frm.ShowDialog())
				{
					MainTimer.Interval = ipGlobal.MainTimerInterval;
			        CheckMenu();
					TopMenuIntegration.Enabled = true;
				}
			}
			StartMainTimer();
		}

		private void TopMenuExit_Click(object sender, EventArgs e)
		{
			DoClose = true;
			Application.Exit();
		}

		private void TopMenuAbout_Click(object sender, EventArgs e)
		{
			StopMainTimer();
			using (frmAbout frm = new frmAbout())
				frm.ShowDialog();
			StartMainTimer();
		}

        private void TopMenuCheckUpdate_Click(object sender, EventArgs e)
        {
            // Only QuickBooks installs update through this path; other systems return before
            // anything is logged.
            if (ipGlobal.MgmtSoftware != MgmtSoftwareType.QuickBooks)
                return;

            try
            {
                ipLog.WriteMessageToLogFile("start TopMenuCheckUpdate_Click", false, false);

                // After the update step the updater program is launched from the current directory
                // and this app exits with DoClose set; if any step throws, the exception is logged
                // and the app keeps running.
                ipAppUpdate.AppUpdate();
                Process p = new Process();
                ProcessStartInfo si = new ProcessStartInfo();
                si.WorkingDirectory = Environment.CurrentDirectory;
                si.FileName = ipGlobal.IntegrationAppUpdaterApp;
                p.StartInfo = si;
                p.Start();
                DoClose = true;
                Application.Exit();
            }
            catch (Exception ex)
            {
                Common.Log.WriteExeptionToLogFile(ex);
            }
            finally
            {
                ipLog.WriteMessageToLogFile("End TopMenuCheckUpdate_Click", false, true);
            }
        }

		private void frmMainForm_Shown(object sender, EventArgs e)
        {
            // With no FirmId, the setup dialog opens first. Update checks and hiding to the tray
            // follow once a firm is configured.
            if (String.IsNullOrEmpty(ipGlobal.FirmId))
                TopMenuSetup_Click(sender, e);
            // Checked again rather than using else, since the setup dialog above may have just
            // stored a FirmId; if it is still empty, the form stays visible.
            if (!String.IsNullOrEmpty(ipGlobal.FirmId))
            {
                if (ipGlobal.MgmtSoftware == MgmtSoftwareType.QuickBooks && ipCommon.CheckUpdate())
                {
                    string msg = ipMessages.GetMessage("CheckUpdate");
                    if (String.IsNullOrEmpty(msg))
                        msg = "A new version of the alleVio Integration Application is available.  Please click the button below to upgrade to the newest version.";
                    MessageBox.Show(msg, "Check Update", MessageBoxButtons.OK);

                    // The update handler exits the application when it succeeds, so in that case
                    // the form is never hidden to the tray.
                    TopMenuCheckUpdate_Click(sender, e);
                }
                else
                {
                    // The normal startup ends hidden in the tray with manual integration enabled.
                    Hide();
                    TopMenuIntegration.Enabled = true;
                    checkUpdatesToolStripMenuItem.Visible = (ipGlobal.MgmtSoftware == MgmtSoftwareType.QuickBooks);
                }
            }
        }

        /// <summary>
        /// Runs synchronously on the UI thread; DoEvents lets the label and marquee paint before
        /// the blocking send and again before the final message.
        /// </summary>
        private void TopMenuSendLog_Click(object sender, EventArgs e)
        {
            WriteStatusBar("SendLog", ipMessages.GetMessage("Processing"));
            barProgressBar.Style = ProgressBarStyle.Marquee;
            Application.DoEvents();

            bool isSucceeded = ipTasks.SendLog();

            barProgressBar.Style = ProgressBarStyle.Blocks;
            Application.DoEvents();
            WriteStatusBar("SendLog", ipMessages.GetMessage("Done"));
            MessageBox.Show(ipMessages.GetMessage(isSucceeded ? "LogFileSend" : "LogFileDidSend"));
        }

        private void MainTimer_Tick(object sender, EventArgs e)
        {
            ipFirm ipFirm = null;
            try
            {
                ipLog.WriteMessageToLogFile("MainTimer_Tick " + DateTime.Now.ToString(), false, false);
                // Stopping first keeps a long tick from re-entering; the finally block restarts
                // the timer unless the integration worker is running, in which case its progress
                // handler restarts it.
                StopMainTimer();

                ipFirm = ipFirmBL.Authorization();
                // The return still runs the finally block, so the main timer keeps ticking while
                // SeconTimer stays stopped.
                if (ipFirm == null)
                {
                    ipLog.WriteMessageToLogFile("MainTimer_Tick.ipFirm == null", false, false);
                    SeconTimer.Stop();
                    return;
                }

                // The check date is saved before checking, so a failing check is retried only
                // after another hour. When an update is found, the tick ends here even if the
                // handler returns early because MgmtSoftware is not QuickBooks.
                if ((DateTime.Now.Subtract(ipGlobal.LastUpdateDate)).TotalHours >= 1.0)
                {
                    // The check date is saved first, so a failing check is retried only after
                    // another hour.
                    ipAppConfig.ConfigSave("LastUpdateDate", DateTime.Now.ToString());
                    if (ipCommon.CheckUpdate())
                    {
                        TopMenuCheckUpdate_Click(sender, e);
                        return;
                    }
                }

                // The in-memory date is null on the first tick of each process, so a log is always
                // sent then; after that, 25 hours since the saved date gives TotalDays 1.04 and
                // triggers a send.
                if (!Log.LastSendLogDate.HasValue || DateTime.Now.Subtract(ipGlobal.LastSendLogDate).TotalDays >= 1.0)
                {
                    ipAppConfig.ConfigSave("LastSendLogDate", DateTime.Now.ToString());
                    ipTasks.SendLog();
                    Log.LastSendLogDate = DateTime.Now;
                }

                if (DateTime.Now.Subtract(ipGlobal.LastDeleteLogFileDate).TotalDays >= 1.0)
                {
                    ipAppConfig.ConfigSave("LastDeleteLogFileDate", DateTime.Now.ToString());
                    ipTasks.DeleteLogFile();
                }

                // With a start time of 02:00, any tick after 02:00 qualifies; the Last*Date checks
                // below limit each automatic run to once per calendar day.
                if (DateTime.Now > DateTime.Today.Add(ipGlobal.StarIntegrationTime))
                {
                    if (ipCompanyBL.GetCompanyList().Count > 0 && !bwPayment.IsBusy && !bwIntegration.IsBusy)
                    {
                        if (ipGlobal.isEnableAutoPayments && DateTime.Today != ipGlobal.LastPaymentDate.Date)
                        {
                            ipLog.WriteMessageToLogFile("start Auto Apply Payment", false, false);
                            // The date is saved before the worker starts, so a failed run is not
                            // retried the same day.
                            ipAppConfig.ConfigSave("LastPaymentDate", DateTime.Now.ToString());
                            // A null argument makes bwPayment_DoWork call StartApplyPayment(null).
                            bwPayment.RunWorkerAsync(null);
                        }
                        // If payment was just started, integration waits; since
                        // LastIntegrationDate is still not today, a later tick starts it once the
                        // payment worker is free.
                        if (ipGlobal.isEnableIntegration && DateTime.Today != ipGlobal.LastIntegrationDate.Date && !bwPayment.IsBusy)
                        {
                            ipLog.WriteMessageToLogFile("start Auto Integration", false, false);
                            ipAppConfig.ConfigSave("LastIntegrationDate", DateTime.Now.ToString());
                            // No argument reaches bwIntegration_DoWork as null, which selects the
                            // full StartIntegration(null) path.
                            bwIntegration.RunWorkerAsync();
                        }
                    }
                }

                // The request run starts on every tick where both workers are idle, so it is
                // skipped on a tick that has just started a daily run.
                if (ipGlobal.isEnableIntegration && !bwPayment.IsBusy && !bwIntegration.IsBusy)
                {
                    ipAppConfig.ConfigSave("LastRequestDate", DateTime.Now.ToString());
                    bwIntegration.RunWorkerAsync("StartIntegrationRequest");
                }

                Application.DoEvents();
            }
            catch (Exception ex)
            {
                Log.WriteExeptionToLogFile(ex);
            }
            finally
            {
                if (!bwIntegration.IsBusy)
                    StartMainTimer();
            }
        }

        delegate void WriteStatusBarDelegate(string MethodName, string Message);
        public void WriteStatusBar(string MethodName, string Message)
        {
            // When called from a worker thread, the call is sent to the UI thread with Invoke, and
            // the worker waits until the label is updated.
            if (!StatusBar.InvokeRequired)
            {
                barStatusLabel.Text = string.Format("{0}: {1}", MethodName, Message);
            }
            else
            {
                WriteStatusBarDelegate del = new WriteStatusBarDelegate(WriteStatusBar);
                StatusBar.Invoke(del, new object[] { MethodName, Message });
            }
        }

        /// <summary>
        /// Runs on the integration worker thread; each stored import item carries its parameters
        /// serialized, which are deserialized before processing.
        /// </summary>
        public void StartIntegrationRequest()
        {
            List<ipImportList> llImportList = new List<ipImportList>();
            List<ipImportRequestParams> llImportRequestParams = null;
            try
            {
                ipLog.WriteMessageToLogFile("start StartIntegrationRequest", false, false);

                llImportList = ipBLayer.GetImportList();
                // An exception from any item ends the loop, so the items after it wait for a later
                // request run.
                foreach (var item in llImportList)
                {
                    llImportRequestParams = (List<ipImportRequestParams>)ipCommon.clDeSerialize(item.Params, typeof(List<ipImportRequestParams>));
                    ipIntegrationProcess.StartRequestIntegration(item, llImportRequestParams);
                }
            }
            catch (Exception ex)
            {
                Log.WriteExeptionToLogFile(ex);
            }
            finally
            {
                ipLog.WriteMessageToLogFile("End StartIntegrationRequest", false, true);
                // Reporting 200 always ends the run: the handler re-enables the menus and restarts
                // the timer, but adds no "Finished" row and does not clear the grid.
                bwIntegration.ReportProgress(200, new string[] { "1", null, null });
            }
        }

        private void bwIntegration_DoWork(object sender, DoWorkEventArgs e)
        {
            if (e.Argument != null)
            {
                // The string marker selects a request run; any other argument must be a parameter
                // list from the manual dialog.
                if (e.Argument.ToString() == "StartIntegrationRequest")
                    StartIntegrationRequest();
                else
                    StartIntegration((List<ipImportRequestParams>)e.Argument);
            }
            else
                StartIntegration(null);
        }

        private void bwIntegration_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            // Any report from the worker keeps the main timer stopped until the run ends.
            if (MainTimer.Enabled)
                StopMainTimer();

            // Menus that are still enabled mark the first report of a new run, so the grid is
            // reset once; 200 is excluded so a request run's end leaves the previous log alone.
            if (TopMenu.Enabled && e.ProgressPercentage != 200)
            {
                grdIntegration.Rows.Clear();
                grdIntegration.Rows.Add(DateTime.Now, "Start Integration", null, null);
                TopMenu.Enabled = false;
                TrayMenu.Enabled = false;
            }

            var v = (string[])e.UserState;
            // The array is {kind, method, company, status}: kind "0" adds a new row, and any other
            // kind updates the last row.
            if (v[0] == "0")
            {
                string s = string.Format(ipMessages.GetMessage("Processing") + " {0} of {1}",
                    ipIntegrationProcess.CurrentCompanyIndex, ipIntegrationProcess.TotalCompany);
                WriteStatusBar("Integration", s);
                grdIntegration.Rows.Add(DateTime.Now, v[1], v[2], v[3]);
            }
            else if (grdIntegration.RowCount > 0)
            {
                if (v.Length > 2 && !string.IsNullOrEmpty(v[2]))
                {
                    var cell = grdIntegration.Rows[grdIntegration.RowCount - 1].Cells["Company"];
                    // Extra text is added on a new line in the Company cell, which wraps, so
                    // messages from one step stay in one row.
                    cell.Value = (cell.Value == null ? null : cell.Value.ToString()) + "\r\n" + v[2];
                }

                grdIntegration.Rows[grdIntegration.RowCount - 1].Cells["Status"].Value = v[1];
            }

            // 100 is a normal end with a "Finished" row; 200, from StartIntegrationRequest, only
            // re-enables the UI and restarts the timer.
            if (e.ProgressPercentage >= 100)
            {
                if (e.ProgressPercentage == 100)
                {
                    grdIntegration.Rows.Add(DateTime.Now, "Finished Integration", null, null);
                    barProgressBar.Style = ProgressBarStyle.Blocks;
                    WriteStatusBar("Integration", ipMessages.GetMessage("Done"));
                }
                TopMenu.Enabled = true;
                TrayMenu.Enabled = true;
                StartMainTimer();
                Application.DoEvents();
            }

            // Keeps the newest row in view as lines are added.
            if (grdIntegration.RowCount > 0)
                grdIntegration.FirstDisplayedScrollingRowIndex = grdIntegration.RowCount - 1;
        }

        private void TopMenuPayment_Click(object sender, EventArgs e)
        {
            StopMainTimer();
            using (frmPayments frm = new frmPayments())
            {
                DialogResult result = frm.ShowDialog();
                if (result == DialogResult.OK)
                {
                    // Only payments marked enabled are sent, in AssociationId order; an empty
                    // result starts no worker and restarts the timer.
                    var llExternalPaymentList = frm.llExternalPaymentList.Where(i => i.EnablePayment).OrderBy(i => i.AssociationId).ToList();
                    ipLog.WriteMessageToLogFile("llExternalPaymentList.Count = " + llExternalPaymentList.Count, false, false);
                    if (llExternalPaymentList.Count > 0)
                        bwPayment.RunWorkerAsync(llExternalPaymentList);
                    else
                        StartMainTimer();
                }
                else
                    StartMainTimer();
            }
        }

        private void bwPayment_DoWork(object sender, DoWorkEventArgs e)
        {
            // A list comes from the Payments dialog; null comes from the daily automatic run in
            // MainTimer_Tick.
            if (e.Argument != null)
                StartApplyPayment((List<ipExternalPaymentList>)e.Argument);
            else
                StartApplyPayment(null);
        }

        private void bwPayment_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            if (MainTimer.Enabled)
                StopMainTimer();

            // Same first-report reset as the integration handler, sharing the same grid.
            if (TopMenu.Enabled && e.ProgressPercentage != 200)
            {
                grdIntegration.Rows.Clear();
                grdIntegration.Rows.Add(DateTime.Now, "Start ApplyPayment", null, null);
                TopMenu.Enabled = false;
                TrayMenu.Enabled = false;
            }

            var v = (string[])e.UserState;
            if (v[0] == "0")
            {
                string s = string.Format(ipMessages.GetMessage("Processing") + " {0} of {1}",
                    ipExternalPaymentProcess.CurrentPaymentIndex, ipExternalPaymentProcess.TotaltPayments);
                WriteStatusBar("ApplyPayment", s);
                grdIntegration.Rows.Add(DateTime.Now, v[1], v[2], v[3]);
            }
            else if (grdIntegration.RowCount > 0)
            {
                if (v.Length > 2 && !string.IsNullOrEmpty(v[2]))
                {
                    var cell = grdIntegration.Rows[grdIntegration.RowCount - 1].Cells["Company"];
                    cell.Value = (cell.Value == null ? null : cell.Value.ToString()) + "\r\n" + v[2];
                }

                grdIntegration.Rows[grdIntegration.RowCount - 1].Cells["Status"].Value = v[1];
            }

            // Unlike the integration handler, only 100 ends a payment run; no other value
            // re-enables the menus here.
            if (e.ProgressPercentage == 100)
            {
                grdIntegration.Rows.Add(DateTime.Now, "Finished ApplyPayment", null, null);
                barProgressBar.Style = ProgressBarStyle.Blocks;
                WriteStatusBar("ApplyPayment", ipMessages.GetMessage("Done"));
                TopMenu.Enabled = true;
                TrayMenu.Enabled = true;
                StartMainTimer();
                Application.DoEvents();
            }

            if (grdIntegration.RowCount > 0)
                grdIntegration.FirstDisplayedScrollingRowIndex = grdIntegration.RowCount - 1;
        }

        /// <summary>
        /// Setting Enabled and calling Start have the same effect; MainTimerStoped is left as it
        /// is.
        /// </summary>
        private void StartMainTimer()
	    {
	        ipLog.WriteMessageToLogFile("start StartMainTimer", false, false); 
            MainTimer.Enabled = true;
	        MainTimer.Start();
	        ipLog.WriteMessageToLogFile("end StartMainTimer", false, false); 
        }

	    private void StopMainTimer()
	    {
            ipLog.WriteMessageToLogFile("start StopMainTimer", false, false);
            // The stop time is what SeconTimer_Tick compares against.
            MainTimerStoped = DateTime.Now;
	        MainTimer.Stop();
	        ipLog.WriteMessageToLogFile("end StopMainTimer", false, false); 
        }

        /// <summary>
        /// Starts at construction time and is updated on every stop.
        /// </summary>
        DateTime MainTimerStoped = DateTime.Now;
        private void SeconTimer_Tick(object sender, EventArgs e)
        {
            ipLog.WriteMessageToLogFile("start SeconTimer_Tick", false, false);
            // Example: a dialog left open or a run that never reported its end keeps MainTimer
            // stopped; more than 8 hours later, at most one 20-minute SeconTimer tick later, it is
            // restarted.
            if (!MainTimer.Enabled && DateTime.Now.Subtract(MainTimerStoped).TotalHours > 8)
            {
                StartMainTimer();
                ipLog.WriteMessageToLogFile("resuming MainTimer", false, false);
            }
            ipLog.WriteMessageToLogFile("end SeconTimer_Tick", false, false);
        }

        private void TopMenuIntegrationLog_Click(object sender, EventArgs e)
        {
            // Same timer bracketing as the other modal dialogs.
            StopMainTimer();
            using (frmIntegrationLog frm = new frmIntegrationLog())
                frm.ShowDialog();
            StartMainTimer();
        }
    }
}
