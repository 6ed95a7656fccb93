/*
 * ScriptableObject asset, created from the editor's Create menu, that holds arrays of item
 * positions, sprites for the top, center and base layers and for items, and item animator
 * controllers.
 */
using UnityEngine;
using DG.Tweening;

using Facebook.Unity;
using UnityEngine.Networking;
using Almevia;


[CreateAssetMenu(menuName = "Apliance Data Detail", order = 3, fileName = "ApplianceDetails")]
public class RYEnvtScriptableHolder : ScriptableObject
{
    #region PROPERTIES
    [Header("--ApplianceDetails--")]
    public Transform[] m_ItemPossition;
    public Sprite[] m_Appliances_top_Sprite, m_Appliances_center_Sprite, m_Appliances_base_Sprite;
    public Sprite[] m_Items_Sprite;
    public RuntimeAnimatorController[] m_ItemAnimationController;
    #endregion
}
