/*
 * Checks the game's template data against a server copy and, when they differ, downloads the new
 * files into a temp folder, then swaps them into the datas folder. PrepareTempDir must run first:
 * it sets both folder paths, and GetRemoteMd5 and LoadLocalFile build paths from them.
 * GetRemoteMd5 fetches md5.xml. When that download completes, its md5 is compared with the local
 * one, which either ends the round or fetches md5list.xml, whose entries are each queued for
 * download. Each finished file leaves m_waitDownloadFileNames, and the last one triggers the swap.
 * Each outcome is reported as a GameTemplateLoaded event carrying true or false.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Xml.Serialization;
using UnityEngine;

public class GameTemplateDownloadDataModule : DataModule
{
    private readonly string MD5_XML_FILE_NAME = "md5.xml";
    private readonly string MD5_LIST_XML_FILE_NAME = "md5list.xml";
    private readonly string DATAS_DIR_NAME = "datas";
    private readonly string TEMP_DIR_NAME = "temp";
    /// <summary>
    /// Set by SetRemoteBaseUrl; every download URL is this base plus "/" and a file name.
    /// </summary>
    private string m_remoteBaseUrl;
    private string m_ExtDataDirPath;
    private string m_TempDataDirPath;
    /// <summary>
    /// Names still expected in the current round: refilled by GenerateDownloadList and shrunk by
    /// one entry per completed file in IsDownloadAll.
    /// </summary>
    private List<string> m_waitDownloadFileNames = new List<string>();
    private HttpFileLoaderModule m_httpFileLoaderModule;
    public string RemoteBaseUrl
    {
        get
        {
            return m_remoteBaseUrl;
        }
    }
    public string ExtDataDirPath
    {
        get
        {
            return m_ExtDataDirPath;
        }
    }
    public string TempDataDirPath
    {
        get
        {
            return m_TempDataDirPath;
        }
    }

    private HttpFileLoaderModule GetHttpFileLoaderModule()
    {
        // Looked up from the loader manager on first use and cached for later calls.
        if (m_httpFileLoaderModule == null)
        {
            m_httpFileLoaderModule = Singleton<FileLoaderModuleManager>.getSingleton().GetFileLoaderModule<HttpFileLoaderModule>(FileLoaderModuleName.HttpFileLoaderModule);
        }
        return m_httpFileLoaderModule;
    }
    public override string OnGetModuleName()
    {
        return DataModuleName.GameTemplateDownloadDataModule;
    }

    public override void OnSubscribeEvents(EventSystem eventSystem)
    {
        eventSystem.subscribeEvent(EventId.HttpFileLoadCompleted, this);
        eventSystem.subscribeEvent((int)LocalMessageType.HttpFileLoaderFailed, this);
    }

    public override void OnHandleEvent(EventObject eventObject)
    {
        int eventId = eventObject.m_eventId;

        switch (eventId)
        {
            case EventId.HttpFileLoadCompleted:
                {
                    HttpFileLoaderModule.HttpFileLoaderInfo info = eventObject.m_eventData as HttpFileLoaderModule.HttpFileLoaderInfo;
                    // Loader events of other info types are ignored here.
                    if (info.HttpFileLoaderInfoType == HttpFileLoaderModule.HttpFileLoaderInfoType.GameTemplateData)
                    {
                        LogUtil.Info("HttpFileLoadCompleted. url = " + info.HttpLoadPath + " result = " + info.sucess);

                        if (info.sucess)
                        {
                            // md5list.xml doesn't contain the text md5.xml, so the list download
                            // falls through to the next branch; any other path is treated as one
                            // data file.
                            if (info.HttpLoadPath.IndexOf(MD5_XML_FILE_NAME) != -1)
                            {
                                byte[] localMd5Bytes = LoadLocalFile(MD5_XML_FILE_NAME);

                                string localMd5;
                                string _;
                                // The local md5 comes from bytes (datas folder or bundled asset)
                                // and the remote one from the file just saved in temp; only the
                                // second out value of each call is compared.
                                MD5Util.LoadMd5OfFileMD5InfoListFromXmlFile(localMd5Bytes, out _, out localMd5);

                                string remoteMd5;
                                string __;
                                MD5Util.LoadMd5OfFileMD5InfoListFromXmlFile(info.LocalSavePath, out __, out remoteMd5);

                                if (remoteMd5.Equals(localMd5))
                                {
                                    GameUtil.DispatchEvent(EventId.GameTemplateLoaded, true);
                                }
                                else
                                {
                                    // A mismatch starts the full update, so the file list is
                                    // fetched next.
                                    GetRemoteMd5List();
                                }
                            }
                            else if (info.HttpLoadPath.IndexOf(MD5_LIST_XML_FILE_NAME) != -1)
                            {
                                GenerateDownloadList(info.LocalSavePath);
                            }
                            else
                            {
                                // Until the last pending file arrives this returns false and
                                // nothing happens.
                                if (IsDownloadAll(info.LocalSavePath))
                                {
                                    // 成功,使新数据生效. 删除老数据. copy temp目录下数据到datas目录下
                                    FileUtil.ClearDir(ExtDataDirPath);
                                    // datas was just emptied, so afterwards it holds only this
                                    // round's temp files, which include the fetched md5.xml and
                                    // md5list.xml; the next check then reads the new md5 from
                                    // datas.
                                    FileUtil.CopyFilesForDir(TempDataDirPath, ExtDataDirPath);
                                    FileUtil.ClearDir(TempDataDirPath);
                                    GameUtil.DispatchEvent(EventId.GameTemplateLoaded, true);
                                }
                            }
                        }
                    }
                }

                break;
            case (int)LocalMessageType.HttpFileLoaderFailed:
                {
                    HttpFileLoaderModule.HttpFileLoaderInfo info = eventObject.m_eventData as HttpFileLoaderModule.HttpFileLoaderInfo;
                    // A failed download reports false, and its name stays pending so that round
                    // never swaps.
                    if (info.HttpFileLoaderInfoType == HttpFileLoaderModule.HttpFileLoaderInfoType.GameTemplateData)
                    {
                        GameUtil.DispatchEvent(EventId.GameTemplateLoaded, false);
                    }
                }

                break;
        }
    }

    public void SetRemoteBaseUrl(string url)
    {
        m_remoteBaseUrl = url;
        LogUtil.Info("GameTemplateData RemoteBaseUrl = " + RemoteBaseUrl);
    }

    public string PrepareDatasDir()
    {
        // Also kept in m_ExtDataDirPath, which LoadLocalFile and the swap read.
        m_ExtDataDirPath = GameUtil.getExtendDataPath() + Path.DirectorySeparatorChar + DATAS_DIR_NAME;

        if (!Directory.Exists(ExtDataDirPath))
        {
            Directory.CreateDirectory(ExtDataDirPath);
        }
        return ExtDataDirPath;
    }

    public void PrepareTempDir()
    {
        PrepareDatasDir();
        m_TempDataDirPath = GameUtil.getExtendDataPath() + Path.DirectorySeparatorChar + TEMP_DIR_NAME;

        if (!Directory.Exists(TempDataDirPath))
        {
            Directory.CreateDirectory(TempDataDirPath);
        }
        // Removes files from an earlier round so the swap copies only what this round fetched.
        FileUtil.ClearDir(TempDataDirPath);
    }

    public void GetRemoteMd5()
    {
        if (string.IsNullOrEmpty (RemoteBaseUrl))
        {
            // 没有设置
            string ExtDataDirPath = PrepareDatasDir();
            // With datas emptied, LoadLocalFile falls back to the bundled copies under Resources.
            FileUtil.ClearDir(ExtDataDirPath);
            GameUtil.DispatchEvent(EventId.GameTemplateLoaded, false);
            return;
        }
        string url = RemoteBaseUrl + "/" + MD5_XML_FILE_NAME;
        // Saved into temp rather than datas, so the live data stays untouched until the whole
        // round completes.
        GetHttpFileLoaderModule().AddDownload(HttpFileLoaderModule.HttpFileLoaderInfoType.GameTemplateData,
            url, m_TempDataDirPath + Path.DirectorySeparatorChar + MD5_XML_FILE_NAME);
    }

    public byte[] LoadLocalFile(string fileName)
    {
        string path = ExtDataDirPath + Path.DirectorySeparatorChar + fileName;
        byte[] data;
        if (FileUtil.IsExist(path))
        {
            // 扩展目录存在md5文件,优先加载使用。
            data = FileUtil.LoadFile(path,false);

            if (data != null)
            {
                LogUtil.Info("Load file from ExtDataDir: " + path);
                return data;
            }
        }

        // 扩展目录下不存在,或者md5文件不正确,使用初始默认的
        TextAsset textAsset;
        // Resources paths have no extension, so md5.xml is looked up as datas/md5.
        string resName = Path.GetFileNameWithoutExtension(fileName);
        path = "datas/" + resName;
        // 使用同步加载,否则用户界面loading进度会暂停在90%  (主要试用在md5时使用,平时很少触发)
        textAsset = ResourcesManager.Load(path,typeof(TextAsset), false) as TextAsset;
       
        // A missing asset and one without bytes both fall through to the exception.
        data = textAsset != null ? textAsset.bytes : null;
        if (data != null)
        {
            LogUtil.Info("Load file from Assets: " + path);
            return data;
        }

        throw new System.Exception("LoadLocalFile failed. fileName = " + fileName);
    }

    private void GetRemoteMd5List()
    {
        string url = RemoteBaseUrl + "/" + MD5_LIST_XML_FILE_NAME;
        GetHttpFileLoaderModule().AddDownload(HttpFileLoaderModule.HttpFileLoaderInfoType.GameTemplateData,
            url, m_TempDataDirPath + Path.DirectorySeparatorChar + MD5_LIST_XML_FILE_NAME);
    }

    private void GenerateDownloadList(string remoteMd5ListLocalPath)
    {
        // Pending names from any earlier list are dropped first.
        m_waitDownloadFileNames.Clear();
        List<MD5Util.FileMD5Info> fileMD5InfoList;
        MD5Util.LoadFileMD5InfoListFromXmlFile(remoteMd5ListLocalPath, out fileMD5InfoList);

        foreach (MD5Util.FileMD5Info fileMD5Info in fileMD5InfoList)
        {
            string savePath = m_TempDataDirPath + Path.DirectorySeparatorChar + fileMD5Info.fileName;
            // A name that resolves outside temp, such as ../x.xml, is skipped and is neither
            // queued nor awaited.
            if (string.IsNullOrEmpty(fileMD5Info.fileName) || !IsPathInsideDir(m_TempDataDirPath, savePath))
            {
                LogUtil.Info("Skip invalid file name in md5 list: " + fileMD5Info.fileName);
                continue;
            }
            m_waitDownloadFileNames.Add(fileMD5Info.fileName);
            // For a name a/b.xml this fetches base/a/b.xml into temp/a/b.xml.
            string url = RemoteBaseUrl + "/" + fileMD5Info.fileName;
            GetHttpFileLoaderModule().AddDownload(HttpFileLoaderModule.HttpFileLoaderInfoType.GameTemplateData,
                url, savePath);
        }
        // An empty or fully skipped list ends the round with false, since no completion would ever
        // reach the swap.
        if (m_waitDownloadFileNames.Count == 0)
        {
            GameUtil.DispatchEvent(EventId.GameTemplateLoaded, false);
        }
    }

    private bool IsPathInsideDir(string baseDir, string path)
    {
        // The trailing separator stops a sibling such as temp2 from passing the prefix test: base
        // /ext/temp becomes /ext/temp/, and /ext/temp/../datas/x resolves to /ext/datas/x, which
        // fails.
        string fullBase = Path.GetFullPath(baseDir).TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;
        string fullPath = Path.GetFullPath(path);
        return fullPath.StartsWith(fullBase, StringComparison.Ordinal);
    }

    /// <summary>
    /// Matching compares the whole saved path, and only the first match is removed.
    /// </summary>
    private bool IsDownloadAll(string localPath)
    {
        bool find = false;
        int i = 0;
        for (i = 0; i < m_waitDownloadFileNames.Count; ++i)
        {
            // savePath in GenerateDownloadList is built in the same form, so a completed file
            // matches only if the reported path is that exact string.
            if (localPath.Equals(m_TempDataDirPath + Path.DirectorySeparatorChar + m_waitDownloadFileNames[i]))
            {
                find = true;
                break;
            }
        }

        if (find)
        {
            m_waitDownloadFileNames.RemoveAt(i);
        }

        // Also returns true when nothing was pending.
        return m_waitDownloadFileNames.Count == 0;
    }
}
