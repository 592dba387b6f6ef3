//线程安全
public class Singleton<T> where T:new()
{
	/// <summary>
	/// Starts as default(T), which is null for reference types.
	/// </summary>
	private static T ms_singleton = default(T);
    private static readonly object _syncLock = new object();
    
    public static T Instance
    {
        get { return getSingleton(); }
    }

    public static T getSingleton() 
    {  
		// The outer check skips the lock once an instance exists, and the inner check inside the
		// lock stops two threads from each constructing one.
		if (ms_singleton ==null) 
		{
            lock (_syncLock)
            {
                if (ms_singleton == null)
                {
				    if(default(T) != null)
				    {
					    ms_singleton = default(T);
				    }
				    else
				    {
					    ms_singleton = new T();
				    }
                }
			}
		}
		
		return ms_singleton;
	}

    /// <summary>
    /// Resets the stored value to default(T), so for reference types the next getSingleton call
    /// builds a new T.
    /// </summary>
    public static void ForceDestory()
    {
        ms_singleton = default(T);
    }
}
