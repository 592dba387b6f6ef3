/*
 * Sends a Uri as its absolute text: Write passes AbsoluteUri to the inner Tail serializer, and
 * Read takes a string back from Tail and builds a Uri from it.
 */
using System;
using ProtoBuf.Meta;

namespace ProtoBuf.Serializers
{
    internal sealed class UriDecorator : ProtoDecoratorBase
    {
        private static readonly Type expectedType = typeof(Uri);

        public UriDecorator(TypeModel model, IProtoSerializer tail) : base(tail)
        {
        }

        public override Type ExpectedType { get { return expectedType; } }

        public override bool RequiresOldValue { get { return false; } }

        public override bool ReturnsValue { get { return true; } }

        public override void Write(object value, ProtoWriter dest)
        {
            Tail.Write(((Uri)value).AbsoluteUri, dest);
        }

        public override object Read(object value, ProtoReader source)
        {
            Helpers.DebugAssert(value == null);
            string text = (string)Tail.Read(null, source);
            // Empty text reads back as null; text that is not an absolute URI makes the Uri
            // constructor throw.
            return text.Length == 0 ? null : new Uri(text);
        }
    }
}
