/*
 * Plain data holder that pairs a file load's status with a success flag.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class FileLoaderInfo
{
    public FileLoaderStatus status;
    public bool sucess;
}
