/*
 * Maps event ids to lists of subscribed modules on top of RegisterAble. Subscribing creates an
 * id's list on first use, and dispatching calls OnHandleEvent on each subscriber of the event's id
 * in subscription order.
 */
using System.Collections.Generic;

public class EventSystem : RegisterAble<int, List<Module>>
{
    public static EventSystem Instance
    {
        get { return Singleton<EventSystem>.getSingleton(); }
    }

    /// <summary>
    /// 订阅事件
    /// </summary>
    public void subscribeEvent(int eventId, Module eventObserver)
    {
        List<Module> observerList = base.getByKey(eventId);
        // A null from getByKey means the id has no list yet.
        if (observerList == null)
        {
            observerList = new List<Module>();
            base.register(eventId, observerList);
        }
        // There is no duplicate check, so a module subscribed twice is called twice per dispatch.
        observerList.Add(eventObserver);
    }
    /// <summary>
    /// 取消订阅
    /// </summary>
    public void unsubscribeEvent(int eventId, Module eventObserver)
    {
        List<Module> observerList = base.getByKey(eventId);
        if (observerList != null)
        {
            // List.Remove drops only the first match, so a double subscription needs two calls to
            // remove.
            observerList.Remove(eventObserver);
        }
    }
    /// <summary>
    /// 取消该观察者的所有事件订阅
    /// </summary>
    /// <param name="eventObserver">观察者</param>
    public void unregisterByEventObserver(Module eventObserver)
    {
        foreach (KeyValuePair<int, List<Module>> pair in m_registed)
        {
            List<int> removeIndexList = new List<int>();
            for (int i = 0; i < pair.Value.Count; i++)
            {
                if (pair.Value[i] == eventObserver)
                {
                    removeIndexList.Add(i);
                }
            }
            // Removing from the highest index down keeps the earlier indices valid.
            for (int i = removeIndexList.Count - 1; i >= 0; i--)
            {
                pair.Value.RemoveAt(removeIndexList[i]);
            }
        }
    }
    /// <summary>
    /// 派发事件:回调模型和观察者模式二合一
    /// </summary>
    public void dispatchEvent(EventObject eventObject)
    {
        List<Module> observerList = base.getByKey(eventObject.m_eventId);
        if (observerList != null)
        {
            // The snapshot copy lets handlers subscribe or unsubscribe during dispatch without
            // breaking a foreach over the live list.
            List<Module> observerList2 = new List<Module>();
            foreach (Module eventObserver in observerList)
            {
                observerList2.Add(eventObserver);
            }
            foreach (Module eventObserver in observerList2)
            {
                eventObserver.OnHandleEvent(eventObject);
            }
        }
    }
}
