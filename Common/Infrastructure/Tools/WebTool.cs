/*
 * Sends POST requests with WebRequest and interprets the answers. Every public request goes
 * through PostAsync, which writes the UTF-8 body and returns the response even for error statuses.
 * Callers then judge success with IsSuccess and read the body with ReadBody. Only a WebException
 * without a response, such as a failed connection, reaches the callers' catch blocks. There it
 * becomes a silent return, a translated message or an empty string.
 */
using System;
using System.IO;
using System.Net;
using System.Net.NetworkInformation;
using System.Text;
using System.Threading.Tasks;
using Common.Localization;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Common.Infrastructure.Tools
{
    public static class WebTool
    {
        private const string JsonContentType = @"application/json";

        public static bool IsOnline()
        {
            // This only reports whether some network interface is up; it does not show that a
            // server is reachable.
            return NetworkInterface.GetIsNetworkAvailable();
        }

        public static string GetJsonFromObject(object value)
        {
            return JsonConvert.SerializeObject(value);
        }

        public static async Task PostRequest(string uri, string data = null)
        {
            try
            {
                // The response is disposed at once, and its status and body are ignored.
                using (await PostAsync(uri, JsonContentType, data))
                {
                }
            }
            catch (WebException)
            {
                //ignored
            }
        }

        /// <summary>Gives (error, null) when refused, (empty, hash) when the server grants the licence.</summary>
        public static async Task<Tuple<string, string>> LoginJsonRequestAsync(string uri, object data)
        {
            try
            {
                using (var response = await PostAsync(uri, JsonContentType, GetJsonFromObject(data)))
                {
                    // An empty or non-JSON body parses to an empty object, so both key lookups
                    // give null instead of throwing.
                    var answer = ParseObject(ReadBody(response));
                    var hash = (string) answer["hash"];
                    // A hash counts only with a 2xx status. A 403 with {"error":"x"} gives (x,
                    // null), and a 200 with {} gives (null, null).
                    return IsSuccess(response) && hash != null
                        ? Tuple.Create(string.Empty, hash)
                        : Tuple.Create((string) answer["error"], (string) null);
                }
            }
            catch (WebException)
            {
                // Reached only when no response arrived at all, because PostAsync turns error
                // statuses into responses.
                return Tuple.Create("Connection to server failed".Translate(), (string) null);
            }
        }

        public static async Task<string> RequestUserDataPostAsync(string uri, string formData)
        {
            try
            {
                using (var response = await PostAsync(uri, @"application/x-www-form-urlencoded", formData))
                {
                    // A non-2xx answer and a failed connection both give an empty string.
                    return IsSuccess(response) ? ReadBody(response) : string.Empty;
                }
            }
            catch (WebException)
            {
                return string.Empty;
            }
        }

        /// <summary>Returns the server's answer whatever its status; throws WebException when there is none.</summary>
        private static async Task<HttpWebResponse> PostAsync(string uri, string contentType, string data)
        {
            // A null body is sent as an empty one with ContentLength 0.
            var dataBytes = Encoding.UTF8.GetBytes(data ?? string.Empty);
            var request = WebRequest.Create(uri);
            request.Method = @"POST";
            request.ContentType = contentType;
            request.ContentLength = dataBytes.Length;

            using (var stream = await request.GetRequestStreamAsync())
            {
                stream.Write(dataBytes, 0, dataBytes.Length);
            }

            // GetResponseAsync throws a WebException for 4xx and 5xx statuses. The filter returns
            // the attached error response, and exceptions with no response propagate to the
            // caller.
            try
            {
                return (HttpWebResponse) await request.GetResponseAsync();
            }
            catch (WebException e) when (e.Response != null)
            {
                return (HttpWebResponse) e.Response;
            }
        }

        private static bool IsSuccess(HttpWebResponse response)
        {
            // Integer division keeps the hundreds digit: 204 / 100 is 2 and 302 / 100 is 3, so
            // only 200 to 299 pass.
            return (int) response.StatusCode / 100 == 2;
        }

        private static string ReadBody(WebResponse response)
        {
            // Disposing the reader also closes the response stream.
            using (var reader = new StreamReader(response.GetResponseStream()))
            {
                return reader.ReadToEnd();
            }
        }

        private static JObject ParseObject(string json)
        {
            try
            {
                return JObject.Parse(json);
            }
            catch (JsonReaderException)
            {
                // Invalid JSON becomes an empty object, so callers can look up keys without
                // catching.
                return new JObject();
            }
        }
    }
}
