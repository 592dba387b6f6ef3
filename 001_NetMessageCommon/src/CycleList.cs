/*
 * Fixed-size ring that keeps the last Capacity items added. Items are indexed by their absolute
 * position since the first Add, so index s - 1 holds the s-th item; Count is the total ever added,
 * and an index older than the ring (or never filled) gives default(T).
 */
using System.Text;

public class CycleList<T>
{
    private T[] m_items = new T[0];
    private int m_count = 0;

    public void Init(int capacity)
    {
        m_items = new T[capacity];
        m_count = 0;
    }

    public int Count
    {
        get { return m_count; }
    }

    public int Capacity
    {
        get { return m_items.Length; }
    }

    public void Add(T item)
    {
        if (m_items.Length == 0)
        {
            return;
        }
        m_items[m_count % m_items.Length] = item;
        m_count++;
    }

    public T this[int index]
    {
        get
        {
            if (index < 0 || index >= m_count || index < m_count - m_items.Length)
            {
                return default(T);
            }
            return m_items[index % m_items.Length];
        }
    }

    public override string ToString()
    {
        StringBuilder sb = new StringBuilder();
        sb.Append("CycleList Count = ").Append(m_count).Append(" Capacity = ").Append(m_items.Length);
        return sb.ToString();
    }
}
