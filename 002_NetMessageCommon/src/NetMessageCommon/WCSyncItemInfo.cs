/*
 * Pairs a userId with a list of ItemInfo entries. The id is a required varint. The list is a
 * repeated embedded message with no setter, so the deserializer appends into it.
 */
using System;
using ProtoBuf;
using System.Collections.Generic;

namespace NetMessageCommon 
{
	
	[Serializable, ProtoContract(Name=@"WCSyncItemInfo")]
	public class WCSyncItemInfo : IExtensible
	{
		public WCSyncItemInfo() {}
		
		private long _userId;
		[ProtoMember(1, IsRequired = true, Name=@"userId", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		
		public long userId
		{
			get { return _userId; }
			set { _userId = value; }
		}
	
		/// <summary>
		/// Created together with the object, so the list is never null; an empty list leaves tag 2
		/// off the wire.
		/// </summary>
		private readonly List<ItemInfo> _itemInfos = new List<ItemInfo>();
		[ProtoMember(2, Name=@"itemInfos", DataFormat = ProtoBuf.DataFormat.Default)]
		public List<ItemInfo> itemInfos
		{
			get { return _itemInfos; }
		}
		private IExtension extensionObject;

		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
}
