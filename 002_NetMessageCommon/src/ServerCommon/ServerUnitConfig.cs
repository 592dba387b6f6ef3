namespace ServerCommon
{
	/// <summary>
	/// One proxy server of ServerListConfig.xml: where the client connects and how loaded it is.
	/// </summary>
	public class ServerUnitConfig
	{
		public int serverId;
		public string externalDomain;
		public int port;
		public bool enable = true;
		public int load;
		public int loadlimit = int.MaxValue;

		public override string ToString()
		{
			return string.Format("[serverId = {0}, externalDomain = {1}, port = {2}, enable = {3}, load = {4}, loadlimit = {5}]",
				serverId, externalDomain, port, enable, load, loadlimit);
		}
	}
}
