// Stands in for the MTA analytics reporter (a Unity component that reports pages, errors and
// users to an outside analytics service). Nothing is sent anywhere: each report is only logged.
using NetMessageCommon;
using UnityEngine;

public class MtaU3DReporter : MonoBehaviour
{
    // The device id the game sends as deviceUUID; made once per run.
    private string m_mid = System.Guid.NewGuid().ToString("N");

    public string GetMID()
    {
        return m_mid;
    }

    public void StartReport(bool debug)
    {
        LogUtil.Info("MtaU3DReporter.StartReport. debug = " + debug);
    }

    public void SetInstallChannel(string channel)
    {
        LogUtil.Info("MtaU3DReporter.SetInstallChannel. channel = " + channel);
    }

    public void SetCustomId(long customId)
    {
        LogUtil.Info("MtaU3DReporter.SetCustomId. customId = " + customId);
    }

    public void ReportGameUser(long userId, int grade)
    {
        LogUtil.Info("MtaU3DReporter.ReportGameUser. userId = " + userId + " grade = " + grade);
    }

    public void ReportError(string error)
    {
        LogUtil.Info("MtaU3DReporter.ReportError. " + error);
    }

    public void ReportError(string error, string[] args)
    {
        LogUtil.Info("MtaU3DReporter.ReportError. " + error + " " + string.Join(",", args));
    }

    public void ReportByServerMessage(MtaServerReporter mtaServerReporter)
    {
        LogUtil.Info("MtaU3DReporter.ReportByServerMessage. " + CommonUtil.GetObjectPropertyValueToString(mtaServerReporter));
    }

    public void TrackBeginPage(string page)
    {
    }

    public void TrackEndPage(string page)
    {
    }
}
