/*
 * Logs an exception after an assembly-version line, then clears the static last send-log date.
 */
using System;
using IntegrationCommon.Common;

namespace IntegrationApp.Common
{
    public class Log
    {
        /// <summary>
        /// Null means no date is held; each logged exception sets it back to null.
        /// </summary>
        public static DateTime? LastSendLogDate { get; set; }

        public static void WriteExeptionToLogFile(Exception ex, string Params = null)
        {
            ipLog.WriteMessageToLogFile(string.Format("Assembly version = {0}", ipSystem.AssemblyVersion), false, false);
            ipLog.WriteMessageToLogFile(ipLog.ParseExeption(ex), false, false);
            LastSendLogDate = null;
        }
    }
}
