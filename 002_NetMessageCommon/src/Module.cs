/*
 * Abstract component base that makes subclasses give a name, subscribe to events and handle them.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public abstract class Module : MonoBehaviour
{
    public abstract string OnGetModuleName();
    public abstract void OnSubscribeEvents(EventSystem eventSystem);
    public abstract void OnHandleEvent(EventObject eventObject);

}
