using Newtonsoft.Json;
using ZaldaLia.ClanSystem;

/// <summary>
/// Keeps the clan system's ClanSaveData in the game's user details, as JSON under
/// clan_data/cur_clan_info, and passes the crew id on to the volatile user data.
/// </summary>
public class RYChefCrewDataHandler : IClanDataHandler
{
	/// <summary>
	/// Null clears the saved crew data, as when the player leaves the crew.
	/// </summary>
	public void Save(ClanSaveData dataToSave)
	{
		string json = (dataToSave == null) ? string.Empty : JsonConvert.SerializeObject(dataToSave);
		RYUserConfigManager.SharedInstance().SaveCrewData(json);
		RYUserConfigManager.SharedInstance().UpdateCustomDataFields(dataToSave == null ? null : dataToSave.ClanId,
			dataToSave == null ? null : dataToSave.PlayerId);
	}

	/// <summary>
	/// Null when nothing was saved yet.
	/// </summary>
	public ClanSaveData Load()
	{
		string json = RYUserConfigManager.SharedInstance().GetSavedCrewData();
		return string.IsNullOrEmpty(json) ? null : JsonConvert.DeserializeObject<ClanSaveData>(json);
	}
}
