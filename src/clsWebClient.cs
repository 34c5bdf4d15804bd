/*
 * A WebClient subclass that applies a per-client timeout, given in seconds, to each web request it
 * creates.
 */
using System;
using System.Net;
using Microsoft.Practices.EnterpriseLibrary.Data;
using Microsoft.Practices.EnterpriseLibrary.Data.Sql;

namespace PayTimeAndroService
{
    internal class clsWebClient : System.Net.WebClient
    {
        private int timeout=1200*1000; // twenty minutes timeout
        
        /// <summary>
        /// Seconds in, milliseconds stored: 45 gives 45000, the default 300 gives 300000, and
        /// anything under 30 falls back to 1200000.
        /// </summary>
        public clsWebClient(int _timeout = 300)
        {
            try
            {
                if (_timeout >= 30)
                    timeout = _timeout * 1000;
                else
                    timeout = 1200*1000;
            }
            catch
            {
                timeout = 1200*1000;
            }
        }

        protected override WebRequest GetWebRequest(Uri uri)
        {
            WebRequest lWebRequest = base.GetWebRequest(uri);
            // Applied to every request the client builds.
            lWebRequest.Timeout = timeout;
            return lWebRequest;
        }
    }
}
