/*
 * Queue-driven HTTP downloader: AddDownload appends requests, each Update keeps at most one
 * request Loading, and LoadingCoroutine downloads it with retries, optionally saves the bytes, and
 * marks it Finish. Update then raises the success event for finished successful requests and drops
 * every finished one from the queue, while the coroutine raises the failure event itself.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class HttpFileLoaderModule : FileLoaderModule
{
    private WWW m_www;
    private float m_totalNum;
    private float m_loadedNum;
    //只有1个http handle
    private List<HttpFileLoaderInfo> m_infos = new List<HttpFileLoaderInfo>();

    public List<HttpFileLoaderInfo> Infos
    {
        get { return m_infos; }
    }


    /// <summary>
    /// Every request gets 10 attempts; lp is the URL and sp the local save path, where null or
    /// empty skips saving.
    /// </summary>
    public void AddDownload(HttpFileLoaderInfoType httpFileLoaderInfoType, string lp, string sp)
    {
        HttpFileLoaderInfo httpFileLoaderInfo = new HttpFileLoaderInfo(httpFileLoaderInfoType, lp, sp, 10);
        this.Infos.Add(httpFileLoaderInfo);
    }

    private void Update()
    {
        if (this.Infos.Count == 0)
            return;

        // Any request that is Loading or Finish blocks starting another one, which keeps downloads
        // to one at a time.
        HttpFileLoaderInfo info = Infos.Find(p => p.status == FileLoaderStatus.Loading || p.status == FileLoaderStatus.Finish);
        if (info == null)
        {
            info = Infos.Find(p => p.status == FileLoaderStatus.Wait);
            if (info != null)
            {
                // LoadingCoroutine looks up the request by this Loading status.
                info.status = FileLoaderStatus.Loading;
                this.StartLoad();
            }
        }

        // Failed finished requests get no event here; they are only removed below.
        List<HttpFileLoaderInfo> finishedInfos = Infos.FindAll(p => p.status == FileLoaderStatus.Finish);
        foreach (HttpFileLoaderInfo info1 in finishedInfos)
        {
            if (info1.sucess)
            {
                try
                {
                    GameUtil.DispatchEvent(32812, info1);// 下载http成功
                }
                catch (Exception e)
                {
                    LogUtil.Error("HttpFileLoaderModule.Update() DispatchEvent Exception. " + info1.ToString());
                    LogUtil.Exception(e, null);
                }
            }
        }

        // Removal happens after dispatch and is skipped when nothing has finished.
        if (finishedInfos.Count>0)
            Infos.RemoveAll(p => p.status == FileLoaderStatus.Finish);
    }

    #region 继承方法
    protected override void OnInit()
    {
        throw new Exception("The method or operation is not implemented.");
    }
    public override IEnumerator LoadingCoroutine()
    {
        HttpFileLoaderInfo info = Infos.Find(p => p.status == FileLoaderStatus.Loading);
        if (info == null)
        {
            yield break;
        }

        // Stays false when every attempt fails or when no attempts are left.
        bool result = false;//wait for the while-loop complete
        // Each pass spends one attempt: with 10, Retry succeeds ten times (the count goes from 9
        // down to 0), and the eleventh call returns false.
        while (info.Retry())//retryCount -1
        {
            m_www = new WWW(info.HttpLoadPath);
            // Polls once per frame until the request completes.
            while (!m_www.isDone)
            {
                yield return null;
            }

            yield return m_www;

            if (m_www.error != null)
            {
                result = false;
                LogUtil.Error("http loading error : url = " + m_www.url + " retryCount = " + info.RetryCount + "  error = " + m_www.error);
                m_www.Dispose();
            }
            else
            {
                result = true;
                LogUtil.Info("http loading success : url=" + m_www.url);

                byte[] bytes = m_www.bytes;
                m_www.Dispose();
                if (info.LocalSavePath != null && info.LocalSavePath.Length > 0)
                {//保存本地
                    FileUtil.saveFile(info.LocalSavePath, bytes);
                }
                // Success ends the retries early.
                break;
            }
        }

        // Recorded for Update, which raises the success event only for requests that have this
        // flag set. Finish is set only now, after the last attempt, so Update neither drops the
        // request nor starts the next one while attempts remain.
        info.sucess = result;
        info.status = FileLoaderStatus.Finish;
        if (!result)//  fail to loaded an asset!!!
        {
            GameUtil.DispatchEvent(32823, info);// 下载http失败
        }
    }

    public override float GetProgress()
    {
        return m_loadedNum / m_totalNum;
    }

    public override string OnGetModuleName()
    {
        return FileLoaderModuleName.HttpFileLoaderModule;
    }

    public override void OnSubscribeEvents(EventSystem eventSystem)
    {

    }

    public override void OnHandleEvent(EventObject eventObject)
    {

    }
    #endregion


    /// <summary>
    /// Per-request state: the URL, an optional save path, the kind and the remaining attempts, plus
    /// status and sucess from FileLoaderInfo.
    /// </summary>
    public class HttpFileLoaderInfo : FileLoaderInfo
    {
        private string httpLoadPath;
        private string localSavePath;//null will not saveFile Local
        private HttpFileLoaderInfoType httpFileLoaderInfoType;
        private int m_retryCount;

        public HttpFileLoaderInfo(HttpFileLoaderInfoType _httpFileLoaderInfoType, string lp, string sp, int retryCount = 10)
        {
            httpFileLoaderInfoType = _httpFileLoaderInfoType;
            httpLoadPath = lp;
            localSavePath = sp;
            m_retryCount = retryCount;
        }

        public string HttpLoadPath
        {
            get { return httpLoadPath; }
        }

        public string LocalSavePath
        {
            get { return localSavePath; }
        }

        public HttpFileLoaderInfoType HttpFileLoaderInfoType
        {
            get { return httpFileLoaderInfoType; }
        }

        public int RetryCount
        {
            get { return m_retryCount; }
        }

        /// <summary>
        /// Consumes one attempt and reports whether one was available; a count of 0 or below
        /// returns false and leaves the count unchanged.
        /// </summary>
        public bool Retry()
        {
            if (RetryCount > 0)
            {
                this.m_retryCount--;
                return true;
            }
            else
                return false;
        }

        /// <summary>
        /// Used in log messages when dispatching fails.
        /// </summary>
        public override string ToString()
        {
            return string.Format("[HttpLoadPath = {0}, LocalSavePath = {1}, HttpFileLoaderInfoType = {2}, RetryCount = {3}, status = {4}, sucess = {5}]",
                HttpLoadPath, LocalSavePath, this.HttpFileLoaderInfoType, RetryCount, status, sucess);
        }
    }

    /// <summary>
    /// The kind of file a request fetches; it is stored and printed by ToString, and the shown code
    /// does not branch on it.
    /// </summary>
    public enum HttpFileLoaderInfoType
    {
        VersionListConfig,
        GameConfig,
        ServerConfigList,
        GameTemplateData,
    }
}
