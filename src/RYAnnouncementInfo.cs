using System;
using System.Collections.Generic;
using Almevia;

/// <summary>
/// One post of the announcements (news) screen, as the server sends it: { "id", "type"
/// (AnnouncementType), ... }.
/// </summary>
public class RYAnnouncementInfo
{
	public ushort Id { get; private set; }
	public AnnouncementType AnnoucementType { get; private set; }

	public RYAnnouncementInfo(Dictionary<string, object> inData)
	{
		Id = Convert.ToUInt16(RYConfigManager.Get(inData, "id") ?? 0);
		AnnoucementType = (AnnouncementType)Convert.ToInt32(RYConfigManager.Get(inData, "type") ?? AnnouncementType.eNone);
	}
}
