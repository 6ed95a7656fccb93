/*
 * Contract for turning byte arrays into compressed form and back.
 */
namespace ZaldaLia.ClanSystem
{
    public interface ICompression
    {
        byte[] Decompress(byte[] inCompressedBytes);

        byte[] Compress(byte[] inDecompressedBytes);
    }
}
