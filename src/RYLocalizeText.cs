/*
 * On each enable, fills the sibling TextMeshProUGUI with the localized string for mLocalizedKey.
 */
using UnityEngine;
using TMPro;

public class RYLocalizeText : MonoBehaviour {

    [SerializeField]
    string mLocalizedKey = string.Empty;

    private void OnEnable()
    {
        GetComponent<TextMeshProUGUI>().SetText(RYLocalizationManager.SharedInstance().getLocalizedString(mLocalizedKey));
    }

}
