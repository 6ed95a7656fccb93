/*
 * Lazily created singleton that loads sprites from Resources by SpriteIds and caches them by
 * integer id. GetSpriteOfID returns the cached sprite, or loads "Sprites/" plus the enum name, so
 * id 21 loads "Sprites/row_booster".
 */
using System.Collections.Generic;
using UnityEngine;
using Almevia;

public class RYSpriteUtility : MonoBehaviour
{

#region Vars

/// <summary>
/// The values are the cache's integer keys, and the names are the file names under
/// Resources/Sprites.
/// </summary>
public enum SpriteIds {
    row_booster=21, 
    brown_platform=31,
    red_platform=32,
    green_platform=33,
    pink_platform=34,
    yellow_platform=35,
    credit_image=42,
    lives=43,
    stars=44,
    goldbar=45,
    no_network=46,
    quit_image=47,

}

    #region STATIC_FIELDS
    private static RYSpriteUtility m_GlobalRef = null;
    #endregion STATIC_FIELDS

    #region PRIVATE_FIELDS
   
    private Dictionary<int, Sprite > m_spriteDict = new Dictionary<int, Sprite>();

    #endregion

#endregion
     

#region Private Funcitons

    private void Awake()
    {
        m_GlobalRef = this;
    }

#region Load Sprite 

    /// <summary>
    /// Runs only after a cache miss, so Add never meets a duplicate key. A failed load is cached as
    /// null, so later calls return null without trying again. An int with no enum member turns into
    /// its digits, so 99 loads "Sprites/99".
    /// </summary>
    Sprite LoadSpriteOfId(int spriteId)
    {
        Sprite sprite = null;

        SpriteIds spriteIdEnum = (SpriteIds)spriteId;
        string spritePath = "Sprites/" + spriteIdEnum.ToString();
        sprite = LoadSprite(spritePath);

        m_spriteDict.Add(spriteId, sprite);

        return sprite;
    }

    Sprite LoadSprite(string path)
    {
        try
        {
            Sprite sprite = Resources.Load<Sprite>(path);
            return sprite;
        }
        catch
        {
            return null;
        }
    }


#region Unload Sprites

    /// <summary>
    /// Releases the asset and drops its key, so the next request loads it again.
    /// </summary>
    void UnloadSpriteOdID(int spriteId)
    {
        if (m_spriteDict.ContainsKey(spriteId))
        {
            Resources.UnloadAsset(m_spriteDict[spriteId]);
            m_spriteDict.Remove(spriteId);
        }
    }

#endregion

#endregion

#endregion


#region PUBLIC_METHODS

    /// <summary>
    /// Creates a "SpriteUtility" object under the utility controller on first use; Awake also
    /// records the instance.
    /// </summary>
    public static RYSpriteUtility SharedInstance()
    {
        if (m_GlobalRef == null)
        {
            GameObject controller = RYUtilityManagerController.GetController();

            GameObject ob = new GameObject("SpriteUtility");
            ob.transform.parent = controller.transform;

            m_GlobalRef = ob.AddComponent<RYSpriteUtility>();
        }

        return m_GlobalRef;
    }

    public Sprite GetSpriteOfID(int spriteId)
    {
        if (m_spriteDict.ContainsKey(spriteId))
        {
            return m_spriteDict[spriteId];
        }

        
        return LoadSpriteOfId(spriteId);
    }

    public Sprite GetSpriteOfID(SpriteIds spriteId)
    {
        if (m_spriteDict.ContainsKey((int)spriteId) )
        {
            return m_spriteDict[(int)spriteId];
        }


        return LoadSpriteOfId((int)spriteId);
    }

#endregion
}
