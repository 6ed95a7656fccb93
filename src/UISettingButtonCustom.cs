/*
 * A pause button: on pointer release with a non-null event and an assigned gameplay screen, it
 * calls OnPauseClicked, while pointer down does nothing.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class UISettingButtonCustom : MonoBehaviour, IPointerDownHandler, IPointerUpHandler
{
    [SerializeField] private RYGamePlayScreen mGamePlayScreen;

    public void OnPointerDown(PointerEventData eventData)
    {
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        if (eventData != null && mGamePlayScreen != null)
        {
            mGamePlayScreen.OnPauseClicked();
        }
    }
}
