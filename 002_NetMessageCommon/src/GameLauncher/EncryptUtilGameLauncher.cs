/*
 * Stands in for the launcher's decoder of an encoded game library (GameApp.bytes). The real
 * encoding is not part of this project, so no encoding is recognised: hasEncode is always false
 * and the bytes pass on unchanged.
 */
namespace JALVEDORLog
{
    public static class EncryptUtilGameLauncher
    {
        public static bool hasEncode(byte[] bytes, out int version)
        {
            version = 0;
            return false;
        }

        public static byte[] decode(byte[] bytes)
        {
            return bytes;
        }
    }
}
