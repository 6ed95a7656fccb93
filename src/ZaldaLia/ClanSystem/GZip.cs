/*
 * Implements ICompression with the framework's GZip streams. Compress writes the whole input
 * through a GZipStream into a MemoryStream and returns its bytes. Decompress reads a GZipStream
 * over the input in chunks into a MemoryStream until Read returns zero.
 */
using System;
using System.IO;
using System.IO.Compression;

namespace ZaldaLia.ClanSystem
{
    public class GZip : ICompression
    {
        public GZip()
        {
        }

        public Byte[] Decompress(Byte[] inCompressedBytes)
        {
            using (GZipStream gZipStream = new GZipStream(new MemoryStream(inCompressedBytes), CompressionMode.Decompress))
            {
                // Chunk size is the compressed length plus one, so it is at least one byte even
                // for empty input; larger output just takes more reads.
                int size = inCompressedBytes.Length + 1;
                var buffer = new byte[size];
                using (var memory = new MemoryStream())
                {
                    int count;
                    do
                    {
                        count = gZipStream.Read(buffer, 0, size);
                        if (count > 0)
                        {
                            memory.Write(buffer, 0, count);
                        }
                    } while (count > 0);
                    Byte[] decompressedBytes = memory.ToArray();
                    return decompressedBytes;
                }
            }
        }

        public byte[] Compress(byte[] inDecompressedBytes)
        {
            byte[] compressedByte = inDecompressedBytes;

            MemoryStream memoryStream = new MemoryStream();
            // leaveOpen true keeps memoryStream usable after disposal, and disposing the
            // GZipStream first flushes the gzip trailer into it.
            using (GZipStream gZipStream = new GZipStream(memoryStream, CompressionMode.Compress, true))
            {
                gZipStream.Write(compressedByte, 0, compressedByte.Length);
            }
            // Rewinds so the compressed bytes are copied from the start.
            memoryStream.Position = 0;
            byte[] inCompressedBytes = new byte[memoryStream.Length];

            memoryStream.Read(inCompressedBytes, 0, inCompressedBytes.Length);
            return inCompressedBytes;
        }
    }
}
