namespace ServerCommon
{
	/// <summary>
	/// The settings of one sale channel inside a Version of VersionListConfig.xml; each field is
	/// read from the child element of the same name.
	/// </summary>
	public class ChannelConfig
	{
		public string channel;
		public string evaluateUrl;
		public string discussUrl;
		public string downloadUrl;
		public bool lowKey;
		public bool lowKeyForYingyongbao;
		public string buyUrl;
		public string shopCallBackUrl;
		public string serverListConfigUrl;
		public bool single_Upgrade;
		public string maintainAnnouncementContext = "";

		public override string ToString()
		{
			return string.Format("[channel = {0}, serverListConfigUrl = {1}, downloadUrl = {2}, lowKey = {3}, lowKeyForYingyongbao = {4}, single_Upgrade = {5}]",
				channel, serverListConfigUrl, downloadUrl, lowKey, lowKeyForYingyongbao, single_Upgrade);
		}
	}
}
