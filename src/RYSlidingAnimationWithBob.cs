/*
 * Slides an alert panel in from the right, then pops a Spine character in by scale and plays a
 * named animation, and can slide the panel out to the left. initializeAlertPanel must run first.
 * It caches the panel width, parks the panel one width to the right, shrinks the character to zero
 * and stores the animation name that the slide-in completion plays. ExitAnimation slides to minus
 * that width and then runs the given callback.
 */
using UnityEngine;
using DG.Tweening;
using TMPro;
using System;

public class RYSlidingAnimationWithBob : MonoBehaviour
{
	[SerializeField] GameObject m_panel;
	[SerializeField] RYSpineUIBOB m_rySpineUIBOB;
	private RectTransform teamRect;
    private float rectWidth;
	private string m_animationName = "sad";
	
	public void initializeAlertPanel(string animationName) {
		// Toggling off then on sends the character object through activation again before it is
		// reused.
		m_rySpineUIBOB.gameObject.SetActive(false);
    	m_rySpineUIBOB.gameObject.SetActive(true);
    	m_rySpineUIBOB.transform.localScale = Vector3.zero;
    	teamRect = m_panel.GetComponent<RectTransform>();
    	rectWidth = teamRect.rect.width;
    	m_panel.transform.localPosition = Vector3.zero;
    	m_panel.transform.localPosition = new Vector3(rectWidth,0.0f,0.0f);
    	
        m_rySpineUIBOB.AssignUIBOBProperties();
        
        m_animationName = animationName;
	}

	public void EntryAnimation() {
		slideInAlertPanel();
	}
	 private void slideInAlertPanel()
    {
    	// Stops any slide still running so two tweens do not fight over the position.
    	m_panel.transform.DOKill();
        m_panel.transform.DOLocalMove(Vector3.zero, 0.4f, true).SetEase(Ease.InFlash).OnComplete(slideInAnimationComplete);
    }

     public void ExitAnimation(System.Action inComplete)
    {
    	m_panel.transform.DOKill();
        m_panel.transform.DOLocalMove(new Vector3(-rectWidth,0.0f,0.0f), 0.4f, true).SetEase(Ease.InFlash).OnComplete(() => {
                inComplete();
            });
    }
    private void slideInAnimationComplete()
    {
        AnimateBob();
        m_panel.transform.localPosition = Vector3.zero;

        // Passes false only for "encouraging" and true for every other name.
        if (m_animationName == "encouraging") {
        	m_rySpineUIBOB.PlayUIBOBAnimation(m_animationName,false);
        } else {
        	m_rySpineUIBOB.PlayUIBOBAnimation(m_animationName,true);
        }
    	
    } 

    /// <summary>
    /// The character jumps to scale 0.2 and then grows to 0.7 over 0.2 s, giving a pop-in after its
    /// zero scale.
    /// </summary>
    private void AnimateBob() {
    	m_rySpineUIBOB.transform.localScale = new Vector3(0.2f,0.2f,0.2f);
    	m_rySpineUIBOB.transform.DOKill();
    	m_rySpineUIBOB.transform.DOScale(new Vector3(0.7f,0.7f,0.7f), 0.2f).SetEase(Ease.OutFlash);
    }
}
