/*
 * Pluggable services for the clan system: save-data persistence, byte compression, JSON
 * serialization and a session token whose expiry is given in minutes.
 */
namespace ZaldaLia.ClanSystem
{
	public interface IClanDataHandler
	{
		void Save(ClanSaveData dataToSave);

		ClanSaveData Load();
	}

	public interface ICompression
	{
		byte[] Compress(byte[] input);

		byte[] Decompress(byte[] output);
	}

	public interface IJsonWrapper
	{
		string Serialize<T>(T inObj);

		T Deserialize<T>(string s);
	}

	public interface ISessionToken
	{
		string Token { get; }

		int ExpiryDurationInMinutes { get; }
	}
}
