// Stands in for the channel SDK (LJSDK) that the TorreTor sale channel links in. There is no
// channel service: calls are only logged.
public class LJSDK
{
    public static LJSDK Instance
    {
        get { return Singleton<LJSDK>.getSingleton(); }
    }

    public void setExtData(string id, string roleId, string roleName, int roleLevel, int zoneId, string zoneName,
        int balance, int vip, string partyName, string extra)
    {
        LogUtil.Info("LJSDK.setExtData. id = " + id + " roleId = " + roleId + " roleName = " + roleName);
    }
}
