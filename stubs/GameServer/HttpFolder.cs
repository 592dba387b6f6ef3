// Stands in for the game's download servers: serves the files of one folder over HTTP on
// 127.0.0.1 (game config, version list, server list, template data).
using System;
using System.IO;
using System.Net;
using System.Threading;

namespace GameServer
{
    public sealed class HttpFolder : IDisposable
    {
        private readonly HttpListener m_listener = new HttpListener();
        private readonly string m_root;

        public HttpFolder(string root, int port)
        {
            m_root = Path.GetFullPath(root);
            m_listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
            m_listener.Start();
            new Thread(Run) { IsBackground = true, Name = "HttpFolder" }.Start();
        }

        private void Run()
        {
            while (m_listener.IsListening)
            {
                HttpListenerContext context;
                try
                {
                    context = m_listener.GetContext();
                }
                catch (Exception)
                {
                    return;
                }
                string path = Path.GetFullPath(Path.Combine(m_root, Uri.UnescapeDataString(context.Request.Url.AbsolutePath).TrimStart('/')));
                if (path.StartsWith(m_root) && File.Exists(path))
                {
                    byte[] bytes = File.ReadAllBytes(path);
                    context.Response.ContentLength64 = bytes.Length;
                    context.Response.OutputStream.Write(bytes, 0, bytes.Length);
                }
                else
                {
                    context.Response.StatusCode = 404;
                }
                Console.WriteLine("[http] " + context.Response.StatusCode + " " + context.Request.Url.AbsolutePath);
                context.Response.Close();
            }
        }

        public void Dispose()
        {
            m_listener.Close();
        }
    }
}
