// Stand-in for Unity.IO.Compression's DeflateInput: a window on the bytes still to be compressed, which CopyEncoder (in the game's tree) reads.
namespace Unity.IO.Compression
{
	public class DeflateInput
	{
		public byte[] Buffer { get; set; }
		public int StartIndex { get; set; }
		public int Count { get; set; }

		public void ConsumeBytes(int n)
		{
			StartIndex += n;
			Count -= n;
		}
	}
}
