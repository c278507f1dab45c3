/*
 * Wraps one HttpClient whose default headers carry the authentication chosen by the constructor.
 * Each URL is the base URL with one trailing slash, then WebApiControllerUrl, then the call's
 * path. Get blocks until the reply is read, while PostAsync returns a task. Both give a
 * WebApiResponse that parses the body only on a success status.
 */
using System;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using System.Threading.Tasks;
using Newtonsoft.Json;

namespace TracingApp.WebApi
{
    /// <summary>
    /// Client of the tracker's web API; a call's path goes after ApiUrl and WebApiControllerUrl.
    /// </summary>
    public class WebApiClient : IDisposable
    {
        public const string WindowsUserHeader = "X-Windows-User";

        private readonly HttpClient _httpClient = new HttpClient();
        private readonly string _apiUrl;

        public string WebApiControllerUrl { get; set; }

        /// <summary>
        /// Authenticates each request with HTTP Basic.
        /// </summary>
        public WebApiClient(string apiUrl, string login, string password)
        {
            // TrimEnd plus one slash leaves exactly one slash before the controller part: a base
            // ending in '//' and a base with no slash both end in a single '/'.
            _apiUrl = apiUrl.TrimEnd('/') + "/";
            var credentials = Convert.ToBase64String(Encoding.UTF8.GetBytes($"{login}:{password}"));
            _httpClient.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Basic", credentials);
        }

        /// <summary>
        /// Authenticates each request by the Windows user, sent in a header of its own.
        /// </summary>
        public WebApiClient(string apiUrl, string windowsUser)
        {
            _apiUrl = apiUrl.TrimEnd('/') + "/";
            _httpClient.DefaultRequestHeaders.Add(WindowsUserHeader, windowsUser);
        }

        public WebApiResponse<T> Get<T>(string path)
        {
            // WebApiControllerUrl is read at call time, so it must be set before the call; left
            // null, the concatenation treats it as empty.
            var response = _httpClient.GetAsync(_apiUrl + WebApiControllerUrl + path).GetAwaiter().GetResult();
            return ReadResponseAsync<T>(response).GetAwaiter().GetResult();
        }

        public async Task<WebApiResponse<string>> PostAsync(string path, object body)
        {
            var content = new StringContent(JsonConvert.SerializeObject(body), Encoding.UTF8, "application/json");
            var response = await _httpClient.PostAsync(_apiUrl + WebApiControllerUrl + path, content);
            return await ReadResponseAsync<string>(response);
        }

        /// <summary>
        /// Disposes this client once the given task has ended.
        /// </summary>
        public async Task<T> DisposeAfter<T>(Task<T> task)
        {
            try
            {
                // Awaiting here makes the finally run only after the task ends, whether it returns
                // or throws, and the task's result or exception passes through unchanged.
                return await task;
            }
            finally
            {
                Dispose();
            }
        }

        public void Dispose()
        {
            _httpClient.Dispose();
        }

        private static async Task<WebApiResponse<T>> ReadResponseAsync<T>(HttpResponseMessage response)
        {
            var body = await response.Content.ReadAsStringAsync();
            return new WebApiResponse<T>
            {
                IsSuccess = response.IsSuccessStatusCode,
                Result = response.IsSuccessStatusCode ? JsonConvert.DeserializeObject<T>(body) : default
            };
        }
    }
}
