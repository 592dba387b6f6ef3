/*
 * Small helpers shared by client and server: a one-line dump of an object's public properties
 * for logs, and a DNS lookup that gives an empty array instead of throwing.
 */
using System;
using System.Net;
using System.Reflection;
using System.Text;

public static class CommonUtil
{
    public static string GetObjectPropertyValueToString(object obj)
    {
        if (obj == null)
        {
            return "null";
        }
        StringBuilder sb = new StringBuilder();
        sb.Append(obj.GetType().Name).Append(" {");
        foreach (PropertyInfo property in obj.GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance))
        {
            if (property.GetIndexParameters().Length > 0)
            {
                continue;
            }
            object value;
            try
            {
                value = property.GetValue(obj, null);
            }
            catch (Exception ex)
            {
                value = ex.GetType().Name;
            }
            sb.Append(" ").Append(property.Name).Append(" = ").Append(value == null ? "null" : value.ToString()).Append(";");
        }
        sb.Append(" }");
        return sb.ToString();
    }

    public static IPAddress[] GetHostAddresses(string hostNameOrAddress)
    {
        try
        {
            return Dns.GetHostAddresses(hostNameOrAddress);
        }
        catch (Exception ex)
        {
            LogUtilServer.All.Error("GetHostAddresses failed. " + hostNameOrAddress, ex);
            return new IPAddress[0];
        }
    }
}
