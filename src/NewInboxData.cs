using Almevia;

/// <summary>
/// One entry of the new inbox: how many of which item, from which source, with its text and
/// message id, and for crew help the cached crew message it came with.
/// </summary>
public class NewInboxData
{
	public NewInboxData(int inItemCount, string inItemDesc, NewInboxItemSourceEnum inItemSource, NewInboxItemType inItemType, string inMessageId)
	{
		ITEM_COUNT = inItemCount;
		ITEM_DESC = inItemDesc;
		ITEM_SOURCE = inItemSource;
		ITEM_TYPE = inItemType;
		MESSAGE_ID = inMessageId;
	}

	public int ITEM_COUNT { get; private set; }
	public string ITEM_DESC { get; private set; }
	public NewInboxItemSourceEnum ITEM_SOURCE { get; private set; }
	public NewInboxItemType ITEM_TYPE { get; private set; }
	public string MESSAGE_ID { get; private set; }
	public RYCrewHelpMessagePooling.CrewHelpedRequest CREW_MESSAGE { get; set; }
}
