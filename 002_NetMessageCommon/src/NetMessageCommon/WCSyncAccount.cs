/*
 * Wraps one AccountInfo as a required embedded message at tag 1. The property is settable, so a
 * sender assigns a whole AccountInfo instance; the field starts out null.
 */
using System;
using ProtoBuf;

namespace NetMessageCommon 
{
	[Serializable, ProtoContract(Name=@"WCSyncAccount")]
	public class WCSyncAccount : IExtensible
	{
		public WCSyncAccount() {}
		
		private AccountInfo _accountInfo;
		[ProtoMember(1, IsRequired = true, Name=@"accountInfo", DataFormat = ProtoBuf.DataFormat.Default)]
		
		public AccountInfo accountInfo
		{
			get { return _accountInfo; }
			set { _accountInfo = value; }
		}
		private IExtension extensionObject;

		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
}
