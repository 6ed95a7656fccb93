using System;
using Almevia;
using DG.Tweening;
using TMPro;
using UnityEngine;

/// <summary>
/// The chef info panel of the chef description screen: the chef with its name and description. The
/// two flags are up while the panel comes in and while it goes back to the upgrade panel, and hold
/// the upgrade panel's input meanwhile.
/// </summary>
public class RYChefInfoUI : MonoBehaviour
{
	public bool mInitialInfoScreenEntryAnimation;
	public bool mInitialInfoScreenBackAnimation;

	[SerializeField] private RYChefUI mCenterChef;
	[SerializeField] private TextMeshProUGUI mChefNameText;
	[SerializeField] private TextMeshProUGUI mChefDescText;

	/// <summary>
	/// Fills the panel for the chef and brings it in; the chef itself shows once EnableCenterChef is
	/// called.
	/// </summary>
	public void InitializeScreen(int inChefId, IngredientsType inIngredientType, bool isBypass = false)
	{
		RYChefDetailManager chefDetails = RYChefDetailManager.SharedInstance();
		RYLocalizationManager localization = RYLocalizationManager.SharedInstance();
		mChefNameText.text = localization.getLocalizedString(Convert.ToString(chefDetails.GetChefDataFromParam(inChefId, ChefParam.eChefName)));
		mChefDescText.text = localization.getLocalizedString(Convert.ToString(chefDetails.GetChefDataFromParam(inChefId, ChefParam.eChefDesc)));
		mCenterChef.AssignChefProperties(inChefId);
		mCenterChef.gameObject.SetActive(false);

		mInitialInfoScreenEntryAnimation = true;
		gameObject.SetActive(true);
		transform.DOKill();
		transform.localScale = Vector3.one * 0.9f;
		transform.DOScale(Vector3.one, 0.3f).SetEase(Ease.OutBack).OnComplete(() => mInitialInfoScreenEntryAnimation = false);
	}

	public void EnableCenterChef()
	{
		mCenterChef.gameObject.SetActive(true);
		mCenterChef.PlayChefAnimation(ChefAnimationStatus.eIdleAnim, true);
	}
}
