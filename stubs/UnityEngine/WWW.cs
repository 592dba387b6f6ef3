// Stands in for the Unity engine: WWW (a real HTTP GET through .NET, or a file read for file:// and
// plain paths, done on a background task; a coroutine can yield it) and Ping (a real ICMP round
// trip; a loopback address answers at once).
using System;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
    public class WWW : CustomYieldInstruction, IDisposable
    {
        private static readonly HttpClient s_client = new HttpClient();

        private readonly string m_url;
        private volatile bool m_isDone;
        private byte[] m_bytes = new byte[0];
        private string m_error;

        public WWW(string url)
        {
            m_url = url;
            Task.Run(() => Fetch());
        }

        private async Task Fetch()
        {
            try
            {
                if (m_url.StartsWith("http://", StringComparison.OrdinalIgnoreCase) || m_url.StartsWith("https://", StringComparison.OrdinalIgnoreCase))
                {
                    using (HttpResponseMessage response = await s_client.GetAsync(m_url))
                    {
                        m_bytes = await response.Content.ReadAsByteArrayAsync();
                        if (!response.IsSuccessStatusCode)
                        {
                            m_error = (int)response.StatusCode + " " + response.ReasonPhrase;
                        }
                    }
                }
                else
                {
                    string path = m_url.StartsWith("file://", StringComparison.OrdinalIgnoreCase) ? new Uri(m_url).LocalPath : m_url;
                    m_bytes = File.ReadAllBytes(path);
                }
            }
            catch (Exception e)
            {
                m_error = e.InnerException != null ? e.InnerException.Message : e.Message;
            }
            m_isDone = true;
        }

        public string url
        {
            get { return m_url; }
        }

        public bool isDone
        {
            get { return m_isDone; }
        }

        public string error
        {
            get { return m_isDone ? m_error : null; }
        }

        public byte[] bytes
        {
            get { return m_isDone ? m_bytes : new byte[0]; }
        }

        public override bool keepWaiting
        {
            get { return !m_isDone; }
        }

        /// <summary>Holds nothing native: the fetch's own response is released when it ends.</summary>
        public void Dispose()
        {
        }
    }

    public sealed class Ping
    {
        private volatile bool m_isDone;
        private int m_time = -1;

        public Ping(string address)
        {
            IPAddress ip;
            if (IPAddress.TryParse(address, out ip) && IPAddress.IsLoopback(ip))
            {
                m_time = 0;
                m_isDone = true;
                return;
            }
            Task.Run(async () =>
            {
                try
                {
                    using (System.Net.NetworkInformation.Ping ping = new System.Net.NetworkInformation.Ping())
                    {
                        System.Net.NetworkInformation.PingReply reply = await ping.SendPingAsync(address, 5000);
                        if (reply.Status == System.Net.NetworkInformation.IPStatus.Success)
                        {
                            m_time = (int)reply.RoundtripTime;
                            m_isDone = true;
                        }
                    }
                }
                catch (Exception)
                {
                    // No answer: like Unity's Ping, it never becomes done.
                }
            });
        }

        /// <summary>True once an answer came back.</summary>
        public bool isDone
        {
            get { return m_isDone; }
        }

        /// <summary>Round trip in milliseconds, -1 until an answer came back.</summary>
        public int time
        {
            get { return m_isDone ? m_time : -1; }
        }

        public void DestroyPing()
        {
        }
    }
}
