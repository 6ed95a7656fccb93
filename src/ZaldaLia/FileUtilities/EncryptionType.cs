/*
 * Encoding applied to a file, with eNone as the zero default.
 */
namespace ZaldaLia.FileUtilities
{
	public enum EncryptionType
	{
		eNone,
		eXOR,
		eCRC32,
		eD3Encoding
	}
}
