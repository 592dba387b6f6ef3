/*
 * Protobuf-net message with no declared fields. It encodes to an empty payload unless extension
 * data has been attached, so its type alone carries the meaning.
 */
using System;

namespace NetMessageCommon
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"GCShowDiscardCaptureView")]
    public class GCShowDiscardCaptureView : global::ProtoBuf.IExtensible
    {
        public GCShowDiscardCaptureView() {}
        /// <summary>
        /// The only state in the class; null until an unknown field arrives or is requested.
        /// </summary>
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
