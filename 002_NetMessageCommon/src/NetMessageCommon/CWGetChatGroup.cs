/*
 * Asks for chat group data with only a userId, a required varint at tag 1. Because the field is
 * required, a userId of 0 is still written.
 */
using System;
using ProtoBuf;

namespace NetMessageCommon 
{
	[Serializable, ProtoContract(Name=@"CWGetChatGroup")]
	public class CWGetChatGroup : IExtensible
	{
		public CWGetChatGroup() {}
		
		private long _userId;
		[ProtoMember(1, IsRequired = true, Name=@"userId", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		
		public long userId
		{
			get { return _userId; }
			set { _userId = value; }
		}
		private IExtension extensionObject;

		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
}
