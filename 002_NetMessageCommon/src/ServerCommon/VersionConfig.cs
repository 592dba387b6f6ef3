/*
 * Holds the settings of one version entry, with per-channel settings picked by the current sale
 * channel. Every getter resolves the channel again through GetChannelConfig, so a change to
 * SaleChannelConfig takes effect on the next call.
 */
using UnityEngine;
using System.Collections.Generic;

namespace ServerCommon
{
	public class VersionConfig
	{
		public string mainVersion;
		public bool mtaReportDebug;
		public string gameTemplateDatasUrl;
		
		/// <summary>
		/// Keyed by each ChannelConfig's channel name and filled by VersionListConfig while
		/// loading.
		/// </summary>
		public Dictionary<string, ChannelConfig> channelConfigMap = new Dictionary<string, ChannelConfig>();

		/// <summary>
		/// Picks the proxy channel's entry first, then the sale channel's, then the default
		/// channel's. If the default key is also missing from the map, the indexer throws
		/// KeyNotFoundException.
		/// </summary>
		public ChannelConfig GetChannelConfig()
		{
			//该渠道特殊配置
			if (Singleton<SaleChannelConfig>.getSingleton().SaleChannelProxy != null &&
                channelConfigMap.ContainsKey(Singleton<SaleChannelConfig>.getSingleton().SaleChannelProxy) )
			{
				return channelConfigMap[Singleton<SaleChannelConfig>.getSingleton().SaleChannelProxy];
			}
			//该渠道特殊配置
			if (Singleton<SaleChannelConfig>.getSingleton().SaleChannel != null &&
			    channelConfigMap.ContainsKey(Singleton<SaleChannelConfig>.getSingleton().SaleChannel) )
			{
				return channelConfigMap[Singleton<SaleChannelConfig>.getSingleton().SaleChannel];
			}
			//默认配置
			return channelConfigMap[SaleChannelConfig.DEFAULT_CHANNEL];
		}

		public bool GetSingleUpgrade()
		{
			return GetChannelConfig().single_Upgrade;
		}

		public string GetMaintainAnnouncementContext()
		{
			return GetChannelConfig().maintainAnnouncementContext;
		}


		public string GetServerListConfigUrl()
		{
		    return GetChannelConfig().serverListConfigUrl;
		}

		public string GetEvaluateUrl()
		{
			return GetChannelConfig().evaluateUrl;
		}

		public string GetDiscussUrl()
		{
			return GetChannelConfig().discussUrl;
		}

		public string GetDownloadUrl()
		{
			return GetChannelConfig().downloadUrl;
		}

	    public string GetBuyUrl()
	    {
	        return GetChannelConfig().buyUrl;
	    }

	    public string GetShopCallBackUrl()
	    {
	        return GetChannelConfig().shopCallBackUrl;
	    }

	    public bool GetLowKey()
		{
			return GetChannelConfig().lowKey;
		}

		public bool GetLowKeyForYingyongbao()
		{
			return GetChannelConfig().lowKeyForYingyongbao;
		}

		/// <summary>
		/// Prints the version fields on one line, then each channel config on its own tab-indented
		/// line inside brackets.
		/// </summary>
		public override string ToString ()
		{
			string resultStr = string.Format("[mainVersion = {0}, gameTemplateDatasUrl = {1}, mtaReportDebug={2}]\n", mainVersion, gameTemplateDatasUrl, mtaReportDebug.ToString());
			resultStr += "[\n";
			foreach(KeyValuePair<string, ChannelConfig> kv in this.channelConfigMap)
			{
				resultStr = resultStr + "\t" + kv.Value.ToString() + "\n";
			}
			resultStr += "]\n";
			return resultStr;
		}
	}


}
