namespace Unity.IO.Compression {
	#region USING DIRECTIVES

	using System;

	#endregion

	/// <summary>This class does the no compression compression as described in the deflate specification:
	///     uncompressed "stored" block format:
	///     3bit header = [ bfinal | 0 | 0 ]
	///     5 bits of padding,
	///     2 bytes for length,
	///     2 bytes for complement of length,
	///     followed by the uncompressed bytes.
	/// </summary>
	internal class CopyEncoder {

		/// <summary>
		/// Bytes reserved for the block header and the len and nlen fields.
		/// </summary>
		private const int PaddingSize = 5;
		/// <summary>
		/// A stored block's length field is 16 bits, so one block carries at most 65536 minus the
		/// padding, 65531 bytes.
		/// </summary>
		private const int MaxUncompressedBlockSize = 65536;

		// bis - current partial block
		// compressedData - compressed output
		public void GetBlock(DeflateInput input, OutputBuffer output, bool isFinal) {
			// guaranteed to have space to write 3 bits and at least 5 bytes after flushing bis, No bytes consumed
			// From the RFC:
			// Each uncompressed block (with BTYPE=00) contains an integral number of
			// bytes, so no padding is required.
			// So flush the bits now
			// the stored bytes plus the padding fit in the maximum block size of 65536
			int size = 0;
			if (input != null) {
				//not doing this causes a 0.01 reduction in compression ratios
				size = System.Math.Min(input.Count, output.FreeBytes - PaddingSize - output.BitsInBuffer);
				if (size > MaxUncompressedBlockSize - PaddingSize) {
					size = MaxUncompressedBlockSize - PaddingSize;
				}
			}
			if (isFinal) {
				output.WriteBits(3, 1);
			} else {
				output.WriteBits(3, 0);
			}
			// Stored data must start on a byte boundary, so the remaining header bits are padded
			// out before the length.
			output.FlushBits();
			WriteLenNLen((UInt16)size, output);
			if (input != null && size > 0) {
				// check for the case where somebody tried to just call Flush() persistently or it read the particularly odd empty input.
				// Will not modify buffer if size = 0.
				output.WriteBytes(input.Buffer, input.StartIndex, size);
				input.ConsumeBytes(size);
			}
		}

		// write len and nlen
		private void WriteLenNLen(UInt16 len, OutputBuffer output) {
			output.WriteUInt16(len);
			// nlen is the one's complement of len, e.g. len 5 (0x0005) gives 0xFFFA, so a decoder
			// can check the length.
			UInt16 complement = (UInt16)~len;
			output.WriteUInt16(complement);
		}
	}
}
