/*
 * Reads and writes ulong values for protobuf-net through ProtoReader.ReadUInt64 and
 * ProtoWriter.WriteUInt64, keeping no state and ignoring the model argument.
 */
using System;
using ProtoBuf.Meta;

namespace ProtoBuf.Serializers
{
    internal sealed class UInt64Serializer : IProtoSerializer
    {
        private static readonly Type expectedType = typeof(ulong);

        public UInt64Serializer(TypeModel model)
        {
        }

        public Type ExpectedType { get { return expectedType; } }

        bool IProtoSerializer.RequiresOldValue { get { return false; } }

        bool IProtoSerializer.ReturnsValue { get { return true; } }

        /// <summary>
        /// RequiresOldValue is false, so callers pass null here, as the debug assert checks, and
        /// take the returned boxed ulong.
        /// </summary>
        public object Read(object value, ProtoReader source)
        {
            Helpers.DebugAssert(value == null);
            return source.ReadUInt64();
        }

        public void Write(object value, ProtoWriter dest)
        {
            ProtoWriter.WriteUInt64((ulong)value, dest);
        }
    }
}
