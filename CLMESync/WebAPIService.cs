/*
 * Posts a JSON user list to the web app's /api/Users endpoint with a bearer credential, through
 * one shared instance. It returns true only when the response is 200 OK; any other status or
 * exception gives false.
 */
using System;
using System.Net.Http;
using System.Net;

namespace CLMESync
{
    // Another thread safe singleton implementation.
    public class WebAPIService
    {
        private string _token;

        /// <summary>
        /// Lazy&lt;T&gt; in its default mode builds the instance once, on the first read of
        /// Instance, even with several threads.
        /// </summary>
        private static readonly Lazy<WebAPIService> lazy =
            new Lazy<WebAPIService>(() => new WebAPIService());

        public static WebAPIService Instance
        {
            get{ return lazy.Value; }
        }
        // property to retrieve a known busy status...
        public bool IsBusy { get; private set; }

        internal bool PostUsersJson(string credentials, string json)
        {
            bool success = false;
            try {
                if (credentials == null) throw new Exception("You must provide a token by calling SetToken()");
                // These ServicePointManager settings are process-wide, so every later connection
                // in the process is limited to TLS 1.2.
                System.Net.ServicePointManager.Expect100Continue = true;
                System.Net.ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;
                using (var content = new StringContent(json, System.Text.Encoding.UTF8, "application/json"))
                {
                    using (HttpClient client = new HttpClient())
                    {
                        client.Timeout = new TimeSpan(0, 0, 30);
                        client.DefaultRequestHeaders.Authorization = new System.Net.Http.Headers.AuthenticationHeaderValue("Bearer", credentials);
                        // Result blocks the calling timer thread until the response arrives or the
                        // 30 s timeout throws, which the catch turns into false.
                        HttpResponseMessage result = client.PostAsync(Constants.WebAPPURI + "/api/Users", content).Result;
                        // Only 200 counts as success; 201 or 204 return false.
                        if (result.StatusCode == HttpStatusCode.OK) success = true;

                        return success;
                    }
                }
            }
            catch (Exception)
            {
                return success;
            }

        }
    }
}
