// Stand-in for the engine's WWW and WWWForm: a real HTTP request through HttpClient, a GET or a
// POST of the form's fields. The setting WWW_HOST (host:port) points every request at that
// server, keeping the address's path.
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine
{
    public class WWWForm
    {
        internal readonly List<KeyValuePair<string, string>> fields = new();

        public void AddField(string fieldName, string value) { fields.Add(new(fieldName, value)); }
    }

    public class WWW : IDisposable
    {
        static readonly HttpClient client = new();
        readonly Task request;
        byte[] bytes;

        public WWW(string url) : this(url, null) { }

        public WWW(string url, WWWForm form)
        {
            string host = Environment.GetEnvironmentVariable("WWW_HOST");
            if (host != null) url = "http://" + host + new Uri(url).PathAndQuery;
            request = Task.Run(async () =>
            {
                try
                {
                    HttpResponseMessage reply = form == null ? await client.GetAsync(url)
                        : await client.PostAsync(url, new FormUrlEncodedContent(form.fields));
                    bytes = await reply.Content.ReadAsByteArrayAsync();
                    text = Encoding.UTF8.GetString(bytes);
                    if (!reply.IsSuccessStatusCode) error = (int)reply.StatusCode + " " + reply.ReasonPhrase;
                }
                catch (Exception e)
                {
                    error = e.Message;
                }
            });
        }

        public bool isDone => request.IsCompleted;
        public string text { get; private set; }
        public string error { get; private set; }
        public Texture2D texture => new Texture2D(bytes);

        public void Dispose() { bytes = null; text = null; }
    }
}
