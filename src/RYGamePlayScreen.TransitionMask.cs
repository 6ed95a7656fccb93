using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public partial class RYGamePlayScreen : Almevia.UserInterface.RYUserInterface
{
    /// <summary>
    /// The full skip button's picture, shown with the skip text during a cut scene.
    /// </summary>
    [SerializeField]
    Image m_FullSkipBtnSprite;

    /// <summary>
    /// Once the TV has switched off, its mask over the grid goes.
    /// </summary>
    IEnumerator HideTransitionMask()
    {
        yield return null;
        m_TvMaskParent.SetActive(false);
        for (int i = 0; i < m_MaskGridImg.Length; i++)
        {
            m_MaskGridImg[i].gameObject.SetActive(false);
        }
    }
}
