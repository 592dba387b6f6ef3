/*
 * One event as the EventSystem hands it to its subscribers: the event id (a MessageType number for
 * a received net message, a LocalMessageType number or another event-id constant for a local one)
 * and the data that goes with it.
 */
public class EventObject
{
    public int m_eventId = 0;
    public object m_eventData = null;

    public EventObject(int eventId, object eventData)
    {
        m_eventId = eventId;
        m_eventData = eventData;
    }
}
