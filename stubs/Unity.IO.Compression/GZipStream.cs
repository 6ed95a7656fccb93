// Stand-in for Unity.IO.Compression's GZipStream and CompressionMode: gzip through System.IO.Compression.
using System.IO;

namespace Unity.IO.Compression
{
	// The same values as System.IO.Compression.CompressionMode.
	public enum CompressionMode { Decompress = 0, Compress = 1 }

	public class GZipStream : System.IO.Compression.GZipStream
	{
		public GZipStream(Stream stream, CompressionMode mode) : base(stream, (System.IO.Compression.CompressionMode)mode) { }

		public GZipStream(Stream stream, CompressionMode mode, bool leaveOpen) : base(stream, (System.IO.Compression.CompressionMode)mode, leaveOpen) { }
	}
}
