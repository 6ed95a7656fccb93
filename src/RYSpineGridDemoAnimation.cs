/*
 * Shows a looping booster preview on the shared UI Spine base. On enable it assigns the serialized
 * data asset, loads a preview texture from an asset bundle onto the first material of the first
 * atlas, and asks the asset for its skeleton data. PlayBoosterAnimation then turns an ingredient
 * type and a booster into an animation name and plays it looping from the setup pose.
 */
using UnityEngine;
using Almevia;

public class RYSpineGridDemoAnimation : RYSpineUIAnimationModel {

	[SerializeField]
	private Spine.Unity.SkeletonDataAsset mGridDemoAnim;
	private void OnEnable()
	{
		AnimationModel = mGridDemoAnim;
		// The bundle lookup result is cast with as, so anything that is not a Texture arrives as
		// null.
		Texture ingredientBoosterSheet = RYAssetBundleManager.SharedInstance().getAssetFromAssetBundle(RemyAssetBundleType.epreviewbooster,"preview_boosters") as Texture;
		mGridDemoAnim.atlasAssets[0].materials[0].mainTexture = ingredientBoosterSheet;
		mGridDemoAnim.GetSkeletonData (false);
	}

	#region ... Spine methods ...

	/// <summary>
	/// The name is a colour prefix plus a booster suffix: eVeggies with eBomberBooster gives
	/// green_bb, and unmatched values fall back to red_ and ch. eExtraMatchBooster and
	/// eIngredientRotator share the suffix extramatch_b.
	/// </summary>
	public void PlayBoosterAnimation(IngredientBoosters inBooster,IngredientsType inType)
	{
		string colorName = "red_";

		switch(inType)
		{
		case IngredientsType.eVeggies:
			colorName="green_";
			break;
		case IngredientsType.eFruits:
			colorName="red_";
			break;
		case IngredientsType.eMeat:
			colorName="pink_";
			break;
		case IngredientsType.eMilkProducts:
			colorName="yellow_";
			break;
		case IngredientsType.eSpices:
			colorName="brown_";
			break;
		default:
			break;
		}

		string boosterName= "ch";
		switch(inBooster)
		{
		case IngredientBoosters.e3MovesBooster:
			boosterName="mb";
			break;
		case IngredientBoosters.eBomberBooster:
			boosterName="bb";
			break;
		case IngredientBoosters.eConverterBooster:
			boosterName="cb";
			break;
		case IngredientBoosters.eExtraMatchBooster:
			boosterName="extramatch_b";
			break;
		case IngredientBoosters.eIngredientRotator:
			boosterName="extramatch_b";
			break;
		case IngredientBoosters.eHorizontalBooster:
			boosterName="ch";
			break;
		case IngredientBoosters.eMultipleIngredientConverter:
			boosterName="multiple_b";
			break;
		case IngredientBoosters.ePestBuster:
			boosterName="beetle_b";
			break;
		case IngredientBoosters.eVerticalBooster:
			boosterName="cv";
			break;
		case IngredientBoosters.eCrossBlaster:
			boosterName="cross";
			break;
		case IngredientBoosters.eDiagonalBooster:
			boosterName="diagonal";
			break;
		case IngredientBoosters.eMagicalHatBooster:
			boosterName="hat";
			break;

		case IngredientBoosters.eElfBooster:
			boosterName="elf_bag";
			break;


		default:
			break;
		}

		string animName = colorName+boosterName;
		// Pest buster animations carry no colour prefix, so every ingredient type yields beetle_b.
		if(inBooster == IngredientBoosters.ePestBuster)
		{
			animName = boosterName;
		}

		// A null callback keeps whatever completion callback the base class already holds.
		PlayAnimation(animName,null,true,1,true);
	}

	#endregion

}
