using System;
using System.Net.Mail;
using System.Text.RegularExpressions;
using System.Net.Mime;

namespace IntegrationCommon.Common
{
    public class ipEMail
    {

        /// <summary>
        /// Null or empty passes. Parts are not trimmed, and checking stops at the first part that
        /// fails.
        /// </summary>
        public static bool CheckEMails(string EMails, char Split)
        {
            bool bIsEmail = true;
            // Empty email addresses are allowed
            if (string.IsNullOrEmpty(EMails))
                return bIsEmail;

            foreach (string email in EMails.Split(Split))
            {
                bIsEmail = CheckEMail(email);
                if (!bIsEmail)
                    break;
            }//foreach

            return bIsEmail;
        }

        public static bool CheckEMail(string EMail)
        {
            string strRegex = @"^\w+([-+.']\w+)*@\w+([-.]\w+)*\.\w+([-.]\w+)*$";

            Match match = Regex.Match(EMail, strRegex, RegexOptions.IgnoreCase);

            //return true if Email is valid
            return match.Success;
        }

        public static string[] ExtractEmails(string str)
        {
            // Matches ignore case, and the ending after the last dot is 2 to 6 characters. Line
            // breaks are removed first, which joins text broken across lines. Matches come back in
            // text order, and duplicates are kept.
            const string MatchEmailPattern = @"\b[A-Z0-9._-]+@[A-Z0-9][A-Z0-9.-]{0,61}[A-Z0-9]\.[A-Z.]{2,6}\b";
            str = str.Trim().Replace("\r\n", "").Replace("\n", "");
            
            MatchCollection matches = Regex.Matches(str, MatchEmailPattern, RegexOptions.IgnoreCase);
            string[] arrEmails = new string[matches.Count];
            int i = 0;
            foreach (Match match in matches)
            {
                arrEmails[i] = match.ToString().Trim();
                i++;
            }
            return arrEmails;
        }

        /// <summary>
        /// Null arrays throw. Bcc addresses are used only when bBCc is true. Every To address is
        /// also put in Reply-To. When strSMTPServer is null, SmtpClient takes its host from
        /// configuration.
        /// </summary>
        public static void SendEmail(string strSenderName, string strSenderAddress, 
            string[] arrToEmails, string[] arrBCcEmails, string[] arrCcEmails,
            bool bBCc, string strSubject, string strBody, bool isLawFirmUser = false, 
            string EmailSignature = null, string strAttachmentFile = null, string strAttachmentAltName = null, string strSMTPServer = null)
        {
            // The email address of the receiver is empty
            var strEmail = "";

            // The receiver email addresses list is empty, we do not send emails
            if (arrToEmails.Length == 0 && arrCcEmails.Length == 0 && arrBCcEmails.Length == 0)
                return;

            // If this is a law firm user and there is an email signature, add it to the email body
            if (isLawFirmUser && EmailSignature != null)
                strBody += "<br><br>" + EmailSignature;

            MailMessage message = new MailMessage();

            // Set the message from and to fields
            MailAddress addressFrom = new MailAddress(strSenderAddress, strSenderName);
            message.From = addressFrom;

            foreach (string email in arrToEmails)
            {
                strEmail = email.Trim().Replace("\r\n", "").Replace("\n", "");
                if (!string.IsNullOrEmpty(strEmail))
                {
                    message.To.Add(strEmail);
                    message.ReplyToList.Add(strEmail);
                }
            }

            foreach (string email in arrCcEmails)
            {
                strEmail = email.Trim().Replace("\r\n", "").Replace("\n", "");
                if (!string.IsNullOrEmpty(strEmail))
                    message.CC.Add(strEmail);
            }

            if (bBCc)
            {
                foreach (string email in arrBCcEmails)
                {
                    strEmail = email.Trim().Replace("\r\n", "").Replace("\n", "");
                    if (!string.IsNullOrEmpty(strEmail))
                        message.Bcc.Add(strEmail);
                }
            }

            // Checked again because the arrays may have held only blank entries.
            if (message.To.Count == 0 && message.Bcc.Count == 0 && message.CC.Count == 0)
                return;

            // Set the body message and html flags
            message.Subject = strSubject.Replace("\r\n", " ").Replace("\n", " ");
            message.IsBodyHtml = true;
            // Only "\r\n" becomes <br/>; a lone "\n" stays as it is.
            message.Body = strBody.Replace("\r\n", "<br/>");

            // Add the attachments
            Attachment att = null;
            if (strAttachmentFile != null)
            {
                att = new Attachment(strAttachmentFile);

                // let the client know that is a file attached for them to download
                att.ContentDisposition.Inline = false;

                // the alternative name is the file name that is shown to the user
                att.ContentDisposition.FileName = strAttachmentAltName;

                // in addition to the ContentDisposition include the Name
                att.Name = strAttachmentAltName;

                message.Attachments.Add(att);

                // Set the content type
                if (strAttachmentFile.IndexOf(".pdf", StringComparison.OrdinalIgnoreCase) > -1)
                {
                    ContentType contentType = att.ContentType;
                    contentType.MediaType = MediaTypeNames.Application.Pdf;
                }
            }

            // Create the client, send the email and dispose the client
            // Disposing the message releases the attachment's open file handle, also when sending throws.
            using (message)
            using (SmtpClient client = new SmtpClient())
            {
                if (strSMTPServer != null)
                    client.Host = strSMTPServer;
                client.Send(message);
            }

            // Releases the attachment's open file handle.
            if (att != null) att.Dispose();
        }
    }
}
