/*
 * Keeps a locally installed application up to date and then launches it. When the form is shown,
 * it stops the fallback timer and sends a token from ipFirmBL.Authorization to the service's
 * CheckUpdate endpoint to get a list of files. It then downloads, through GetFile, each file that
 * is missing locally or older than the server's date. AppUpdate always ends in AppRun, which
 * starts the configured program and exits this process. The five-minute timer calls AppRun
 * directly only if nothing has stopped it first.
 */
using System;
using System.IO;
using System.Net;
using System.Linq;
using System.Text;
using System.Drawing;
using System.Diagnostics;
using System.Net.NetworkInformation;

using System.Windows.Forms;

using System.Collections.Generic;

using System.Configuration;
using System.Json;

using IntegrationCommon.Common;
using IntegrationCommon.Classes;

namespace IntegrationAppUpdater
{
    public class frmMain : Form
    {
        #region var

        private System.Windows.Forms.Label lblStatus;
        private System.Windows.Forms.ProgressBar prgBar;
        /// <summary>
        /// Created in the constructor and stopped in frmMain_Shown, so a tick can only arrive
        /// before that handler runs.
        /// </summary>
        private System.Windows.Forms.Timer UpdateTimer = null;
        private System.ComponentModel.IContainer components = null;

        #endregion var

        #region create / dispose

        public frmMain()
        {
            InitializeComponent();

            // Runs before the timer is created, so it comes before every log write made by this
            // class.
            ipLog.Initialize();

            UpdateTimer = new System.Windows.Forms.Timer();
            // 300000 ms is five minutes.
            UpdateTimer.Interval = 300000;
            UpdateTimer.Tick += new EventHandler(this.UpdateTimer_Tick);
            UpdateTimer.Start();
        }

        #endregion create / dispose

        #region events

        private void UpdateTimer_Tick(object sender, EventArgs e)
        {
            try
            {
                ipLog.WriteMessageToLogFile($"start {System.Reflection.MethodBase.GetCurrentMethod().Name}", false, false);

                AppRun();
            }
            catch (Exception ex)
            {
                ipLog.WriteExeptionToLogFile(ex);
            }
            finally
            {
                ipLog.WriteMessageToLogFile($"End {System.Reflection.MethodBase.GetCurrentMethod().Name}", false, true);
            }
        }

        private void frmMain_Shown(object sender, EventArgs e)
        {
            try
            {
                ipLog.WriteMessageToLogFile($"start {System.Reflection.MethodBase.GetCurrentMethod().Name}", false, false);

                // The update runs the app when it ends: no tick may run it while files are written.
                UpdateTimer.Stop();
                // Pumps pending messages so the form is drawn before the UI thread blocks for
                // three seconds and then runs the whole update on that same thread.
                Application.DoEvents();
                System.Threading.Thread.Sleep(3000);
                AppUpdate();
            }
            catch (Exception ex)
            {
                ipLog.WriteExeptionToLogFile(ex);
            }
            finally
            {
                ipLog.WriteMessageToLogFile($"End {System.Reflection.MethodBase.GetCurrentMethod().Name}", false, true);
            }
        }

        private void AppRun()
        {
            try
            {
                ipLog.WriteMessageToLogFile($"start {System.Reflection.MethodBase.GetCurrentMethod().Name}", false, false);
                ipLog.WriteMessageToLogFile($"=============== end update cicle  =================\r\n", false, true);

                ipLog.WriteMessageToLogFile($"=============== start run Integration App  =================\r\n", false, false);

                ProcessStartInfo aprocessStartInfo = new ProcessStartInfo();
                // With shell execute on, the configured value is launched by the shell relative to
                // the working directory set below.
                aprocessStartInfo.UseShellExecute = true;
                aprocessStartInfo.WorkingDirectory = Environment.CurrentDirectory;
                // A missing IntegrationApp key makes this a null ToString call; the exception is
                // logged, and the finally block still exits.
                aprocessStartInfo.FileName = ConfigurationManager.AppSettings["IntegrationApp"].ToString();
                Process.Start(aprocessStartInfo);

                ipLog.WriteMessageToLogFile($"=============== end run Integration App  =================\r\n", false, true);
            }
            catch (Exception ex)
            {
                ipLog.WriteExeptionToLogFile(ex);
            }
            finally
            {
                ipLog.WriteMessageToLogFile($"End {System.Reflection.MethodBase.GetCurrentMethod().Name}", false, true);

                // Runs whether or not the launch succeeded, so every path through AppRun ends the
                // application.
                Application.Exit();
            }
        }

        private void AppUpdate()
        {
            string apath = "";
            string afilename = "";

            string awebresponse = "";

            ipFirm ipfirm = null;
            List<ipFile> lstfiles = new List<ipFile>();

            try
            {
                ipLog.WriteMessageToLogFile($"=============== start update cicle =================\r\n", false, false);

                // A null firm logs the failure and returns, but the finally block still runs
                // AppRun, so the program starts without updating.
                ipfirm = ipFirmBL.Authorization();

                if (ipfirm == null)
                {
                    ipLog.WriteMessageToLogFile($"Authorization failed\r\n", false, false);
                    return;
                }

                //check update
                string aserviceaddress = ipGlobal.WCFService + String.Format("CheckUpdate?TokenId={0}", ipfirm.TokenId);
                ipLog.WriteMessageToLogFile(ipGlobal.WCFService + "CheckUpdate", false, false);

                using (System.Net.WebClient cl = new System.Net.WebClient())
                {
                    cl.Headers[System.Net.HttpRequestHeader.ContentType] = "application/json";
                    cl.Encoding = Encoding.UTF8;
                    awebresponse = cl.DownloadString(aserviceaddress);
                    // The service wraps its payload in a CheckUpdateResult member; only that
                    // member is passed to ipGlobal.Deserialize.
                    awebresponse = System.Json.JsonValue.Parse(awebresponse)["CheckUpdateResult"].ToString();

                    lstfiles = ipGlobal.Deserialize<List<ipFile>>(awebresponse);
                }

                foreach (ipFile fl in lstfiles)
                {
                    // Downloads run on the UI thread, so this keeps the form and status label
                    // repainting between files.
                    Application.DoEvents();

                    // A FullPath with more than one non-empty backslash segment goes under a fixed
                    // folder in common application data. For example, "update\a.dll" has two
                    // segments and goes there. "a.dll" has one and goes next to this executable.
                    if (fl.FullPath.Split(new[] { "\\" }, StringSplitOptions.RemoveEmptyEntries).Count() > 1)
                        apath = System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "alleVio", "alleVio Integration");
                    else
                        apath = Application.StartupPath;

                    string abasepath = apath;
                    // Replace removes every occurrence of "update" in the directory, not only a
                    // leading one. The directory "update" becomes empty, which gives base\\file
                    // name.
                    apath = $"{apath}\\{fl.Directory.Replace("update", "")}\\{fl.FileName}";

                    // Files whose combined path resolves outside the chosen base folder are logged
                    // and never written.
                    if (!IsInsideFolder(abasepath, apath))
                    {
                        ipLog.WriteMessageToLogFile($"Skipped {fl.Directory}\\{fl.FileName}: path is outside {abasepath}", false, false);
                        continue;
                    }

                    FileInfo fi = new System.IO.FileInfo(apath);

                    afilename = $"{fi.Name}";
                    if (System.IO.File.Exists(apath))
                        afilename = $"{afilename} ({System.IO.File.GetCreationTime(apath).ToString()})({fl.FileDate.ToString()})\r\n";
                    else
                        afilename = $"{afilename} ({fl.FileDate.ToString()})\r\n";

                    // Не обновлять файл обновлятора программы AppUpdater.exe
                    if (fl.FileName == "IntegrationAppUpdater.exe")
                        continue;

                    //Если файл уже существует и не новее, чем на сервере - пропускаем
                    if (System.IO.File.Exists(apath))
                        if (System.IO.File.GetLastWriteTime(apath) >= fl.FileDate)
                            continue;

                    // The status label shows only files that passed the skip checks above.
                    lblStatus.Text = $"Updating {fl.FileName}";
                    ipLog.WriteMessageToLogFile($"Updated {apath}", false, false);

                    //Создать нет такой директории
                    if (!System.IO.Directory.Exists(fi.DirectoryName))
                        System.IO.Directory.CreateDirectory(fi.DirectoryName);

                    //Загрузить файл
                    aserviceaddress = ipGlobal.WCFService + String.Format("GetFile?TokenId={0}", ipfirm.TokenId);
                    ipLog.WriteMessageToLogFile(ipGlobal.WCFService + "GetFile", false, false);

                    // The request body is a JSON object whose "data" member holds the serialized
                    // ipFile entry from the list; UploadString sends it as a POST.
                    System.Json.JsonObject parameter = new System.Json.JsonObject();
                    parameter.Add("data", ipGlobal.Serialize(fl));

                    using (System.Net.WebClient cl = new System.Net.WebClient())
                    {
                        cl.Headers[System.Net.HttpRequestHeader.ContentType] = "application/json";
                        cl.Encoding = Encoding.UTF8;
                        awebresponse = cl.UploadString(aserviceaddress, parameter.ToString());
                        awebresponse = System.Json.JsonValue.Parse(awebresponse)["GetFileResult"].ToString();

                        ipFile lf = ipGlobal.Deserialize<ipFile>(awebresponse);
                        // With no bytes returned, nothing is written, the existing file stays as
                        // it was, and the loop moves on.
                        if (lf.FileSource == null)
                        {
                            ipLog.WriteMessageToLogFile($"ipFile.FileSource is empty", false, false);
                            continue;
                        }

                        //Запись результата в файл
                        try
                        {
                            // The old file is removed before the new bytes are written. After the
                            // write, the last-write time is the current clock time, and the next
                            // cycle compares that against FileDate.
                            if (System.IO.File.Exists(apath))
                                System.IO.File.Delete(apath);

                            System.IO.File.WriteAllBytes(apath, lf.FileSource);

                            fi = new System.IO.FileInfo(apath);
                            fi.CreationTime = DateTime.Now;
                            ipLog.WriteMessageToLogFile($"ipFile save to {apath}", false, false);
                        }
                        catch (Exception ex)
                        {
                            // A failed write is logged and the loop carries on with the next file.
                            // A failure in any request or in deserializing escapes to the outer
                            // catch and ends the loop.
                            ipLog.WriteExeptionToLogFile(ex);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                ipLog.WriteExeptionToLogFile(ex);
            }
            finally
            {
                // AppRun runs after success, failure or early return, and it calls
                // Application.Exit, so one update cycle is all this process does.
                AppRun();
            }
        }
        #endregion events

        /// <summary>
        /// Resolves both paths before comparing them, so ".." segments cannot escape the base.
        /// Example: base "C:\App" and path "C:\App\..\Other\x.dll" resolve to "C:\App\" and
        /// "C:\Other\x.dll", so the result is false.
        /// </summary>
        private static bool IsInsideFolder(string baseFolder, string path)
        {
            // Trimming and then appending one separator makes "C:\App" and "C:\App\" both become
            // "C:\App\". This stops a sibling such as "C:\AppOld\x.dll" from matching.
            string abase = System.IO.Path.GetFullPath(baseFolder).TrimEnd(System.IO.Path.DirectorySeparatorChar, System.IO.Path.AltDirectorySeparatorChar) + System.IO.Path.DirectorySeparatorChar;
            string afull = System.IO.Path.GetFullPath(path);
            // The comparison ignores case, so "c:\app\x.dll" counts as inside "C:\App".
            return afull.StartsWith(abase, StringComparison.OrdinalIgnoreCase);
        }

        protected override void Dispose(bool disposing)
        {
            // Only the designer container is disposed here; the timer was created outside it.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
        {
            this.lblStatus = new System.Windows.Forms.Label();
            this.prgBar = new System.Windows.Forms.ProgressBar();
            this.SuspendLayout();
            // 
            // lblStatus
            // 
            this.lblStatus.AutoSize = true;
            this.lblStatus.Font = new System.Drawing.Font("Microsoft Sans Serif", 11F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.lblStatus.Location = new System.Drawing.Point(3, 26);
            this.lblStatus.Name = "lblStatus";
            this.lblStatus.Size = new System.Drawing.Size(89, 18);
            this.lblStatus.TabIndex = 3;
            this.lblStatus.Text = "Updating...";
            // 
            // prgBar
            // 
            this.prgBar.Dock = System.Windows.Forms.DockStyle.Top;
            this.prgBar.Location = new System.Drawing.Point(0, 0);
            this.prgBar.Name = "prgBar";
            this.prgBar.Size = new System.Drawing.Size(374, 23);
            this.prgBar.Style = System.Windows.Forms.ProgressBarStyle.Marquee;
            this.prgBar.TabIndex = 2;
            // 
            // frmMain
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(374, 50);
            this.Controls.Add(this.lblStatus);
            this.Controls.Add(this.prgBar);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Name = "frmMain";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Updating";
            this.Shown += new System.EventHandler(this.frmMain_Shown);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
