// Stand-in for the Unity engine, written for this project: a web download.
using System;
using System.IO;
using System.Net.Http;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace UnityEngine
{
    // Fetches in the background with HttpClient (file:// URLs are read from disk). A coroutine
    // that yields it resumes when it is done.
    public class WWW : IDisposable
    {
        static readonly HttpClient s_client = new HttpClient();
        static int s_pending;

        readonly string m_url;
        byte[] m_bytes = new byte[0];
        string m_error;
        volatile bool m_done;

        public WWW(string url)
        {
            m_url = url;
            Interlocked.Increment(ref s_pending);
            Task.Run(Fetch);
        }

        internal static int PendingCount
        {
            get
            {
                return Volatile.Read(ref s_pending);
            }
        }

        async Task Fetch()
        {
            try
            {
                Uri uri = new Uri(m_url);
                if (uri.IsFile)
                {
                    m_bytes = await File.ReadAllBytesAsync(uri.LocalPath);
                }
                else
                {
                    using (HttpResponseMessage response = await s_client.GetAsync(uri))
                    {
                        m_bytes = await response.Content.ReadAsByteArrayAsync();
                        if (!response.IsSuccessStatusCode)
                        {
                            m_error = (int)response.StatusCode + " " + response.ReasonPhrase;
                        }
                    }
                }
            }
            catch (Exception e)
            {
                m_error = e.Message;
            }
            finally
            {
                m_done = true;
                Interlocked.Decrement(ref s_pending);
            }
        }

        public bool isDone
        {
            get
            {
                return m_done;
            }
        }

        // Null while downloading and after a success.
        public string error
        {
            get
            {
                return m_done ? m_error : null;
            }
        }

        // Empty until the download is done.
        public byte[] bytes
        {
            get
            {
                return m_done ? m_bytes : new byte[0];
            }
        }

        // Lets go of the downloaded bytes.
        public void Dispose()
        {
            m_bytes = new byte[0];
        }

        public string text
        {
            get
            {
                byte[] data = bytes;
                return Encoding.UTF8.GetString(data).TrimStart('\uFEFF');
            }
        }
    }
}
