/*
 * Converts floats to and from raw bytes with BitConverter, four bytes per float in the machine's
 * byte order, with arrays packed end to end.
 */
using System;
using System.Collections.Generic;

namespace DataModel
{
    public static class Extensions
    {
        public static byte[] ToByteArray(this float f)
        {
            return BitConverter.GetBytes(f);
        }

        public static float FromByteArray(this byte[] inputs)
        {
            // Reads the first four bytes; fewer than four throws.
            return BitConverter.ToSingle(inputs, 0);
        }

        public static byte[] ToFloatBlob(this float[] inputs)
        {
            var results = new List<byte>();

            foreach (float f in inputs)
            {
                foreach (byte b in f.ToByteArray())
                {
                    results.Add(b);
                }
            }

            return results.ToArray();
        }

        public static float[] FromFloatBlob(this byte[] inputs)
        {
            // Integer division drops trailing bytes; for example, 9 bytes give 2 floats and the
            // last byte is ignored.
            var count = inputs.Length / 4;

            var floatList = new List<float>();

            for (int i = 0; i < count; i++)
            {
                var bytes = new byte[4];
                for (int j = 0; j < 4; j++)
                {
                    bytes[j] = inputs[i * 4 + j];
                }
                floatList.Add(bytes.FromByteArray());
            }

            return floatList.ToArray();
        }
    }
}
