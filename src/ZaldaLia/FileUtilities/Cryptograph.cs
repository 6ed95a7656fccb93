using System;
using System.Text;

namespace ZaldaLia.FileUtilities
{
	/// <summary>
	/// The game's encoding of its own save and config files (RYUtilities.SaveToFileNew and
	/// LoadFromFileNew). eXOR is a repeating-key XOR, so Decrypt is the same operation as Encrypt:
	/// what is saved reads back byte for byte. eNone leaves the bytes as they are. The other
	/// types are not used by the game and are refused.
	/// </summary>
	public static class Cryptograph
	{
		private static readonly byte[] kXORKey = Encoding.UTF8.GetBytes("RYFantasticChefsSave");

		public static byte[] Encrypt(byte[] inData, EncryptionType inType)
		{
			return Transform(inData, inType);
		}

		public static byte[] Decrypt(byte[] inData, EncryptionType inType)
		{
			return Transform(inData, inType);
		}

		private static byte[] Transform(byte[] inData, EncryptionType inType)
		{
			if (inData == null || inType == EncryptionType.eNone)
				return inData;
			if (inType != EncryptionType.eXOR)
				throw new NotSupportedException("Cryptograph: " + inType + " is not a save-file encoding");
			byte[] result = new byte[inData.Length];
			for (int i = 0; i < inData.Length; i++)
				result[i] = (byte)(inData[i] ^ kXORKey[i % kXORKey.Length]);
			return result;
		}
	}
}
