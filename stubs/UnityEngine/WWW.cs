// Stand-in for the Unity engine (not Unity's code): WWW doing real file:// and http:// requests.
using System;
using System.IO;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine
{
    /// <summary>
    /// A download started on construction; isDone turns true when it has ended, with error set on failure.
    /// </summary>
    public class WWW : IDisposable
    {
        /// <summary>
        /// Requests here give up after 30 seconds, with error set to the exception's message.
        /// Unity's WWW sets no timeout of its own.
        /// </summary>
        static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(30) };

        volatile bool done;
        volatile float received;
        byte[] data;

        public WWW(string url)
        {
            this.url = url;
            Task.Run(() => Fetch(url, null));
        }

        /// <summary>
        /// A POST of the data to an http:// URL.
        /// </summary>
        public WWW(string url, byte[] postData)
        {
            this.url = url;
            Task.Run(() => Fetch(url, postData));
        }

        public string url { get; private set; }

        public bool isDone
        {
            get { return done; }
        }

        /// <summary>
        /// 0..1 of the download.
        /// </summary>
        public float progress
        {
            get { return done ? 1f : received; }
        }

        /// <summary>
        /// Null on success, else what went wrong.
        /// </summary>
        public string error { get; private set; }

        public byte[] bytes
        {
            get { return data ?? new byte[0]; }
        }

        /// <summary>
        /// The body as UTF-8, without a byte order mark.
        /// </summary>
        public string text
        {
            get
            {
                string s = Encoding.UTF8.GetString(bytes);
                return s.Length > 0 && s[0] == '\uFEFF' ? s.Substring(1) : s;
            }
        }

        async Task Fetch(string address, byte[] postData)
        {
            try
            {
                Uri uri = new Uri(address);
                if (uri.IsFile)
                {
                    data = File.ReadAllBytes(uri.LocalPath);
                }
                else if (uri.Scheme == "http" || uri.Scheme == "https")
                {
                    HttpRequestMessage request = new HttpRequestMessage(postData != null ? HttpMethod.Post : HttpMethod.Get, uri);
                    if (postData != null)
                    {
                        request.Content = new ByteArrayContent(postData);
                    }
                    using (HttpResponseMessage response = await client.SendAsync(request, HttpCompletionOption.ResponseHeadersRead))
                    {
                        if (!response.IsSuccessStatusCode)
                        {
                            error = (int)response.StatusCode + " " + response.ReasonPhrase;
                            return;
                        }
                        long total = response.Content.Headers.ContentLength ?? 0;
                        using (Stream stream = await response.Content.ReadAsStreamAsync())
                        using (MemoryStream buffer = new MemoryStream())
                        {
                            byte[] chunk = new byte[16384];
                            int n;
                            while ((n = await stream.ReadAsync(chunk, 0, chunk.Length)) > 0)
                            {
                                buffer.Write(chunk, 0, n);
                                if (total > 0)
                                {
                                    received = (float)buffer.Length / total;
                                }
                            }
                            data = buffer.ToArray();
                        }
                    }
                }
                else
                {
                    error = "Unsupported URL: " + address;
                }
            }
            catch (Exception e)
            {
                error = e.Message;
            }
            finally
            {
                done = true;
            }
        }

        /// <summary>
        /// Dispose does nothing in this stub, so a download keeps running after it. In Unity,
        /// Dispose aborts a download that is still in progress and releases the request.
        /// </summary>
        public void Dispose()
        {
        }
    }
}
