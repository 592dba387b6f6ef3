using System.Collections.Generic;
using System.IO;
using System.Xml;
using ServerCommon;

/// <summary>
/// The proxy server list the client downloads (ServerListConfig.xml):
/// &lt;ServerListConfig&gt;
///   &lt;Server serverId="1001" externalDomain="127.0.0.1" port="9000" enable="True" load="0" loadlimit="1000"/&gt;
/// &lt;/ServerListConfig&gt;
/// The document element may have any name; only its "Server" elements are read, and an absent
/// optional attribute keeps its default.
/// </summary>
public class ServerListConfig
{
	private List<ServerUnitConfig> m_serverUnitConfigs = new List<ServerUnitConfig>();
	public List<ServerUnitConfig> ServerUnitConfigs
	{
		get { return m_serverUnitConfigs; }
	}

	public bool LoadConfigFromXml(byte[] xmlBytes)
	{
		XmlDocument xmldoc = new XmlDocument();
		xmldoc.XmlResolver = null;
		xmldoc.Load(new MemoryStream(xmlBytes));

		foreach (XmlNode node in xmldoc.DocumentElement.ChildNodes)
		{
			XmlElement element = node as XmlElement;
			if (element == null || !element.Name.Equals("Server"))
			{
				continue;
			}
			ServerUnitConfig serverUnitConfig = new ServerUnitConfig();
			serverUnitConfig.serverId = int.Parse(element.GetAttribute("serverId"));
			serverUnitConfig.externalDomain = element.GetAttribute("externalDomain");
			serverUnitConfig.port = int.Parse(element.GetAttribute("port"));
			if (element.HasAttribute("enable"))
			{
				serverUnitConfig.enable = bool.Parse(element.GetAttribute("enable"));
			}
			if (element.HasAttribute("load"))
			{
				serverUnitConfig.load = int.Parse(element.GetAttribute("load"));
			}
			if (element.HasAttribute("loadlimit"))
			{
				serverUnitConfig.loadlimit = int.Parse(element.GetAttribute("loadlimit"));
			}
			m_serverUnitConfigs.Add(serverUnitConfig);
		}
		return true;
	}

	/// <summary>
	/// Every proxy server in the list; PingManager skips the disabled ones.
	/// </summary>
	public List<ServerUnitConfig> GetAllProxyServerIP()
	{
		return new List<ServerUnitConfig>(m_serverUnitConfigs);
	}

	/// <summary>
	/// An enabled server picked at random, or null when none is enabled.
	/// </summary>
	public ServerUnitConfig GetRandomOne()
	{
		List<ServerUnitConfig> enabled = m_serverUnitConfigs.FindAll(p => p.enable);
		if (enabled.Count == 0)
		{
			return null;
		}
		return enabled[RandomUtil.Random(0, enabled.Count - 1)];
	}
}
