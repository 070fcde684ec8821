/*
 * Test helpers: Bytes wraps bytes in a MemoryStream read from the start, and Written writes an
 * IBinaryData into a fresh stream and returns its bytes.
 */
using System.IO;
using Tormera.Data.Binary;

namespace Tormera.Data.Binary.Tests
{
    internal static class Wire
    {
        public static MemoryStream Bytes(params byte[] bytes)
        {
            return new MemoryStream(bytes);
        }

        public static byte[] Written(IBinaryData data)
        {
            var output = new MemoryStream();
            data.Write(output);
            return output.ToArray();
        }
    }
}
