/*
 * Implements IDataService over one HttpClient. Every request goes to the service address plus a
 * query path, with the Basic credentials set once in the constructor. GET answers are deserialized
 * from JSON, and PUT and POST bodies are serialized to JSON through Json. The sending methods
 * share SendAsync, which returns the body on success and null or an ApiException on a refused
 * status. Network failures and timeouts are not caught, except in IsConnectedToService.
 */
using System;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using System.Threading.Tasks;
using Brimelio.MobileApp.Beauty.Droid.Services;
using Brimelio.MobileApp.Beauty.Interfaces;
using Brimelio.MobileApp.Beauty.Services;
using Newtonsoft.Json;
using Xamarin.Forms;
using SharedStatic = Brimelio.MobileApp.Shared.Helpers.Static;

[assembly: Dependency(typeof(RestDataService))]
namespace Brimelio.MobileApp.Beauty.Droid.Services
{
    /// <summary>
    /// The salon's web API over HTTP with the app's Basic credentials. The address comes from
    /// BRIMELIO_SERVICE_URI, else from Static.ServiceUriString.
    /// </summary>
    public class RestDataService : IDataService
    {
        /// <summary>
        /// Shared by all requests, so the default Authorization header applies to each of them.
        /// </summary>
        readonly HttpClient client;

        /// <summary>
        /// Read on every call, so a changed variable takes effect on the next request. The trailing
        /// slash is trimmed so a query starting with "/" joins with one slash, e.g. a base "svc/"
        /// with "/api/x" gives "svc/api/x".
        /// </summary>
        static string serviceUri => (Environment.GetEnvironmentVariable("BRIMELIO_SERVICE_URI") ?? SharedStatic.ServiceUriString).TrimEnd('/');

        public RestDataService()
        {
            // A request that runs past 30 seconds ends with a TaskCanceledException from
            // HttpClient.
            client = new HttpClient { Timeout = TimeSpan.FromSeconds(30) };
            client.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Basic",
                Convert.ToBase64String(Encoding.UTF8.GetBytes(SharedStatic.UserName + ":" + SharedStatic.Password)));
        }

        /// <summary>
        /// A refused request or an empty answer gives the type's default.
        /// </summary>
        public async Task<T> GetDataAsync<T>(string query)
        {
            // Only status refusals give a default; connection failures and timeouts throw to the
            // caller.
            using (var response = await client.GetAsync(serviceUri + query))
            {
                var body = await response.Content.ReadAsStringAsync();
                // A whitespace-only body counts as empty, so T's default comes back, e.g. null for
                // a class or 0 for an int.
                if (!response.IsSuccessStatusCode || string.IsNullOrWhiteSpace(body))
                {
                    return default(T);
                }
                return JsonConvert.DeserializeObject<T>(body);
            }
        }

        public Task<string> PutDataAsync<T>(string query, T dtoModel)
        {
            // PUT never throws ApiException; a refused request gives null.
            return SendAsync(HttpMethod.Put, query, Json(dtoModel), false);
        }

        public Task<string> PostDataAsync<T>(string query, T dtoModel, bool throwApiException = false)
        {
            return SendAsync(HttpMethod.Post, query, Json(dtoModel), throwApiException);
        }

        public async Task<bool> PostDataAsync(string query, HttpContent content, bool throwApiException = false)
        {
            // True on any success status, even with an empty body, since the body read is then an
            // empty string and not null.
            return await SendAsync(HttpMethod.Post, query, content, throwApiException) != null;
        }

        /// <summary>
        /// True when the service answers at all.
        /// </summary>
        public async Task<bool> IsConnectedToService()
        {
            try
            {
                // Any HTTP answer, error statuses included, counts as connected; only exceptions
                // such as no network or a timeout give false.
                using (var response = await client.GetAsync(serviceUri + "/api/beautycontactcontroller/GetContact"))
                {
                    return true;
                }
            }
            catch (Exception)
            {
                return false;
            }
        }

        static HttpContent Json<T>(T dtoModel)
        {
            // Sent as UTF-8 JSON with the application/json media type.
            return new StringContent(JsonConvert.SerializeObject(dtoModel), Encoding.UTF8, "application/json");
        }

        /// <summary>
        /// The answer's body on success; on a refusal null, or the ApiException when asked for.
        /// </summary>
        async Task<string> SendAsync(HttpMethod method, string query, HttpContent content, bool throwApiException)
        {
            var request = new HttpRequestMessage(method, serviceUri + query) { Content = content };
            var response = await client.SendAsync(request);
            if (response.IsSuccessStatusCode)
            {
                return await response.Content.ReadAsStringAsync();
            }
            if (throwApiException)
            {
                // Built from the refused response, so the caller gets an exception instead of
                // null.
                throw ApiException.CreateApiException(response);
            }
            return null;
        }
    }
}
