/// <summary>
/// Keeps the enabled recommend types, each with a count, in a public list. SetEnable adds a type,
/// updates its count or removes it, then dispatches RecommendEnableChanged with the type on every
/// call, even when nothing changed. IsEnable and GetCount scan the list for the first entry of that
/// type.
/// </summary>
public class RecommendDataModule : DataModule
{
    public System.Collections.Generic.List<RecommendInfo> m_recommendTypeEnableList = new System.Collections.Generic.List<RecommendInfo>();
    public override string OnGetModuleName()
    {
        return DataModuleName.RecommendDataModule;
    }

    public override void OnSubscribeEvents(EventSystem eventSystem)
    {

    }

    public void SetEnable(RecommendType type, bool enable, int count = -1)
    {
        int findIndex = -1;
        // Only the first entry of a type is found; SetEnable itself never adds a second one.
        for (int i = 0; i < m_recommendTypeEnableList.Count; i++)
        {
            if (m_recommendTypeEnableList[i].type == type)
            {
                findIndex = i;
                break;
            }
        }

        if (enable)
        {
            if (findIndex == -1)
            {
                RecommendInfo info = new RecommendInfo();
                info.type = type;
                info.count = count;
                m_recommendTypeEnableList.Add(info);
            }
            else
            {
                RecommendInfo info = m_recommendTypeEnableList[findIndex];
                info.count = count;
            }
        }
        else
        {
            if (findIndex != -1)
            {
                m_recommendTypeEnableList.RemoveAt(findIndex);
            }
        }

        Singleton<EventSystem>.getSingleton().dispatchEvent(new EventObject(EventId.RecommendEnableChanged, type));
    }
    public bool IsEnable(RecommendType type)
    {
        for (int i = 0; i < m_recommendTypeEnableList.Count; i++)
        {
            if (m_recommendTypeEnableList[i].type == type)
            {
                return true;
            }
        }
        return false;
    }

    public int GetCount(RecommendType type)
    {
        for (int i = 0; i < m_recommendTypeEnableList.Count; i++)
        {
            if (m_recommendTypeEnableList[i].type == type)
            {
                return m_recommendTypeEnableList[i].count;
            }
        }
        // -1 is returned both for an absent type and for one enabled with the default count.
        return -1;
    }
    public override void OnHandleEvent(EventObject eventObject)
    {

    }
}
