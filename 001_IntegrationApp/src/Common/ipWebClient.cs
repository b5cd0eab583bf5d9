/*
 * A WebClient that applies ipGlobal.RequestTimeOut, in milliseconds, to every request it creates.
 */
using System;
using System.Net;

using IntegrationCommon.Common;

namespace IntegrationApp.Common
{
    public class ipWebClient : WebClient
    {
        public ipWebClient(Uri address) : base()
        {
            GetWebRequest(address);
        }

        protected override WebRequest GetWebRequest(Uri address)
        {
            WebRequest wr = base.GetWebRequest(address);
            // The timeout is set per request because WebClient has no timeout setting of its own.
            wr.Timeout = ipGlobal.RequestTimeOut;
            return wr;
        }
    }
}
