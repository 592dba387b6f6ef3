/*
 * Measures round-trip times to resolved host addresses and picks servers from the results.
 * AddPings resolves a host name on the client, or each enabled server unit's external domain on
 * the server, and AddPing starts one Unity Ping per address. FixedUpdate polls each pending entry,
 * marks it done with its time or as timed out, and releases its Ping. It then announces through
 * the event system each host name whose entries are all done. The Find methods choose among
 * finished, non-timed-out entries of one address family, and the Clear methods and OnDestroy
 * release pending pings and drop entries.
 */
using System;
using System.Collections.Generic;
using System.Net.Sockets;
using UnityEngine;

public class PingManager : MonoBehaviour
{
    /// <summary>
    /// Holds one entry per host and address. Entries stay after finishing until a Clear method
    /// removes them, and the Find methods search them.
    /// </summary>
    private List<PingInfo> m_pingInfoList = new List<PingInfo>();

    private void FixedUpdate()
    {
        // Finished entries are skipped, so each entry resolves only once.
        foreach (PingInfo pingInfo in m_pingInfoList)
        {
            if (pingInfo.isDone)
            {
                continue;
            }

            // 解析完成
            if (pingInfo.ping.isDone)
            {
                pingInfo.isDone = true;
                // Unity's Ping.time is in milliseconds, matching the ms unit in the log.
                pingInfo.timeCost = pingInfo.ping.time;
                pingInfo.timeOut = false;
                LogUtil.Info("Ping : hostName = " + pingInfo.hostName + " address = " + pingInfo.address + " timeCost = " + pingInfo.timeCost + "ms timeOut = " + pingInfo.timeOut + " serverId = " + (pingInfo.serverUnitConfig == null ? "null" : pingInfo.serverUnitConfig.serverId.ToString()) + " load = " + (pingInfo.serverUnitConfig == null ? "null" : pingInfo.serverUnitConfig.load.ToString()));
                pingInfo.ping.DestroyPing();
                pingInfo.ping = null;
            }
            else if (TimeUtil.TimeSpanInSecond(pingInfo.startTime, TimeUtil.NowDateTime()) > pingInfo.timeOutLimit)
            {
                pingInfo.isDone = true;
                pingInfo.timeOut = true;
                LogUtil.Info("Ping : hostName = " + pingInfo.hostName + " address = " + pingInfo.address + " timeOut = " + pingInfo.timeOut + " serverId = " + (pingInfo.serverUnitConfig == null ? "null" : pingInfo.serverUnitConfig.serverId.ToString()) + " load = " + (pingInfo.serverUnitConfig == null ? "null" : pingInfo.serverUnitConfig.load.ToString()));
                pingInfo.ping.DestroyPing();
                pingInfo.ping = null;
            }
        }

        // Runs every fixed step, so a host whose entries are all done is announced again on each
        // step until its entries are cleared.
        CheckAndNotify();
    }

    // 在客户端调用
    public void AddPings(string hostName, float timeOutLimit = 3.0f)
    {
        System.Net.IPAddress[] addresses = CommonUtil.GetHostAddresses(hostName);
        if (addresses.Length == 0)
        {
            // No addresses means no entries for this host, so no completion event follows.
            LogUtil.Info("DNS parse failed. " + hostName);
            return;
        }

        LogUtilServer.All.Info("DNS parse : " + hostName);

        foreach (System.Net.IPAddress ipAddress in addresses)
        {
            LogUtil.Info("  ip = " + ipAddress.ToString());
        }

        foreach (System.Net.IPAddress address in addresses)
        {
            AddPing(hostName, address, timeOutLimit, null);
        }
    }

    // 在服务器调用
    public void AddPings(string hostName, List<ServerCommon.ServerUnitConfig> serverUnitConfigList, float timeOutLimit = 3.0f)
    {
        for (int i = 0; i < serverUnitConfigList.Count; ++i)
        {
            if (!serverUnitConfigList[i].enable)
            {
                continue;
            }

            // Each unit's externalDomain is resolved, but the entries are filed under hostName, so
            // all units are grouped, found and cleared under that one name.
            string domainName = serverUnitConfigList[i].externalDomain;
            System.Net.IPAddress[] addresses = CommonUtil.GetHostAddresses(domainName);
            if (addresses.Length == 0)
            {
                LogUtil.Info("DNS parse failed. " + hostName);
                continue;
            }

            foreach (System.Net.IPAddress ipAddress in addresses)
            {
                AddPing(hostName, ipAddress, timeOutLimit, serverUnitConfigList[i]);
            }
        }
    }

    public void AddPing(string hostName, System.Net.IPAddress ipAddress, float timeOutLimit, ServerCommon.ServerUnitConfig serverUnitConfig)
    {
        PingInfo pingInfo = new PingInfo();
        pingInfo.hostName = hostName;
        pingInfo.serverUnitConfig = serverUnitConfig;
        pingInfo.ipAddress = ipAddress;
        pingInfo.address = ipAddress.ToString();
        pingInfo.timeOutLimit = timeOutLimit;
        pingInfo.isDone = false;
        pingInfo.ping = new Ping(pingInfo.address);
        // Pending entries start as timed out with the maximum cost, so they cannot win a
        // comparison before a result arrives.
        pingInfo.timeCost = Int32.MaxValue;
        pingInfo.timeOut = true;
        pingInfo.startTime = TimeUtil.NowDateTime();

        // The family flag lets the Find methods keep IPv4 and IPv6 candidates apart.
        if (ipAddress.AddressFamily == AddressFamily.InterNetworkV6)
        {
            pingInfo.ipv6 = true;
        }
        else
        {
            pingInfo.ipv6 = false;
        }

        m_pingInfoList.Add(pingInfo);
    }

    // GM操作
    public void ClearAllPings()
    {
        foreach (PingInfo pingInfo in m_pingInfoList)
        {
            if (!pingInfo.isDone)
            {
                // Only pending entries still hold a Ping; finished ones released theirs in
                // FixedUpdate.
                pingInfo.ping.DestroyPing();
                pingInfo.ping = null;
            }
        }

        m_pingInfoList.Clear();
    }

    // GM调用
    public void ClearPings(string hostName)
    {
        foreach (PingInfo pingInfo in m_pingInfoList)
        {
            if (!hostName.Equals(pingInfo.hostName))
            {
                continue;
            }

            if (!pingInfo.isDone)
            {
                pingInfo.ping.DestroyPing();
                pingInfo.ping = null;
            }
        }

        // Pings are destroyed first, because after RemoveAll the pending entries for this host can
        // no longer be reached.
        m_pingInfoList.RemoveAll((p) =>
                                    {
                                        return p.hostName.Equals(hostName);
                                    });
    }

    private void CheckAndNotify()
    {
        // 通知某个domain解析完成
        List<String> hostNames = GetAllHostName();
        foreach (String hostName in hostNames)
        {
            if (HasTestedComplete(hostName))
            {
                Singleton<EventSystem>.getSingleton().dispatchEvent(new EventObject((int)UIEventDefine.UI_EVENT_DNS_AND_PING_COMPLETE, hostName));
            }
        }
    }

    private List<String> GetAllHostName()
    {
        List<String> hostNames = new List<string>();
        foreach (PingInfo pingInfo in m_pingInfoList)
        {
            if (hostNames.Contains(pingInfo.hostName))
            {
                continue;
            }

            hostNames.Add(pingInfo.hostName);
        }

        return hostNames;
    }

    private bool HasTestedComplete(String hostName)
    {
        foreach (PingInfo pingInfo in m_pingInfoList)
        {
            if (!pingInfo.hostName.Equals(hostName))
            {
                continue;
            }

            if (!pingInfo.isDone)
            {
                // Any pending entry makes the host incomplete. A host with no entries would count
                // as complete, but GetAllHostName only yields hosts that have entries.
                return false;
            }
        }

        return true;
    }

    public PingInfo FindFastestAddress(string hostName, bool ipv6)
    {
        int minTime = int.MaxValue;
        PingInfo resultPingInfo = null;

        foreach (PingInfo pingInfo in m_pingInfoList)
        {
            if (ipv6 && !pingInfo.ipv6)
            {
                continue;
            }

            if (!ipv6 && pingInfo.ipv6)
            {
                continue;
            }

            if (!pingInfo.hostName.Equals(hostName))
            {
                continue;
            }

            if (!pingInfo.isDone)
            {
                continue;
            }

            if (pingInfo.timeOut)
            {
                continue;
            }

            // Strict less-than keeps the earliest entry in list order on ties. The result is null
            // when no finished, reachable entry of that family exists.
            if (pingInfo.timeCost < minTime)
            {
                minTime = pingInfo.timeCost;
                resultPingInfo = pingInfo;
            }
        }

        return resultPingInfo;
    }

    public PingInfo FindAddressByTimeRangeAndRandom(string hostName, bool ipv6, int minTime, int maxTime)
    {
        List<PingInfo> canSelectPings = new List<PingInfo>();
        foreach (PingInfo pingInfo in m_pingInfoList)
        {
            if (ipv6 && !pingInfo.ipv6)
            {
                continue;
            }

            if (!ipv6 && pingInfo.ipv6)
            {
                continue;
            }

            if (!pingInfo.hostName.Equals(hostName))
            {
                continue;
            }

            if (!pingInfo.isDone)
            {
                continue;
            }

            if (pingInfo.timeOut)
            {
                continue;
            }

            // Skips servers at or above their load limit. This reads serverUnitConfig, so the
            // method works on entries created with a ServerUnitConfig, as the server-side AddPings
            // creates them.
            if (pingInfo.serverUnitConfig.load >= pingInfo.serverUnitConfig.loadlimit)
            {
                continue;
            }

            // Both bounds are inclusive and in milliseconds.
            if (pingInfo.timeCost >= minTime && pingInfo.timeCost <= maxTime)
            {
                canSelectPings.Add(pingInfo);
            }
        }

        if (canSelectPings.Count > 0)
        {
            canSelectPings.Sort((p, q) =>
                                   {
                                       // Sorts by ascending load.
                                       return p.serverUnitConfig.load - q.serverUnitConfig.load;
                                   });

            // If the lowest and highest loads match, all candidates are equal and one is picked at
            // random; otherwise the least loaded wins. Example: loads 10, 10 and 20 return the
            // first 10 after sorting, with no random pick.
            if (canSelectPings[0].serverUnitConfig.load == canSelectPings[canSelectPings.Count - 1].serverUnitConfig.load)
            {
                int index = RandomUtil.Random(0, canSelectPings.Count - 1);
                return canSelectPings[index];
            }
            else
            {
                return canSelectPings[0];
            }
        }

        return null;
    }

    private void OnDestroy()
    {
        ClearAllPings();
    }
}
