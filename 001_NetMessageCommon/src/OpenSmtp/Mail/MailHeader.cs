/*
 * Holds one e-mail header as a name and body pair, set through the constructor or the properties.
 */
namespace OpenSmtp.Mail
{
	public class MailHeader
	{
		/// <summary>
		/// Values are stored as given, without checks.
		/// </summary>
		internal string name;
		internal string body;

		public MailHeader( string headerName, string headerBody )
		{
			this.name = headerName;
			this.body = headerBody;
		}

		public string Name
		{
			get
			{
				return this.name;
			}
			set
			{
				this.name = value;
			}
		}

		public string Body
		{
			get
			{
				return this.body;
			}
			set
			{
				this.body = value;
			}
		}
	}
}
