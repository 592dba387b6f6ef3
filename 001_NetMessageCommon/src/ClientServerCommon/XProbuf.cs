/*
 * Declares paired contracts that turn a message object into bytes and back.
 */
namespace ClientServerCommon
{
    public interface IProbuffSerializer
    {
        byte[] serialize(object message);
    }
    public interface IProbuffDeserializer
    {
        object deserialize(byte[] bytes);
    }
};
