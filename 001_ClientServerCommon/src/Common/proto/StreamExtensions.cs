using System;
using System.IO;

namespace Common
{
    /// <summary>Length-prefixed blocks on a stream: a 4-byte little-endian length, then the bytes.</summary>
    public static class StreamExtensions
    {
        public static void WriteWithLengthPrefix(this Stream stream, byte[] data)
        {
            stream.Write(BitConverter.GetBytes(data.Length), 0, 4);
            stream.Write(data, 0, data.Length);
            stream.Flush();
        }

        public static int ReadLengthPrefix(this Stream stream)
        {
            return stream.ReadInt();
        }

        /// <summary>A 4-byte little-endian int at the stream's position (as BitConverter.GetBytes wrote it).</summary>
        public static int ReadInt(this Stream stream)
        {
            var bytes = new byte[4];
            stream.ReadExactly(bytes, 0, bytes.Length);
            return BitConverter.ToInt32(bytes, 0);
        }

        /// <summary>A 2-byte little-endian ushort at the stream's position.</summary>
        public static ushort ReadUshort(this Stream stream)
        {
            var bytes = new byte[2];
            stream.ReadExactly(bytes, 0, bytes.Length);
            return BitConverter.ToUInt16(bytes, 0);
        }

        /// <summary>Reads the stream to its end, <paramref name="chunkSize"/> bytes at a time; more than
        /// <paramref name="maxLength"/> bytes is an error.</summary>
        public static byte[] ReadBytesByChunks(this Stream stream, int chunkSize, int maxLength)
        {
            using (var result = new MemoryStream())
            {
                var buffer = new byte[Math.Max(1, chunkSize)];
                int length;
                while ((length = stream.Read(buffer, 0, buffer.Length)) > 0)
                {
                    if (result.Length + length > maxLength)
                        throw new InvalidDataException("More than " + maxLength + " bytes in the stream");
                    result.Write(buffer, 0, length);
                }

                return result.ToArray();
            }
        }
    }
}
