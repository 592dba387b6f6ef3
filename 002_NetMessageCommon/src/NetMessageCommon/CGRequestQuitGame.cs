/*
 * Defines a protobuf contract with no fields, so it serializes to zero bytes; any fields it
 * receives are kept in its extension object.
 */
using System;
using ProtoBuf;

namespace NetMessageCommon
{
  [Serializable, ProtoContract(Name = @"CGRequestQuitGame")]
  public class CGRequestQuitGame : IExtensible
  {
    private IExtension extensionObject;

    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
      => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
  }
}
