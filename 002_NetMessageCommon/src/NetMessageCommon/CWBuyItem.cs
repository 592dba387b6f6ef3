/*
 * Names a user, a shop shelf and the PlayerAttributeKey to pay with, and all three are required.
 * WCBuyItem uses the same tag for userId but carries its shopShelfId at tag 6 rather than tag 2.
 */
using System;
using ProtoBuf;

namespace NetMessageCommon 
{
	[Serializable, ProtoContract(Name=@"CWBuyItem")]
	public class CWBuyItem : IExtensible
	{
		public CWBuyItem() {}
		
		private long _userId;
		[ProtoMember(1, IsRequired = true, Name=@"userId", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		
		public long userId
		{
			get { return _userId; }
			set { _userId = value; }
		}

		private int _shopShelfId;
		[ProtoMember(2, IsRequired = true, Name=@"shopShelfId", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		
		public int shopShelfId
		{
			get { return _shopShelfId; }
			set { _shopShelfId = value; }
		}

		private PlayerAttributeKey _payPlayerAttributeKey;
		/// <summary>
		/// The enum is sent as its underlying integer value in a varint, so renumbering
		/// PlayerAttributeKey members changes what the other side reads.
		/// </summary>
		[ProtoMember(3, IsRequired = true, Name=@"payPlayerAttributeKey", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		
		public PlayerAttributeKey payPlayerAttributeKey
		{
			get { return _payPlayerAttributeKey; }
			set { _payPlayerAttributeKey = value; }
		}
		private IExtension extensionObject;

		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
}
