/*
 * Sends a userId together with a list of MailInfo entries. The list sits at tag 2 and is decoded
 * into the existing instance, because the property has only a getter.
 */
using System;
using ProtoBuf;
using System.Collections.Generic;

namespace NetMessageCommon 
{
	
	[Serializable, ProtoContract(Name=@"WCSyncMailInfo")]
	public class WCSyncMailInfo : IExtensible
	{
		public WCSyncMailInfo() {}
		
		private long _userId;
		[ProtoMember(1, IsRequired = true, Name=@"userId", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		
		public long userId
		{
			get { return _userId; }
			set { _userId = value; }
		}
	
		/// <summary>
		/// Never null. With no entries nothing is written for tag 2, so an empty list and an
		/// omitted one decode the same way.
		/// </summary>
		private readonly List<MailInfo> _mailInfos = new List<MailInfo>();
		[ProtoMember(2, Name=@"mailInfos", DataFormat = ProtoBuf.DataFormat.Default)]
		public List<MailInfo> mailInfos
		{
			get { return _mailInfos; }
		}
		private IExtension extensionObject;

		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
}
