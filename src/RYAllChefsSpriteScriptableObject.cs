using Almevia;
using UnityEngine;

/// <summary>
/// The portrait of every chef, loaded from Resources ("Chef_Sprites/All_Chef_Sprites").
/// </summary>
public class RYAllChefsSpriteScriptableObject : ScriptableObject
{
	[System.Serializable]
	public class ChefSprite
	{
		public ChefType m_chefType;
		public Sprite m_sprite;
	}

	public ChefSprite[] m_chefSprites;

	/// <summary>
	/// Null for a chef without a portrait.
	/// </summary>
	public Sprite GetSpriteForChef(ChefType inChef)
	{
		if (m_chefSprites != null)
		{
			for (int i = 0; i < m_chefSprites.Length; i++)
			{
				if (m_chefSprites[i].m_chefType == inChef)
				{
					return m_chefSprites[i].m_sprite;
				}
			}
		}
		return null;
	}
}
