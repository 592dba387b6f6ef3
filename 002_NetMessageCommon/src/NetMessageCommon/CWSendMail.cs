/*
 * Sends one mail; the client fills mailInfo, which starts empty but not null.
 */
using System;

namespace NetMessageCommon
{
    [Serializable, global::ProtoBuf.ProtoContract(Name=@"CWSendMail")]
    public class CWSendMail : global::ProtoBuf.IExtensible
    {
        /// <summary>
        /// _mailInfo starts as a new MailInfo, so a sender can fill mailInfo straight away without
        /// a null check. The setter can still swap in another instance.
        /// </summary>
        private MailInfo _mailInfo = new MailInfo();
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"mailInfo", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public MailInfo mailInfo
        {
            get { return _mailInfo; }
            set { _mailInfo = value; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
