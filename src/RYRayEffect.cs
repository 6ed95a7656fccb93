/*
 * Plays a one-shot booster ray. StartAnimation first tints and orients the particle groups through
 * Initialize, then uses DOTween to move two end objects and two sprite carriers toward leftEnd and
 * rightEnd. Both trails are faded through changeAlpha and held at a fixed width through
 * changeWidth. The fade chain ends by destroying the GameObject, and the side with the longer
 * travel time starts a further fade when it arrives. Start sets the trail sorting orders
 * beforehand, and WaitAndPlay starts the third particle group after a short delay.
 */
using Almevia;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

using DG.Tweening;

public class RYRayEffect : MonoBehaviour
{
	public ParticleSystem centerBlast;
	public ParticleSystem particleLeft;
	public ParticleSystem particleRight;
	
	
	public ParticleSystem particleLeftDia;
	public ParticleSystem particleRightDia;
	
	
	public GameObject leftEndTrailParticle;
	public GameObject rightEndTrailParticle;
		
	public GameObject leftEndTrailParticleDia;
	public GameObject rightEndTrailParticleDia;
		
	
	public GameObject leftChilly;
	public GameObject rightChilly;
	
	public SpriteRenderer leftChillyRenderer;
	public SpriteRenderer rightChillyRenderer;
	public TrailRenderer leftTrail;
	public TrailRenderer rightTrail;
	
	/// <summary>
	/// Extra trails that Start puts at sorting order 21, above leftTrail and rightTrail at 19; null
	/// entries are skipped here and in StartAnimation.
	/// </summary>
	public TrailRenderer[] trails;
	
	[SerializeField] RYBoosterLines mBoosterLines;
	
	/// <summary>
	/// Stopped entry by entry whenever either sprite carrier reaches its end; the loop expects the
	/// array and every entry to be assigned.
	/// </summary>
	public ParticleSystem[] mAdditionalParticleSystems;
	
	private float  destroyTime = 5.0f;
	
	[SerializeField] private ParticleSystem leftSplash;
	[SerializeField] private ParticleSystem rightSplash;	
	
	/// <summary>
	/// Maps an ingredient type to the start color and the color-over-lifetime gradient that
	/// Initialize writes into the particle groups.
	/// </summary>
	[System.Serializable]
	private class ColorInfoForParticleEffrect
	{
		public IngredientsType type;
		public Color m_Color;
		public Gradient m_colorOverLifeTime;
	}
	[SerializeField] List<ColorInfoForParticleEffrect> colorsList = new List<ColorInfoForParticleEffrect>();
	
	/// <summary>
	/// One group of four particle systems tinted together; Initialize treats indexes 0 and 1 as the
	/// two ray sides and index 2 as the additional group.
	/// </summary>
	[System.Serializable]
	private class ParticesSystemInfo
	{
		public ParticleSystem m_ParentParticles;
		public ParticleSystem m_PunchParticles;
		public ParticleSystem m_Sparks;
		public ParticleSystem m_SlamWave;
	}

	/// <summary>
	/// Looked up only when additional particles are requested, and only after a type has matched in
	/// colorsList.
	/// </summary>
	[SerializeField] private List<ColorInfoForParticleEffrect> mAdditionalcolorsList;
	[SerializeField] private ParticesSystemInfo[] m_Particles;
	
	public float TESTWIDTH;
	
	// Use this for initialization
	void Start () 
	{
		// The left and right trails at 19 sit below the extra trails set to 21 further down, so
		// those draw on top.
		leftTrail.sortingOrder = 19;
		rightTrail.sortingOrder = 19;
		
		// Clearing drops any points recorded before the effect starts, so no streak is drawn from
		// an earlier position.
		leftTrail.Clear();
		rightTrail.Clear();
		
		
		if(trails != null)
		{
			for (int i = 0; i < trails.Length; i++) 
			{
				if(trails[i] != null)
				{
					trails[i].sortingOrder = 21;
				}
			}
		}
			
	}

	/// <summary>
	/// Same lookup as getColorByType but with a pure red for fruits and a pure green for veggies;
	/// any type not listed, such as eNone, gives transparent black (0,0,0,0).
	/// </summary>
	Color getDarkColorByType( IngredientsType type)
	{
		Color retColor = new Color(0, 0, 0 , 0);
		switch (type) {
		
		case IngredientsType.eMeat:
			retColor = new Color(0.96078431373f, 0.4509803921f, 0.53333333333f);
			break;
			
		case IngredientsType.eFruits:
			retColor = Color.red;
			break;
			
		case IngredientsType.eMilkProducts:
			retColor = Color.yellow;
			break;

		case IngredientsType.eSpices:
			retColor = new Color(0.74509803921f, 0.36078431372f, 0.18431372549f);
			break;

		case IngredientsType.eVeggies:
			retColor = Color.green;
			break;

		case IngredientsType.eStar:
			retColor = Color.cyan;
			break;
			
		case IngredientsType.eBroomStick:
			retColor = new Color(0.96078431373f, 0.4509803921f, 0.53333333333f);
			break;
			
		case IngredientsType.eItem:
			retColor = Color.green;
			break;
		}
		
		return retColor;
		
	}
	
	void animateWidth(float time)
	{
		// The getter and the end value are both 0.75, so every update calls changeWidth(0.75); the
		// tween only holds that width for time seconds.
		DOTween.To(()=>
		{
			return 0.75f;
			
		},(x)=>
		{
			changeWidth(x);
			

		}, 0.75f, time).SetEase(Ease.Linear);
		
	}
	

	void animateAlpha(float fromAlpha, float toAlpha, float time)
	{
		// The getter and the end value are both 0, so each update writes alpha 0 to both trails;
		// when this tween finishes, a second 0.5-second tween keeps alpha at 0 and then destroys
		// the GameObject.
		DOTween.To(()=>
		{
			return 0.0f;
			
		},(x)=>
		{
			changeAlpha(x);
			

		}, 0.0f, time).OnComplete(
				()=>
				{
					
					DOTween.To(()=>
					{
						return 0.0f;
						
					},(x)=>
					{
						changeAlpha(x);
						
					}, 0.0f, 0.5f).OnComplete(
							()=>
							{
								Destroy(gameObject);
								
							});
					
				});
		
		
		
	}
	
	void changeAlpha(float val)
	{
		// Only the alpha channel changes, so each trail keeps its RGB tint; Color is a struct, so
		// it is read, changed and written back.
		Color color =  leftTrail.endColor;
		color.a = val;
		leftTrail.endColor = color;
		
		color = rightTrail.endColor;
		color.a = val;
		rightTrail.endColor = color;
		
		color = rightTrail.startColor;
		color.a = val;
		rightTrail.startColor = color;
		
		
		color = leftTrail.startColor;
		color.a = val;
		leftTrail.startColor = color;


		
		
	}
	
	void changeWidth(float val)
	{
		// Start and end widths are set equal, so each trail has a uniform thickness.
		leftTrail.startWidth = val;  
		rightTrail.startWidth = val;
		leftTrail.endWidth = val;  
		rightTrail.endWidth = val;
	}
	
	
	/// <summary>
	/// Returns the base color for an ingredient type; meat and broom stick share one color, and
	/// unlisted types fall through as transparent black.
	/// </summary>
	Color getColorByType( IngredientsType type) 
	{
		Color retColor = new Color(0, 0, 0 , 0);
		switch (type) {
		
		case IngredientsType.eMeat:
			retColor = new Color(0.96078431373f, 0.4509803921f, 0.53333333333f);
			break;
			
		case IngredientsType.eFruits:
			retColor = new Color(0.76470588235f, 0.04313725490f, 0.05098039215f);
			break;
			
		case IngredientsType.eMilkProducts:
			retColor = Color.yellow;
			break;

		case IngredientsType.eSpices:
			retColor = new Color(0.74509803921f, 0.36078431372f, 0.18431372549f);
			break;

		case IngredientsType.eVeggies:
			retColor = new Color(0.19607843137f,0.5372549019f,0.0f);
			break;

		case IngredientsType.eStar:
			retColor = Color.cyan;
			break;
			
		case IngredientsType.eBroomStick:
			retColor = new Color(0.96078431373f, 0.4509803921f, 0.53333333333f);
			break;
			
		case IngredientsType.eItem:
			retColor = Color.green;
			break;
		}
		
		return retColor;
		
	}
	
	private void stopAdditionalParticleSystems()
	{
		for(int i = 0; i < mAdditionalParticleSystems.Length; i++)
		{
			mAdditionalParticleSystems[i].Stop();
		}
	}
	
	private void Initialize(IngredientsType inType, IngredientBoosters boostertype, bool isAdditionalParticlesRequired)
	{
	
		// Rotates the parent particle objects for the booster direction. Horizontal turns groups 0
		// and 1 to opposite sides (x -180 and 0, y -90), and vertical turns only group 0. Types
		// other than these three leave the rotations unchanged.
		if(boostertype == IngredientBoosters.eHorizontalBooster)
		{	
			m_Particles[0].m_ParentParticles.transform.localRotation = Quaternion.Euler(new Vector3(-180f, -90, 0));
			m_Particles[1].m_ParentParticles.transform.localRotation = Quaternion.Euler(new Vector3(-0f, -90, 0));
		}
		else if(boostertype == IngredientBoosters.eVerticalBooster)
		{
			m_Particles[0].m_ParentParticles.transform.localRotation = Quaternion.Euler(new Vector3(90f, 0, -90));
		}
		else if(boostertype == IngredientBoosters.eCrossBlaster)
		{
			m_Particles[0].m_ParentParticles.transform.localRotation = Quaternion.Euler(new Vector3(-0f, -90, 0));
			m_Particles[1].m_ParentParticles.transform.localRotation = Quaternion.Euler(new Vector3(-180f, -90, 0));
			m_Particles[0].m_ParentParticles.transform.localRotation = Quaternion.Euler(new Vector3(90f, 0, -90));
		}
		
		// Only the first colorsList entry with a matching type is used, because of the break
		// below; with no match, groups 0 and 1 keep their current colors and group 2 is not tinted
		// either.
		for(int i = 0; i < colorsList.Count; i++)
		{
			if(colorsList[i].type == inType)
			{
				
				// main and colorOverLifetime are module structs bound to their system, so
				// assigning through the local copy updates the particle system itself.
				var psMAin = m_Particles[0].m_ParentParticles.main;
				psMAin.startColor = colorsList[i].m_Color;
				psMAin = m_Particles[0].m_PunchParticles.main;
				psMAin.startColor = colorsList[i].m_Color;
				psMAin = m_Particles[0].m_Sparks.main;
				psMAin.startColor = colorsList[i].m_Color;
				psMAin = m_Particles[0].m_SlamWave.main;
				psMAin.startColor = colorsList[i].m_Color;
				
				psMAin = m_Particles[1].m_ParentParticles.main;
				psMAin.startColor = colorsList[i].m_Color;
				psMAin = m_Particles[1].m_PunchParticles.main;
				psMAin.startColor = colorsList[i].m_Color;
				psMAin = m_Particles[1].m_Sparks.main;
				psMAin.startColor = colorsList[i].m_Color;
				psMAin = m_Particles[1].m_SlamWave.main;
				psMAin.startColor = colorsList[i].m_Color;
				
				
				var psCol = m_Particles[0].m_ParentParticles.colorOverLifetime;
				psCol.color = colorsList[i].m_colorOverLifeTime;
				psCol = m_Particles[0].m_PunchParticles.colorOverLifetime;
				psCol.color = colorsList[i].m_colorOverLifeTime;
				psCol = m_Particles[0].m_Sparks.colorOverLifetime;
				psCol.color = colorsList[i].m_colorOverLifeTime;
				psCol = m_Particles[0].m_SlamWave.colorOverLifetime;
				psCol.color = colorsList[i].m_colorOverLifeTime;
				
				psCol = m_Particles[1].m_ParentParticles.colorOverLifetime;
				psCol.color = colorsList[i].m_colorOverLifeTime;
				psCol = m_Particles[1].m_PunchParticles.colorOverLifetime;
				psCol.color = colorsList[i].m_colorOverLifeTime;
				psCol = m_Particles[1].m_Sparks.colorOverLifetime;
				psCol.color = colorsList[i].m_colorOverLifeTime;
				psCol = m_Particles[1].m_SlamWave.colorOverLifetime;
				psCol.color = colorsList[i].m_colorOverLifeTime;
				
				
				// Group 2 is tinted from mAdditionalcolorsList, so it can differ from the ray
				// color; this needs m_Particles to hold at least three entries.
				if(isAdditionalParticlesRequired) {
					for(int j = 0; j < mAdditionalcolorsList.Count; j++)
					{
						if(mAdditionalcolorsList[j].type == inType)
						{
							psMAin = m_Particles[2].m_ParentParticles.main;
							psMAin.startColor = mAdditionalcolorsList[j].m_Color;
							psMAin = m_Particles[2].m_PunchParticles.main;
							psMAin.startColor = mAdditionalcolorsList[j].m_Color;
							psMAin = m_Particles[2].m_Sparks.main;
							psMAin.startColor = mAdditionalcolorsList[j].m_Color;
							psMAin = m_Particles[2].m_SlamWave.main;
							psMAin.startColor = mAdditionalcolorsList[j].m_Color;
							
							
							psCol = m_Particles[2].m_ParentParticles.colorOverLifetime;
							psCol.color = mAdditionalcolorsList[j].m_colorOverLifeTime;
							psCol = m_Particles[2].m_PunchParticles.colorOverLifetime;
							psCol.color = mAdditionalcolorsList[j].m_colorOverLifeTime;
							psCol = m_Particles[2].m_Sparks.colorOverLifetime;
							psCol.color = mAdditionalcolorsList[j].m_colorOverLifeTime;
							psCol = m_Particles[2].m_SlamWave.colorOverLifetime;
							psCol.color = mAdditionalcolorsList[j].m_colorOverLifeTime;
							
							break;
						}
					}
				}
				
				break;
			}
		}
		
	}
	

   
	
	/// <summary>
	/// leftEnd and rightEnd are world positions and the times are tween durations in seconds.
	/// Example: with leftEndTime 0.4 and rightEndTime 0.6, the width is held for 0.6 seconds and
	/// only the right arrival starts another fade, since 0.6 &gt; 0.4. With equal times only the
	/// left arrival does, because it tests &gt;=.
	/// </summary>
	public void StartAnimation(Vector3 leftEnd, float leftEndTime, Vector3 rightEnd, float rightEndTime, IngredientsType type, IngredientBoosters boostertype, bool isAdditionParticlesRequired = true)
	{
		// Initialize runs first so tints and rotations are in place before any particle system
		// plays below.
		Initialize(type, boostertype, isAdditionParticlesRequired);
		
		// A zero-length tween that drives changeAlpha with 0 at once, hiding both trails before
		// they are cleared and moved.
		DOTween.To(()=>
		{
			return 0.0f;
		},(x)=>
		{
			changeAlpha(x);
		}, 0.0f, 0.0f);

		if(trails != null)
		{
			for (int i = 0; i < trails.Length; i++) 
			{
				if(trails[i] != null)
				{
					trails[i].Clear();
				}
			}
		}
		
		
		// eNone means no ray, so the object is deactivated instead of animated.
		if(type != IngredientsType.eNone)
		{
			// Starts the fade-and-destroy chain right away; an arrival callback below starts one
			// more.
			animateAlpha(1.0f, 0.0f, 0.8f);
			animateWidth((leftEndTime > rightEndTime)? leftEndTime : rightEndTime);
			
			gameObject.SetActive(true);
			
			// The end objects travel linearly to their targets, and their arrival callbacks let
			// the slower side start the fade.
			leftEndTrailParticle.transform.DOMove(leftEnd, leftEndTime).SetEase(Ease.Linear).OnComplete(()=>
			{					
				
				if(leftEndTime >= rightEndTime)
				{
					animateAlpha(1.0f, 0.0f, 0.8f);
				}
			});
		
			rightEndTrailParticle.transform.DOMove(rightEnd, rightEndTime).SetEase(Ease.Linear).OnComplete(()=>
			{
				
				if(rightEndTime > leftEndTime)
				{
					animateAlpha(1.0f, 0.0f, 0.8f);
				}
				
			});

			// Carriers are activated and trails cleared before their tweens start, so the trails
			// draw only along the new path.
			leftChilly.gameObject.SetActive(true);
			rightChilly.gameObject.SetActive(true);
			
			leftTrail.Clear();
			rightTrail.Clear();
			
			// On arrival the carrier is hidden, sent to x = -6 at the end's y and z over 0.2
			// seconds, and the additional particle systems are stopped; the right side mirrors
			// this with x = 6.
			leftChilly.transform.DOMove(leftEnd, leftEndTime).SetEase(Ease.Linear).OnComplete(()=>
			{
				leftChilly.gameObject.SetActive(false);
				
				Vector3 newPos = leftEnd;
				newPos.x = -6;
				leftChilly.transform.DOMove( newPos ,0.2f);
				
				
				stopAdditionalParticleSystems();
				
			});
			
			
			rightChilly.transform.DOMove(rightEnd, rightEndTime).SetEase(Ease.Linear).OnComplete(()=>
			{
				rightChilly.gameObject.SetActive(false);
				
				Vector3 newPos = rightEnd;
				newPos.x = 6;
				rightChilly.transform.DOMove( newPos ,0.2f);
				
				
				stopAdditionalParticleSystems();
				
			});
			
			
			// A side with a zero or negative time plays no particle group.
			if(leftEndTime > 0.0f)
			{
				m_Particles[0].m_ParentParticles.Play();
			}

			if(rightEndTime > 0.0f)
			{
				m_Particles[1].m_ParentParticles.Play();
			}		
			
			// Diagonal and 3-moves boosters take their sprite from the diagonal set, every other
			// type from the horizontal set; both carriers get the same sprite.
			Sprite spriteChilly_ = null;
			if(boostertype == IngredientBoosters.eDiagonalBooster || boostertype == IngredientBoosters.e3MovesBooster)
			{
				spriteChilly_ = RYCellDisplayManager.SharedInstance().getDiagonalBoosterIndiviualSprites(type);	
			}
			else
			{
				spriteChilly_ = RYCellDisplayManager.SharedInstance().getHorizontalBoosterIndiviualSprites(type);
			}

			leftChillyRenderer.sprite = spriteChilly_;
			rightChillyRenderer.sprite = spriteChilly_;

			// The tint is reset to white so each sprite shows its own colors.
			leftChillyRenderer.color = Color.white;
			rightChillyRenderer.color = Color.white;
			// The root rotation is reset on each call; diagonal then turns it +45 degrees and
			// 3-moves -45. In every listed case the two carriers get z rotations 180 degrees
			// apart, and unlisted booster types keep the carriers' current rotations.
			gameObject.transform.localRotation = Quaternion.Euler(new Vector3(0, 0, 0));
			if(boostertype == IngredientBoosters.eHorizontalBooster)
			{
				leftChilly.transform.localRotation = Quaternion.Euler(new Vector3(0, 0,90) );
				rightChilly.transform.localRotation = Quaternion.Euler(new Vector3(0, 0, -90) );
					
			
			}
			else if(boostertype == IngredientBoosters.eVerticalBooster)
			{
				leftChilly.transform.localRotation = Quaternion.Euler(new Vector3(0, 0, 0) );			
				rightChilly.transform.localRotation = Quaternion.Euler(new Vector3(0, 0, -180) );
				
			}
			else if(boostertype == IngredientBoosters.eDiagonalBooster)
			{	
				gameObject.transform.localRotation = Quaternion.Euler(new Vector3(0, 0, 45.0f) );
				leftChilly.transform.localRotation = Quaternion.Euler(new Vector3(0, 0, 0));						
				rightChilly.transform.localRotation = Quaternion.Euler(new Vector3(0, 0, -180));				
			}
			else if(boostertype == IngredientBoosters.e3MovesBooster)
			{	
				leftChilly.transform.localRotation = Quaternion.Euler(new Vector3(0, 0, -180));						
				rightChilly.transform.localRotation = Quaternion.Euler(new Vector3(0, 0, 0));	
				gameObject.transform.localRotation = Quaternion.Euler(new Vector3(0, 0, -45.0f) );			
			}
			
			
			
			// Only meat on a diagonal or 3-moves booster plays the diagonal particles and moves
			// their end objects.
			if(type == IngredientsType.eMeat  )
			{
				if(boostertype == IngredientBoosters.eDiagonalBooster || boostertype == IngredientBoosters.e3MovesBooster)
				{
					particleLeftDia.Play(true);
					particleRightDia.Play(true);
					
					// LookAt aims the object at its target, then an extra (90, 90, 0) Euler offset
					// is added to its local angles before it tweens there.
					leftEndTrailParticleDia.transform.LookAt(leftEnd );
					leftEndTrailParticleDia.transform.localRotation = Quaternion.Euler( leftEndTrailParticleDia.transform.localRotation.eulerAngles + new Vector3(90, 90, 0) );					
					leftEndTrailParticleDia.transform.DOMove(leftEnd , leftEndTime).SetEase(Ease.Linear).OnComplete(()=>
					{				
					});
					
					
					
					rightEndTrailParticleDia.transform.LookAt(rightEnd );	
					rightEndTrailParticleDia.transform.localRotation = Quaternion.Euler( rightEndTrailParticleDia.transform.localRotation.eulerAngles + new Vector3(90, 90, 0) );
					rightEndTrailParticleDia.transform.DOMove(rightEnd , rightEndTime ).SetEase(Ease.Linear).OnComplete(()=>
					{				
					});
				}
			}
			
			
			
			
		}
		else
		{
			gameObject.SetActive(false);

		}
		
		// When additional particles are requested, group 2 starts after a short delay via
		// WaitAndPlay.
		if(isAdditionParticlesRequired)
			StartCoroutine(WaitAndPlay());

	}
	
	/// <summary>
	/// Plays groups 0 and 1 together after yielding RYConstants.kPointOneSeconds, whatever the
	/// travel times are.
	/// </summary>
	IEnumerator WaitAndPlayParticles()
	{
		yield return RYConstants.kPointOneSeconds;
		
		m_Particles[0].m_ParentParticles.Play();
		m_Particles[1].m_ParentParticles.Play();
	}
	
	/// <summary>
	/// Yields RYConstants.kPointOneSeconds, then plays group 2, the group Initialize tints from
	/// mAdditionalcolorsList.
	/// </summary>
	IEnumerator WaitAndPlay()
	{
		yield return RYConstants.kPointOneSeconds;
		
		m_Particles[2].m_ParentParticles.Play();
	}


}
