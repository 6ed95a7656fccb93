/*
 * Drives a goal bar made of start, middle and end sprites, a second set of Alpha-suffixed pieces,
 * a hit-point readout and a combo banner. SetGoalBarScale sizes and places the whole bar for a
 * recipe. updateGoalBar and updateGoalBarAlpha then stretch each middle piece and slide its end
 * cap to meet it. StartComboAnim plays the text set earlier by SetComboAnimData as a timed DOTween
 * sequence: it hides the bar, pops the banner, shows particles and restores the bar. The
 * isAlreadyRun flag blocks a second run until that sequence completes.
 */
using UnityEngine;
using TMPro;
using Almevia;
using DG.Tweening;

public class RYGoalBarController : MonoBehaviour
{
	/// <summary>
	/// The first group of bar pieces; StartComboAnim fades all of them, together with the Alpha
	/// group, out and back in together.
	/// </summary>
	public SpriteRenderer BcakBar;
	public SpriteRenderer StartCurve;
	public SpriteRenderer MiddleBar; 
	public SpriteRenderer EndCurve; 

	/// <summary>
	/// The second bar group, resized only through updateGoalBarAlpha, so it can show a different
	/// length from the main bar.
	/// </summary>
	public SpriteRenderer StartBarAlpha;
	public SpriteRenderer MiddleBarAlpha; 
	public SpriteRenderer EndCurveAlpha;
	
	public TextMeshPro ComboText;
	public TextMeshPro m_currentHitpointAnimText;
	public TextMeshPro m_maxHitpointAnimText;

	[SerializeField] private GameObject m_ParticalObjLeft;
	[SerializeField] private GameObject m_ParticalObjRight;
	[SerializeField] Transform m_scoreValueParent;

	/// <summary>
	/// Set to 10 in Start and only read through GetMaxScale, so callers asking before Start runs
	/// get 0.
	/// </summary>
	private float MaxScale;
	private int maxHitPointVal;
    private int currentHitPointVal;
	private int m_fadeVal;
	/// <summary>
	/// Set only while a combo sequence is playing; it is cleared solely by CompleateTextEffect at
	/// the end of the sequence.
	/// </summary>
	private bool isAlreadyRun;
	/// <summary>
	/// Converts a middle-bar x scale into the end cap's local x offset; see updateGoalBar.
	/// </summary>
	private float multiplyFactor = 2.3f;
	/// <summary>
	/// Mirrors the last value passed to FadeHitPointAnim, starting false, so an initial call with
	/// false does nothing.
	/// </summary>
	private bool m_currentFadeStatus = false;
	
	void Start()
	{
		MaxScale = 10;
		// The banner and particles start hidden, and StartComboAnim switches them on only for the
		// length of its sequence.
		ComboText.gameObject.SetActive(false);

		m_ParticalObjLeft.SetActive(false);
		m_ParticalObjRight.SetActive(false);

		isAlreadyRun = false;

		RYLocalizationManager.SharedInstance().SetTextMat(m_currentHitpointAnimText,FontMatType.eTextEffect,null);
		RYLocalizationManager.SharedInstance().SetTextMat(m_maxHitpointAnimText,FontMatType.eTextEffect,null);
	}

	public float GetMaxScale()
	{
		return MaxScale;
	}

	/// <summary>
	/// Takes the current scale first so only x changes and y and z are kept. A complexity level not
	/// handled here leaves every scale untouched.
	/// </summary>
	public void SetGoalBarScale(RecipeComplexityLevel eComplexityLevel,RecipeType eRecipeType)
	{
		Vector3 scale = transform.localScale;
		// Resets the banner offset so that recipe types outside each inner list fall back to zero
		// rather than keeping a previous offset.
		ComboText.transform.localPosition = Vector3.zero;
		switch (eComplexityLevel)
		{
			case RecipeComplexityLevel.eSimple:
			{
				transform.localScale = new Vector3(0.5f, scale.y, scale.z);
				m_scoreValueParent.localScale = new Vector3(1.4f, 1.0f, 1.0f);
				ComboText.transform.localScale = new Vector3(0.8f, 0.6f, 0.6f);
				// Only these six recipe types lower the banner. The drop grows with complexity:
				// -0.16 for simple, -0.18 for moderate and -0.2 for complex.
				switch (eRecipeType)
				{
					case RecipeType.eBBQ:
					case RecipeType.eOven:
					case RecipeType.eMexican:
					case RecipeType.eJuicer:
					case RecipeType.ePastry1:
					case RecipeType.ePastry2:
						ComboText.transform.localPosition = new Vector3(0f, -0.16f, 0f);
						break;
				}

			}
				break;
			case RecipeComplexityLevel.eModerate:
			{
				transform.localScale = new Vector3(0.7f, scale.y, scale.z);
				m_scoreValueParent.localScale = new Vector3(1f, 1f, 1.0f);
				ComboText.transform.localScale = new Vector3(0.6f, 0.6f, 0.6f);
				switch (eRecipeType)
				{
					case RecipeType.eBBQ:
					case RecipeType.eOven:
					case RecipeType.eMexican:
					case RecipeType.eJuicer:
					case RecipeType.ePastry1:
					case RecipeType.ePastry2:
						ComboText.transform.localPosition = new Vector3(0f, -0.18f, 0f);
						break;
				}
			}

				break;
			case RecipeComplexityLevel.eComplex:
			{
				transform.localScale = new Vector3(1, scale.y, scale.z);
				m_scoreValueParent.localScale = new Vector3(0.8f, 1.0f, 1.0f);
				ComboText.transform.localScale = new Vector3(0.6f, 0.8f, 0.6f);
				switch (eRecipeType)
				{
					case RecipeType.eBBQ:
					case RecipeType.eOven:
					case RecipeType.eMexican:
					case RecipeType.eJuicer:
					case RecipeType.ePastry1:
					case RecipeType.ePastry2:
						ComboText.transform.localPosition = new Vector3(0f, -0.2f, 0f);
						break;
				}
			}
				break;
		}

		// Sets the world y from the recipe type while keeping x and z. A recipe type with no case
		// here keeps its current position.
		Vector3 pos = transform.position;
		switch (eRecipeType)
		{
			case RecipeType.eSoup:
				transform.position = new Vector3(pos.x, 3.75f, pos.z);
				break;
			case RecipeType.eGrill1:
			case RecipeType.eGrill2:
			case RecipeType.eGrill3:
				transform.position = new Vector3(pos.x, 3.2f, pos.z);
				break;
			case RecipeType.eFries1:
			case RecipeType.eFries2:
				transform.position = new Vector3(pos.x, 3.75f, pos.z);
				break;
			case RecipeType.eBBQ:
			case RecipeType.ePastry1:
			case RecipeType.ePastry2:
				// For these device-dependent cases, the second value is used when
				// RYUtilities.IsDeviceIPhoneX returns true.
				if (!RYUtilities.IsDeviceIPhoneX ())
				{
					transform.position = new Vector3(pos.x,4f,pos.z);
				} else {
					transform.position = new Vector3(pos.x,3.55f,pos.z);
				}
				break;
			case RecipeType.eJuicer:
				if (!RYUtilities.IsDeviceIPhoneX ())
				{
					transform.position = new Vector3(pos.x,4f,pos.z);
				} else {
					transform.position = new Vector3(pos.x,3.7f,pos.z);
				}					
				break;
			case RecipeType.eMexican:
				if (!RYUtilities.IsDeviceIPhoneX ())
				{
					transform.position = new Vector3(pos.x,3.93f,pos.z);
				} else {
					transform.position = new Vector3(pos.x,3.45f,pos.z);
				}	
				break;
			case RecipeType.eWoodFire:
				if (!RYUtilities.IsDeviceIPhoneX ())
				{
					transform.position = new Vector3(pos.x,3.75f,pos.z);
				} else {
					transform.position = new Vector3(pos.x,3.7f,pos.z);
				}	
				break;
			case RecipeType.eOven:
				if (!RYUtilities.IsDeviceIPhoneX ())
				{
					transform.position = new Vector3(pos.x,3.9f,pos.z);
				} else {
					transform.position = new Vector3(pos.x,3.0f,pos.z);
				}
				break;
			case RecipeType.eDimSum:
				transform.position = new Vector3(pos.x, 3.55f, pos.z);
				break;
			case RecipeType.eIceCream:
				transform.position = new Vector3(pos.x, 3.6f, pos.z);
				break;
			case RecipeType.eSushi:
				transform.position = new Vector3(pos.x, 3.35f, pos.z);
				break;
			case RecipeType.eChinese:
				transform.position = new Vector3(pos.x, 3.7f, pos.z);
				break;
			case RecipeType.eJapanese:
				transform.position = new Vector3(pos.x, 3.5f, pos.z);
				break;
			case RecipeType.eMasalaDosa:
				transform.position = new Vector3(pos.x, 3.7f, pos.z);
				break;
			case RecipeType.eBiriyani:
				transform.position = new Vector3(pos.x, 3.7f, pos.z);
				break;
			case RecipeType.eButterChicken:
				transform.position = new Vector3(pos.x, 3.7f, pos.z);
				break;
			case RecipeType.eFriedKadai:
				transform.position = new Vector3(pos.x, 3.7f, pos.z);
				break;

			case RecipeType.eSnowCake:
				transform.position = new Vector3(pos.x, 3.9f, pos.z);
				break;
			case RecipeType.eIceCreamSandwich_snow:
				transform.position = new Vector3(pos.x, 3.7f, pos.z);
				break;
			case RecipeType.eSnowManCupCake:
				transform.position = new Vector3(pos.x, 4f, pos.z);
				break;
			case RecipeType.eSnowManSushi:
				transform.position = new Vector3(pos.x, 3.7f, pos.z);
				break;
			case RecipeType.eWafersWithDip_snow:
				transform.position = new Vector3(pos.x, 3.7f, pos.z);
				break;
			case RecipeType.eJungleReciepe1:
				transform.position = new Vector3(pos.x, 3.7f, pos.z);
				break;
			case RecipeType.eJungleReciepe2:
				transform.position = new Vector3(pos.x, 3.7f, pos.z);
				break;
			case RecipeType.eJungleReciepe3:
				transform.position = new Vector3(pos.x, 3.7f, pos.z);
				break;

			case RecipeType.eCheeseBread_brazil:
				transform.position = new Vector3(pos.x, 3.7f, pos.z);
				break;
			case RecipeType.eSizzlingBrownie_lawa:
				transform.position = new Vector3(pos.x, 3.7f, pos.z);
				break;
			case RecipeType.eGrilledLeafFriedFish_tribal:
				transform.position = new Vector3(pos.x, 3.7f, pos.z);
				break;
			case RecipeType.eTribalCookie:
				transform.position = new Vector3(pos.x, 3.7f, pos.z);
				break;
			case RecipeType.eTribalSalad:
				transform.position = new Vector3(pos.x, 3.7f, pos.z);
				break;
			case RecipeType.eTribalTeepeeCupcakes:
				transform.position = new Vector3(pos.x, 3.7f, pos.z);
				break;
			case RecipeType.eThailandRecipe:
                transform.position = new Vector3(pos.x, 3.7f, pos.z);
                break;
			case RecipeType.eTurkeyBaklavaBorek:
                transform.position = new Vector3(pos.x, 3.7f, pos.z);
                break;
			case RecipeType.eTurkeyManti:
                transform.position = new Vector3(pos.x, 3.7f, pos.z);
                break;
			case RecipeType.eTurkeyPedi:
                transform.position = new Vector3(pos.x, 3.7f, pos.z);
                break;
			case RecipeType.eRussiaCabbageRolls:
                transform.position = new Vector3(pos.x, 3.7f, pos.z);
                break;
			case RecipeType.eRussiaHoneyCake:
                transform.position = new Vector3(pos.x, 3.7f, pos.z);
                break;
			case RecipeType.eRussiaRedBeetrootSoup:
                transform.position = new Vector3(pos.x, 3.7f, pos.z);
                break;
			case RecipeType.eEnglishBreakfast_ScothEggs:
                transform.position = new Vector3(pos.x, 3.7f, pos.z);
                break;
			case RecipeType.eFishAndChips:
                transform.position = new Vector3(pos.x, 3.7f, pos.z);
                break;
			case RecipeType.eFishMachboos:
                transform.position = new Vector3(pos.x, 3.7f, pos.z);
                break;
			case RecipeType.eEshAsarya:
                transform.position = new Vector3(pos.x, 3.7f, pos.z);
                break;
			case RecipeType.eShawarma:
                transform.position = new Vector3(pos.x, 3.7f, pos.z);
                break;
			case RecipeType.eHamburger:
                transform.position = new Vector3(pos.x, 3.7f, pos.z);
                break;
			case RecipeType.eMeatPie:
                transform.position = new Vector3(pos.x, 3.7f, pos.z);
                break;
			case RecipeType.ePavlova:
                transform.position = new Vector3(pos.x, 3.7f, pos.z);
                break;
			case RecipeType.eStuffedPepper:
                transform.position = new Vector3(pos.x, 3.7f, pos.z);
                break;
			case RecipeType.eOkonomiyaki:
                transform.position = new Vector3(pos.x, 3.7f, pos.z);
                break;
		}

		
	}

	public void UpdateHitPointAnimationText(float val,float maxVal)
	{
		// The casts truncate toward zero, so 12.7 over 20 shows "12" and "/20", while 0.9 becomes
		// 0 and blanks both texts.
		currentHitPointVal = (int)val;
		maxHitPointVal = (int)maxVal;
		if (currentHitPointVal <= 0)
		{
			m_currentHitpointAnimText.text = string.Empty;
			m_maxHitpointAnimText.text = string.Empty;
		}
		else
		{
			m_currentHitpointAnimText.text = currentHitPointVal.ToString();
			m_maxHitpointAnimText.text = string.Format("/{0}", maxHitPointVal);
		}
	}

	public void FadeHitPointAnim(bool ShouldShow)
	{
		// Acts only on a change of state, so repeated calls with the same flag do not restart the
		// fades or stack extra scale loops.
		if (m_currentFadeStatus != ShouldShow)
		{
			// Kill by id stops every tween tagged "fading", including tweens on other instances of
			// this component. The max text's fade has no id, so it is stopped through DOKill on
			// that text instead.
			DG.Tweening.DOTween.Kill("fading");
			m_maxHitpointAnimText.DOKill();
			m_currentFadeStatus = ShouldShow;
			m_fadeVal = !ShouldShow ? 0 : 1;
			m_currentHitpointAnimText.DOFade(m_fadeVal,.25f).SetId("fading");
			m_maxHitpointAnimText.DOFade(m_fadeVal,.25f);
			if (m_currentFadeStatus)
			{
				// Loops of -1 with Yoyo pulse the text between its scale and 1.4 every 0.1 s until
				// the hide branch kills the "scalling" id.
				m_currentHitpointAnimText.transform.DOScale(new Vector3(1.4f,1.4f,1.4f),.1f).SetId("scalling").SetLoops(-1, LoopType.Yoyo);
			}
			else
			{
				DG.Tweening.DOTween.Kill("scalling");
				// After the loop is killed the scale may be mid-pulse, so it is forced back to
				// one.
				m_currentHitpointAnimText.transform.localScale = Vector3.one;
			}
		}
	}
	/// <summary>
	/// Stretches the middle piece to updatedScale and moves the end cap to (updatedScale * 2.3) /
	/// 10 - 1.15. For example, 0 puts the cap at -1.15, 5 at 0 and 10 (MaxScale) at 1.15.
	/// </summary>
	public void updateGoalBar(float updatedScale)
	{
		Vector3 scale = MiddleBar.transform.localScale;
		MiddleBar.transform.localScale = new Vector3(updatedScale,scale.y,scale.z);

		Vector3 pos = EndCurve.transform.localPosition;
		EndCurve.transform.localPosition = new Vector3(((updatedScale*multiplyFactor)/10) - 1.15f,pos.y,pos.z);
	}

	/// <summary>
	/// The same mapping as updateGoalBar, applied to the Alpha pieces.
	/// </summary>
	public void updateGoalBarAlpha( float updatedScale)
	{
		Vector3 scale = MiddleBarAlpha.transform.localScale;
		MiddleBarAlpha.transform.localScale = new Vector3(updatedScale,scale.y,scale.z);	

		Vector3 pos = EndCurveAlpha.transform.localPosition;
		EndCurveAlpha.transform.localPosition = new Vector3(((updatedScale*multiplyFactor)/10) - 1.15f ,pos.y,pos.z);	
	}
	
	/// <summary>
	/// Indexes 0 to 2 build "&lt;localized combo&gt; &lt;multiplier&gt;x", for example "Combo 1.5x"
	/// for 1.5. Any other index empties the text, which makes StartComboAnim return without
	/// playing.
	/// </summary>
	public void SetComboAnimData(int index , float multiplerCombo)
	{
		string localizedString = RYLocalizationManager.SharedInstance().getLocalizedString("combo");
		RYLocalizationManager.SharedInstance().SetTextMat(ComboText,FontMatType.eTextEffect,null);
		switch (index)
		{
			case 0:
				ComboText.text = localizedString +" " + multiplerCombo.ToString() + "x";
				break;
			case 1:
				ComboText.text = localizedString +" " + multiplerCombo.ToString() + "x";
				break;
			case 2:
				ComboText.text = localizedString +" " + multiplerCombo.ToString() + "x";
				break;
			default:
				ComboText.text = string.Empty;
				break;
		}
	}
	
	public void StartComboAnim()
	{

		// Skips the run when there is no combo text or when a previous sequence has not yet
		// reached CompleateTextEffect.
		if (string.IsNullOrEmpty(ComboText.text) || isAlreadyRun)
		{
			return;
		}

		isAlreadyRun = true;

		float delayTime = 2f;
		float effectTime = 0.3f;
		// At time 0 every bar piece fades out over 0.3 s.
		BcakBar.DOFade(0f,effectTime).SetEase(Ease.OutExpo);
		StartCurve.DOFade(0f, effectTime).SetEase(Ease.OutExpo);
		StartBarAlpha.DOFade(0f, effectTime).SetEase(Ease.OutExpo);

		MiddleBar.DOFade(0f, effectTime).SetEase(Ease.OutExpo);
		EndCurve.DOFade(0f, effectTime).SetEase(Ease.OutExpo);
		
		MiddleBarAlpha.DOFade(0f, effectTime).SetEase(Ease.OutExpo);
		EndCurveAlpha.DOFade(0f, effectTime).SetEase(Ease.OutExpo);

		Color textColor = ComboText.color;
		ComboText.color = new Color(textColor.r,textColor.g,textColor.b,0f);
		// Keeps the banner's configured scale so the pop can shrink it from 3 back to that size.
		Vector3 scale = ComboText.transform.localScale;
		ComboText.transform.localScale = new Vector3(3f,3f,3f);

		ComboText.gameObject.SetActive(true);
		// Clears leftover fade tweens on the text so they do not fight the new fade-in. The
		// transform's tweens are separate targets and are not killed here.
		ComboText.DOKill();
		ComboText.transform.DOScale(scale, 0.3f).SetEase(Ease.OutExpo);
		// The particles appear when the 0.3 s fade-in finishes.
		ComboText.DOFade(1f, 0.3f).SetEase(Ease.OutExpo).OnComplete(startParticals);


		// The banner starts fading out at 1 s and is gone by 1.4 s.
		delayTime = 1f;
		effectTime = .4f;
		ComboText.DOFade(0f, effectTime).SetDelay(delayTime);

		// The bar pieces fade back in from 1.2 s to 1.6 s.
		delayTime = 1.2f;
		effectTime = .4f;

		BcakBar.DOFade(1f, effectTime).SetDelay(delayTime);
		StartCurve.DOFade(1f, effectTime).SetDelay(delayTime);
		StartBarAlpha.DOFade(1f, effectTime).SetDelay(delayTime);

		MiddleBar.DOFade(1f, effectTime).SetDelay(delayTime);
		EndCurve.DOFade(1f, effectTime).SetDelay(delayTime);

		MiddleBarAlpha.DOFade(1f, effectTime).SetDelay(delayTime);
		// Only this final tween carries the completion callback. It is the one that ends the
		// sequence and re-arms StartComboAnim.
		EndCurveAlpha.DOFade(1f, effectTime).SetDelay(delayTime).OnComplete(CompleateTextEffect);
		
	}

	/// <summary>
	/// Hides the banner and particles and clears isAlreadyRun, so the next StartComboAnim call can
	/// play.
	/// </summary>
	private void CompleateTextEffect()
	{
		ComboText.gameObject.SetActive(false);
		m_ParticalObjLeft.SetActive(false);
		m_ParticalObjRight.SetActive(false);
		isAlreadyRun = false;
	}

	private void startParticals()
	{
		m_ParticalObjLeft.SetActive(true);
		m_ParticalObjRight.SetActive(true);
	}

	private void DestroyParticals()
	{
		Destroy(m_ParticalObjLeft);
		Destroy(m_ParticalObjRight);
	}
}
