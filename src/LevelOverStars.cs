/*
 * Gives a star image an endless sparkle loop. Each cycle waits a random 0.1–1 s, then over a
 * random 0.5–1 s grows to full scale while its alpha fades from 1 to 0.3. On completion it jumps
 * to a random point within 40 units of its starting position, shrinks to zero and starts again,
 * until StopAnimating halts all tweens on the object.
 */
using System;
using UnityEngine;
using System.Linq;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.Networking;

public class LevelOverStars : MonoBehaviour {
	private Image m_objImage;
	private Vector3 initialPos;

	void Start () {
	
		m_objImage  = GetComponent<Image>();
		// The start position is kept as the centre for every later random jump.
		initialPos = transform.localPosition;
	}
	
	public void StartAnimating()
	{
		float delay = UnityEngine.Random.Range(0.1f , 1.0f);
		float time = UnityEngine.Random.Range(0.5f , 1.0f);

		iTween.ScaleTo(gameObject , iTween.Hash( "scale" ,  Vector3.one , "time" , time , "delay" , delay));
		// iTween calls tweenrUpdate and tweenrComplete on this object by name.
		iTween.ValueTo(gameObject, iTween.Hash("from", 1, "to", 0.3f, "time", time, "delay", delay , "onupdate", "tweenrUpdate","onupdatetarget", gameObject, "oncomplete", "tweenrComplete",
		                                       "oncompletetarget",gameObject ));
	}

	private void tweenrUpdate(float val)
	{
		m_objImage.color = new Color(m_objImage.color.r , m_objImage.color.g , m_objImage.color.b , val);
	}

	private void tweenrComplete()
	{
		gameObject.transform.localPosition = GetRandomPosition();
		gameObject.transform.localScale = new Vector3(0,0,0);
		gameObject.transform.rotation = Quaternion.identity;
		StartAnimating();
	}
	
	private Vector3 GetRandomPosition()
	{
		float x =  initialPos.x + UnityEngine.Random.Range(-40f , 40f) ;
		float y = initialPos.y + UnityEngine.Random.Range(-40f , 40f);
		return new Vector3(x , y , 0);
	}
	
	public void StopAnimating()
	{
		iTween.Stop(gameObject);
	}
}
