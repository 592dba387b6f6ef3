/*
 * Asks for the hall's room list after login; answered with PCRoomList.
 */
using System;

namespace NetMessageCommon
{
    [Serializable, global::ProtoBuf.ProtoContract(Name=@"CWRoomList")]
    public class CWRoomList : global::ProtoBuf.IExtensible
    {
        private long _userId;
        /// <summary>
        /// userId is the only field and is required, so even an id of 0 is written. The request
        /// names no room, and the reply lists the state of each one.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"userId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public long userId
        {
            get { return _userId; }
            set { _userId = value; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
