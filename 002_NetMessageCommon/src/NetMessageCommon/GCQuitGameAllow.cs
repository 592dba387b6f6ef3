/*
 * Protobuf message with a required bool under tag 1 and a required string under tag 2; fields with
 * tags it does not recognize are kept in the extension object.
 */
using System;
using ProtoBuf;

namespace NetMessageCommon
{
  [Serializable, ProtoContract(Name = @"GCQuitGameAllow")]
  public class GCQuitGameAllow : IExtensible
  {
    private bool _allow;
    private string _forbiddenReasonStringId;
    private IExtension extensionObject;

    /// <summary>
    /// IsRequired makes protobuf-net write the flag even when it is false, so a receiver gets an
    /// explicit value instead of inferring the default.
    /// </summary>
    [ProtoMember(1, IsRequired = true, Name = @"allow", DataFormat = DataFormat.Default)]
    public bool allow
    {
      get { return _allow; }
      set { _allow = value; }
    }
    [ProtoMember(2, IsRequired = true, Name = @"forbiddenReasonStringId", DataFormat = DataFormat.Default)]
    public string forbiddenReasonStringId
    {
      get { return _forbiddenReasonStringId; }
      set { _forbiddenReasonStringId = value; }
    }
    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
      => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
  }
}
