// Stand-in for the Unity engine (UnityEngine): WWW and WWWForm, real HTTP sent to EngineHost.ServerUrl, done synchronously.
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Text;

namespace UnityEngine
{
    /// <summary>
    /// WWWForm collects form fields. WWW sends them as a POST, or as a GET without a form, and
    /// blocks until the reply fills bytes or error.
    /// </summary>
    public sealed class WWWForm
    {
        internal readonly List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();

        public void AddField(string fieldName, string value)
        {
            fields.Add(new KeyValuePair<string, string>(fieldName, value));
        }
    }

    // The request runs in the constructor, so the simulated clock stays deterministic; `yield return www` resumes next frame.
    public class WWW : IDisposable
    {
        static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };
        public byte[] bytes = new byte[0];
        public string error;
        public AssetBundle assetBundle;

        public WWW(string url) : this(url, (WWWForm)null)
        {
        }

        public WWW(string url, WWWForm form)
        {
            if (EngineHost.ServerUrl == null)
            {
                error = "no network";
                return;
            }
            Uri server = new Uri(EngineHost.ServerUrl);
            // Only the URL's path and query are kept, and scheme, host and port come from
            // ServerUrl. Unity sends the request to the URL's own host.
            UriBuilder target = new UriBuilder(url) { Scheme = server.Scheme, Host = server.Host, Port = server.Port };
            HttpRequestMessage request = new HttpRequestMessage(form == null ? HttpMethod.Get : HttpMethod.Post, target.Uri);
            if (form != null)
            {
                request.Content = new FormUrlEncodedContent(form.fields);
            }
            try
            {
                using (HttpResponseMessage response = client.Send(request))
                {
                    bytes = response.Content.ReadAsByteArrayAsync().GetAwaiter().GetResult();
                    if (!response.IsSuccessStatusCode)
                    {
                        error = (int)response.StatusCode + " " + response.ReasonPhrase;
                    }
                }
            }
            catch (Exception e)
            {
                error = e.Message;
            }
        }

        public string text
        {
            get { return Encoding.UTF8.GetString(bytes).TrimStart('\uFEFF'); }
        }

        // The bundle is named after the last part of the URL's path.
        public static WWW LoadFromCacheOrDownload(string url, int version)
        {
            WWW www = new WWW(url);
            if (www.error == null)
            {
                string path = new Uri(url).AbsolutePath;
                www.assetBundle = new AssetBundle { name = path.Substring(path.LastIndexOf('/') + 1) };
            }
            return www;
        }

        public void Dispose()
        {
        }
    }
}
