/*
 * Reports a purchase. success and failReason give the outcome, itemId and buyItemInfos describe
 * the items, and shopShelfId sits at tag 6. Every field except the list is required.
 */
using System;
using ProtoBuf;
using System.Collections.Generic;

namespace NetMessageCommon 
{
	
	[Serializable, ProtoContract(Name=@"WCBuyItem")]
	public class WCBuyItem : IExtensible
	{
		public WCBuyItem() {}
		
		private long _userId;
		[ProtoMember(1, IsRequired = true, Name=@"userId", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		
		public long userId
		{
			get { return _userId; }
			set { _userId = value; }
		}

		private int _itemId;
		[ProtoMember(2, IsRequired = true, Name=@"itemId", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		
		public int itemId
		{
			get { return _itemId; }
			set { _itemId = value; }
		}
	
		/// <summary>
		/// Getter-only list filled in place on decode. An empty list writes nothing under tag 3 and
		/// decodes back as empty, never null.
		/// </summary>
		private readonly List<ItemInfo> _buyItemInfos = new List<ItemInfo>();
		[ProtoMember(3, Name=@"buyItemInfos", DataFormat = ProtoBuf.DataFormat.Default)]
		public List<ItemInfo> buyItemInfos
		{
			get { return _buyItemInfos; }
		}

		private bool _success;
		[ProtoMember(4, IsRequired = true, Name=@"success", DataFormat = ProtoBuf.DataFormat.Default)]
		
		public bool success
		{
			get { return _success; }
			set { _success = value; }
		}

		private string _failReason;
		[ProtoMember(5, IsRequired = true, Name=@"failReason", DataFormat = ProtoBuf.DataFormat.Default)]
		
		public string failReason
		{
			get { return _failReason; }
			set { _failReason = value; }
		}

		/// <summary>
		/// The explicit default(int) is just 0, the same value the field would hold without it.
		/// </summary>
		private int _shopShelfId = default(int);
		[ProtoMember(6, IsRequired = true, Name=@"shopShelfId", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		
		public int shopShelfId
		{
			get { return _shopShelfId; }
			set { _shopShelfId = value; }
		}
		private IExtension extensionObject;

		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
}
