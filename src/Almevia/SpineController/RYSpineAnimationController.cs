/*
 * Looks up Spine skeleton assets and animation names for chefs and recipe vessels, and clones
 * three prefab components assigned in the inspector. The chef and recipe lookups turn an enum into
 * a base file name with a switch, add a '.asset' or '.png' suffix, and fetch the file through
 * RYAssetBundleManager.SharedInstance(). For chefs, the fetched texture is also written onto the
 * first material of the skeleton's first atlas. Awake stores the instance in a static field.
 * SharedInstance therefore returns null until some instance has woken, and each later Awake
 * replaces the stored instance.
 */
using System;
using Spine;
using Spine.Unity;
using UnityEngine;

namespace Almevia.SpineController
{
	public class RYSpineAnimationController : MonoBehaviour
	{
		/// <summary>
		/// Holds the most recently awakened instance. SharedInstance returns it.
		/// </summary>
		static RYSpineAnimationController m_GlobalRef = null;
		/// <summary>
		/// These are the prefab components cloned by GetChefModel, GetVesselModel and
		/// GetRecipeGoalCompleteModel. Each one must be assigned, because those methods read
		/// .gameObject without a null check.
		/// </summary>
		[SerializeField]private RYChefHolder mSpineChefModel = null;
		[SerializeField]private RYRecipeAnimation mSpineRecipeModel = null;
		[SerializeField]private RYRecipeGoalCompleteAnimation mSpineGoalRecipe = null;
		private void Awake()
		{
			m_GlobalRef = this;
		}

		public static RYSpineAnimationController SharedInstance()
		{
			return m_GlobalRef;
		}

		/// <summary>
		/// Maps a chef to a skeleton asset name and a texture name, loads both from their bundles,
		/// and binds the texture to the skeleton's first material. Example: eBob gives
		/// 'bob_SkeletonData.asset' and 'bob.png'.
		/// </summary>
		public SkeletonDataAsset GetChefSpineAnimationAsset(ChefType inAnimAsset)
		{
			// Each format string takes one argument, the base name chosen by the switch below.
			string chefAssetName = "{0}.asset";
			string chefTexName = "{0}.png";

			SkeletonDataAsset spineDataAsset = null;
			string strChefAsset = null;
			string strChefTex = null;
			switch (inAnimAsset)
			{
			case ChefType.eLeo :
				{
					strChefAsset = string.Format (chefAssetName, "leo_SkeletonData");
					strChefTex = string.Format (chefTexName, "leo");
				}
				break;

			case ChefType.eBob :
				{
					strChefAsset = string.Format (chefAssetName, "bob_SkeletonData");
					strChefTex = string.Format (chefTexName, "bob");
				}
				break;
			case ChefType.eLily :
				{
					strChefAsset = string.Format (chefAssetName, "lily_SkeletonData");
					strChefTex = string.Format (chefTexName, "lily");
				}
				break;
			case ChefType.ePops :
				{
					strChefAsset = string.Format (chefAssetName, "pops_SkeletonData");
					strChefTex = string.Format (chefTexName, "pops");
				}
				break;
			case ChefType.eAmy :
				{
					strChefAsset = string.Format (chefAssetName, "amy_SkeletonData");
					strChefTex = string.Format (chefTexName, "amy");
				}
				break;
			case ChefType.eKhufu :
				{
					strChefAsset = string.Format (chefAssetName, "khufu_SkeletonData");
					strChefTex = string.Format (chefTexName, "khufu");
				}
				break;
			case ChefType.eCowBoy :
				{
					strChefAsset = string.Format (chefAssetName, "cowboy_SkeletonData");
					strChefTex = string.Format (chefTexName, "cowboy");
				}
				break;
			// Base names follow the bundle files rather than the enum names. For example,
			// eTapDancer uses 'tap_dancer' and eThaikon uses 'thaikhon', so a new case has to copy
			// the exact file name.
			case ChefType.eTapDancer :
				{
					strChefAsset = string.Format (chefAssetName, "tap_dancer_SkeletonData");
					strChefTex = string.Format (chefTexName, "tap_dancer");
				}
				break;
			case ChefType.eGrandMa :
				{
					strChefAsset = string.Format (chefAssetName, "grandma_SkeletonData");
					strChefTex = string.Format (chefTexName, "grandma");
				}
				break;
			case ChefType.eBallet :
				{
					strChefAsset = string.Format (chefAssetName, "ballet_girl_SkeletonData");
					strChefTex = string.Format (chefTexName, "ballet_girl");
				}
				break;
			case ChefType.ePirate:
				{
					strChefAsset = string.Format (chefAssetName, "pirate_SkeletonData");
					strChefTex = string.Format (chefTexName, "pirate");
				}
				break;
			case ChefType.eViking:
				{
					strChefAsset = string.Format (chefAssetName, "viking_SkeletonData");
					strChefTex = string.Format (chefTexName, "viking");
				}
				break;
			case ChefType.eJake:
				{
					strChefAsset = string.Format (chefAssetName, "jake_SkeletonData");
					strChefTex = string.Format (chefTexName, "jake");
				}
				break;
			case ChefType.ePainter:
				{
					strChefAsset = string.Format (chefAssetName, "painter_SkeletonData");
					strChefTex = string.Format (chefTexName, "painter");
				}
				break;
			case ChefType.eClown:
				{
					strChefAsset = string.Format (chefAssetName, "clown_SkeletonData");
					strChefTex = string.Format (chefTexName, "clown");
				}
				break;
			case ChefType.eHula:
				{
					strChefAsset = string.Format (chefAssetName, "hula_SkeletonData");
					strChefTex = string.Format (chefTexName, "hula");
				}
				break;
			case ChefType.eKung_fu_master:
				{
					strChefAsset = string.Format (chefAssetName, "kung_fu_master_SkeletonData");
					strChefTex = string.Format (chefTexName, "kung_fu_master");
				}
				break;
			case ChefType.eMagician:
				{
					strChefAsset = string.Format (chefAssetName, "magician_SkeletonData");
					strChefTex = string.Format (chefTexName, "magician");
				}
				break;
			case ChefType.eNinja:
				{
					strChefAsset = string.Format (chefAssetName, "ninja_SkeletonData");
					strChefTex = string.Format (chefTexName, "ninja");
				}
				break;
			case ChefType.eRockstar:
				{
					strChefAsset = string.Format (chefAssetName, "rockstar_SkeletonData");
					strChefTex = string.Format (chefTexName, "rockstar");
				}
				break;
			case ChefType.eSumowrestler:
				{
					strChefAsset = string.Format (chefAssetName, "sumowrestler_SkeletonData");
					strChefTex = string.Format (chefTexName, "sumowrestler");
				}
				break;
			case ChefType.eWitch:
				{
					strChefAsset = string.Format (chefAssetName, "witch_SkeletonData");
					strChefTex = string.Format (chefTexName, "witch");
				}
				break;
			case ChefType.eMonk:
				{
					strChefAsset = string.Format (chefAssetName, "monk_SkeletonData");
					strChefTex = string.Format (chefTexName, "monk");
				}
				break;
			case ChefType.eFootballer:
				{
					strChefAsset = string.Format (chefAssetName, "footballer_SkeletonData");
					strChefTex = string.Format (chefTexName, "footballer");
				}
				break;
			case ChefType.eThaikon:
				{
					strChefAsset = string.Format (chefAssetName, "thaikhon_SkeletonData");
					strChefTex = string.Format (chefTexName, "thaikhon");
				}
				break;
			case ChefType.eZombie:
				{
					strChefAsset = string.Format (chefAssetName, "zombie_SkeletonData");
					strChefTex = string.Format (chefTexName, "zombie");
				}
				break;
			case ChefType.eElf:
				{
					strChefAsset = string.Format (chefAssetName, "elf_SkeletonData");
					strChefTex = string.Format (chefTexName, "elf");
				}
				break;
			// Unlisted chef types fall back to the Leo files. Every branch sets both names, so the
			// lookups below never receive a null name.
			default :
				{
					strChefAsset = string.Format (chefAssetName, "leo_SkeletonData");
					strChefTex = string.Format (chefTexName, "leo");
				}
				break;
			}

			// Both lookups have to succeed. The 'as' cast gives null for a missing or mistyped
			// asset, and the skeleton result is dereferenced on the next lines without a check.
			spineDataAsset = RYAssetBundleManager.SharedInstance().getAssetFromAssetBundle (RemyAssetBundleType.eChefSkeletonDataAssetBundle, strChefAsset) as SkeletonDataAsset;
			Texture chefTex = RYAssetBundleManager.SharedInstance().getAssetFromAssetBundle (RemyAssetBundleType.eChefTextureAssetBundle, strChefTex) as Texture;
			// Only atlas 0, material 0 gets the texture. A chef atlas with more material pages
			// keeps its other textures unchanged.
			spineDataAsset.atlasAssets [0].materials [0].mainTexture = chefTex;
			return spineDataAsset;
		}
		/// <summary>
		/// Gives each material of the first atlas a texture whose file name is cut out of the
		/// material name. When inAssetBundleUrl is null the texture comes from Resources. Otherwise
		/// it comes from the recipe texture bundle, with an _sd or _hd suffix chosen by
		/// RYUtilities.IS_LOW_END.
		/// </summary>
		private void AssignTextureForRecipeBySkeletonAsset(SkeletonDataAsset inDataAsset,string inAssetBundleUrl = null)
		{
			Material[] mat = inDataAsset.atlasAssets [0].materials;
			string strAtlasName = inDataAsset.atlasAssets [0].name;

			string strMatName, SkeletonAssetName;
			string[] str;
			string strFileName, strTextureUrl;

			// Low-end devices read the SD folder. The if/else below sets the path on both
			// branches, so the initial value is always replaced.
			string defaultUrl = "Recipes/TextureHD/{0}";
			if (RYUtilities.IS_LOW_END) {
				defaultUrl = "Recipes/TextureSD/{0}";
			} else {
				defaultUrl = "Recipes/TextureHD/{0}";
			}

			string[] endBit = {"_Material"};

			// With several materials, each material name must be the atlas base name, then '_',
			// then the texture file name. Example: atlas 'pizza_Atlas' and material 'pizza_crust'
			// give base 'pizza', split result ['', 'crust'], file 'crust' and URL
			// 'Recipes/TextureHD/crust'. A material name without that prefix splits into one item,
			// and str[1] then throws IndexOutOfRangeException.
			if (mat.Length > 1) {
				for (int i = 0; i < mat.Length; i++) {
					strMatName = mat [i].name;
					// After the first pass strAtlasName no longer contains '_Atlas'. Later passes
					// therefore get the same base name back unchanged.
					strAtlasName = strAtlasName.Split(new string[]{"_Atlas"},StringSplitOptions.None)[0];
					str = strMatName.Split (new string[]{strAtlasName+"_"},StringSplitOptions.None);

					strFileName = str [1];
					strTextureUrl = string.Format (defaultUrl, strFileName);

					Texture inMatterTexture = null;
					if (inAssetBundleUrl == null) {
						inMatterTexture = Resources.Load<Texture>(strTextureUrl);
					} else {
						// Bundle textures carry a quality suffix that Resources paths do not.
						// Example: 'crust' becomes 'crust_sd' on low-end devices and 'crust_hd'
						// otherwise.
						if (RYUtilities.IS_LOW_END) {
							strFileName = string.Format ("{0}_sd",strFileName);
						} else {
							strFileName = string.Format ("{0}_hd",strFileName);
						}
						inMatterTexture = RYAssetBundleManager.SharedInstance ().GetRecipeTextureFromBundle (inAssetBundleUrl, strFileName);
					}
					// Index i matches the material read at the top of the loop, so each material
					// gets the texture named after it.
					inDataAsset.atlasAssets [0].materials [i].mainTexture = inMatterTexture;
				}
			} else {
				strMatName = mat [0].name;
				str = strMatName.Split (endBit, StringSplitOptions.None);

				strFileName = str [0];
				strTextureUrl = string.Format (defaultUrl, strFileName);

				Texture inMatterTexture = null;
				if (inAssetBundleUrl == null) {
					inMatterTexture = Resources.Load<Texture>(strTextureUrl);
				} else {
					if (RYUtilities.IS_LOW_END) {
						strFileName = string.Format ("{0}_sd",strFileName);
					} else {
						strFileName = string.Format ("{0}_hd",strFileName);
					}
					inMatterTexture = RYAssetBundleManager.SharedInstance ().GetRecipeTextureFromBundle (inAssetBundleUrl, strFileName);
				}
				inDataAsset.atlasAssets [0].materials [0].mainTexture = inMatterTexture;
			}
		}

		/// <summary>
		/// Builds '&lt;name&gt;.asset' from GetRecipeName and loads it from the bundle derived from
		/// the recipe value. The result is null if the asset is missing or is not a
		/// SkeletonDataAsset. Unlike the chef lookup, no texture is bound here.
		/// </summary>
		public SkeletonDataAsset GetRecipeSpineAnimationAsset(RecipeType inAnimAsset)
		{
			string recipeAssetName = "{0}.asset";

			SkeletonDataAsset spineDataAsset = null;
			string strRecipeAsset = null;
			string strRecipeName = GetRecipeName(inAnimAsset);
			strRecipeAsset = string.Format (recipeAssetName, strRecipeName);
			// This depends on RecipeType and RemyAssetBundleType having matching numeric
			// values. Reordering either enum loads the wrong bundle.
			RemyAssetBundleType type = (RemyAssetBundleType)Convert.ToInt32 (inAnimAsset);
			spineDataAsset = RYAssetBundleManager.SharedInstance().getAssetFromAssetBundle (type, strRecipeAsset) as SkeletonDataAsset;

			return spineDataAsset;
		}

		/// <summary>
		/// Maps each recipe to its skeleton asset base name. Names keep the exact spelling of the
		/// asset files, including capitals and spaces (e.g. 'Fish and Chips_SkeletonData'), so any
		/// edit must match the file character for character.
		/// </summary>
		private string GetRecipeName(RecipeType inRecipeType)
		{
			string strRecipeName = null;
			switch (inRecipeType) 
			{
			case RecipeType.eSoup :
				{
					strRecipeName = "soup_SkeletonData";
				}
				break;

			case RecipeType.eFries1 :
				{
					strRecipeName = "frying_01_SkeletonData";
				}
				break;
			case RecipeType.eFries2 :
				{
					strRecipeName = "frying_pan_01_SkeletonData";
				}
				break;
			case RecipeType.eGrill1 :
				{
					strRecipeName = "grill_01_SkeletonData";
				}
				break;
			case RecipeType.eGrill2 :
				{
					strRecipeName = "grill_02_SkeletonData";
				}
				break;
			case RecipeType.eGrill3 :
				{
					strRecipeName = "grill_03_SkeletonData";
				}
				break;
			case RecipeType.eBBQ :
				{
					strRecipeName = "bbq_01_SkeletonData";
				}
				break;
			case RecipeType.eWoodFire :
				{
					strRecipeName = "wood_fired_oven_SkeletonData";
				}
				break;
			case RecipeType.eOven :
				{
					strRecipeName = "electric_oven_SkeletonData";
				}
				break;
			case RecipeType.eMexican:
				{
					strRecipeName = "mexican_SkeletonData";
				}
				break;
			case RecipeType.eJuicer:
				{
					strRecipeName = "juicer_SkeletonData";
				}
				break;
			case RecipeType.ePastry1:
				{
					strRecipeName = "pastry_01_SkeletonData";
				}
				break;
			case RecipeType.ePastry2:
				{
					strRecipeName = "pastry_02_SkeletonData";
				}
				break;
			case RecipeType.eBasket :
				{
					strRecipeName = "basket_SkeletonData";
				}
				break;

			case RecipeType.eIceCream :
				{
					strRecipeName = "ice_cream_SkeletonData";
				}
				break;

			case RecipeType.eSushi :
				{
					strRecipeName = "sushi_bar_SkeletonData";
				}
				break;

			case RecipeType.eJapanese :
				{
					strRecipeName = "japanese_bowl_SkeletonData";
				}
				break;
			
			case RecipeType.eChinese :
				{
					strRecipeName = "chinese_bowl_SkeletonData";
				}
				break;

			case RecipeType.eDimSum :
				{
					strRecipeName = "dim_sum_steamer_SkeletonData";
				}
				break;

			case RecipeType.eMasalaDosa :
				{
					strRecipeName = "masala_dosa_SkeletonData";
				}
				break;

			case RecipeType.eButterChicken :
				{
					strRecipeName = "butter_chicken_SkeletonData";
				}
				break;

			case RecipeType.eBiriyani :
				{
					strRecipeName = "biriyani_SkeletonData";
				}
				break;

			case RecipeType.eFriedKadai :
				{
					strRecipeName = "frying_kadai_SkeletonData";
				}
				break;

			case RecipeType.eJungleReciepe1 :
				{
					strRecipeName = "jungle_recipes_01_SkeletonData";
				}
				break;

			case RecipeType.eJungleReciepe2 :
				{
					strRecipeName = "jungle_recipes_02_SkeletonData";
				}
				break;

			case RecipeType.eJungleReciepe3 :
				{
					strRecipeName = "jungle_recipes_03_SkeletonData";
				}
				break;

			case RecipeType.eCheeseBread_brazil:
				{
					strRecipeName = "brazilian_dish_SkeletonData";
				}
				break;
			case RecipeType.eSnowCake:
				{
					strRecipeName = "snow_cake_SkeletonData";
				}
				break;
			case RecipeType.eSnowManCupCake:
				{
					strRecipeName = "snow_cup_cake_SkeletonData";
				}
				break;
			case RecipeType.eSnowManSushi:
				{
					strRecipeName = "snowman_sushi_SkeletonData";
				}
				break;
			case RecipeType.eIceCreamSandwich_snow:
				{
					strRecipeName = "ice_cream_sandwich_SkeletonData";
				}
				break;
			case RecipeType.eWafersWithDip_snow:
				{
					strRecipeName = "wafers_snowman_dip_SkeletonData";
				}
				break;
			case RecipeType.eSizzlingBrownie_lawa:
				{
					strRecipeName = "lawa_SkeletonData";
				}
				break;
			case RecipeType.eGrilledLeafFriedFish_tribal:
				{
					strRecipeName = "leaf_wrapped_fish_SkeletonData";
				}
				break;
			case RecipeType.eTribalCookie:
				{
					strRecipeName = "tribal_theme_cookies_SkeletonData";
				}
				break;
			case RecipeType.eTribalSalad:
				{
					strRecipeName = "tribal_Salad_SkeletonData";
				}
				break;
			case RecipeType.eTribalTeepeeCupcakes:
				{
					strRecipeName = "tribal_cupcakes_SkeletonData";
				}
				break;
			case RecipeType.eThailandRecipe:
				{
					strRecipeName = "thailand_SkeletonData";
				}
				break;
			case RecipeType.eTurkeyBaklavaBorek:
				{
					strRecipeName = "Turkish_SkeletonData";
				}
				break;
			case RecipeType.eTurkeyManti:
				{
					strRecipeName = "manti_SkeletonData";
				}
				break;
			case RecipeType.eTurkeyPedi:
				{
					strRecipeName = "pide_SkeletonData";
				}
				break;
			case RecipeType.eRussiaCabbageRolls:
				{
					strRecipeName = "Golubsy_SkeletonData";
				}
				break;
			case RecipeType.eRussiaHoneyCake:
				{
					strRecipeName = "Medovik_SkeletonData";
				}
				break;
			case RecipeType.eRussiaRedBeetrootSoup:
				{
					strRecipeName = "borscht_SkeletonData";
				}
				break;
			case RecipeType.eEnglishBreakfast_ScothEggs:
				{
					strRecipeName = "English Breakfast+Scotch Egg_SkeletonData";
				}
				break;
			case RecipeType.eFishAndChips:
				{
					strRecipeName = "Fish and Chips_SkeletonData";
				}
				break;
			case RecipeType.eEshAsarya:
				{
					strRecipeName = "esh asarya_SkeletonData";
				}
				break;
			case RecipeType.eFishMachboos:
				{
					strRecipeName = "Fish Machboos_SkeletonData";
				}
				break;
			case RecipeType.eShawarma:
				{
					strRecipeName = "shawarma_SkeletonData";
				}
				break;
			case RecipeType.eHamburger:
				{
					strRecipeName = "hamburger_SkeletonData";
				}
				break;
			case RecipeType.eMeatPie:
				{
					strRecipeName = "Meatpie_SkeletonData";
				}
				break;
			case RecipeType.ePavlova:
				{
					strRecipeName = "Pavlova_SkeletonData";
				}
				break;
			case RecipeType.eStuffedPepper:
				{
					strRecipeName = "Rocoto Relleno_SkeletonData";
				}
				break;
			case RecipeType.eOkonomiyaki:
				{
					strRecipeName = "Okonomiyaki_SkeletonData";
				}
				break;
			case RecipeType.eKitchenYummyGummy:
				{
					strRecipeName = "recipe_candy_SkeletonData";
				}
				break;
			case RecipeType.eKitchenStars:
				{
					strRecipeName = "recipe_star_SkeletonData";
				}
				break;
			case RecipeType.eKitchenCupCakes:
				{
					strRecipeName = "cupcake_static_SkeletonData";
				}
				break;

			case RecipeType.eKitchenChocolateBox:
				{
					strRecipeName = "Chocolate_Recipes_SkeletonData";
				}
				break;

			case RecipeType.eKitchenPumpkins:
				{
					strRecipeName = "Recipe_Pumpkin_SkeletonData";
				}
				break;

			case RecipeType.eKitchenBlueBeryJam:
				{
					strRecipeName = "recipe_blueberry_SkeletonData";
				}
				break;

			case RecipeType.eKitchenPizzaSlice:
				{
					strRecipeName = "Recipe_Pizza_SkeletonData";
				}
				break;

			case RecipeType.eKitchenTomatoStrawbery:
				{
					strRecipeName = "recipe_tomato_SkeletonData";	
				}
				break;

			case RecipeType.eKitchenDonuts:
				{
					strRecipeName = "Recipe_Donut_SkeletonData";
				}
				break;

			case RecipeType.eKitchenPopCorns:
				{
					strRecipeName = "recipe_popcorn_SkeletonData";
				}
				break;

			case RecipeType.eKitchenBreadToaster:
				{
					strRecipeName = "recipe_bread_toast_SkeletonData";
				}
				break;

			case RecipeType.eKitchenMussles:
				{
					strRecipeName = "Recipe_Mussels_SkeletonData";
				}
				break;
			case RecipeType.eIcingFlower:
				{
					strRecipeName = "icy_flower_recipies_SkeletonData";
				}
				break;

			case RecipeType.eKitchenHoney:
				{
					strRecipeName = "recipe_honey_SkeletonData";
				}
				break;

			case RecipeType.eKitchenCarrot:
				{
					strRecipeName = "Recipe_Carrot_SkeletonData";
				}
				break;

			// The default keeps the result non-null. GetRecipeSpineAnimationAsset still derives
			// the bundle from the original recipe value, so an unlisted recipe asks its own bundle
			// for 'soup_SkeletonData.asset'.
			default :
				{
					strRecipeName = "soup_SkeletonData";
				}
				break;
			}
			return strRecipeName;
		}


		/// <summary>
		/// Maps a chef animation state to an animation name in the chef skeleton. AddAnimation in
		/// RYSpineAnimationModel checks each name against the loaded skeleton and reports false if
		/// the name is missing. Similar states map to different variants: eTutHappy gives
		/// 'tut_happy_lvl_2', while eExcite gives 'tut_happy_lvl_2_new'.
		/// </summary>
		public string GetChefAnimationName(ChefAnimationStatus inAnimStatus)
		{
			string strAnimName = "idle";
			switch (inAnimStatus) 
			{
			case ChefAnimationStatus.eIdleAnim :
				{
					strAnimName = "idle";
				}
				break;

			case ChefAnimationStatus.eCookingAnim :
				{
					strAnimName = "cooking";
				}
				break;

			case ChefAnimationStatus.eAttentiveAnim:
				{
					strAnimName = "attentive";	
				}
				break;

			case ChefAnimationStatus.eDanceAnim:
				{
					strAnimName = "dance";
				}
				break;
			case ChefAnimationStatus.eBoosterAnim:
				{
					strAnimName = "booster";
				}
				break;
			case ChefAnimationStatus.eAttentiveLoop:
				{
					strAnimName = "attentive_loop";
				}
				break;

			case ChefAnimationStatus.eAttentiveReverse:
				{
					strAnimName = "attentive_r";
				}
				break;
			case ChefAnimationStatus.eTutIdle:
				{
					strAnimName = "tut_idle_lvl_2";
				}
				break;
			case ChefAnimationStatus.eTutHappy:
				{
					strAnimName = "tut_happy_lvl_2";
				}
				break;
			case ChefAnimationStatus.eTutEncourage:
				{
					strAnimName = "tut_encourage_lvl_2_new";
				}
				break;
			case ChefAnimationStatus.eDisappoint:
				{
					strAnimName = "tut_sorry_lvl_2_new";
				}
				break;
			case ChefAnimationStatus.eExcite:
				{
					strAnimName = "tut_happy_lvl_2_new";
				}
				break;
			case ChefAnimationStatus.eWorried:
				{
					strAnimName = "tut_worried_lvl_2_new";
				}
				break;
			case ChefAnimationStatus.eRowBoosterHoldingBack:
				{
					strAnimName = "hori_booster_holding";
				}
				break;
			case ChefAnimationStatus.eRowBoosterFlipingInHand:
				{
					strAnimName = "hori_booster_showing";
				}
				break;
			default :
				strAnimName = "idle";
				break;
			}
			return strAnimName;
		}

		/// <summary>
		/// Returns the prefix 'level_' for every chef; the argument does not change the result.
		/// </summary>
		public string GetChefSkinName(ChefType inAnimStatus)
		{
			string str = null;
			str = "level_";

			return str;
		}
		/// <summary>
		/// The clone has no parent and is returned inactive, so its components do not run until the
		/// caller activates it.
		/// </summary>
		public GameObject  GetChefModel()
		{
			GameObject objChefModel = GameObject.Instantiate(mSpineChefModel.gameObject);
			
			objChefModel.SetActive (false);
			
			return objChefModel;
		}

		/// <summary>
		/// Listed statuses return names ending in '_c'. Any other status returns the initial
		/// 'idle_', which has no '_c' suffix.
		/// </summary>
		public string GetRecipeAnimationName(RecipeAnimationStatus inAnimStatus)
		{
			string strAnimName = "idle_";
			switch (inAnimStatus)
			{
			case RecipeAnimationStatus.eRecipeIdle :
				{
					strAnimName = "idle_c";
				}
				break;

			case RecipeAnimationStatus.eRecipeDrop :
				{
					strAnimName = "drop_c";
				}
				break;

			case RecipeAnimationStatus.eRecipeFinish  :
				{
					strAnimName = "finish_c";
				}
				break;

			case RecipeAnimationStatus.eRecipeServed :
				{
					strAnimName = "served_c";
				}
				break;
			}
			return strAnimName;
		}
		/// <summary>
		/// Unlike GetChefModel, this method and GetRecipeGoalCompleteModel return their clones
		/// active, in whatever state the source prefab has.
		/// </summary>
		public GameObject GetVesselModel()
		{
			GameObject objVesselModel = GameObject.Instantiate(mSpineRecipeModel.gameObject);
			return objVesselModel;
		}

		public GameObject GetRecipeGoalCompleteModel()
		{
			GameObject objVesselModel = GameObject.Instantiate(mSpineGoalRecipe.gameObject);
			return objVesselModel;
		}


	}
}
