// Stand-in for Unity's UnityEngine.WWW: an HTTP GET (System.Net.Http) that runs in the background
// and is polled with isDone, as a coroutine does. As in Unity, it is done at the earliest in the
// frame after the one that made it, however fast the reply comes.
using System;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine
{
    public class WWW
    {
        static readonly HttpClient s_client = new HttpClient();

        volatile bool m_bDone;
        readonly int m_iFrame = Time.frameCount;
        string m_sError;
        byte[] m_bytes = new byte[0];

        public WWW(string url)
        {
            Task.Run(async () =>
            {
                try
                {
                    using (HttpResponseMessage reply = await s_client.GetAsync(url))
                    {
                        m_bytes = await reply.Content.ReadAsByteArrayAsync();
                        if (!reply.IsSuccessStatusCode)
                        {
                            m_sError = (int)reply.StatusCode + " " + reply.ReasonPhrase;
                        }
                    }
                }
                catch (Exception e)
                {
                    m_sError = e.Message;
                }
                m_bDone = true;
            });
        }

        public bool isDone
        {
            get { return m_bDone && Time.frameCount > m_iFrame; }
        }

        /// <summary>Null when the request succeeded (only meaningful once isDone).</summary>
        public string error
        {
            get { return isDone ? m_sError : null; }
        }

        /// <summary>The reply body as UTF-8 text (empty until isDone).</summary>
        public string text
        {
            get { return isDone ? Encoding.UTF8.GetString(m_bytes) : string.Empty; }
        }
    }
}
