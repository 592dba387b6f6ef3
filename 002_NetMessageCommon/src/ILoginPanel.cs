/*
 * Login panel contract: builds its GameObject, runs open, close, refresh and update hooks, and
 * subscribes to and handles events.
 */
using UnityEngine;
public interface ILoginPanel
{
    GameObject OnCreate();
    void OnOpen();
    void OnClose();
    void OnRefresh();
    void ClearAll();
    void Update();
    void OnSubscribeEvents(EventSystem eventSystem);
    void OnHandleEvent(EventObject eventObject);
}
