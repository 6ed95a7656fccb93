/*
 * Animates a plus sign flying to a point. The MoveToPoint coroutine polls every 0.01 s until no
 * iTween is running on the object, then moves it to pos while fading it out over 2 s. On
 * completion the sign returns to the local origin, takes a random uniform scale between 0.75 and
 * 1, and deactivates.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.Networking;


public class PlusObject : MonoBehaviour {

	[SerializeField]
	private Image m_objImage;

	public IEnumerator  MoveToPoint(Vector3 pos)
	{
		WaitForSeconds waitTime = new WaitForSeconds(0.01f);

		// Waiting here keeps a new move from overlapping tweens still running from an earlier
		// call.
		while(iTween.Count(this.gameObject) > 0)
		{
			yield return waitTime;
		}

		iTween.MoveTo(this.gameObject , pos , 2); 
		iTween.ValueTo(this.gameObject, iTween.Hash("from", 1, "to",0 , "time",2, "onupdate", "tweenrUpdate",
		                                    "onupdatetarget", this.gameObject, "oncomplete", "tweenrComplete",
		                                    "oncompletetarget",this.gameObject ) );
	}

	private void tweenrUpdate(float val)
	{
		m_objImage.color = new Color(m_objImage.color.r , m_objImage.color.g , m_objImage.color.b , val);
	}

	private void tweenrComplete()
	{
		         gameObject.transform.localPosition = Vector3.zero;
				 float ranVal = UnityEngine.Random.Range(0.75f , 1.0f);
				 gameObject.transform.localScale = new Vector3(ranVal , ranVal , 1);
				 gameObject.SetActive(false);
	}
}
