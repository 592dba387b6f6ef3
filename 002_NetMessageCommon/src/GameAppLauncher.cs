/*
 * A MonoBehaviour that reads the sale channel config from StreamingAssets in a coroutine started
 * in Awake. Once that read ends, whether it succeeded, found no file or failed to parse, it
 * forwards each frame's Update to FiveGameApp.Instance. It also passes external guide messages on
 * as component events.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

public class GameAppLauncher : MonoBehaviour
{
    private bool isLoaded = false;
    // Use this for initialization
    public void Awake()
    {
        StartCoroutine("LoadSaleChannelConfig");
    }

    /// <summary>
    /// Android keeps StreamingAssets inside the package, so that branch reads through WWW; other
    /// platforms use File directly. Every exit path sets LoadCompleted and isLoaded, and parse
    /// exceptions are swallowed, so a missing or broken config never blocks the app's update.
    /// </summary>
    IEnumerator LoadSaleChannelConfig()
    {
        LocalFileLoaderModule localFileLoaderModule = Singleton<FileLoaderModuleManager>.Instance.GetFileLoaderModule<LocalFileLoaderModule>(FileLoaderModuleName.LocalFileLoaderModule);
        {
            string strFileName = Application.streamingAssetsPath + "/" + SaleChannelConfig.Instance.GetConfigFilePath();
            if (Application.platform != RuntimePlatform.Android)
            {
                if (!File.Exists(strFileName))
                {
                    SaleChannelConfig.Instance.LoadCompleted = true;
                    this.isLoaded = true;
                    yield break;
                }
                byte[] fileBytes = File.ReadAllBytes(strFileName);
                try
                {
                    SaleChannelConfig.Instance.Load(fileBytes);
                }
                catch (Exception)
                {
                }
            }
            else
            {
                WWW www = new WWW(strFileName);
                yield return www;
                if (!String.IsNullOrEmpty(www.error))
                {
                    www.Dispose();
                    SaleChannelConfig.Instance.LoadCompleted = true;
                    this.isLoaded = true;
                    yield break;
                }

                if (www.isDone)
                {
                    try
                    {
                        SaleChannelConfig.Instance.Load(www.bytes);
                    }
                    catch (Exception)
                    {
                    }
                }
                www.Dispose();
            }
        }
        SaleChannelConfig.Instance.LoadCompleted = true;
        this.isLoaded = true;
    }

    /// <summary>
    /// The app's frame loop, including its delayed start-up counting, does not start until the
    /// config coroutine has finished.
    /// </summary>
    void Update()
    {
        if (this.isLoaded)
        {
            FiveGameApp.Instance.update(Time.deltaTime);
        }
    }

    /// <summary>
    /// The as cast yields null for any other payload type, and then ge.MessageType throws.
    /// </summary>
    public void OnReceiveExtMessage(object data)
    {
        GuideEventComponent ge = data as GuideEventComponent;
        FiveGameApp.Instance.PostComponentEventMessage(ge.MessageType, ge);
    }
}
