/*
 * A single shared registry maps a name to its ProfermanceStatistics and creates the entry on first
 * use. As a result, AddRecord and Reset need no prior registration for a name.
 */
namespace CommonDll.CommonUtils.Profermance
{
    public class ProfermanceStatisticsManger : RegisterManager<string, ProfermanceStatistics>
    {
        protected static ProfermanceStatisticsManger instance = new ProfermanceStatisticsManger();
        public static object SyncLock = new object();

        public static ProfermanceStatisticsManger Instance
        {
            get { return instance; }
        }

        public ProfermanceStatistics Get(string _name)
        {
            // A null from GetByKey is taken to mean the name has no statistics yet.
            ProfermanceStatistics dict = GetByKey(_name);
            if (dict == null)
            {
                lock (SyncLock)
                {
                    if (GetByKey(_name) == null)
                    {
                        this.Register(_name, new ProfermanceStatistics());
                    }
                }

                // Reading the registry again after Register returns the object that is actually
                // stored under the name.
                dict = GetByKey(_name);
            }

            return dict;
        }

        public void AddRecord(string _name, double time)
        {
            // Creates the named statistics on first call, then adds the time to them.
            Get(_name).AddRecord(time);
        }

        public void Reset(string _name)
        {
            Get(_name).Reset();
        }
    }
}
