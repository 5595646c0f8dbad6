using System;
using System.Net;
using System.Net.Http;
using System.Net.Security;
using System.Security.Cryptography.X509Certificates;
using System.Threading.Tasks;
using System.Text;
using TELRINEX.Common.Logs;

namespace TELRINEX
{
    /// <summary>
    /// All request state lives in static fields that Post sets before each call, so two overlapping
    /// Post calls can overwrite each other's command, body and response.
    /// </summary>
    static class CommunicationHandler
    {
        // Create a single static HttpClient
        private static readonly HttpClientHandler handler = new HttpClientHandler();
        private static readonly HttpClient client = new HttpClient(handler);

        // Create variables
        private static string resultType_ = "application/json";
        private static int timeOut_ = 5;
        private static string jsonRequest_ = "";
        private static string postCommand_ = "";
        private static string apiVersion = "/api/1.0/";

        // Module
        //We only need to initialize the certificate handling for the first call to the httpClientMethod()
        private static bool firstCall = true;

        // Web Request string
        private static string responseString = "";

        // Get license
        private static string LicenseManagerName = "LicTrustManager";
        private static string pathToLicTrustInRegistry = @"SOFTWARE\ObleRa GmbH\" + LicenseManagerName;

        // Method: httpClientMethod
        public static async Task httpClientMethod()
        {
            // The certificate callback and protocol settings are applied once per process, before
            // the first request.
            if (firstCall)
            {
                // Do the main connection initialization
                handler.ServerCertificateCustomValidationCallback = (message, cert, chain, errors) => errors == SslPolicyErrors.None || message.RequestUri.IsLoopback; //the local license manager uses its own certificate, accept it only on the loopback address
                firstCall = false;
                ServicePointManager.Expect100Continue = true;
                ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;

            }

            try
            {
                // Read the TCP/IP port dynamically from registry key
                string port = LicenseValidator.ReadKeyFromCurrentUser(pathToLicTrustInRegistry, "port");

                // Create http context
                var content = postCommand_.Contains("test") ? new StringContent("", Encoding.UTF8, resultType_) : new StringContent(jsonRequest_, Encoding.UTF8, resultType_);

                // Create web request
                string reqUrl = "https://[::1]:" + port + apiVersion + postCommand_;

                // HttpRequestException is caught and only logged, and responseString is not
                // cleared, so Post then returns whatever the previous call left there.
                var response = await client.PostAsync(reqUrl, content).ConfigureAwait(false);

                // Read the response, will wait here for response
                responseString = await response.Content.ReadAsStringAsync().ConfigureAwait(false);

            }
            catch (HttpRequestException e)
            {
                Log.WriteAsync("\nException Caught!");
                Log.WriteAsync("Message :{0} " + e.Message);
                Log.WriteAsync("Message :{0} " + e.InnerException);
                Log.WriteAsync("Message :{0} " + e.StackTrace);

            }

        } // Method: httpClientMethod

        /// <summary>
        /// Blocks the calling thread until the request finishes and returns the raw response text.
        /// Any returnType without "json" in it sends text/plain.
        /// </summary>
        public static string Post (string postCommand, string jsonRequest, int timeOut, string returnType)
        {
            resultType_ = returnType.Contains("json") ? "application/json" : "text/plain";
            timeOut_ = timeOut;
            jsonRequest_ = jsonRequest;
            postCommand_ = postCommand;

            // Synchronously run the http post command, REST API
            httpClientMethod().GetAwaiter().GetResult();
            return responseString;
        }
        
    }
}
