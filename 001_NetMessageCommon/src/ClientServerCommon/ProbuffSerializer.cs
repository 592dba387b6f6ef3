/*
 * Wraps protobuf-net to turn a payload into bytes and back; T decides the type produced on
 * deserialization and lets ProbuffRegister tell registered instances apart by their generic type.
 */
using ProtoBuf;
using System.IO;

namespace ClientServerCommon
{
    public class ProbuffSerializer<T> : IProbuffSerializer
    {
        public byte[] serialize(object message)
        {
            MemoryStream stream = new MemoryStream();

            Serializer.Serialize(stream, message);

            stream.Position = 0;

            var byteArray = stream.ToArray();


            return byteArray;
        }
    }

    public class ProbuffDeserializer<T> : IProbuffDeserializer
    {
        public object deserialize(byte[] bytes)
        {
            T t = Serializer.Deserialize<T>(new MemoryStream(bytes) { Position = 0 });
            return t;
        }
    }
}
