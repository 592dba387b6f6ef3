/*
 * Base for modules that load data in a coroutine: StartLoad resets the completion flag and runs
 * LoadingCoroutine, and IsCompleted turns true only once the subclass sets m_isLoadCompeted.
 */
using System.Collections;
using UnityEngine;

public abstract class FileLoaderModule : Module
{
    protected bool m_isLoadCompeted = false;

    public void Init()
    {
        OnInit();
    }

    protected abstract void OnInit();
    public abstract IEnumerator LoadingCoroutine();

    public void StartLoad()
    {
        m_isLoadCompeted = false;
        StartCoroutine(LoadingCoroutine());
    }

    public virtual float GetProgress()
    {
        return 0.0f;
    }

    public virtual bool IsCompleted()
    {
        return m_isLoadCompeted;
    }
}
