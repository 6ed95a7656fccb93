/*
 * Plays a one-shot star pop-in. AnimateStars stops any running tween, sets the star to a stretched
 * 7×5 scale and full transparency, and activates it. After the given delay it shrinks the star to
 * normal size and fades it to opaque over 0.5 s, both on the same ease-in curve.
 */
using UnityEngine;
using System.Linq;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.Networking;


public class LevelUpStarCell : MonoBehaviour {

	[SerializeField]
	private Image m_objImage;

	public  void AnimateStars(float delay)
	{
		// Stopping first lets a repeat call restart from the stretched, invisible state instead of
		// blending with an earlier tween.
		iTween.Stop (gameObject);
		transform.localScale = new Vector3(7.0f , 5.0f , 1.0f);
		m_objImage.color = new Color(m_objImage.color.r , m_objImage.color.g , m_objImage.color.b , 0);
		gameObject.SetActive(true);
		iTween.ScaleTo (gameObject, iTween.Hash("scale",  Vector3.one , "time" , 0.5f , 
		                                        "delay" , delay , "easetype" , iTween.EaseType.easeInCirc));
		iTween.ValueTo (gameObject, iTween.Hash("from", 0, "to",1 , 
		                                        "time",0.5f,
		                                        "delay" , delay,
		                                        "onupdate", "tweenrUpdate",
		                                       "onupdatetarget", gameObject,
		                                       "easetype" , iTween.EaseType.easeInCirc) );
	}

	private void tweenrUpdate(float val)
	{
		m_objImage.color = new Color(m_objImage.color.r , m_objImage.color.g , m_objImage.color.b , val);
	}
}
