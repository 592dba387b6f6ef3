/*
 * Protobuf-net message that holds a long user id and two strings, serviceInfo and gameVersion, at
 * tags 1 to 3. All three fields are required.
 */
using System;

namespace NetMessageCommon
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"GCQueryServiceInfo")]
    public class GCQueryServiceInfo : global::ProtoBuf.IExtensible
    {
        public GCQueryServiceInfo() {}


        private long _userId;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"userId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public long userId
        {
            get { return _userId; }
            set { _userId = value; }
        }
        private string _serviceInfo;
        /// <summary>
        /// The string is written length-prefixed as UTF-8. This class puts no limit on its length,
        /// so a large value grows the message to match.
        /// </summary>
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"serviceInfo", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string serviceInfo
        {
            get { return _serviceInfo; }
            set { _serviceInfo = value; }
        }
  


        private string _gameVersion;
        /// <summary>
        /// Carried as an opaque string at tag 3. Nothing in this class parses or compares it, so
        /// any check of its format or value must be done by the code that reads it.
        /// </summary>
        [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"gameVersion", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string gameVersion
        {
            get { return _gameVersion; }
            set { _gameVersion = value; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        /// <summary>
        /// Keeps unknown tags so a re-encode preserves them.
        /// </summary>
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
