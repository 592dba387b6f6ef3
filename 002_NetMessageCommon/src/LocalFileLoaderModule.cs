/*
 * Queues files under StreamingAssets and reads them in a coroutine, announcing each file that
 * loads through an event dispatch; a missing or unreadable file is only logged as a warning.
 * AddToLoader builds a LocalFileLoaderInfo with its full path. LoadingCoroutine walks the queue,
 * reading through WWW on Android and File.ReadAllBytes elsewhere, and counts progress. It then
 * empties the queue and sets the inherited completion flag. Listeners receive the
 * LocalFileLoaderInfo itself with FileBytes filled.
 */
using System;
using System.IO;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class LocalFileLoaderModule : FileLoaderModule
{
    public enum LocalFileLoaderInfoType
    {
        StreamingAssets = 0,
    }
    /// <summary>
    /// Holds one queued file: the path given by the caller, the resolved full path and, after a
    /// successful load, the bytes.
    /// </summary>
    public class LocalFileLoaderInfo
    {
        private string subPath;
        private string localPath;
        private LocalFileLoaderInfoType localFileLoaderInfoType;
        private byte[] fileBytes;

        public LocalFileLoaderInfo(LocalFileLoaderInfoType _localFileLoaderInfoType, string _subPath)
        {
            this.localFileLoaderInfoType = _localFileLoaderInfoType;
            this.subPath = _subPath;
            // StreamingAssets is the enum's only member, so the throw is reached only through a
            // cast integer value.
            if (this.localFileLoaderInfoType == LocalFileLoaderInfoType.StreamingAssets)
            {
                this.localPath = Application.streamingAssetsPath + "/" + _subPath;
            }
            else
            {
                throw new Exception("_localFileLoaderInfoType = " + _localFileLoaderInfoType + " _subPath = " + _subPath);
            }
        }

        public string SubPath
        {
            get { return subPath;  }
        }
        public string LocalPath
        {
            get { return localPath; }
        }

        public LocalFileLoaderInfoType LocalFileLoaderInfoType
        {
            get { return localFileLoaderInfoType; }
        }

        public byte[] FileBytes
        {
            get { return fileBytes; }
        }

        public void SetFileBytes(byte[] _fileBytes)
        {
            this.fileBytes = _fileBytes;
        }
    }

    /// <summary>
    /// Floats, so GetProgress divides in floating point: with 1 of 4 entries passed it returns 0.25
    /// rather than 0.
    /// </summary>
    private float m_totalNum;
    private float m_loadedNum;
    private List<LocalFileLoaderInfo> m_infos = new List<LocalFileLoaderInfo>();

    public List<LocalFileLoaderInfo> Infos
    {
        get { return m_infos;  }
    }

    /// <summary>
    /// Only queues the entry; loading starts when the caller starts the module. Adding the same
    /// path twice loads and announces it twice.
    /// </summary>
    public void AddToLoader(LocalFileLoaderInfoType localFileLoaderInfoType, string subPath)
    {
        LocalFileLoaderInfo info = new LocalFileLoaderInfo(localFileLoaderInfoType, subPath);
        Infos.Add(info);
    }

    protected override void OnInit()
    {
        throw new Exception("The method or operation is not implemented.");
    }

    public override IEnumerator LoadingCoroutine()
    {
        // With an empty queue the module is marked complete and the pass ends at once.
        if (this.Infos.Count == 0)
        {
            LogUtil.Info("nothing to load");
            this.m_isLoadCompeted = true;
            yield break;
        }

        this.m_loadedNum = 0f;
        this.m_totalNum = this.Infos.Count;

        // Count is read again on each pass, so entries added during the loop are loaded in the
        // same run and then removed by the Clear below.
        for (int i = 0; i < this.Infos.Count; ++i)
        {
            LocalFileLoaderInfo info = this.Infos[i];
            if (Application.platform == RuntimePlatform.Android)
            {
                // StartCoroutine by name passes info as the single argument, and yielding on it
                // waits for the Android read to finish.
                yield return StartCoroutine("LoadFileFromStreamingAssetsForAndroid", info);
            }
            else
            {
                LoadFileDllFromStreamingAssetsForOthers(info);
            }
            // Counted whether or not the file was found or read, so progress still reaches 1 when
            // files fail.
            this.m_loadedNum++;
            // Yields one frame per entry; Android fetches have finished before the completion
            // flag below is set.
            yield return null;
        }
        // Emptying the queue keeps a later start from loading the same files again; the info
        // objects already dispatched stay valid for listeners.
        this.Infos.Clear();
        this.m_isLoadCompeted = true;
    }

    private void LoadFileDllFromStreamingAssetsForOthers(LocalFileLoaderInfo info)
    {
        if (!File.Exists(info.LocalPath))
        {
            LogUtil.Warning("Didn't find file : " + info.LocalPath);
            return;
        }
        info.SetFileBytes(File.ReadAllBytes(info.LocalPath));
        NotifyLoadSuccess(info);
    }

    /// <summary>
    /// On a WWW error only a warning is logged and no event is sent, so listeners hear only of
    /// files that loaded.
    /// </summary>
    IEnumerator LoadFileFromStreamingAssetsForAndroid(LocalFileLoaderInfo info)
    {
        WWW www = null;
        www = new WWW(info.LocalPath);
        yield return www;
        if (!String.IsNullOrEmpty(www.error))
        {
            LogUtil.Warning("Load file failed.  error info : " + www.error + "  " + info.LocalPath);
            www.Dispose();
            yield break;
        }
        info.SetFileBytes(www.bytes);
        www.Dispose();
        NotifyLoadSuccess(info);
    }

    /// <summary>
    /// Dispatches under this fixed event id, with the info object as the payload.
    /// </summary>
    private void NotifyLoadSuccess(LocalFileLoaderInfo info)
    {
        LogUtil.Info("Load local file success. " + info.LocalPath);
        GameUtil.DispatchEvent(32813, info);
    }

    public override float GetProgress()
    {
        return this.m_loadedNum / this.m_totalNum;
    }

    public override string OnGetModuleName()
    {
        return FileLoaderModuleName.LocalFileLoaderModule;
    }

    /// <summary>
    /// The module handles no events.
    /// </summary>
    public override void OnSubscribeEvents(EventSystem eventSystem)
    {
        
    }

    public override void OnHandleEvent(EventObject eventObject)
    {
        
    }

    
}
