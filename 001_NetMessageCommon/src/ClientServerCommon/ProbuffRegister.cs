/*
 * Maps each MessageType to a protobuf-net serializer and deserializer built for a concrete type T,
 * which NetMessage and NetTools use to convert payloads. Registration failures and lookups of
 * unknown types are logged and never thrown to the caller; lookups return null instead.
 */
using System;
using System.Collections.Generic;
using ProtoBuf.Meta;
using NetMessageCommon;

namespace ClientServerCommon
{
    public class ProbuffRegister
    {
        /// <summary>
        /// Keyed by message type; every entry wraps a different T, because registration rejects a T
        /// that is already used for another type.
        /// </summary>
        protected Dictionary<MessageType, IProbuffSerializer> m_probuffSerializers =
            new Dictionary<MessageType, IProbuffSerializer>();

        protected Dictionary<MessageType, IProbuffDeserializer> m_probuffDeserializers =
            new Dictionary<MessageType, IProbuffDeserializer>();

        public ProbuffRegister()
        {

        }

        /// <summary>
        /// Two cases are rejected: a serializer whose T is already registered under any message
        /// type (the explicit throw), and a message type already present (Dictionary.Add throws).
        /// Either way the error is logged and the existing entry stays.
        /// </summary>
        public void registerProbuffSerializer<T>(MessageType messageType)
        {
            try
            {
                IProbuffSerializer serializer = new ProbuffSerializer<T>();
                foreach (var m_probuffSerializer in m_probuffSerializers)
                {
                    if (serializer.GetType() == m_probuffSerializer.Value.GetType())
                    {
                        throw new Exception("[Can't Register Same Probuff Serializer] ");
                    }
                }
                m_probuffSerializers.Add(messageType, serializer);
            }
            catch (Exception ex)
            {
                LogUtilServer.All.Error("[Register Probuff Serializer Exception] messageType = " + messageType + " <T> = " + typeof(T), ex);
            }
        }

        /// <summary>
        /// Same rules as the serializer registration, applied to the deserializer map.
        /// </summary>
        public void registerProbuffDeserializer<T>(MessageType messageType)
        {
            try
            {
                IProbuffDeserializer deserializer = new ProbuffDeserializer<T>();
                foreach (KeyValuePair<MessageType, IProbuffDeserializer> m_probuffDeserializer in m_probuffDeserializers)
                {
                    if (deserializer.GetType() == m_probuffDeserializer.Value.GetType())
                    {
                        throw new Exception("[Can't Register Same Probuff Deserializer] ");
                    }
                }
                m_probuffDeserializers.Add(messageType, new ProbuffDeserializer<T>());
            }
            catch (Exception ex)
            {
                LogUtilServer.All.Error("[Register Probuff Deserializer Exception] messageType = " + messageType + " <T> = " + typeof(T), ex);
            }
        }

        /// <summary>
        /// Returns null, after logging, when the type is unregistered; callers that want no log
        /// check HasProbuffSerializer first.
        /// </summary>
        public IProbuffSerializer getProbuffSerializer(MessageType messageId)
        {
            try
            {
                return m_probuffSerializers[messageId];
            }
            catch (Exception e)
            {
                LogUtilServer.All.Error(string.Format("ProtoBuf Serializers can't find messageType = {0}", messageId), e);
                return null;
            }
        }

        /// <summary>
        /// Same null-on-missing behaviour for deserializers; NetMessage.ProbuffObject checks
        /// HasProbuffDeserializer first to avoid the log.
        /// </summary>
        public IProbuffDeserializer getProbuffDeserializer(MessageType messageId)
        {
            try
            {
                return m_probuffDeserializers[messageId];
            }
            catch (Exception e)
            {
                LogUtilServer.All.Error(String.Format("ProtoBuf Deserializers can't find messageType = {0}", messageId), e);
                return null;
            }
        }

        public bool HasProbuffSerializer(MessageType messageId)
        {
            return m_probuffSerializers.ContainsKey(messageId);
        }

        public bool HasProbuffDeserializer(MessageType messageId)
        {
            return m_probuffDeserializers.ContainsKey(messageId);
        }
    }
}
