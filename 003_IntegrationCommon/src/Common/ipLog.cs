/*
 * Writes timestamped lines to a log file for the current day and mails exception details to the
 * addresses in the configuration. Writing a line starts the log by itself and moves to a new file
 * when the date changes. Exceptions are written to the log first and then mailed. SendMailToAdmin
 * ignores its own failures, so sending a mail never logs again or repeats itself.
 */
using System;
using System.Configuration;
using System.IO;
using System.Net.Mail;
using System.Windows.Forms;

namespace IntegrationCommon.Common
{
    public class ipLog
    {
        static private object SyncLock = new object();
        /// <summary>
        /// Each array holds one empty string, which SendEmail trims and skips, so no CC or BCC
        /// address is added.
        /// </summary>
        static private string[] ToBCcEmails = new string[] { "" };
        static private string[] ToCcEmails = new string[] { "" };

        static private string Patch;
        static private string LogFileName;
        static private DateTime LogDate;


        /// <summary>
        /// Sets the base folder, with the startup folder when none is given, and makes sure its Log
        /// subfolder exists. It names the file yyyy-MM-dd.log for today's date.
        /// </summary>
        public static void Initialize(string _Patch = null)
        {
            if (string.IsNullOrEmpty(_Patch))
                Patch = Application.StartupPath;
            else
                Patch = _Patch;

            LogDate = DateTime.Today;
            var LogFolder = String.Format("{0}\\{1}", Patch, "Log");
            var FileName = LogDate.ToString("yyyy-MM-dd") + ".log";

            if (!Directory.Exists(LogFolder))
                Directory.CreateDirectory(LogFolder);

            LogFileName = String.Format("{0}\\{1}", LogFolder, FileName);
        }

        public static void WriteExeptionToLogFile(Exception ex, string Params = null)
        {
            // Write message to log
            WriteMessageToLogFile(ParseExeption(ex));

            // Send email to support
            SendMailToAdmin(ex, Params);
        }

        public static void WriteMessageToLogFile(string message, bool AddFirstRow = false, bool AddEndRow = false)
        {
            // LogDate starts at DateTime.MinValue, so the first write calls Initialize with a null
            // Patch and uses the startup folder. Later, a new day switches the log to a new file.
            if (DateTime.Today != LogDate)
                Initialize(Patch);

            if (string.IsNullOrEmpty(LogFileName))
                return;

            try
            {
                // The lock keeps lines from different threads in this process from mixing. Write
                // errors are ignored so that logging never throws to its caller.
                lock (SyncLock)
                {
                    if (AddFirstRow)
                        File.AppendAllText(LogFileName, "\r\n");
                    File.AppendAllText(LogFileName, String.Format("{0} : {1}\r\n", DateTime.Now.ToString(), message));
                    if (AddEndRow)
                        File.AppendAllText(LogFileName, "\r\n");
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Wraps the text in blank lines. A null exception, or a throw while the first block is
        /// built, gives only the two line breaks.
        /// </summary>
        public static string ParseExeption(Exception ex)
        {
            var sbExeption = "";   

            if (ex != null)
                try
                {
                    sbExeption = "Message: " + ex.Message +
                                    "\r\nException: " + ex.ToString() +
                                    "\r\nStack trace: " + ex.StackTrace +
                                    "\r\nMethod:" + ex.TargetSite.Name.ToString() +
                                    "\r\nStack trace: " + ex.StackTrace +
                                    "\r\n";

                    if (ex.InnerException != null)
                        sbExeption = sbExeption + "Exception Message: " + ex.InnerException.Message +
                                                    "\r\nSource: " + ex.InnerException.Source +
                                                    "\r\n";
                }
                catch { }

            return "\r\n" + sbExeption + "\r\n";
        }

        /// <summary>
        /// ToEmailAddress is split on commas. A missing setting, or any send error, is ignored by
        /// the empty catch.
        /// </summary>
        public static void SendMailToAdmin(Exception ex, string Params)
        {
            try
            {
                string strSenderAddress = ConfigurationManager.AppSettings["FromEmailAddress"];
                string[] arrToEmails = ConfigurationManager.AppSettings["ToEmailAddress"].Split(',');
                string eBody = ParseExeption(ex);

                string eMessage = "Error information for IntegrationWCF:" + "<br/><br/>" + eBody + "<br/><br/>" + Params;
                ipEMail.SendEmail("IntegrationWCF System", strSenderAddress, arrToEmails, ToBCcEmails, ToCcEmails, false, "IntegrationWCF Error", eMessage);
            }
            catch { }
        }

    }
}
