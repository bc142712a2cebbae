/*
 * Stand-in for Unity's web requests (UnityEngine.Networking). A request does real HTTP through
 * HttpClient, which honours the standard http_proxy setting, and is finished when SendWebRequest
 * returns. While the device is offline (Application.internetReachability) it fails as a network error.
 * Dispose releases the request and its body.
 */
using System;
using System.Net.Http;
using System.Text;

namespace UnityEngine.Networking
{
    public class DownloadHandler
    {
        public byte[] data { get; internal set; }

        public string text
        {
            get { return Encoding.UTF8.GetString(data); }
        }
    }

    public class UnityWebRequestAsyncOperation : AsyncOperation
    {
    }

    public class UnityWebRequest : IDisposable
    {
        static HttpClient client;
        HttpRequestMessage request;

        /// <summary>
        /// This stub ignores the value, unlike Unity, which uses it to choose chunked transfer
        /// encoding.
        /// </summary>
        public bool chunkedTransfer { get; set; }
        public bool isNetworkError { get; private set; }
        public bool isHttpError { get; private set; }
        public string error { get; private set; }
        public DownloadHandler downloadHandler { get; private set; }

        public static UnityWebRequest Get(string uri)
        {
            return new UnityWebRequest { request = new HttpRequestMessage(HttpMethod.Get, uri) };
        }

        public static UnityWebRequest Post(string uri, WWWForm formData)
        {
            HttpRequestMessage request = new HttpRequestMessage(HttpMethod.Post, uri);
            request.Content = new FormUrlEncodedContent(formData.fields);
            return new UnityWebRequest { request = request };
        }

        /// <summary>
        /// This blocks until the response has been read and then returns an operation that is
        /// already finished, unlike Unity, which sends the request in the background and completes
        /// the operation later.
        /// </summary>
        public UnityWebRequestAsyncOperation SendWebRequest()
        {
            try
            {
                if (Application.internetReachability == NetworkReachability.NotReachable)
                    throw new HttpRequestException("Cannot resolve destination host");
                if (client == null)
                    client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };
                HttpResponseMessage response = client.Send(request);
                downloadHandler = new DownloadHandler { data = response.Content.ReadAsByteArrayAsync().Result };
                isHttpError = !response.IsSuccessStatusCode;
                if (isHttpError)
                    error = "HTTP/1.1 " + (int)response.StatusCode + " " + response.ReasonPhrase;
            }
            catch (Exception e)
            {
                isNetworkError = true;
                error = e.Message;
            }
            return new UnityWebRequestAsyncOperation();
        }

        public void Dispose()
        {
            request.Dispose();
        }
    }
}
