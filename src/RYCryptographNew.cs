using ZaldaLia.FileUtilities;

/// <summary>
/// Reads a persistent file whose encoding the preference file does not record (RYUtilities
/// only records type 2, eXOR, when it saves). Such a file is either plain JSON, as written by
/// hand or by a tool, or a save whose preference entry was lost, which is in the game's eXOR
/// encoding. RYUtilities saves the result again, so the file is eXOR from then on.
/// </summary>
public static class RYCryptographNew
{
	public static byte[] Decrypt(byte[] inData, string inFileName)
	{
		if (inData == null || inData.Length == 0)
			return inData;
		// JSON text starts with '{' or '['; eXOR'd JSON never does, since the key's first byte
		// changes it.
		if (inData[0] == (byte)'{' || inData[0] == (byte)'[')
			return inData;
		return Cryptograph.Decrypt(inData, EncryptionType.eXOR);
	}
}
