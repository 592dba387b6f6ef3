/*
 * Thread-safe FIFO shared between the socket threads and the logic that drains it.
 */
using System.Collections.Generic;

public class LockQueue<T>
{
    private Queue<T> m_queue = new Queue<T>();

    public int Count
    {
        get
        {
            lock (m_queue)
            {
                return m_queue.Count;
            }
        }
    }

    public void Enqueue(T item)
    {
        lock (m_queue)
        {
            m_queue.Enqueue(item);
        }
    }

    /// <summary>
    /// Takes every queued item at once, oldest first.
    /// </summary>
    public List<T> DequeueList()
    {
        lock (m_queue)
        {
            List<T> ret = new List<T>(m_queue);
            m_queue.Clear();
            return ret;
        }
    }
}
