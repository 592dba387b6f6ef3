/*
 * Whole-file reads and writes and the directory chores of the data download.
 */
using System;
using System.IO;

public static class FileUtil
{
    public static bool IsExist(string path)
    {
        return File.Exists(path);
    }

    public static byte[] LoadFile(string path)
    {
        return LoadFile(path, true);
    }

    /// <summary>
    /// Null when the file can't be read; logError says whether that is worth an error line.
    /// </summary>
    public static byte[] LoadFile(string path, bool logError)
    {
        try
        {
            return File.ReadAllBytes(path);
        }
        catch (Exception ex)
        {
            if (logError)
            {
                LogUtilServer.All.Error("LoadFile failed. " + path, ex);
            }
            return null;
        }
    }

    public static void saveFile(string path, byte[] data)
    {
        string dir = Path.GetDirectoryName(path);
        if (!string.IsNullOrEmpty(dir) && !Directory.Exists(dir))
        {
            Directory.CreateDirectory(dir);
        }
        File.WriteAllBytes(path, data);
    }

    /// <summary>
    /// Deletes everything inside the folder and keeps the folder.
    /// </summary>
    public static void ClearDir(string dirPath)
    {
        if (!Directory.Exists(dirPath))
        {
            return;
        }
        foreach (string file in Directory.GetFiles(dirPath))
        {
            File.Delete(file);
        }
        foreach (string dir in Directory.GetDirectories(dirPath))
        {
            Directory.Delete(dir, true);
        }
    }

    public static void CopyFilesForDir(string sourceDirPath, string targetDirPath)
    {
        Directory.CreateDirectory(targetDirPath);
        foreach (string file in Directory.GetFiles(sourceDirPath))
        {
            File.Copy(file, Path.Combine(targetDirPath, Path.GetFileName(file)), true);
        }
        foreach (string dir in Directory.GetDirectories(sourceDirPath))
        {
            CopyFilesForDir(dir, Path.Combine(targetDirPath, Path.GetFileName(dir)));
        }
    }
}
