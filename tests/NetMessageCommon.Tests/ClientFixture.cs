// Test helper: the client started from its own start (GameLauncher on the stand-in's frame loop,
// as stubs/Player builds the scene) against the game server stand-in, both in this process.
using System;
using System.IO;
using System.Threading;
using GameServer;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace NetMessageCommon.Tests
{
    public sealed class ClientFixture : IDisposable
    {
        public readonly GameServerService Server = new GameServerService();
        public readonly HttpFolder Http;
        public readonly string Persistent = Path.Combine(Path.GetTempPath(), "client_" + Guid.NewGuid().ToString("N"));

        public ClientFixture()
        {
            int port = LoopbackServer.FreePort();
            int httpPort = LoopbackServer.FreePort();
            Server.Start(port);
            Http = new HttpFolder(Path.Combine(AppContext.BaseDirectory, "www"), httpPort, port);
            PlayerLoopStandIn.Reset();
            // As in the editor, where the settings panel offers logging out.
            PlayerLoopStandIn.Platform = RuntimePlatform.WindowsEditor;
            Player.Program.Setup(Persistent, httpPort);
            Player.Program.BuildScene();
        }

        public static bool Active(string name)
        {
            return GameObject.Find(name) != null;
        }

        public static string Text(string name)
        {
            GameObject go = GameObject.Find(name);
            return go == null ? null : go.GetComponent<Text>().text;
        }

        /// <summary>Runs frames, giving the sockets real time, until the condition holds.</summary>
        public bool RunUntil(Func<bool> condition, int maxFrames = 600)
        {
            for (int i = 0; i < maxFrames; i++)
            {
                if (condition())
                {
                    return true;
                }
                PlayerLoopStandIn.RunFrame();
                Thread.Sleep(5);
            }
            return condition();
        }

        /// <summary>A typed line, as a person gives it to stubs/Player.</summary>
        public void Do(string line)
        {
            int frames = 0;
            Player.Program.Execute(line, ref frames);
            for (int i = 0; i < frames; i++)
            {
                PlayerLoopStandIn.RunFrame();
                Thread.Sleep(5);
            }
        }

        public void Dispose()
        {
            PlayerLoopStandIn.Reset();
            Http.Dispose();
            Server.Dispose();
        }
    }

    [CollectionDefinition("Client")]
    public class ClientCollection : ICollectionFixture<ClientFixture>
    {
    }
}
