/*
 * Loops a pulsing effect on a sprite. After a random delay it grows to full scale and fades from
 * opaque to 30% alpha. It then snaps to zero scale and starts again with new random timings.
 */
using UnityEngine;
using DG.Tweening;

public class CurrentLevelAnimation : MonoBehaviour
{
    private SpriteRenderer m_objImage;
    private Vector3 initialPos;

    // Use this for initialization
    void Start()
    {
        m_objImage = this.GetComponent<SpriteRenderer>();
        initialPos = this.transform.localPosition;
        StartAnimating();
    }

    public void StartAnimating()
    {
        float Delay = Random.Range(0.1f, 1.0f);
        float time = Random.Range(0.5f, 1.0f);
        this.transform.DOScale(new Vector3(1, 1, 1), time).SetDelay(Delay);
        m_objImage.DOFade(1.0f, 0).SetDelay(Delay);
        // Only this fade carries the completion callback, which keeps the loop going. The scale
        // tween and both fades share one delay and duration, so they finish together.
        m_objImage.DOFade(0.3f, time).SetDelay(Delay).OnComplete(tweenrComplete).SetTarget(this.gameObject);

    }

    void tweenrComplete()
    {
        this.gameObject.transform.localScale = new Vector3(0, 0, 0);
        StartAnimating();
    }

    Vector3 GetRandomPosition()
    {
        float x = initialPos.x + Random.Range(-0.2f, 0.2f);
        float y = initialPos.y + Random.Range(-0.3f, 0.5f);
        float z = initialPos.y + Random.Range(-0.2f, 0.2f);
        return new Vector3(x, y, z);
    }
}
