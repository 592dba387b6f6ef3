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
    /// <summary>
    /// xUnit makes one instance for the whole Client collection, so the server, the HTTP folder,
    /// the scene and any accounts created last across those tests. That is why test accounts take
    /// unique names from NewName.
    /// </summary>
    public sealed class ClientFixture : IDisposable
    {
        public readonly GameServerService Server = new GameServerService();
        public readonly HttpFolder Http;
        /// <summary>
        /// A folder under the temp path with a fresh GUID in its name, handed to Program.Setup, so
        /// nothing is left over from an earlier run.
        /// </summary>
        public readonly string Persistent = Path.Combine(Path.GetTempPath(), "client_" + Guid.NewGuid().ToString("N"));

        public ClientFixture()
        {
            // The sockets' completions run on the thread pool; tests that wait on frames must not
            // starve it.
            ThreadPool.SetMinThreads(64, 64);
            // The game port goes to both the server and HttpFolder; the HTTP port goes to
            // Program.Setup.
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

        /// <summary>
        /// True when GameObject.Find finds an object with that name.
        /// </summary>
        public static bool Active(string name)
        {
            return GameObject.Find(name) != null;
        }

        /// <summary>
        /// Null when no object has that name; a found object is expected to carry a Text component.
        /// </summary>
        public static string Text(string name)
        {
            GameObject go = GameObject.Find(name);
            return go == null ? null : go.GetComponent<Text>().text;
        }

        /// <summary>Runs frames, giving the sockets real time, until the condition holds.</summary>
        public bool RunUntil(Func<bool> condition, int maxFrames = 2000)
        {
            // The condition is checked before each frame, so one that already holds costs no
            // frame. At the default of 2000 frames with a 5 ms sleep each, the wait is at least 10
            // s; at the end the condition is checked once more and its value returned, with
            // nothing thrown.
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
            // Execute reports through frames how many frames the line asks for; they run here with
            // a 5 ms sleep each, so Do returns only after them.
            int frames = 0;
            Player.Program.Execute(line, ref frames);
            for (int i = 0; i < frames; i++)
            {
                PlayerLoopStandIn.RunFrame();
                Thread.Sleep(5);
            }
        }

        public static string NewName(string prefix)
        {
            // The prefix plus the first 8 hex digits of a new GUID, so names stay distinct across
            // tests that share the server.
            return prefix + Guid.NewGuid().ToString("N").Substring(0, 8);
        }

        public void Register(string userName, string password)
        {
            // Opens the register panel, waits for its button, fills the three fields (the nickname
            // is N plus the user name) and submits. It does not wait for the server's answer.
            Do("click PG_ButtonRigist");
            Assert.True(RunUntil(() => ClientFixture.Active("PG_RegisterButton")));
            Do("type PG_UserNameInputField " + userName);
            Do("type PG_PasswordInputField " + password);
            Do("type PG_NickNameInputField N" + userName);
            Do("click PG_RegisterButton");
        }

        public void LogIn(string userName, string password)
        {
            Do("type PG_InputFieldUserName " + userName);
            Do("type PG_InputFieldPassword " + password);
            Do("click PG_ButtonLogin");
        }

        public bool InHall(string userName)
        {
            // Both must hold: the account module's user name is this one and the hall's settings
            // button can be found.
            return GameUtil.getAccountDataModule().UserName == userName && ClientFixture.Active("PG_UpSettingBtn");
        }

        public void LogOut()
        {
            Do("click PG_UpSettingBtn");
            Assert.True(RunUntil(() => ClientFixture.Active("PG_Logout")));
            Do("click PG_Logout");
            Assert.True(RunUntil(() => ClientFixture.Active("PG_ButtonLogin")));
        }

        public static string PromptText()
        {
            // Null when no PromptPanel(Clone) can be found; otherwise the text of its
            // PG_TextMessage child, which must exist.
            GameObject prompt = GameObject.Find("PromptPanel(Clone)");
            return prompt == null ? null : prompt.transform.Find("PG_TextMessage").GetComponent<Text>().text;
        }

        /// <summary>A fresh account, logged in to the hall.</summary>
        public string RegisterAndLogIn(string prefix)
        {
            string name = NewName(prefix);
            Register(name, "pw");
            // Logs in only once the server holds the account and the login button is back. Every
            // account made here has the password pw.
            Assert.True(RunUntil(() => Server.FindAccount(name) != null && Active("PG_ButtonLogin")));
            LogIn(name, "pw");
            Assert.True(RunUntil(() => InHall(name)));
            return name;
        }

        public void Dispose()
        {
            // The frame loop is reset before the HTTP folder and the server are stopped.
            PlayerLoopStandIn.Reset();
            Http.Dispose();
            Server.Dispose();
        }
    }

    /// <summary>
    /// Ties the name Client to this fixture: test classes marked [Collection("Client")] receive the
    /// one shared instance and, sharing a collection, never run at the same time as each other.
    /// </summary>
    [CollectionDefinition("Client")]
    public class ClientCollection : ICollectionFixture<ClientFixture>
    {
    }
}
