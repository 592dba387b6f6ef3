/*
 * Reads and writes uint values for protobuf-net through ProtoReader.ReadUInt32 and
 * ProtoWriter.WriteUInt32, keeping no state and ignoring the model argument.
 */
using System;
using ProtoBuf.Meta;

namespace ProtoBuf.Serializers
{
    internal sealed class UInt32Serializer : IProtoSerializer
    {
        private static readonly Type expectedType = typeof(uint);

        public UInt32Serializer(TypeModel model)
        {
        }

        public Type ExpectedType { get { return expectedType; } }

        bool IProtoSerializer.RequiresOldValue { get { return false; } }

        bool IProtoSerializer.ReturnsValue { get { return true; } }

        public object Read(object value, ProtoReader source)
        {
            Helpers.DebugAssert(value == null);
            return source.ReadUInt32();
        }

        public void Write(object value, ProtoWriter dest)
        {
            // The unboxing cast needs a boxed uint exactly; a boxed int or null throws rather than
            // converting.
            ProtoWriter.WriteUInt32((uint)value, dest);
        }
    }
}
