/*
 * Pooled particle burst for a booster. startAnimation marks it in use, moves and shows it, plays
 * the bomber or line system for the booster kind and tints the burst particles by ingredient. A
 * coroutine frees it after three seconds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class RYBoosterParticle : MonoBehaviour {

	private bool isInUse;
	public ParticleSystem mVerticalBoosterSystem;
	public ParticleSystem m_bomberSystem;
	[SerializeField]
	private ParticleSystem mBoosterparts;
	[SerializeField]
	private ParticleSystem[] mParticleBomb;

	public bool isAvailable(){
		return !isInUse;
	}

	/// <summary>
	/// Unlisted ingredient types get fully transparent black; meat and broomstick share a colour.
	/// </summary>
	private Color getColorByType(Almevia.IngredientsType type){
		Color col =new Color( 0f,0f,0f,0f);
		switch (type) {
		case Almevia.IngredientsType.eMeat:
			col = new Color (0.9607843f, 0.4509804f, 0.53333336f);
			break;
		case Almevia.IngredientsType.eFruits:
			col = new Color (0.7647059f, 0.043137256f, 0.050980393f);
			break;
		case Almevia.IngredientsType.eMilkProducts:
			col = Color.yellow;
			break;
		case Almevia.IngredientsType.eSpices:
			col = new Color (0.74509805f, 0.36078432f, 0.18431373f);
			break;
		case Almevia.IngredientsType.eVeggies:
			col = new Color (0.19607843f, 0.5372549f, 0);
			break;
		case Almevia.IngredientsType.eStar:
			col = Color.cyan;
			break;
		case Almevia.IngredientsType.eBroomStick:
			col = new Color (0.9607843f, 0.4509804f, 0.53333336f);
			break;
		case Almevia.IngredientsType.eItem:
			col = Color.green;;
			break;
		}
		return col;
	}

	public void startAnimation(Vector3 pos ,Almevia.IngredientBoosters type,Almevia.IngredientsType ing){
		isInUse = true;
		this.gameObject.transform.position = pos;
		this.gameObject.SetActive (true);
		// Horizontal boosters reuse the vertical system; other booster kinds play only the tinted
		// mBoosterparts.
		switch (type) {
		case Almevia.IngredientBoosters.eBomberBooster:
			m_bomberSystem.Play (true);
			break;
		case Almevia.IngredientBoosters.eVerticalBooster:
			mVerticalBoosterSystem.Play (true);
			break;
		case Almevia.IngredientBoosters.eHorizontalBooster:
			mVerticalBoosterSystem.Play (true);
			break;

		}
		// The mParticleBomb systems are only tinted here, not started.
		for(int i = 0 ; i < mParticleBomb.Length; i++){
			var main = mParticleBomb [i].main;
			main.startColor = getColorByType (ing);
		}
		var mainfalls = mBoosterparts.main;
		mainfalls.startColor = getColorByType (ing);
		mBoosterparts.Play (true);
		StartCoroutine (waitAndDeactive());
	}

	/// <summary>
	/// isAvailable turns true only after this 3-second wait, so a pool caller cannot reuse the
	/// object mid-effect.
	/// </summary>
	IEnumerator waitAndDeactive(){
		yield return new WaitForSeconds (3.0f);
		isInUse = false;
		m_bomberSystem.Stop (true);
		mBoosterparts.Stop (true);
		mVerticalBoosterSystem.Stop (true);
		this.gameObject.SetActive (false);
	}
}
