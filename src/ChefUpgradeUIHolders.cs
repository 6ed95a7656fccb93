using Spine.Unity;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

// The groups of scene references that the chef screens (upgrade, new chef, auto launch, full
// upgrade) are wired with, beside RestUIHolder, UIButtons and TextAnims.

/// <summary>
/// The chef in the middle of the upgrade screens and what frames it: glows, backdrop, mask and the
/// vine frame.
/// </summary>
[System.Serializable]
public class CenterObjects
{
	public GameObject mGameObject;
	public RYChefUI mCenterChef;
	public CanvasGroup mCenterChefAlpha;
	public Image mBGImage;
	public Image mBGGlow;
	public Image mBGGlow1;
	public Image mMaskingBG;
	public SkeletonGraphic mVine;
}

/// <summary>
/// What a minor upgrade animates: the cooking speed and power values with their booster arrows, the
/// "chef upgraded" text and the panel holding them.
/// </summary>
[System.Serializable]
public class MinorObjects
{
	public CanvasGroup mMainPanel;
	public TextMeshProUGUI mCookingSpeedValue;
	public TextMeshProUGUI mPowerValue;
	public Image mBoosetAnimSpeed;
	public Image mBoosetAnimPower;
	public TextMeshProUGUI mChefUpgarde;
}

/// <summary>
/// Markers where the upgrade screen's panels and texts rest.
/// </summary>
[System.Serializable]
public class InitialPositions
{
	public Transform mBoxPanelPos;
	public Transform mCardBasePos;
	public Transform mHeaderPos;
	public Transform mInfoPos;
	public Transform mPowerPos;
	public Transform mAnimTextPos;
	public Transform mBoosterTextAnimPos;
}

[System.Serializable]
public class TextObjects
{
	public TextMeshProUGUI mLevelPassDesc;
	public TextMeshProUGUI mStarRequired;
}

/// <summary>
/// The star cost panel of an upgrade: the star, the counts on either side, the tick and the sparkle.
/// </summary>
[System.Serializable]
public class StarBase
{
	public CanvasGroup mPanelHolder;
	public GameObject mTargetObject;
	public Image mStarImage;
	public Image mTickImg;
	public TextMeshProUGUI mLeftSkillCount;
	public TextMeshProUGUI mRightSkillCount;
	public ParticleSystem mStarEffectParticle;
}

/// <summary>
/// One skill card slot; its target is shown when the card is in play.
/// </summary>
[System.Serializable]
public class CardBase
{
	public GameObject mTargetObject;
}

/// <summary>
/// One evolve level on the upgrade meter: its plate, the mark shown once it is complete and the pips
/// of its upgrade levels.
/// </summary>
[System.Serializable]
public class EvolveLevel
{
	public int mEvolveLevel;
	public Image mGameObject;
	public Image mCompleteImage;
	public UpgradeLevelPip[] mUpgradeLevel;
}

/// <summary>
/// One upgrade level within an evolve level on the upgrade meter.
/// </summary>
[System.Serializable]
public class UpgradeLevelPip
{
	public int mUpgradeLevel;
	public Image mBaseImage;
}

/// <summary>
/// The backgrounds tinted for the chef's ingredient.
/// </summary>
[System.Serializable]
public class ColorBgs
{
	public Image mCardBasePanel;
	public Image mUpgradeUIGradientBg;
}

/// <summary>
/// The booster side of the new chef screens: the booster's look and preview, its texts and the
/// chef's price.
/// </summary>
[System.Serializable]
public class BoosterPanel
{
	public RYChefUI mBoosterSpine;
	public RYSpineGridDemoAnimation mGridAnim;
	public TextMeshProUGUI mBoosterNameText;
	public TextMeshProUGUI mBoosterDesc;
	public TextMeshProUGUI mBoosterRange;
	public TextMeshProUGUI mCookingSpeedText;
	public TextMeshProUGUI mChefDesc;
	public TextMeshProUGUI mPriceText;
}
