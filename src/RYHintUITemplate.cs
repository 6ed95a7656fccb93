/*
 * Holds references to the parts of the hint screen. OnEnable hides HintScreenDisableButton each
 * time the template becomes active, and TryAgainClick shows or hides the bulb, description text,
 * tips object and background together.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using Almevia;
using TextFx;
using TMPro;

public class RYHintUITemplate : MonoBehaviour
{
    public Image mChefimage;
    public RectTransform mBulbImage;
    public Image mBulbImageImage;
    public Transform mIngredientHintHolder;
    public Image mBgHolder;
    public TextMeshProUGUI mDescriptionText;
    public TextFxTextMeshProUGUI mDescriptionTextFx;
    public GameObject HintScreenDisableButton; //to prevent double tap when showing hint screen

    public GameObject m_tipsTextsObject;

    public void OnEnable()
    {
        if (HintScreenDisableButton != null)
        {
            // The null check lets the template work without this button assigned.
            HintScreenDisableButton.SetActive(false);
        }
    }

    public void DisableHintTemplate()
    {
    }

    public void TryAgainClick(bool isFromTryAgain)
    {
        // True hides these four elements and false shows them again; the chef image and ingredient
        // holder are left as they are.
        if (isFromTryAgain)
        {
            mBulbImage.gameObject.SetActive(false);
            mDescriptionText.gameObject.SetActive(false);
            m_tipsTextsObject.SetActive(false);
            mBgHolder.enabled = false;
        }
        else
        {
            mBulbImage.gameObject.SetActive(true);
            mDescriptionText.gameObject.SetActive(true);
            m_tipsTextsObject.SetActive(true);
            mBgHolder.enabled = true;
        }
    }
}
