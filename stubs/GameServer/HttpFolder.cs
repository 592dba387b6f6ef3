// Stands in for the game's download servers: serves the files of one folder over HTTP on
// 127.0.0.1 (version list, server list), and the template data under /datas/ from the data tables
// beside the program. In XML files, $HTTP_PORT$ and $GAME_PORT$ read as the ports in use.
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
        private readonly string m_datas = Path.Combine(AppContext.BaseDirectory, "Resources", "datas");
        private readonly int m_port;
        private readonly int m_gamePort;

        public HttpFolder(string root, int port, int gamePort)
        {
            m_root = Path.GetFullPath(root);
            m_port = port;
            m_gamePort = gamePort;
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
                string relative = Uri.UnescapeDataString(context.Request.Url.AbsolutePath).TrimStart('/');
                string root = m_root;
                if (relative.StartsWith("datas/"))
                {
                    root = m_datas;
                    relative = relative.Substring("datas/".Length);
                }
                string path = Path.GetFullPath(Path.Combine(root, relative));
                if (path.StartsWith(root) && File.Exists(path))
                {
                    byte[] bytes = File.ReadAllBytes(path);
                    if (path.EndsWith(".xml") && root == m_root)
                    {
                        bytes = System.Text.Encoding.UTF8.GetBytes(File.ReadAllText(path).Replace("$HTTP_PORT$", m_port.ToString()).Replace("$GAME_PORT$", m_gamePort.ToString()));
                    }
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
