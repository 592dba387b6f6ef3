/*
 * Loads a list of version entries from XML given as bytes, a stream or a file path, and picks the
 * entry that matches a client version. Each Version element becomes a VersionConfig, and each
 * ChannelConfig child inside it becomes a ChannelConfig stored under its channel name. Lookups
 * first try an exact version string match and then fall back to the main version part.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Xml;
using System.IO;

namespace ServerCommon
{
	public class VersionListConfig
	{
		public static readonly string ConfigFileName = "VersionListConfig.xml";

		/// <summary>
		/// Instance and getSingleton both hand back the same shared Singleton instance.
		/// </summary>
		public static VersionListConfig Instance
		{
			get{ return Singleton<VersionListConfig>.getSingleton(); }
		}

		public static VersionListConfig getSingleton()
		{
			return Singleton<VersionListConfig>.getSingleton();
		}
		/// <summary>
		/// Static and set only by the path overload, so loading from bytes or a stream keeps
		/// whatever path an earlier load stored, or null.
		/// </summary>
		private static string m_configFilePath;
		public string ConfigFilePath
		{
			get{ return m_configFilePath; }
		}
		
		/// <summary>
		/// The list itself is returned by VersionConfigs, so callers can change its contents.
		/// </summary>
		List<VersionConfig> m_versionConfigs = new List<VersionConfig>();
		public List<VersionConfig> VersionConfigs
		{
			get{ return m_versionConfigs; }
		}

		/// <summary>
		/// Wraps the bytes in a MemoryStream and parses them like any other stream.
		/// </summary>
		public bool LoadConfigFromXml(byte[] xmlBytes)
		{
			MemoryStream stream = new MemoryStream(xmlBytes);
			stream.Position = 0;
			return LoadConfigFromXml(stream);
		}

		public bool LoadConfigFromXml(Stream stream)
		{
			XmlDocument xmldoc = new XmlDocument();
			// With no resolver, external DTDs and entities are not fetched while loading.
			xmldoc.XmlResolver = null;
			// Malformed XML makes Load throw, so these loaders either throw or return true; they
			// never return false.
			xmldoc.Load(stream);

			return LoadConfigFromXmlDoc(xmldoc);
		}

		public bool LoadConfigFromXml(string configFilePath)
		{
			m_configFilePath = configFilePath;
			XmlDocument xmldoc = new XmlDocument();
			xmldoc.XmlResolver = null;
			xmldoc.Load(m_configFilePath);

			return LoadConfigFromXmlDoc(xmldoc);
		}

		/// <summary>
		/// Only "Version" children are read. Non-element children of the root, such as comments,
		/// are skipped. Results are
		/// appended, so loading twice keeps the earlier entries.
		/// </summary>
		bool LoadConfigFromXmlDoc(XmlDocument xmldoc)
		{
			XmlNodeList list = xmldoc.DocumentElement.ChildNodes;
			
			// 所有的节点列表
			foreach(XmlNode nodeVersionConfig in list)
			{
				XmlElement elementVersionConfig = nodeVersionConfig as XmlElement;
				if (elementVersionConfig != null && elementVersionConfig.Name.Equals("Version"))
				{
					VersionConfig versionConfig;
					LoadVersionConfig(elementVersionConfig, out versionConfig);
					VersionConfigs.Add(versionConfig);
				}
			}

			return true;
		}

		/// <summary>
		/// mainVersion is required: without it the attribute lookup gives null and reading Value
		/// throws. gameTemplateDatasUrl and mtaReportDebug are optional, and mtaReportDebug must be
		/// true or false in any letter case, or bool.Parse throws.
		/// </summary>
		void LoadVersionConfig(XmlElement elementVersionConfig, out VersionConfig versionConfig)
		{
			versionConfig = new VersionConfig();
			versionConfig.mainVersion = elementVersionConfig.Attributes["mainVersion"].Value;
			if (elementVersionConfig.HasAttribute("gameTemplateDatasUrl"))
			{
				versionConfig.gameTemplateDatasUrl = elementVersionConfig.Attributes["gameTemplateDatasUrl"].Value;
			}

			if (elementVersionConfig.HasAttribute("mtaReportDebug"))
			{
				versionConfig.mtaReportDebug = bool.Parse(elementVersionConfig.Attributes["mtaReportDebug"].Value);
			}

			XmlNodeList list = elementVersionConfig.ChildNodes;
			foreach(XmlNode nodeSaleChannelConfig in list)
			{
				XmlElement elementSaleChannelConfig = nodeSaleChannelConfig as XmlElement;
				if (elementSaleChannelConfig != null && elementSaleChannelConfig.Name.Equals("ChannelConfig"))
				{
					ChannelConfig channelConfig;
					LoadSaleChannelConfig(elementSaleChannelConfig, out channelConfig);
					// Dictionary.Add throws on a second ChannelConfig with the same channel inside
					// one Version.
					versionConfig.channelConfigMap.Add(channelConfig.channel, channelConfig);
				}
			}
		}

		/// <summary>
		/// Reads each child by name; unknown names, comments and text nodes are ignored, and a
		/// repeated name overwrites the earlier value. The bool fields go through bool.Parse, so
		/// values other than true or false throw.
		/// </summary>
		void LoadSaleChannelConfig(XmlElement elementSaleChannelConfig, out ChannelConfig saleChannelConfig)
		{
			saleChannelConfig = new ChannelConfig();
			// channel is required; it becomes the key in channelConfigMap.
			saleChannelConfig.channel = elementSaleChannelConfig.Attributes["channel"].Value;

			XmlNodeList list = elementSaleChannelConfig.ChildNodes;
			foreach(XmlNode elementSaleChannelConfigItem in list)
			{
				if (elementSaleChannelConfigItem.Name.Equals("evaluateUrl"))
				{
					saleChannelConfig.evaluateUrl = elementSaleChannelConfigItem.InnerText;
				}
				else if (elementSaleChannelConfigItem.Name.Equals("discussUrl"))
				{
					saleChannelConfig.discussUrl = elementSaleChannelConfigItem.InnerText;
				}
				else if (elementSaleChannelConfigItem.Name.Equals("downloadUrl"))
				{
					saleChannelConfig.downloadUrl = elementSaleChannelConfigItem.InnerText;
				}
				else if (elementSaleChannelConfigItem.Name.Equals("lowKey"))
				{
					saleChannelConfig.lowKey = bool.Parse(elementSaleChannelConfigItem.InnerText);
				}
				else if (elementSaleChannelConfigItem.Name.Equals("lowKeyForYingyongbao"))
				{
					saleChannelConfig.lowKeyForYingyongbao = bool.Parse(elementSaleChannelConfigItem.InnerText);
				}
				else if (elementSaleChannelConfigItem.Name.Equals("buyUrl"))
				{
					saleChannelConfig.buyUrl = elementSaleChannelConfigItem.InnerText;
				}
				else if (elementSaleChannelConfigItem.Name.Equals("shopCallBackUrl"))
				{
					saleChannelConfig.shopCallBackUrl = elementSaleChannelConfigItem.InnerText;
				}
				else if (elementSaleChannelConfigItem.Name.Equals("serverListConfigUrl"))
				{
					saleChannelConfig.serverListConfigUrl = elementSaleChannelConfigItem.InnerText;
				}
				else if (elementSaleChannelConfigItem.Name.Equals("single_Upgrade"))
				{
					saleChannelConfig.single_Upgrade = bool.Parse(elementSaleChannelConfigItem.InnerText);
				}
				else if (elementSaleChannelConfigItem.Name.Equals("maintainAnnouncementContext"))
				{
					if (elementSaleChannelConfigItem.InnerText != null)
					{
						saleChannelConfig.maintainAnnouncementContext = elementSaleChannelConfigItem.InnerText;
					}
				}
			}
		}

		/// <summary>
		/// Needs an exact string match on mainVersion. Both no match and several matches give null,
		/// but only the second is logged as an error.
		/// </summary>
		public VersionConfig GetFullVersionSameOne(string fullVersion)
		{
			List<VersionConfig> find = VersionConfigs.FindAll(p => fullVersion.Equals(p.mainVersion));
			if(find.Count == 0)
			{
				LogUtilServer.All.Info("Can't find same version from VersionConfigList.xml. version = " + fullVersion);
				return null;
			}
			else if(find.Count > 1)
			{
				LogUtilServer.All.Error("find same version from VersionConfigList.xml more than 1. version = " + fullVersion);
				return null;
			}
			else
			{
				return find[0];
			}
		}

		/// <summary>
		/// Reduces the given version with GameVersion.GetMainVersion and compares that to each
		/// entry's mainVersion, with the same null results as the exact lookup.
		/// </summary>
		public VersionConfig GetMainVersionSameOne(string fullVersion)
		{
			string mainVersion = GameVersion.GetMainVersion(fullVersion);
			List<VersionConfig> find = VersionConfigs.FindAll(p => p.mainVersion.Equals(mainVersion));
			if(find.Count == 0)
			{
				LogUtilServer.All.Info("Can't find same main version from VersionConfigList.xml. version = " + fullVersion);
				return null;
			}
			else if(find.Count > 1)
			{
				LogUtilServer.All.Error("find same main version from VersionConfigList.xml more than 1. version = " + fullVersion);
				return null;
			}
			else
			{
				return find[0];
			}
		}

		/// <summary>
		/// Tries the exact version first and falls back to the main version; null means neither
		/// found a single entry. It reads the shared singleton, not this instance, so the singleton
		/// must be the one that was loaded.
		/// </summary>
		public VersionConfig MatchVersionConfig(string wantVersion)
		{
			VersionConfig versionConfig = (Singleton<VersionListConfig>.getSingleton().GetFullVersionSameOne(wantVersion));
			if (versionConfig == null)
			{
				versionConfig = Singleton<VersionListConfig>.getSingleton().GetMainVersionSameOne(wantVersion);
				if (versionConfig == null)
				{
					LogUtilServer.All.Error("Didn't find mainVersion match is GameVersion from VersionListConfig. " + GameVersion.Version);
					return null;
				}
				else
				{
					LogUtilServer.All.Info("Get ServerConfigList from mainVersion = " + versionConfig.mainVersion);
					return versionConfig;
				}
			}
			else
			{
				return versionConfig;
			}
		}

		/// <summary>
		/// Starts with the stored file path, then adds each version entry's own ToString on a
		/// tab-indented line.
		/// </summary>
		public override string ToString ()
		{
			string resultStr = "config file path = " + ConfigFilePath + "\n";
			foreach(VersionConfig versionConfig in VersionConfigs)
			{
				resultStr = resultStr + "\t" + versionConfig.ToString() + "\n";
			}

			return resultStr;
		}
	}




	

}
