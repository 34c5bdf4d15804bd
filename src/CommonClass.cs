/*
 * Sends a JSON string by HTTP POST through clsWebClient and returns the text reply.
 */
using System.Configuration;
using System.Net;
using System.Text;

namespace PayTimeAndroService
{
    public class CommonClass
    {
        //Post the JSON to the PayTime server's method and return its reply
        public string callMethod(string MethodName, string JsonData)
        {
            using (clsWebClient ObjWebClient = new clsWebClient())
            {
                ObjWebClient.Encoding = Encoding.UTF8;
                ObjWebClient.Headers[HttpRequestHeader.ContentType] = "application/json";
                // No separator is added, so a ServiceURL ending in "/api/" with method "Sync"
                // targets ".../api/Sync"; the setting must end with the slash.
                return ObjWebClient.UploadString(ConfigurationManager.AppSettings["ServiceURL"] + MethodName, JsonData);
            }
        }
    }
}
