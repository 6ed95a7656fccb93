// Stand-in for Unity.IO.Compression's OutputBuffer: writes deflate output into a byte array, bits least significant first and 16-bit values low byte first, for CopyEncoder (in the game's tree).
using System;

namespace Unity.IO.Compression
{
	public class OutputBuffer
	{
		readonly byte[] output;
		int position;
		uint bitBuf;
		int bitCount;

		public OutputBuffer(byte[] output)
		{
			this.output = output;
		}

		public int FreeBytes { get { return output.Length - position; } }

		// Bytes the bits not yet written will take.
		public int BitsInBuffer { get { return (bitCount + 7) / 8; } }

		public void WriteBits(int n, uint bits)
		{
			bitBuf |= bits << bitCount;
			bitCount += n;
			while (bitCount >= 8)
			{
				output[position++] = (byte)bitBuf;
				bitBuf >>= 8;
				bitCount -= 8;
			}
		}

		// Pads the last partial byte with zero bits, so that what follows starts on a byte boundary.
		public void FlushBits()
		{
			if (bitCount > 0)
				WriteBits(8 - bitCount, 0);
		}

		public void WriteUInt16(ushort value)
		{
			WriteBits(16, value);
		}

		public void WriteBytes(byte[] bytes, int offset, int count)
		{
			if (bitCount == 0)
			{
				Array.Copy(bytes, offset, output, position, count);
				position += count;
			}
			else
			{
				for (int i = 0; i < count; i++)
					WriteBits(8, bytes[offset + i]);
			}
		}
	}
}
