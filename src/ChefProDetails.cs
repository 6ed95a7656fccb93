/*
 * Plain data holder pairing an id with upLevel, evoLevel and thresholudLevel values.
 */
using UnityEngine;
using UnityEngine.UI;
using Spine.Unity;
using DG.Tweening;
using TMPro;
using UnityEngine.EventSystems;
using Debug = UnityEngine.Debug;
using Almevia;

internal class ChefProDetails
{
    public int upLevel;
    public int evoLevel;
    public int id;
    public int thresholudLevel;

    /// <summary>
    /// The third argument, reh, fills thresholudLevel and id comes last, so positional callers must
    /// follow this order.
    /// </summary>
    public ChefProDetails(int up, int ev, int reh, int id)
    {
        upLevel = up;
        evoLevel = ev;
        this.id = id;
        thresholudLevel = reh;
    }
}
