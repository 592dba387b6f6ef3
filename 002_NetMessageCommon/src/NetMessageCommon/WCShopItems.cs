/*
 * Carries two int lists, shopItemIdList at tag 1 and shopIdList at tag 2. Both are getter-only, so
 * deserialization fills the existing instances.
 */
using System;
using ProtoBuf;
using System.Collections.Generic;

namespace NetMessageCommon 
{
	
	[Serializable, ProtoContract(Name=@"WCShopItems")]
	public class WCShopItems : IExtensible
	{
	
		private readonly List<int> _shopItemIdList = new List<int>();
		/// <summary>
		/// Not packed: each id is written as its own tagged varint, and an empty list writes
		/// nothing.
		/// </summary>
		[ProtoMember(1, Name=@"shopItemIdList", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public List<int> shopItemIdList
		{
			get { return _shopItemIdList; }
		}
	
		private readonly List<int> _shopIdList = new List<int>();
		[ProtoMember(2, Name=@"shopIdList", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public List<int> shopIdList
		{
			get { return _shopIdList; }
		}
		private IExtension extensionObject;

		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
}
