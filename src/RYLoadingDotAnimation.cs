/*
 * Animates a localized loading label by revealing its last characters one by one every 0.4 s, with
 * an optional percentage. Update starts a coroutine whenever none is pending, as marked by
 * mTriggerAnimation. The coroutine waits, sets TMP's maxVisibleCharacters, then clears the flag so
 * the next frame starts another step. OnEnable always rebuilds the text and the character count,
 * while SetLoadingPrecentage rebuilds them only when the percentage setting changes.
 */
using UnityEngine;
using System.Collections;
using TMPro;

public class RYLoadingDotAnimation : MonoBehaviour
{
    TMP_Text m_textMeshPro;
    bool mTriggerAnimation = false;	
    string localizedString;
    int totalVisibleCharacters;
    int counter = 4;
    string dots = "...";
    [SerializeField] bool mShowLoadingPrecentage = false;

    public  void SetLoadingPrecentage(bool val)
    {
        // OnEnable copies this flag from the same player setting, so calls from Update do nothing
        // unless that setting changes while the label is enabled.
        if (mShowLoadingPrecentage != val)
        {
            mShowLoadingPrecentage = val;
            mTriggerAnimation = false;

            m_textMeshPro = GetComponent < TMP_Text>();
            localizedString = RYLocalizationManager.SharedInstance().getLocalizedString("loading");
            if (RYGamePlayer.SharedInstance().ShowLoadingPercentage)
            {
                m_textMeshPro.text = string.Format("{0} {1} {2}",localizedString,"<size=32>(0%)</size>",dots);
            }
            else
            {
                m_textMeshPro.text = string.Format("{0}{1}", localizedString,dots);
            }

            // Forces TMP to lay out the new text now, so textInfo.characterCount matches it before
            // it is read.
            m_textMeshPro.ForceMeshUpdate();
            if (mShowLoadingPrecentage)
            {
                totalVisibleCharacters = m_textMeshPro.textInfo.characterCount + 2;
            }
            else
            {
                totalVisibleCharacters = m_textMeshPro.textInfo.characterCount;
            }
        }
    }
    void OnEnable()
	{		
		mShowLoadingPrecentage = RYGamePlayer.SharedInstance().ShowLoadingPercentage;
        mTriggerAnimation = false;
        
        m_textMeshPro = GetComponent<TMP_Text>();
        localizedString = RYLocalizationManager.SharedInstance().getLocalizedString("loading");
        if (RYGamePlayer.SharedInstance().ShowLoadingPercentage)
        {   m_textMeshPro.text = string.Format("{0} {1} {2}", localizedString, "<size=32>(0%)</size>", dots); }
        else
        {   m_textMeshPro.text = string.Format("{0}{1}", localizedString, dots); }

        m_textMeshPro.ForceMeshUpdate();
        if (mShowLoadingPrecentage)
        { totalVisibleCharacters = m_textMeshPro.textInfo.characterCount + 2; }
        else
        { totalVisibleCharacters = m_textMeshPro.textInfo.characterCount; }
	}

    public void UpdateLoadingText( float percentage )
    {
        SetLoadingPrecentage(RYGamePlayer.SharedInstance().ShowLoadingPercentage);

        if (RYGamePlayer.SharedInstance().ShowLoadingPercentage && m_textMeshPro != null)
        {
            // Replaces only the text; totalVisibleCharacters keeps the count from the last
            // rebuild.
            m_textMeshPro.text = string.Format("{0} {1} {2}", localizedString,"<size=32>("+percentage+"%)</size>", "...");
        }
    }

    void Update()
	{
        if (!mTriggerAnimation)
		{
            SetLoadingPrecentage(RYGamePlayer.SharedInstance().ShowLoadingPercentage);
            StartCoroutine(AnimateTextNewAproch());			
		}
	}

	IEnumerator AnimateTextNewAproch()
	{
        mTriggerAnimation = true;
		// Keeps counter in 0 to 3, so its starting value of 4 becomes 0 on the first step.
		counter = counter % 4;

		yield return new WaitForSeconds(0.4f);

		// With a total of 10, successive steps show 7, 8, 9 and 10 characters, hiding the last
		// three, then two, then one, then none.
		m_textMeshPro.maxVisibleCharacters = totalVisibleCharacters + counter - 3;
		counter++;
		mTriggerAnimation=false;
	}

    void OnDisable()
    {
        // Clearing the flag lets Update start a fresh cycle after re-enabling, even if a pending
        // coroutine never reached the line that resets it.
        mTriggerAnimation = false;
    }
}
