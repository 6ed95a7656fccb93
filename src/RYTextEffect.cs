/*
 * Shows a pooled floating text banner with a particle burst. displayEffect sets the text and sizes
 * the burst to it, and playEffect may play a voice clip before starting the burst. The text then
 * fades in while rising to a fixed line, holds, and flies up while fading out, after which
 * onAnimationComplete frees it. DOMoveZ tweens to the object's current z act only as timers.
 */
using System.Collections ;
using System.Collections.Generic ;
using DG.Tweening;
using UnityEngine ;
using TMPro;
using Almevia ;

public class RYTextEffect : MonoBehaviour
{
    bool isInUse = false;

    [SerializeField]
    private TextMeshPro m_effectText;
    [SerializeField]
    private ParticleSystem m_effectBlast;

    [SerializeField]
    private TextContainer m_textContainer;

    public bool isAvailable()
    {
        return !isInUse;
    }

    /// <summary>
    /// Visible camera width in world units, minus 0.5. Orthographic size 5 on a 1080×1920 screen
    /// gives 10 × 1080 / 1920 = 5.625, so 5.125.
    /// </summary>
    public void Awake()
    {
        float width = Camera.main.orthographicSize * 2.0f * Screen.width / Screen.height;
        width -= 0.5f;

        if ( m_textContainer!=null)
        {
            m_textContainer.width = width;
            transform.position = Vector2.zero;
        }
    }


    /// <summary>
    /// The incoming y is replaced by -5, so the text always starts below its resting line at -1.65.
    /// </summary>
    public void displayEffect( string s, Vector3 pos, AudioClips soundToPlay )
    {
        gameObject.SetActive(true);
        pos.y = -5.0f;
        isInUse = true;
        m_effectText.text = s;
        m_effectText.alpha = 0;
        m_effectText.gameObject.transform.localPosition =  pos;
        RYLocalizationManager.SharedInstance().SetTextMat(m_effectText, FontMatType.eTextEffect);

        ParticleSystem.ShapeModule shape = m_effectBlast.shape;
        int length = s.Length;

        // Burst width grows with text length: "Tasty!" (6 characters) gets 3, and 10 or more
        // characters get 5.5.
        Vector3 scale = new Vector3(1.0f, 0.07f, 0.3f);
        if (length < 6)
            scale = new Vector3(2.0f, 0.07f, 0.3f);
        else if (length < 8)
            scale = new Vector3(3.0f, 0.07f, 0.3f);
        else if(length< 10)
            scale = new Vector3(4.0f, 0.07f, 0.3f);
        else
            scale = new Vector3(5.5f, 0.07f, 0.3f);

        shape.scale = scale;

        shape.enabled = false;
        shape.enabled = true;

        StartCoroutine(playEffect(soundToPlay));
    }

IEnumerator playEffect( AudioClips soundToPlay)
    {
        yield return new WaitForSeconds(0f);

        // The voice clip plays only in English and while goals are not cleared, 0.3 s after the
        // burst starts.
        if (RYLocalizationManager.SharedInstance().CURRENT_LANGUAGE == Almevia.Languages.eEnglish && RYGamePlayer.SharedInstance().isGoalCleared() == false)
        {
            transform.DOMoveZ(transform.position.z, 0.3f)
            .OnComplete(() =>
                {
                    AudioClips clip = soundToPlay;
                    RYSoundManager.SharedInstance().PlaySFX(clip, false);
                }
            );
        }

        
        m_effectBlast.Play();
        PerformEntryAnimation();
    }

    void PerformEntryAnimation()
    {
        float moveAmount = 0.5f;
        Vector3 destinationPos = m_effectText.gameObject.transform.localPosition;
        m_effectText.DOFade(1.0f, 0.3f).OnComplete( ExitAnimationWithDelay );

        destinationPos.y = -1.65f;
        m_effectText.gameObject.transform.DOLocalMove(destinationPos, 0.6f).SetEase(Ease.OutBack);
    }

    /// <summary>
    /// Holds the text for 1 s, then moves it to y 5 and fades it out over 0.6 s. The end of the
    /// fade releases the effect.
    /// </summary>
    void ExitAnimationWithDelay()
    {
            transform.DOMoveZ(transform.position.z, 1.0f)
                .OnComplete
                (
                    () =>
                    {
                         Vector3 destinationPos = m_effectText.gameObject.transform.localPosition;
                         destinationPos.y = 5.0f;
                         m_effectText.gameObject.transform.DOLocalMove(destinationPos, 0.6f).SetEase(Ease.InExpo);

                         m_effectText.DOFade(0.0f, 0.6f).SetEase(Ease.InExpo).OnComplete(onAnimationComplete);
                         transform.DOMoveZ(transform.position.z, 0.3f).OnComplete(() => {});
                    }
                );
    }

    /// <summary>
    /// Frees the effect for reuse, but the object stays active.
    /// </summary>
    void onAnimationComplete()
    {
        m_effectText.alpha = 0;
        isInUse = false;
        m_effectBlast.Stop();
    }

    /// <summary>
    /// Maps the seven voice clips to 0 to 6, adds 200 and casts back, so VO_TASTY gives 203. Any
    /// other clip becomes 200.
    /// </summary>
    private AudioClips GetConvertedAudioClip(AudioClips inClip)
    {
        List<string> locations;
        locations = new List<string> { "alsm_la", "alsm2_la", "bime_la", "dogo_la", "dueb", "jome", "mibe", "misc", "wawi_la" };
        int clipIndex = 0;
        switch(inClip)
        {
            case AudioClips.VO_FANTASTIC:
                clipIndex = 0;
                break;
            case AudioClips.VO_GOODJOB:
                clipIndex = 1;
                break;
            case AudioClips.VO_NICEMOVE:
                clipIndex = 2;
                break;
            case AudioClips.VO_TASTY:
                clipIndex = 3;
                break;
            case AudioClips.VO_YUMMILICIOUS:
                clipIndex = 4;
                break;
            case AudioClips.VO_AWESOME:
                clipIndex = 5;
                break;
            case AudioClips.VO_WELLDONE:
                clipIndex = 6;
                break;
        }
        clipIndex += 200;
        AudioClips convertedClip = (AudioClips)clipIndex;
        return convertedClip;
    }
}
