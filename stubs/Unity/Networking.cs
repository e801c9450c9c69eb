// Stand-in for UnityEngine.Networking's UnityWebRequest: a real HTTP GET through HttpClient, which
// follows the standard http_proxy setting.
using System;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine.Networking
{
    public class UnityWebRequest : IDisposable
    {
        static readonly HttpClient client = new HttpClient();
        readonly HttpRequestMessage request;

        UnityWebRequest(string uri) => request = new HttpRequestMessage(HttpMethod.Get, uri);

        public static UnityWebRequest Get(string uri) => new UnityWebRequest(uri);

        public bool isNetworkError { get; private set; }
        public bool isHttpError { get; private set; }
        public string error { get; private set; }
        public DownloadHandler downloadHandler { get; } = new DownloadHandler();

        /// <summary>HttpClient refuses some headers on a GET (Content-Type); those are left out.</summary>
        public void SetRequestHeader(string name, string value) => request.Headers.TryAddWithoutValidation(name, value);

        /// <summary>
        /// Unity throws on a second send of one request; here it fails inside Send and reads as a
        /// network error.
        /// </summary>
        public AsyncOperation SendWebRequest() => new AsyncOperation(Send());

        async Task Send()
        {
            try
            {
                using var response = await client.SendAsync(request);
                downloadHandler.data = await response.Content.ReadAsByteArrayAsync();
                isHttpError = !response.IsSuccessStatusCode;
                if (isHttpError)
                    error = $"HTTP/1.1 {(int)response.StatusCode} {response.ReasonPhrase}";
            }
            catch (Exception e)
            {
                isNetworkError = true;
                error = e.Message;
            }
        }

        public void Dispose() => request.Dispose();
    }

    public class DownloadHandler
    {
        /// <summary>
        /// Unity's handler also has text; this one keeps only the raw bytes.
        /// </summary>
        public byte[] data { get; internal set; }
    }
}
