/*
 * Computes the standard CRC-32 of a byte array, using a 256-entry lookup table built once in the
 * constructor from the reflected polynomial 0xEDB88320.
 */
using System;
using UnityEngine;

public class RYChecksumGenerator : MonoBehaviour
{

    private uint[] table;

    public RYChecksumGenerator()
    {
        uint poly = 0xEDB88320;
        table = new uint[256];
        uint temp = 0;
        for (uint i = 0; i < table.Length; ++i)
        {
            temp = i;
            for (int j = 8; j > 0; --j)
            {
                if ((temp & 1) == 1)
                {
                    temp = (uint)((temp >> 1) ^ poly);
                }
                else
                {
                    temp >>= 1;
                }
            }
            table[i] = temp;
        }
    }
    public uint ComputeChecksum(byte[] bytes)
    {
        // The value starts at all ones and is inverted at the end, so an empty array yields 0.
        uint crc = 0xffffffff;
        for (int i = 0; i < bytes.Length; ++i)
        {
            byte index = (byte)(((crc) & 0xff) ^ bytes[i]);
            crc = (uint)((crc >> 8) ^ table[index]);
        }
        return ~crc;
    }

    /// <summary>
    /// BitConverter.GetBytes follows the machine's byte order, so on little-endian hardware the low
    /// byte comes first in the text.
    /// </summary>
    public string ComputeChecksumBytes(byte[] bytes)
    {
        // This returns the checksum bytes as hyphen-separated hex text.
        return BitConverter.ToString(BitConverter.GetBytes(ComputeChecksum(bytes)));
    }
}
