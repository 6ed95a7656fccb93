using UnityEngine;

/// <summary>
/// One crew icon the player can pick: its id (what the crew server stores) and its two layers.
/// </summary>
[System.Serializable]
public class ChefCrewIcon
{
	public int m_iconId;
	public Sprite m_iconImageBase;
	public Sprite m_iconImageInner;
}
