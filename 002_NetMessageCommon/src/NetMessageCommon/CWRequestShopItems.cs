/*
 * Empty request with no declared fields; it serializes to zero bytes, and any fields received go
 * to the extension object.
 */
using System;
using ProtoBuf;

namespace NetMessageCommon 
{
	[Serializable, ProtoContract(Name=@"CWRequestShopItems")]
	public class CWRequestShopItems : IExtensible
	{
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
}
