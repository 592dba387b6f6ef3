/*
 * Keeps one launcher object alive across scenes, places a loading panel under the UI canvas when
 * it wakes, and on the tenth frame starts the FiveGameApp singleton with version "1.0" and this
 * object. It can also read a game library's bytes into DllBytes, either from an update folder or
 * from streaming assets. For streaming assets, Android uses a WWW coroutine and other platforms
 * read the file directly, and in both cases the bytes are decoded when they carry an encoding
 * before being handed to invokeGameApp. Component events go to GameApp through a stored MethodInfo
 * and instance, and button clicks go to the scheme data module.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using JALVEDORLog;
using System.IO;
using System.Xml.Serialization;
using System.Net;
using UnityEngine.SceneManagement;
using UIWidgets;
using System.Linq;
using UnityEngine.Networking;
using System.Collections.Generic;

namespace GameLauncher
{
    public class GameLauncher : MonoBehaviour
    {
        public string m_DllName = "unknown";
        private string m_version = "1.0";
        private byte[] m_dllBytes;
        /// <summary>
        /// Holds the most recently loaded library bytes, raw or decoded; each successful load
        /// replaces them.
        /// </summary>
        public byte[] DllBytes
        {
            get
            {
                return m_dllBytes;
            }
            set
            {
                m_dllBytes = value;
            }
        }
        private object objGameAppInstance;//GameApp instance 
        private MethodInfo methodInfoGameAppPostEvent;//GameApp  的PostEvent方法 对应UI SendMessage
        /// <summary>
        /// PostComponentEventMessageToGameApp checks this handle and does nothing but log while it
        /// is null.
        /// </summary>
        private MethodInfo methodInfoGameAppPostComponentEventMessage;//GameApp  的PostComponentEventMessage方法
        void LoadLibraryForBuild()
        {
            XmlSerializer serializer = new XmlSerializer(typeof(int));
        }
        void Awake()
        {
            // Keeping the object across scene loads lets the frame counter and the event
            // forwarding keep working after scene changes.
            DontDestroyOnLoad(this.transform.gameObject);
            // The prefab must exist at Resources/UI/LoadingPanel and an object named UICanvas must
            // exist in the scene, or the calls below fail.
            GameObject loadingPanelPrefab = (GameObject)Resources.Load("UI/LoadingPanel");
            GameObject loadingPanel = GameObject.Instantiate(loadingPanelPrefab);
            loadingPanel.name = "LoadingPanelOnStarting";
            loadingPanel.transform.SetParent(GameObject.Find("UICanvas").transform);
            // A zero anchored position puts the panel on its anchors once it has been reparented
            // under the canvas.
            loadingPanel.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, 0);
            loadingPanel.SetActive(true);
        }
        void Start()
        {
        }
       
        /// <summary>
        /// Counts Update calls since this component started updating and drives the delayed
        /// startup.
        /// </summary>
        int frameCountFromStartup = 0;
        // Update is called once per frame
        void Update()
        {
            frameCountFromStartup++;
            // The equality check makes startup run once, on the tenth Update, while the counter
            // keeps rising afterwards.
            if (frameCountFromStartup == 10)
            {
                startGameAppOnlyForIos();
            }
        }
        /// <summary>
        /// Load game dll from upgrade folder. return true found upgrade dll.
        /// </summary>
        private bool loadDllUpgrade(string dllName)
        {
            // The path is the extended data folder plus "/" plus the name, for example
            // ".../GameApp.bytes".
            string dllPath = LogFileInGameLauncher.getExtendDataPath() + "/" + dllName;
            LogFileInGameLauncher.Log("Finding upgrade dll. " + dllPath);
            // When no file is found, it logs, returns false, and leaves m_dllBytes unchanged.
            if (!File.Exists(dllPath))
            {
                LogFileInGameLauncher.Log("Didn't find upgrade dll. " + dllPath);
                return false;
            }
            // These bytes go to invokeGameApp as read, without the encoding check that the
            // streaming-assets loaders run.
            m_dllBytes = File.ReadAllBytes(dllPath);
            invokeGameApp(dllPath);
            return true;
        }
        private void invokeGameApp(string dllPath)
        {
        }
        private void startGameAppOnlyForIos()
        {
            Singleton<FiveGameApp>.getSingleton().starup("1.0", gameObject);
        }
        /// <summary>
        /// 从资源包获取本地GameApp.bytes
        /// </summary>
        /// <param name="dllName"></param>
        public void loadDllFromStreamingAssets(string dllName)
        {
            string dllPath = Application.streamingAssetsPath + "/" + dllName;
            LogFileInGameLauncher.Log("Loading dll from : " + dllPath);

            // On Android, streaming assets sit inside the compressed package and cannot be read
            // with System.IO, so they are fetched through WWW instead.
            if (Application.platform == RuntimePlatform.Android)
            {
                // Starting the coroutine by name passes dllPath as its single argument.
                StartCoroutine("loadDllFromStreamingAssetsForAndroid", dllPath);
            }
            else
                loadDllFromStreamingAssetsForOthers(dllPath);
        }
        private void loadDllFromStreamingAssetsForOthers(string dllPath)
        {
            // A missing file only logs and returns, so DllBytes keeps its earlier value.
            if (!File.Exists(dllPath))
            {
                LogFileInGameLauncher.Log("Didn't find file : " + dllPath);
                return;
            }
            m_dllBytes = File.ReadAllBytes(dllPath);
            encreptTest();
            invokeGameApp(dllPath);
        }
        private IEnumerator loadDllFromStreamingAssetsForAndroid(string dllPath)
        {
            WWW www = null;
            www = new WWW(dllPath);
            // Suspends until the request finishes, so bytes and error are final afterwards.
            yield return www;
            // On error it stops without touching m_dllBytes or calling invokeGameApp.
            if (!string.IsNullOrEmpty(www.error))
            {
                LogFileInGameLauncher.Log("Load file failed : " + dllPath + "  error info : " + www.error);
                www.Dispose();
                yield break;
            }
            m_dllBytes = www.bytes;
            www.Dispose();
            encreptTest();
            invokeGameApp(dllPath);
        }
        public void encreptTest()
        {
            int version;
            // Bytes are replaced only when hasEncode recognises them as encoded; otherwise they
            // pass on unchanged.
            if (EncryptUtilGameLauncher.hasEncode(m_dllBytes, out version))
            {
                LogFileInGameLauncher.Log("decode file.");
                m_dllBytes = EncryptUtilGameLauncher.decode(m_dllBytes);
            }
        }
        public void OnGUI()
        {
        }
        public void PostAnimationEventMessageToGameApp(AnimationEventMessageType messageType, AnimationEventParam animationEventParam)
        {
            Singleton<FiveGameApp>.getSingleton().PostAnimationEventMessage(messageType, animationEventParam);
        }
        public void PostComponentEventMessageToGameApp(ComponentEventMessageType messageType, object eventData)
        {
            if (methodInfoGameAppPostComponentEventMessage == null)
            {
                LogFileInGameLauncher.Log("Didn't find method PostComponentEventMessage in class GameApp");
                return;
            }
            object[] paramsInit;
            paramsInit = new object[] { messageType, eventData };
            // The argument array must match GameApp's PostComponentEventMessage signature in
            // order: message type, then event data.
            object result = methodInfoGameAppPostComponentEventMessage.Invoke(objGameAppInstance, paramsInit);
        }

        public void OnButtonClick(object schemeTemplateId)
        {
            // Passes the id unchanged to the SchemeDataModule registered under
            // DataModuleName.SchemeDataModule.
            Singleton<DataModuleManager>.getSingleton().getDataModule<SchemeDataModule>(DataModuleName.SchemeDataModule).OnButtonClick(schemeTemplateId);
        }
    }
}
