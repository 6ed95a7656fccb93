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
		object value;
		Id = inData.TryGetValue("id", out value) ? Convert.ToUInt16(value) : (ushort)0;
		AnnoucementType = inData.TryGetValue("type", out value) ? (AnnouncementType)Convert.ToInt32(value) : AnnouncementType.eNone;
	}
}
