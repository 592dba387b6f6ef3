/*
 * Holds only public mutable fields with defaults and no methods, so whatever code runs the probe
 * must fill them in and read the results.
 */
using System.Net;
using System;
using UnityEngine;
using System.Timers;

public class PingInfo
{

    public string hostName = "";

    public ServerCommon.ServerUnitConfig serverUnitConfig = null;

    public string address = string.Empty;

    public IPAddress ipAddress = null;

    public float timeOutLimit = 1;

    /// <summary>
    /// These are two separate flags that both start false.
    /// </summary>
    public bool isDone = false;
    public bool timeOut = false;

    public int timeCost = 0;

    public UnityEngine.Ping ping;
    public DateTime startTime;

    public bool ipv6;

}
