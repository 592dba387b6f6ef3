/*
 * Links message classes to their message types for one direction of one channel. Register puts
 * the type's serializer and deserializer into this register's own ProbuffRegister, and
 * getMessageType finds the id of a message object by its class. Subclasses list their messages in
 * Init, which the owner calls once.
 */
using System;
using System.Collections.Generic;
using NetMessageCommon;

namespace ClientServerCommon
{
    public class MessageRegister
    {
        private Dictionary<Type, MessageType> m_messageTypes = new Dictionary<Type, MessageType>();
        private ProbuffRegister m_probuffRegister = new ProbuffRegister();

        public ProbuffRegister ProbuffRegister
        {
            get { return m_probuffRegister; }
        }

        public virtual void Init()
        {
        }

        public void Register<T>(MessageType messageType)
        {
            m_messageTypes[typeof(T)] = messageType;
            m_probuffRegister.registerProbuffSerializer<T>(messageType);
            m_probuffRegister.registerProbuffDeserializer<T>(messageType);
        }

        /// <summary>
        /// An unregistered class gives UNDEFINE, so callers that only log the id never throw.
        /// </summary>
        public MessageType getMessageType(object msg)
        {
            MessageType messageType;
            if (msg != null && m_messageTypes.TryGetValue(msg.GetType(), out messageType))
            {
                return messageType;
            }
            return MessageType.UNDEFINE;
        }

        public override string ToString()
        {
            return GetType().Name + "[" + m_messageTypes.Count + "]";
        }
    }
}
