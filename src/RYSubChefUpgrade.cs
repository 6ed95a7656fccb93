/*
 * Drives a chef's upgrade panel and its info view. UpdateChefUpgradeScreen loads the chef's saved
 * evolve and upgrade levels, the stage figures, booster, cooking speed, mastery cards, progress
 * bar and ingredient colours. StartFirstAnimation then tweens these pieces in, using DOTween
 * delays to stage them. InitializeText must run first, because it records the starting positions
 * that ResetChefUpgradeScreen and the return tweens move figures back to. The post-upgrade
 * sequence is a chain of completion callbacks, from updateProgressBar(false) to
 * FinishPromoteAnimation. The isAnimating flag is set and cleared along these chains, and the tap
 * handlers check it to block overlapping sequences. Most indexing uses evolveLevel - 1, so an
 * evolve level below 1 is out of range.
 */
using DG.Tweening;
using Almevia;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class RYSubChefUpgrade : MonoBehaviour
{


    [SerializeField]
    private RYChefUpgradeAnimation mUpgradeAnimation;
    [SerializeField]
    private RYChefUI[] m_UpgradeScreenChefUI;
    [SerializeField]
    public RYChefUI ryBoooster;
    [SerializeField]
    private TMPro.TextMeshProUGUI m_CookingSpeedText;
    [SerializeField]
    private TMPro.TextMeshProUGUI m_PowerText;
    [SerializeField]
    private TMPro.TextMeshProUGUI m_SkillRequiredText;
    [SerializeField]
    private TMPro.TextMeshProUGUI m_PromoteText;
    [SerializeField]
    public Button m_PromoteButton;
    [SerializeField]
    private TMPro.TextMeshProUGUI m_GetSkillCardFromText;
    [SerializeField]
    private Button m_InfoButton;
    [SerializeField]
    private GameObject m_ScorePanel;
    [SerializeField]
    private GameObject m_CardBase;
    [SerializeField]
    private GameObject m_ChefBoxPanel;
    [SerializeField]
    private Image m_GlowImg;
    [SerializeField]
    private Image m_BaseLineImg;
    [SerializeField]
    private Image m_ProgressBarDull;
    [SerializeField]
    private Image m_ProgressBarGlow;
    [SerializeField]
    private Image[] m_UpgrageFullImg;
    [SerializeField]
    private GameObject[] m_UpgradeFullCompleateObj;
    [SerializeField]
    private TMPro.TextMeshProUGUI[] m_UpgradeFullLevelNo;
    [SerializeField]
    private TMPro.TextMeshProUGUI m_CookingSpeedValue;
    [SerializeField]
    private Image[] Skill_CompleateImg;
    [SerializeField]
    private Image[] SkillExtraRotateImg;
    [SerializeField]
    private Image[] Skill_BaseImg;
    [SerializeField]
    private Image[] Skill_CardImg;
    [SerializeField]
    private Transform[] Skill_BaseFixPosstion;
    [SerializeField]
    private TMPro.TextMeshProUGUI[] m_CardCurrentSkillValue;
    [SerializeField]
    private TMPro.TextMeshProUGUI[] m_CardOutOfSkillValue;
    [SerializeField]
    public GameObject chefBoxButton;
    [SerializeField]
    public RYBoxSpineUI m_RYBoxSpineUI;
    [SerializeField]
    private Sprite m_InfoButtonSprite;
    [SerializeField]
    private Sprite m_InfoToBackButtonSprite;
    [SerializeField]
    private VerticalLayoutGroup m_VerticalLayoutGroup;
    [SerializeField]
    private GameObject infoTextPanel;
    [SerializeField]
    private GameObject infoCookingSpeedPanel;
    [SerializeField]
    private GameObject infoPowerPanel;
    [SerializeField]
    private TMPro.TextMeshProUGUI m_ChefDescriptionText;
    [SerializeField]
    public GameObject infoScreenTransform;
    [SerializeField]
    private GameObject NewInfoScreenTransform;
    [SerializeField]
    private Button m_ChefButton;
    [SerializeField]
    private GameObject m_NewCookingSpeedPanel;
    [SerializeField]
    private TMPro.TextMeshProUGUI m_CookingSpeedUpgradeToText;
    [SerializeField]
    private TMPro.TextMeshProUGUI m_CookingSpeedUpgradeToValue;
    [SerializeField]
    private TMPro.TextMeshProUGUI m_CongratulationText;
    [SerializeField]
    private TMPro.TextMeshProUGUI m_ChefUpgradedText;
    [SerializeField]
    private TMPro.TextMeshProUGUI m_FullUpgradeText;
    [SerializeField]
    private TMPro.TextMeshProUGUI[] m_SkillCardName;
    [SerializeField]
    private UnityEngine.UI.Image[] skillNameHolderImg;
    [SerializeField]
    private TMPro.TextMeshProUGUI m_InfoCookingHeaderText;
    [SerializeField]
    private TMPro.TextMeshProUGUI m_InfoCookingValue;
    [SerializeField]
    private TMPro.TextMeshProUGUI m_InfoPowerHeaderText;
    [SerializeField]
    private TMPro.TextMeshProUGUI m_BoosterLevelText;
    [SerializeField]
    private TMPro.TextMeshProUGUI m_BoosterTitleText;
    [SerializeField]
    private TMPro.TextMeshProUGUI m_BoosterDescriptionText;
    [SerializeField]
    private GameObject mBoosterPosUpgradeScreen;
    [SerializeField]
    private GameObject mBoosterPosInfoScreen;
    [SerializeField]
    private Image mChefBaseImg;
    [SerializeField]
    private Image mInfoBoosterBorderSpeedImg;
    [SerializeField]
    private Image mInfoBoosterBorderPowerImg;
    [SerializeField]
    private Image mInfoBoosterTextBaseSpeedImg;
    [SerializeField]
    private Image mInfoBoosterTextBasePowerImg;

    [SerializeField]
    private GameObject mGetNowButtonObj;
    [SerializeField]
    private TMPro.TextMeshProUGUI m_ChefCostText;
    [SerializeField]
    private TMPro.TextMeshProUGUI m_GetNowText;
    /// <summary>
    /// Only the parent of the first entry is scaled when the ray group is shown or hidden; every
    /// entry is recoloured in updateScreenColor.
    /// </summary>
    [SerializeField]
    private Image[] m_BackRayGlowObj;
    
    /// <summary>
    /// World positions of each stage figure, captured in InitializeText; resets and return tweens
    /// move figures back to these slots.
    /// </summary>
    private Vector3[] m_ChefsPossition;
    /// <summary>
    /// Resting position of the flying "+speed" label, restored before each count-up so the label
    /// starts from the same spot.
    /// </summary>
    private Vector3 m_cookingSpeedPos;

    /// <summary>
    /// Mastery cards for the next upgrade. Its count picks the card layout, and together the cards
    /// decide whether the promote button is live.
    /// </summary>
    private List<CardDetail> CardDetailList = new List<CardDetail>();


    
    /// <summary>
    /// True while a tap-triggered or idle-loop chef animation plays, so taps and the idle loop
    /// don't stack animations.
    /// </summary>
    private bool isChefAnimating;
    /// <summary>
    /// Which view the info button toggles to next; false means the upgrade view is showing.
    /// </summary>
    private bool isInfoScreen;

    /// <summary>
    /// The fields from here to isPurchesedChef are chef context, stored by
    /// SetMyCurrentChefIdAndSpineObj. They must be set before any scale adjustment or chef lookup,
    /// since mChefDescriptionScreen is dereferenced unchecked.
    /// </summary>
    private int myCurrentChefId;
    private GameObject myChefSpineOjb;
    private Material myGrayScaleMat;
    private IngredientsType myCurrentIngredientsType;
    private RYChefDescriptionScreen mChefDescriptionScreen;
    private bool isSpecialChef;
    private bool isPurchesedChef;

    /// <summary>
    /// Evolve stage (1-based) and upgrade step within it, both read from user config by
    /// updateChefLevel.
    /// </summary>
    private int evolveLevel;
    private int nextEvolveLevel;
    private int upgradelevel;
    private int nextUpgradeLevel;

    /// <summary>
    /// Set once the evolve level reaches 5. Then the full-upgrade text replaces the card base, and
    /// the card refresh is skipped.
    /// </summary>
    private bool isFullUpgraded;
    /// <summary>
    /// Logical AND of every displayed card's completion status. It stays true when no cards are
    /// shown; OnClickPromoteChefButton requires it.
    /// </summary>
    private bool isActiveUpgradeButton;
    /// <summary>
    /// Guards the promote and info sequences. The handlers set it, and the last completion callback
    /// of each sequence clears it.
    /// </summary>
    private bool isAnimating;


    /// <summary>
    /// Must be called before ResetChefUpgradeScreen or any tween that returns a figure, because
    /// those read m_ChefsPossition, which is allocated only here.
    /// </summary>
    public void InitializeText()
    {
        // The positions are taken at this moment, so the figures must already be at their rest
        // slots when this runs.
        m_ChefsPossition = new Vector3[m_UpgradeScreenChefUI.Length];
        for (int i = 0; i < m_UpgradeScreenChefUI.Length; i++)
        {
            m_ChefsPossition[i] = m_UpgradeScreenChefUI[i].transform.position;
        }
        m_cookingSpeedPos = m_CookingSpeedUpgradeToValue.transform.position;

        m_CookingSpeedText.text = RYLocalizationManager.SharedInstance().getLocalizedString("cooking_speed");
        m_PowerText.text = RYLocalizationManager.SharedInstance().getLocalizedString("power");
        m_SkillRequiredText.text = RYLocalizationManager.SharedInstance().getLocalizedString("mastery_skills_required");
        m_PromoteText.text = RYLocalizationManager.SharedInstance().getLocalizedString("upgrade");
        m_GetSkillCardFromText.text = RYLocalizationManager.SharedInstance().getLocalizedString("get_mastery_cards_text");
        m_CookingSpeedUpgradeToText.text = RYLocalizationManager.SharedInstance().getLocalizedString("cooking_speed");
        m_CongratulationText.text = RYLocalizationManager.SharedInstance().getLocalizedString("congratulation");
        m_ChefUpgradedText.text = RYLocalizationManager.SharedInstance().getLocalizedString("chef_upgraded");
        m_FullUpgradeText.text = RYLocalizationManager.SharedInstance().getLocalizedString("full_upgraded");

        m_InfoCookingHeaderText.text = RYLocalizationManager.SharedInstance().getLocalizedString("cooking_speed");
        m_InfoPowerHeaderText.text = RYLocalizationManager.SharedInstance().getLocalizedString("power");
        m_GetNowText.text = RYLocalizationManager.SharedInstance().getLocalizedString("get_now");

    }


    /// <summary>
    /// Returns every animated element to a hidden state (scale zero) and kills its running tweens,
    /// so a new entrance sequence starts from a known state whatever was playing before.
    /// </summary>
    public void ResetChefUpgradeScreen()
    {


        mUpgradeAnimation.ResetAnimation(true);

        m_InfoButton.transform.DOKill();
        m_InfoButton.transform.localScale = Vector3.zero;

        m_ScorePanel.transform.DOKill();
        m_ScorePanel.transform.localScale = Vector3.zero;

        ryBoooster.transform.DOKill();
        ryBoooster.transform.localScale = Vector3.zero;


        m_CardBase.transform.DOKill();
        m_CardBase.transform.localScale = Vector3.zero;
        m_CardBase.gameObject.SetActive(true);



        m_ChefBoxPanel.transform.DOKill();
        // The box panel collapses only vertically, so its later scale-to-one reads as the panel
        // unfolding.
        m_ChefBoxPanel.transform.localScale = new Vector3(1f, 0, 1f);


        m_GlowImg.transform.DOKill();
        m_GlowImg.transform.localScale = Vector3.zero;



        m_BaseLineImg.transform.DOKill();
        m_BaseLineImg.transform.localScale = Vector3.zero;


        m_ProgressBarDull.transform.DOKill();
        m_ProgressBarDull.transform.localScale = Vector3.zero;

        m_ProgressBarGlow.transform.DOKill();
        m_ProgressBarGlow.transform.localScale = Vector3.zero;


        for (int i = 0; i < m_UpgrageFullImg.Length; i++)
        {
            m_UpgrageFullImg[i].transform.DOKill();
            m_UpgrageFullImg[i].transform.localScale = Vector3.zero;
        }


        for (int i = 0; i < m_UpgradeScreenChefUI.Length; i++)
        {
           
            m_UpgradeScreenChefUI[i].transform.DOKill();
            m_UpgradeScreenChefUI[i].transform.localScale = Vector3.zero;
            // Figures may have been moved by the upgrade or info tweens; restoring the captured
            // slot undoes that.
            m_UpgradeScreenChefUI[i].transform.position = m_ChefsPossition[i];
        }

        m_CookingSpeedUpgradeToValue.transform.position = m_cookingSpeedPos;

        // The view state is reset together with the button sprite so the next info tap opens the
        // info view.
        isInfoScreen = false;
        m_InfoButton.image.sprite = m_InfoButtonSprite;

        infoTextPanel.transform.DOKill();
        infoTextPanel.transform.localScale = Vector3.zero;
        infoTextPanel.SetActive(false);


        infoCookingSpeedPanel.transform.DOKill();
        infoCookingSpeedPanel.transform.localScale = Vector3.zero;
        infoCookingSpeedPanel.SetActive(false);


        infoPowerPanel.transform.DOKill();
        infoPowerPanel.transform.localScale = Vector3.zero;
        infoPowerPanel.SetActive(false);


        mChefBaseImg.transform.DOKill();
        mChefBaseImg.transform.localScale = Vector3.zero;

        m_ChefDescriptionText.transform.DOKill();
        m_ChefDescriptionText.transform.localScale = Vector3.zero;


        isAnimating = false;

        m_ChefButton.interactable = false;
        m_ChefButton.gameObject.SetActive(false);

        isChefAnimating = false;

        m_NewCookingSpeedPanel.transform.DOKill();
        m_NewCookingSpeedPanel.transform.localScale = Vector3.zero;

        m_CookingSpeedUpgradeToValue.transform.DOKill();
        m_CookingSpeedUpgradeToValue.transform.localScale = Vector3.zero;


        m_CongratulationText.transform.DOKill();
        m_CongratulationText.transform.localScale = Vector3.zero;


        m_ChefUpgradedText.transform.DOKill();
        m_ChefUpgradedText.transform.localScale = Vector3.zero;

        m_FullUpgradeText.transform.DOKill();
        m_FullUpgradeText.transform.localScale = Vector3.zero;

        mGetNowButtonObj.transform.DOKill();
        mGetNowButtonObj.transform.localScale = Vector3.zero;



        // Shows or hides the whole ray group by way of the first ray's parent.
        m_BackRayGlowObj[0].transform.parent.transform.DOKill();
        m_BackRayGlowObj[0].transform.parent.transform.localScale = Vector3.zero;
        // Killing this also cancels the 4-second placeholder tween that SetUpgradButtonState
        // starts on the promote button.
        m_PromoteButton.transform.DOKill();
    }

    /// <summary>
    /// Completion handler for the main figure's grow tween. It hides the spine object handed over
    /// from the previous screen, then toggles the current figure off and on before looping its idle
    /// animation.
    /// </summary>
    private void FinishMainChefScale()
    {
        GetPrevScreenChefSpine().SetActive(false);
        m_UpgradeScreenChefUI[evolveLevel - 1].gameObject.SetActive(false);
        m_UpgradeScreenChefUI[evolveLevel - 1].gameObject.SetActive(true);
        m_UpgradeScreenChefUI[evolveLevel - 1].PlayChefAnimation(ChefAnimationStatus.eIdleAnim, true);
    }

    /// <summary>
    /// When bypassing, the main figure is sized at once and the info transition starts directly.
    /// Otherwise the pieces appear on a timeline: the bars and the main figure at 0 s, the other
    /// figures and the glow at 0.5 s, the booster and score at 1 s, the cards or full text at 1.5
    /// s, and the box and info button at 2 s.
    /// </summary>
    public void StartFirstAnimation(bool isBypssToInfoScreen)
    {
        if(isBypssToInfoScreen)
        {
            float newScale = 0.7f;

            // 0.7 is the base size of the current figure; the description screen adjusts it per
            // chef id.
            newScale = mChefDescriptionScreen.GetAdjustScaleValue(newScale, GetMyCurrentChefId());
            m_UpgradeScreenChefUI[evolveLevel - 1].transform.localScale = new Vector3(newScale, newScale, newScale);
            FinishMainChefScale();
            StartUpgradeToInfoScreenAnimation();




        }
        else
        {
            m_BaseLineImg.transform.DOScale(Vector3.one, 0.5f).SetEase(Ease.OutExpo);
            m_ProgressBarDull.transform.DOScale(Vector3.one, 0.5f).SetEase(Ease.OutExpo);
            m_ProgressBarGlow.transform.DOScale(Vector3.one, 0.5f).SetEase(Ease.OutExpo);

            for (int i = 0; i < m_UpgrageFullImg.Length; i++)
            {
                // The current step's marker is enlarged only when it lands on an even (level)
                // slot. Evolve 2 with upgrade 0 gives index 2, which is even and grows to 1.4;
                // evolve 2 with upgrade 1 gives index 3, which is odd and stays at 1.
                int index = ((evolveLevel - 1) * 2) + upgradelevel;
                if (i == index && i % 2 == 0)
                {
                    m_UpgrageFullImg[i].transform.DOScale(new Vector3(1.4f, 1.4f, 1.4f), 0.5f).SetEase(Ease.OutExpo);
                }
                else
                {
                    m_UpgrageFullImg[i].transform.DOScale(Vector3.one, 0.5f).SetEase(Ease.OutExpo);
                }
            }
            for (int i = 0; i < m_UpgradeScreenChefUI.Length; i++)
            {
                if (i + 1 != evolveLevel)
                {
                    m_UpgradeScreenChefUI[i].gameObject.SetActive(false);
                    m_UpgradeScreenChefUI[i].gameObject.SetActive(true);
                    // Non-current figures grow with their stage, before the per-chef adjustment:
                    // slot 0 gives 0.36 and slot 4 gives 0.36 + 0.16 = 0.52.
                    float newScale = 0.36f + (0.04f * i);
                    newScale = mChefDescriptionScreen.GetAdjustScaleValue(newScale, GetMyCurrentChefId());
                    m_UpgradeScreenChefUI[i].transform.DOScale(new Vector3(newScale, newScale, newScale), 0.5f).SetDelay(0.5f).SetEase(Ease.OutExpo);
                }
                else
                {
                    float newScale = 0.7f;

                    newScale = mChefDescriptionScreen.GetAdjustScaleValue(newScale, GetMyCurrentChefId());
                    m_UpgradeScreenChefUI[i].transform.DOScale(new Vector3(newScale, newScale, newScale), 0.5f).SetEase(Ease.OutExpo).OnComplete(FinishMainChefScale);
                    // The figure is deactivated right after its tween starts; FinishMainChefScale
                    // reactivates it on completion.
                    m_UpgradeScreenChefUI[i].gameObject.SetActive(false);
                    // Moving it to last sibling draws the current figure above the other stage
                    // figures.
                    m_UpgradeScreenChefUI[i].transform.SetAsLastSibling();
                }
            }
            m_GlowImg.transform.DOScale(Vector3.one, 0.5f).SetDelay(0.5f).SetEase(Ease.OutExpo);
            ryBoooster.transform.DOScale(new Vector3(0.7f, 0.7f, 0.7f), 0.5f).SetDelay(1f).SetEase(Ease.OutExpo);
            m_ScorePanel.transform.DOScale(Vector3.one, 0.5f).SetDelay(1f).SetEase(Ease.OutExpo);
            m_ChefBoxPanel.transform.DOScale(Vector3.one, 0.5f).SetDelay(2f).SetEase(Ease.OutExpo);
            m_InfoButton.transform.DOScale(Vector3.one, 0.5f).SetDelay(2f).SetEase(Ease.OutExpo).OnComplete(FinishFirstAnimation);


            // The box button can be pressed only when the chef box is allowed.
            if (RYUserConfigManager.SharedInstance().CanShowChefBox())
            {
                chefBoxButton.GetComponent<Button>().interactable = true;
            }
            else
            {
                chefBoxButton.GetComponent<Button>().interactable = false;
            }

            // During the card tutorial the box is still shown, even though the check above left it
            // non-interactable.
            if (RYUserConfigManager.SharedInstance().CanShowChefBox() || mChefDescriptionScreen.CARD_TUTORIAL_EXECUTING)
            {
                chefBoxButton.SetActive(true);
                m_GetSkillCardFromText.gameObject.SetActive(true);
                chefBoxButton.transform.DOScale(Vector3.one, 0.5f).SetDelay(2f);
                m_RYBoxSpineUI.AssignBoxProperties(ChefBoxes.eCommonChefBox);
                m_RYBoxSpineUI.PlayBoxAnimation(ChefBoxesAnimation.eBoxIdel, true);
                m_RYBoxSpineUI.gameObject.SetActive(false);
                m_RYBoxSpineUI.gameObject.SetActive(true);

            }
            else
            {
                chefBoxButton.SetActive(false);
                m_GetSkillCardFromText.gameObject.SetActive(false);
            }

            // Full upgrade and card base are mutually exclusive. The same choice appears in every
            // sequence that brings this area back.
            if (isFullUpgraded)
            {
                m_FullUpgradeText.transform.DOScale(Vector3.one, 0.5f).SetEase(Ease.OutExpo).SetDelay(1.5f);
            }
            else
            {
                m_CardBase.transform.DOScale(Vector3.one, 0.5f).SetEase(Ease.OutExpo).SetDelay(1.5f);
            }
        }
    }

    private void FinishFirstAnimation()
    {
    }

    /// <summary>
    /// Empties the card list; the entries are nulled before Clear.
    /// </summary>
    private void clearCardDetailList()
    {
        for (int i = 0; i < CardDetailList.Count; i++)
        {
            CardDetailList[i] = null;
        }
        CardDetailList.Clear();
    }

    /// <summary>
    /// Re-reads both levels from saved config. ProgressBarIncreased calls this after an upgrade so
    /// the screen moves to the new levels.
    /// </summary>
    public void updateChefLevel(int ChefId)
    {
        evolveLevel = RYUserConfigManager.SharedInstance().GetChefEvolveLevel((ChefType)ChefId);
        upgradelevel = RYUserConfigManager.SharedInstance().GetChefUpgradeLevel((ChefType)ChefId);
        // Evolve level 5 or higher counts as fully upgraded.
        if (evolveLevel >= 5)
        {
            isFullUpgraded = true;
        }
        else
        {
            isFullUpgraded = false;
        }
    }

    private void AssignChefPropertiesToAllChef(int ChefId)
    {
        for (int i = 0; i < m_UpgradeScreenChefUI.Length; i++)
        {
            m_UpgradeScreenChefUI[i].AssignChefProperties(ChefId);
            m_UpgradeScreenChefUI[i].ChangeChefLook(i + 1, 1);
        }
    }

    /// <summary>
    /// Rebuilds the booster from the current stage figure's ingredient and booster type, restarts
    /// it by toggling it off and on, and places it at its upgrade-view slot. It also writes the
    /// cooking speed and booster texts for the current levels.
    /// </summary>
    public void updateBoosterAndCookingSpeed()
    {
        ryBoooster.AssignIngredientProperties(m_UpgradeScreenChefUI[evolveLevel - 1].INGRDIENT_TYPE, (ChefType)myCurrentChefId);
        String animationNames = RYCellDisplayManager.SharedInstance().getIngredientBoosterAnimationNames(myCurrentChefId, m_UpgradeScreenChefUI[evolveLevel - 1].INGRDIENT_TYPE, m_UpgradeScreenChefUI[evolveLevel - 1].CHEF_BOOSTER);
        ryBoooster.PlayIngredientAnimation(animationNames, true, 1f, null, true, true);
        ryBoooster.gameObject.SetActive(false);
        ryBoooster.gameObject.SetActive(true);
        MoveBoosterToUpgradecreen();
        // Without chef-box access the booster is left frozen (PauseBoosterSpineAnimation plays it
        // at speed 0).
        if (!RYUserConfigManager.SharedInstance().CanShowChefBox())
        {
            PauseBoosterSpineAnimation();
        }



        // Convert.ToInt16 throws OverflowException if the stored value is outside the short range.
        int CookingSpeed = Convert.ToInt16(RYChefDetailManager.SharedInstance().GetChefUpgradeData(GetMyCurrentChefId(), ChefParam.eChefHitPoint, upgradelevel, evolveLevel));
        m_CookingSpeedValue.text = CookingSpeed.ToString();
        m_InfoCookingValue.text = CookingSpeed.ToString();

        // BOOSTER_RANGE is 1-based for the lookup, and a range of 0 is clamped too: range 3 gives
        // level 2, while range 1 and range 0 both give level 0.
        int boosterLevel = m_UpgradeScreenChefUI[evolveLevel - 1].BOOSTER_RANGE;
        boosterLevel = boosterLevel - 1;
        boosterLevel = boosterLevel <= -1 ? 0 : boosterLevel;

        m_BoosterLevelText.text = RYChefDetailManager.SharedInstance().GetBoosterDetails(m_UpgradeScreenChefUI[evolveLevel - 1].CHEF_BOOSTER, BoosterParam.eStrengthDisplay, boosterLevel);
        m_BoosterTitleText.text = RYChefDetailManager.SharedInstance().GetBoosterDetails(m_UpgradeScreenChefUI[evolveLevel - 1].CHEF_BOOSTER, BoosterParam.eName, boosterLevel);
        m_BoosterDescriptionText.text = RYChefDetailManager.SharedInstance().GetBoosterDetails(m_UpgradeScreenChefUI[evolveLevel - 1].CHEF_BOOSTER, BoosterParam.eDescription, boosterLevel);
    }

    /// <summary>
    /// The immediate mode snaps the fill. Otherwise the fill animates from the stored step one
    /// eighth further, 0.125, over 1 s, and then starts the post-upgrade chain through
    /// ProgressBarIncreased.
    /// </summary>
    private void updateProgressBar(bool isImmediate)
    {
        if (isImmediate)
        {
            m_ProgressBarGlow.fillAmount = GetProgressBarValue();
        }
        else
        {
            // The start value comes from the level fields before they are re-read, so the
            // animation covers exactly the step just earned.
            float fillValue = GetProgressBarValue();
            float newfillValue = fillValue + 0.125f;
            DOTween.To(ProgressBarIncresing, fillValue, newfillValue, 1f).OnComplete(ProgressBarIncreased);
        }
    }

    private void ProgressBarIncresing(float value)
    {
        m_ProgressBarGlow.fillAmount = value;
    }

    /// <summary>
    /// The level fields are refreshed first; the bar snap, the marker update and the cooking-speed
    /// animation all read them.
    /// </summary>
    private void ProgressBarIncreased()
    {
        updateChefLevel(GetMyCurrentChefId());
        updateProgressBar(true);
        updateGlowDullBarLevel(GetgrayScaleMat());
        startAnimationCookingSpeed();
    }

    /// <summary>
    /// Staging: "congratulation" fades and shrinks in from 4x at 0 s, "chef upgraded" at 0.6 s, the
    /// speed panel pops at 1.6 s, and the count-up runs from 1.9 s to 2.9 s.
    /// </summary>
    private void startAnimationCookingSpeed()
    {
        float delayForAnimation = 0;
        m_CongratulationText.DOFade(0, 0f);
        m_ChefUpgradedText.DOFade(0, 0f);
        m_CongratulationText.transform.localScale = new Vector3(4f, 4f, 4f);
        m_ChefUpgradedText.transform.localScale = new Vector3(4f, 4f, 4f);
        m_CongratulationText.DOFade(1, 0.4f).SetDelay(delayForAnimation).SetEase(Ease.OutExpo);
        m_CongratulationText.transform.DOScale(Vector3.one, 0.4f).SetDelay(delayForAnimation).SetEase(Ease.OutExpo);
        delayForAnimation += 0.6f;
        m_ChefUpgradedText.DOFade(1, 0.4f).SetDelay(delayForAnimation).SetEase(Ease.OutExpo);
        m_ChefUpgradedText.transform.DOScale(Vector3.one, 0.4f).SetDelay(delayForAnimation).SetEase(Ease.OutExpo);

        int CookingSpeed = Convert.ToInt16(RYChefDetailManager.SharedInstance().GetChefUpgradeData(GetMyCurrentChefId(), ChefParam.eChefHitPoint, upgradelevel, evolveLevel));
        // The displayed value is still the old speed here, because updateBoosterAndCookingSpeed
        // only rewrites it in cookingSpeedReached. Parsing fails if that text is not an integer.
        int CookingSpeedPrev = Convert.ToInt16(m_CookingSpeedValue.text);
        m_CookingSpeedUpgradeToValue.text = CookingSpeedPrev.ToString();
        m_CookingSpeedUpgradeToValue.transform.position = m_cookingSpeedPos;

        delayForAnimation += 1f;
        m_NewCookingSpeedPanel.transform.DOScale(Vector3.one, 0.1f).SetDelay(delayForAnimation).SetEase(Ease.OutExpo);
        m_CookingSpeedUpgradeToValue.transform.DOScale(Vector3.one, 0.1f).SetDelay(delayForAnimation).SetEase(Ease.OutExpo);

        delayForAnimation += 0.3f;
        // Counts from the old speed to the new one. For example, 120 to 150 shows "+120" rising to
        // "+150".
        DOTween.To(IncreasingCookingSpeed, CookingSpeedPrev, CookingSpeed, 1f).SetDelay(delayForAnimation).OnComplete(CookingSpeedIncreased);
    }

    private void IncreasingCookingSpeed(float value)
    {
        // Rounds the tweened float to a whole number for display.
        int cookingSpeed = Convert.ToInt16(value);
        m_CookingSpeedUpgradeToValue.text = "+" + cookingSpeed.ToString();
    }

    /// <summary>
    /// Hides the speed panel, then at 0.2 s flies the value label onto the main cooking-speed
    /// number over 0.6 s.
    /// </summary>
    private void CookingSpeedIncreased()
    {
        float delayForAnimation = 0f;
        m_NewCookingSpeedPanel.transform.DOScale(Vector3.zero, 0.1f).SetDelay(delayForAnimation);
        delayForAnimation = 0.2f;
        m_CookingSpeedUpgradeToValue.transform.DOMove(m_CookingSpeedValue.transform.position, 0.6f).SetDelay(delayForAnimation).SetEase(Ease.InExpo).OnComplete(cookingSpeedReached);
    }

    /// <summary>
    /// Once the label lands, the score panel punches and all data-driven parts refresh to the new
    /// levels before the figure sequence starts.
    /// </summary>
    private void cookingSpeedReached()
    {
        m_CookingSpeedUpgradeToValue.transform.localScale = Vector3.zero;
        m_ScorePanel.transform.DOPunchScale(new Vector3(1.2f, 1.2f, 1.2f), 0.15f, 0, 0);
        updateBoosterAndCookingSpeed();
        updateNewCardSetToShow(GetMyCurrentChefId());
        updateChefTintColor(GetCurrentIngredientsType());
        StartAnimationAfterUpgrade();
    }

    /// <summary>
    /// Here upgradelevel is the new step. A value of 1 means an in-stage upgrade; any other value
    /// means a new evolve stage was reached. On evolution the progress UI and the other figures
    /// shrink away so that only the current figure shows.
    /// </summary>
    private void StartAnimationAfterUpgrade()
    {
        if (upgradelevel != 1)
        {
            m_GlowImg.transform.DOScale(Vector3.zero, 0.1f);
            m_BaseLineImg.transform.DOScale(Vector3.zero, 0.1f);
            m_ProgressBarDull.transform.DOScale(Vector3.zero, 0.1f);
            m_ProgressBarGlow.transform.DOScale(Vector3.zero, 0.1f);
            for (int i = 0; i < m_UpgrageFullImg.Length; i++)
            {
                m_UpgrageFullImg[i].transform.DOScale(Vector3.zero, 0.1f);
            }
        }
        for (int i = 0; i < m_UpgradeScreenChefUI.Length; i++)
        {
            if (upgradelevel == 1)
            {
                if (i + 1 != evolveLevel)
                {
                    float newScale = 0.36f + (0.04f * i);
                    newScale = mChefDescriptionScreen.GetAdjustScaleValue(newScale, GetMyCurrentChefId());
                    m_UpgradeScreenChefUI[i].transform.DOScale(new Vector3(newScale, newScale, newScale), 0.7f).SetDelay(0.5f).SetEase(Ease.OutExpo);

                }
            }
            else
            {
                if (i + 1 != evolveLevel)
                {
                    m_UpgradeScreenChefUI[i].transform.DOScale(Vector3.zero, 0.7f).SetDelay(0.5f).SetEase(Ease.OutExpo);
                }
            }
        }
        float newScaleScl = 0.7f;
        newScaleScl = mChefDescriptionScreen.GetAdjustScaleValue(newScaleScl, GetMyCurrentChefId());
        // Runs for both kinds of upgrade; its completion plays the booster animation.
        m_UpgradeScreenChefUI[evolveLevel - 1].transform.DOScale(new Vector3(newScaleScl, newScaleScl, newScaleScl), 0.7f).SetDelay(0.5f).SetEase(Ease.OutExpo).OnComplete(FinishChefScaleAfterUpgrade);

    }

    private void startDance()
    {
        m_UpgradeScreenChefUI[evolveLevel - 1].PlayChefAnimation(ChefAnimationStatus.eDanceAnim, true);
    }

    private void stopDance()
    {
        m_UpgradeScreenChefUI[evolveLevel - 1].PlayChefAnimation(ChefAnimationStatus.eIdleAnim, true);
    }

    /// <summary>
    /// Plays the booster animation once; its callback returns to idle and continues the chain. The
    /// index is read when the callback runs.
    /// </summary>
    private void FinishChefScaleAfterUpgrade()
    {
        m_UpgradeScreenChefUI[evolveLevel - 1].PlayChefAnimation(ChefAnimationStatus.eBoosterAnim, false, 1f, (resp) =>
        {
            m_UpgradeScreenChefUI[evolveLevel - 1].PlayChefAnimation(ChefAnimationStatus.eIdleAnim, true);
            FinishBoosterAnimation();
        });
    }

    /// <summary>
    /// For evolution, the figure grows to 1, flies to the info-screen anchor and dances. At 3 s it
    /// returns to 0.7 and its slot. At 4 s the bars, markers, other figures and the cards or full
    /// text return, and the last of these completes the promote sequence. For an in-stage upgrade,
    /// only the texts fade and the cards or full text come back at 0.5 s.
    /// </summary>
    private void FinishBoosterAnimation()
    {
        if (upgradelevel != 1)
        {
            m_UpgradeScreenChefUI[evolveLevel - 1].transform.DOScale(new Vector3(1, 1, 1), 1f).SetEase(Ease.OutExpo);
            m_UpgradeScreenChefUI[evolveLevel - 1].transform.DOMove(infoScreenTransform.transform.position, 1f).SetEase(Ease.OutExpo).OnComplete(startDance);

            m_CongratulationText.DOFade(0, 0.3f).SetDelay(3);
            m_ChefUpgradedText.DOFade(0, 0.3f).SetDelay(3);
            // The return scale is a flat 0.7 and is not passed through GetAdjustScaleValue, unlike
            // the entrance scale.
            m_UpgradeScreenChefUI[evolveLevel - 1].transform.DOScale(new Vector3(0.7f, 0.7f, 0.7f), 1f).SetEase(Ease.InExpo).SetDelay(3);
            m_UpgradeScreenChefUI[evolveLevel - 1].transform.DOMove(m_ChefsPossition[evolveLevel - 1], 1f).SetEase(Ease.InExpo).SetDelay(3).OnComplete(stopDance);
            m_GlowImg.transform.DOScale(Vector3.one, 0.1f).SetEase(Ease.OutExpo).SetDelay(4);
            m_BaseLineImg.transform.DOScale(Vector3.one, 0.1f).SetEase(Ease.OutExpo).SetDelay(4);
            m_ProgressBarDull.transform.DOScale(Vector3.one, 0.1f).SetEase(Ease.OutExpo).SetDelay(4);
            m_ProgressBarGlow.transform.DOScale(Vector3.one, 0.1f).SetEase(Ease.OutExpo).SetDelay(4);
            for (int i = 0; i < m_UpgrageFullImg.Length; i++)
            {
                int index = ((evolveLevel - 1) * 2) + upgradelevel;
                if (i == index && i % 2 == 0)
                {
                    m_UpgrageFullImg[i].transform.DOScale(new Vector3(1.4f, 1.4f, 1.4f), 0.1f).SetEase(Ease.OutExpo).SetDelay(4);
                }
                else
                {
                    m_UpgrageFullImg[i].transform.DOScale(Vector3.one, 0.1f).SetEase(Ease.OutExpo).SetDelay(4);
                }
            }
            for (int i = 0; i < m_UpgradeScreenChefUI.Length; i++)
            {
                if (i + 1 != evolveLevel)
                {
                    float newScale = 0.36f + (0.04f * i);
                    newScale = mChefDescriptionScreen.GetAdjustScaleValue(newScale, GetMyCurrentChefId());
                    m_UpgradeScreenChefUI[i].transform.DOScale(new Vector3(newScale, newScale, newScale), 0.5f).SetDelay(4).SetEase(Ease.OutExpo);
                }
            }
            if (isFullUpgraded)
            {
                m_FullUpgradeText.transform.DOScale(Vector3.one, 0.3f).SetEase(Ease.OutExpo).SetDelay(4f).OnComplete(FinishPromoteAnimation);
            }
            else
            {
                m_CardBase.transform.DOScale(Vector3.one, 0.3f).SetEase(Ease.OutExpo).SetDelay(4f).OnComplete(FinishPromoteAnimation);
            }
        }
        else
        {
            m_CongratulationText.DOFade(0, 0.3f);
            m_ChefUpgradedText.DOFade(0, 0.3f);
            if (isFullUpgraded)
            {
                m_FullUpgradeText.transform.DOScale(Vector3.one, 0.3f).SetEase(Ease.OutExpo).SetDelay(0.5f).OnComplete(FinishPromoteAnimation);
            }
            else
            {
                m_CardBase.transform.DOScale(Vector3.one, 0.3f).SetEase(Ease.OutExpo).SetDelay(0.5f).OnComplete(FinishPromoteAnimation);
            }
       }
    }
    /// <summary>
    /// Final step of a promote sequence: it releases isAnimating, reports the upgrade, then lets
    /// the description screen react.
    /// </summary>
    public void FinishPromoteAnimation()
    {
        isAnimating = false;
        SendDataToAnalytics();
        mChefDescriptionScreen.CheckForPaygateAutoClose();
        mChefDescriptionScreen.TutorialAfterPromoteAnimation();
    }
    private void SendDataToAnalytics()
    {
        RYUserConfigManager.SharedInstance().AddGamePlayThrough("39");
        // The chef identifier is read from chef data by the eChefID parameter and sent with the
        // new levels.
        String ChefName = RYChefDetailManager.SharedInstance().GetChefDataFromParam(Convert.ToInt32((Almevia.ChefType)GetMyCurrentChefId()), ChefParam.eChefID).ToString();
        RYAnalyticsEventManager.SharedInstance().ChefUpgraded(ChefName, evolveLevel, upgradelevel);
    }

    /// <summary>
    /// Marks each marker relative to the current step index. Example: evolve 2 with upgrade 1 gives
    /// index 3. Markers 0 to 3 become completed, but marker 2's completed overlay is switched back
    /// off and its level number shown at marker 3. Markers above 3 turn grayscale.
    /// </summary>
    private void updateGlowDullBarLevel(Material m_grayScaleMat)
    {
        for (int i = 0; i < m_UpgrageFullImg.Length; i++)
        {
            int index = ((evolveLevel - 1) * 2) + upgradelevel;
            // Markers past the current step are grey and not completed; level markers among them
            // still show their number.
            if (i > index)
            {

                m_UpgradeFullCompleateObj[i].SetActive(false);
                m_UpgrageFullImg[i].material = m_grayScaleMat;
                if (i % 2 == 0)
                {
                    m_UpgradeFullLevelNo[i / 2].gameObject.SetActive(true);
                }
            }
            else
            {
                // Reached markers drop the grayscale material and show normal colours.
                m_UpgrageFullImg[i].material = null;
                if (i % 2 == 0)
                {
                    if (i == index)
                    {
                        m_UpgradeFullLevelNo[i / 2].gameObject.SetActive(true);
                        m_UpgradeFullCompleateObj[i].SetActive(false);
                    }
                    else
                    {
                        m_UpgradeFullLevelNo[i / 2].gameObject.SetActive(false);
                        m_UpgradeFullCompleateObj[i].SetActive(true);
                    }
                }
                else
                {
                    m_UpgradeFullCompleateObj[i].SetActive(true);
                    // The step sits between two levels, so the level just passed shows its number
                    // instead of a completed overlay.
                    if (i == index)
                    {
                        m_UpgradeFullCompleateObj[i - 1].SetActive(false);
                        m_UpgradeFullLevelNo[(i - 1) / 2].gameObject.SetActive(true);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Applies the ingredient's colour palette to panels, texts and rays.
    /// </summary>
    private void updateScreenColor(IngredientsType currentIngredientsType)
    {
        m_ScorePanel.GetComponent<Image>().color = RYColorDataManager.SharedInstance().GetScoreChefLineBaseAndTintColor(currentIngredientsType);
        m_BaseLineImg.color = RYColorDataManager.SharedInstance().GetScoreChefLineBaseAndTintColor(currentIngredientsType);
        m_GlowImg.color = RYColorDataManager.SharedInstance().GetChafGlowLineColor(currentIngredientsType);
        m_CardBase.GetComponent<Image>().color = RYColorDataManager.SharedInstance().GetCardBasePanelColor(currentIngredientsType);
        infoTextPanel.GetComponent<Image>().color = RYColorDataManager.SharedInstance().GetInfoBasePanelColor(currentIngredientsType);
        m_NewCookingSpeedPanel.GetComponent<Image>().color = RYColorDataManager.SharedInstance().GetScoreChefLineBaseAndTintColor(currentIngredientsType);
        m_CongratulationText.color = RYColorDataManager.SharedInstance().GetSkillCardNameColor(currentIngredientsType);
        m_FullUpgradeText.color = RYColorDataManager.SharedInstance().GetSkillCardNameColor(currentIngredientsType);

        // The loop bound is Skill_BaseImg.Length, so skillNameHolderImg and m_SkillCardName must
        // be at least that long.
        for (int i = 0; i < Skill_BaseImg.Length; i++)
        {
            skillNameHolderImg[i].color = RYColorDataManager.SharedInstance().GetSkillCardNameHolderColor(currentIngredientsType);
            m_SkillCardName[i].color = RYColorDataManager.SharedInstance().GetSkillCardNameColor(currentIngredientsType);
        }

        mInfoBoosterBorderSpeedImg.color = RYColorDataManager.SharedInstance().GetInfoBoosterBorderColor(currentIngredientsType);
        mInfoBoosterBorderPowerImg.color = RYColorDataManager.SharedInstance().GetInfoBoosterBorderColor(currentIngredientsType);

        mInfoBoosterTextBaseSpeedImg.color = RYColorDataManager.SharedInstance().GetInfoBoosterTitleBaseColor(currentIngredientsType);
        mInfoBoosterTextBasePowerImg.color = RYColorDataManager.SharedInstance().GetInfoBoosterTitleBaseColor(currentIngredientsType);
        m_InfoCookingValue.color = RYColorDataManager.SharedInstance().GetInfoBoosterNameColor(currentIngredientsType);
        m_BoosterTitleText.color = RYColorDataManager.SharedInstance().GetInfoBoosterNameColor(currentIngredientsType);

        m_BoosterLevelText.color = RYColorDataManager.SharedInstance().GetInfoBoosterLevelColor(currentIngredientsType);
        m_BoosterDescriptionText.color = RYColorDataManager.SharedInstance().GetInfoBoosterDescriptionColor(currentIngredientsType);

        for (int i = 0; i < m_BackRayGlowObj.Length; i++)
        {
            m_BackRayGlowObj[i].color = RYColorDataManager.SharedInstance().GetInfoScreenRayColor(currentIngredientsType);
        }
    }

    /// <summary>
    /// Figures of later stages get the locked colour, the current stage the default colour, and
    /// earlier stages a dulled colour.
    /// </summary>
    private void updateChefTintColor(IngredientsType currentIngredientsType)
    {
        for (int i = 0; i < m_UpgradeScreenChefUI.Length; i++)
        {
            if (i + 1 > evolveLevel)
            {
                m_UpgradeScreenChefUI[i].gameObject.GetComponent<Spine.Unity.SkeletonGraphic>().color = RYColorDataManager.SharedInstance().GetLockChefColor(currentIngredientsType);
            }
            else if (i + 1 == evolveLevel)
            {
                m_UpgradeScreenChefUI[i].gameObject.GetComponent<Spine.Unity.SkeletonGraphic>().color = RYColorDataManager.SharedInstance().GetDefalultColor();
            }
            else
            {
                m_UpgradeScreenChefUI[i].gameObject.GetComponent<Spine.Unity.SkeletonGraphic>().color = RYColorDataManager.SharedInstance().GetChefUnlockDullColor();
            }
        }
    }

    /// <summary>
    /// Fully upgraded chefs skip the card display and button state, so the promote button is not
    /// re-enabled for them after UpdateChefUpgradeScreen disabled it.
    /// </summary>
    public void updateNewCardSetToShow(int ChefId)
    {
        clearCardDetailList();
        if (!isFullUpgraded)
        {
            DisplayNextUpgradeCards();
            ArrangeCardPosstion();
            SetUpgradButtonState(isActiveUpgradeButton);
        }
    }

    public void OnPopUpClosed()
    {
        updateNewCardSetToShow(GetMyCurrentChefId());
    }

    /// <summary>
    /// Stores the context that later calls read through the getters below.
    /// </summary>
    private void SetMyCurrentChefIdAndSpineObj(int ChefId, GameObject m_ChefSpineObj, Material m_grayScaleMat, IngredientsType currentIngredientsType, RYChefDescriptionScreen sceen, bool isSpecial, bool isPurchesed)
    {
        myCurrentChefId = ChefId;
        myChefSpineOjb = m_ChefSpineObj;
        myGrayScaleMat = m_grayScaleMat;
        myCurrentIngredientsType = currentIngredientsType;
        mChefDescriptionScreen = sceen;
        isSpecialChef = isSpecial;
        isPurchesedChef = isPurchesed;
    }

    private int GetMyCurrentChefId()
    {
        return myCurrentChefId;
    }

    private GameObject GetPrevScreenChefSpine()
    {
        return myChefSpineOjb;
    }

    private Material GetgrayScaleMat()
    {
        return myGrayScaleMat;
    }

    public IngredientsType GetCurrentIngredientsType()
    {
        return myCurrentIngredientsType;
    }

    /// <summary>
    /// The chef data holds localisation keys for the name and description.
    /// </summary>
    private void updateInfoScreenText(int ChefId, TMPro.TextMeshProUGUI m_ChefNameValue)
    {
        String ChefName = RYChefDetailManager.SharedInstance().GetChefDataFromParam(Convert.ToInt32((Almevia.ChefType)ChefId), ChefParam.eChefName).ToString();
        m_ChefNameValue.text = RYLocalizationManager.SharedInstance().getLocalizedString(ChefName);

        ChefName = RYChefDetailManager.SharedInstance().GetChefDataFromParam(Convert.ToInt32((Almevia.ChefType)ChefId), ChefParam.eChefDesc).ToString();
        m_ChefDescriptionText.text = RYLocalizationManager.SharedInstance().getLocalizedString(ChefName);
        // The cost text is written only for a special chef that is not yet purchased;
        // onClickGetNowChefButton later parses it.
        if (isSpecialChef && !isPurchesedChef)
        {
            int chefCost = Convert.ToInt32(RYChefDetailManager.SharedInstance().GetChefDataFromParam(ChefId, ChefParam.ePurchaseCost));
            m_ChefCostText.text = chefCost.ToString();
        }
    }

    /// <summary>
    /// Order matters. The context must be stored first. The levels must be read before anything
    /// indexes evolveLevel - 1. The cards come after the levels because updateNewCardSetToShow
    /// checks isFullUpgraded. The promote button stays non-interactable until the delayed enable in
    /// SetUpgradButtonState runs.
    /// </summary>
    public void UpdateChefUpgradeScreen(int ChefId, Material m_grayScaleMat, IngredientsType currentIngredientsType, GameObject m_ChefSpineObj, TMPro.TextMeshProUGUI m_ChefNameValue, RYChefDescriptionScreen screen, bool isSpecial, bool isPurchesed)
    {
        m_PromoteButton.interactable = false;
        SetMyCurrentChefIdAndSpineObj(ChefId, m_ChefSpineObj, m_grayScaleMat, currentIngredientsType, screen, isSpecial, isPurchesed);
        updateInfoScreenText(ChefId, m_ChefNameValue);
        updateChefLevel(ChefId);
        AssignChefPropertiesToAllChef(ChefId);
        updateBoosterAndCookingSpeed();
        updateNewCardSetToShow(ChefId);
        updateProgressBar(true);
        updateGlowDullBarLevel(m_grayScaleMat);
        updateScreenColor(currentIngredientsType);
        updateChefTintColor(currentIngredientsType);
        updateChefBaseImg(currentIngredientsType);
    }


    private void updateChefBaseImg(IngredientsType currentIngredientsType)
    {
        mChefBaseImg.sprite = RYCellDisplayManager.SharedInstance().GetBaseForIngredient(currentIngredientsType);
    }

    /// <summary>
    /// Fills one slot per card and folds each card's completion into isActiveUpgradeButton. Once
    /// one card is incomplete, the flag stays false for the remaining cards.
    /// </summary>
    private void DisplayNextUpgradeCards()
    {
        isActiveUpgradeButton = true;
        for (int i = 0; i < CardDetailList.Count; i++)
        {

            Skill_BaseImg[i].transform.parent.gameObject.SetActive(true);
            m_SkillCardName[i].text = CardDetailList[i].GetSkillName();

            int amount = CardDetailList[i].GetCurrentValue();
            String currentValue = amount.ToString();
            String outOfValue = CardDetailList[i].GetOutOfValue().ToString();

            m_CardCurrentSkillValue[i].text = currentValue;
            m_CardOutOfSkillValue[i].text = "/" + outOfValue;

            // The extra rotating image appears only when the current card count is above 1.
            if (amount > 1)
            {
                SkillExtraRotateImg[i].gameObject.SetActive(true);
            }
            else
            {
                SkillExtraRotateImg[i].gameObject.SetActive(false);
            }

            // The current count is green when the card requirement is met and red otherwise.
            if (CardDetailList[i].GetCompleateStatus())
            {
                m_CardCurrentSkillValue[i].color = new UnityEngine.Color(0f, 1f, 0f, 1f);
            }
            else
            {
                m_CardCurrentSkillValue[i].color = new UnityEngine.Color(1f, 0f, 0f, 1f);
            }
            Skill_CompleateImg[i].transform.gameObject.SetActive(CardDetailList[i].GetCompleateStatus());


            if (isActiveUpgradeButton)
            {
                isActiveUpgradeButton = CardDetailList[i].GetCompleateStatus();
            }
        }
    }

    /// <summary>
    /// Positions the slots for 1 to 3 cards and hides the unused ones. For a count above 3 no
    /// branch matches and the positions stay as they were.
    /// </summary>
    private void ArrangeCardPosstion()
    {
        if (CardDetailList.Count == 1)
        {
            Skill_BaseImg[0].transform.parent.localPosition = Skill_BaseFixPosstion[1].localPosition;

            Skill_BaseImg[1].transform.parent.gameObject.SetActive(false);
            Skill_CompleateImg[1].transform.gameObject.SetActive(false);

            Skill_BaseImg[2].transform.parent.gameObject.SetActive(false);
            Skill_CompleateImg[2].transform.gameObject.SetActive(false);
        }
        else if (CardDetailList.Count == 2)
        {
            Skill_BaseImg[0].transform.parent.localPosition = Skill_BaseFixPosstion[3].localPosition;
            Skill_BaseImg[1].transform.parent.localPosition = Skill_BaseFixPosstion[4].localPosition;

            Skill_BaseImg[2].transform.parent.gameObject.SetActive(false);
            Skill_CompleateImg[2].transform.gameObject.SetActive(false);
        }
        else if (CardDetailList.Count == 3)
        {
            Skill_BaseImg[0].transform.parent.localPosition = Skill_BaseFixPosstion[0].localPosition;
            Skill_BaseImg[1].transform.parent.localPosition = Skill_BaseFixPosstion[1].localPosition;
            Skill_BaseImg[2].transform.parent.localPosition = Skill_BaseFixPosstion[2].localPosition;
        }
        else if (CardDetailList.Count == 0)
        {
            Skill_BaseImg[0].transform.parent.gameObject.SetActive(false);
            Skill_CompleateImg[0].transform.gameObject.SetActive(false);

            Skill_BaseImg[1].transform.parent.gameObject.SetActive(false);
            Skill_CompleateImg[1].transform.gameObject.SetActive(false);

            Skill_BaseImg[2].transform.parent.gameObject.SetActive(false);
            Skill_CompleateImg[2].transform.gameObject.SetActive(false);

        }
    }

    /// <summary>
    /// An inactive button gets grey material and a half-transparent white label. The button is
    /// still made interactable 5 s later either way; OnClickPromoteChefButton checks
    /// isActiveUpgradeButton itself.
    /// </summary>
    private void SetUpgradButtonState(bool isActive)
    {
        if (isActive)
        {
            m_PromoteText.color = RYColorDataManager.SharedInstance().GetDefalultColor();
            m_PromoteButton.GetComponent<Image>().material = null;
        }
        else
        {
            m_PromoteText.color = new UnityEngine.Color(1f, 1f, 1f, 0.50980395f);
            m_PromoteButton.GetComponent<Image>().material = GetgrayScaleMat();
        }
        StartCoroutine(DelayedEnablePromote());
        // Tweens the scale to its current value, so nothing visibly changes over the 4 s.
        m_PromoteButton.transform.DOScale(m_PromoteButton.transform.localScale, 4f);
    }
    
    IEnumerator DelayedEnablePromote()
    {
        yield return new WaitForSeconds(5f);
        
        m_PromoteButton.interactable = true;
    }

    /// <summary>
    /// Eight steps fill the bar, two per evolve stage: evolve 3 with upgrade 1 gives (2 * 2 + 1) /
    /// 8 = 0.625, and evolve 5 with upgrade 0 gives exactly 1.
    /// </summary>
    private float GetProgressBarValue()
    {
        return (float)((((evolveLevel - 1) * 2) + upgradelevel)) / 8;
    }

    public Vector3 GetChefPossition()
    {
        return m_UpgradeScreenChefUI[evolveLevel - 1].transform.position;
    }
    /// <summary>
    /// No bounds check; the index must be within the stage figure array.
    /// </summary>
    public RYChefUI GetChef(int index) {
        return m_UpgradeScreenChefUI[index];
    } 

    public void OnClickChefBoxButton()
    {
    }

    /// <summary>
    /// These parameters shadow the fields. The caller passes the evolve level first, so
    /// InitiateAnimation receives the evolve level and then the upgrade level.
    /// </summary>
    private void StartUpgradingAnimation(int upgradelevel, int evolveLevel)
    {
        mUpgradeAnimation.InitiateAnimation(myCurrentChefId, upgradelevel, evolveLevel);
    }

    public bool IsAnimationGoingOn()
    {
        // True only when this screen's flag and the upgrade animation's flag are both set.
        return isAnimating && mUpgradeAnimation.UI_ANIMATING;
    }

    public void OnClickPromoteChefButton()
    {
        // Ignored while the upgrade animation plays.
        if(mUpgradeAnimation.UI_ANIMATING)
        {
            return;
        }
        // Without chef-box access, the promote tap only goes ahead during one of the two tutorials
        // checked here.
        if (!RYUserConfigManager.SharedInstance().CanShowChefBox())
        {
            RYTutorialDetail tutorial = RYTutorialManager.SharedInstance().CURRENT_TUTORIAL;
            if (tutorial == null || (tutorial.TUTORIAL_ID != 273 && tutorial.TUTORIAL_ID != 282))
            {
                return;
            }
        }
        // The description screen is notified even when the cards are incomplete or a sequence is
        // running.
        mChefDescriptionScreen.OnPromoteClicked();
        if (isActiveUpgradeButton && !isAnimating)
        {
            isAnimating = true;
            RYSoundManager.SharedInstance().PlaySFX(AudioClips.sx_ui_default_tap_01);
            RYChefUI ryChefUI = m_UpgradeScreenChefUI[0];
            if (evolveLevel < 5)
            {
                int tmpUpgradlevel, tmpEvolveLevel;
                // Next level: upgrade 0 becomes upgrade 1 at the same stage, and upgrade 1 becomes
                // upgrade 0 at the next stage. Example: evolve 2 with upgrade 1 goes to evolve 3
                // with upgrade 0.
                if (upgradelevel == 0)
                {
                    tmpUpgradlevel = 1;
                    tmpEvolveLevel = evolveLevel;
                }
                else
                {
                    tmpUpgradlevel = 0;
                    tmpEvolveLevel = evolveLevel + 1;
                }
                // The new level is pushed only to the first stage figure.
                ryChefUI.UpdateChefLevel(tmpEvolveLevel, tmpUpgradlevel);
            }
            StartUpgradingAnimation(evolveLevel, upgradelevel);
            RYAnalyticsEventManager.SharedInstance().ButtonTaps("ChefUgrade Button");
        }
    }

    /// <summary>
    /// Spends gold bars on the displayed cost to unlock the chef early, or opens the gold bar shop
    /// when the balance is short. The shop call passes data naming the chef description screen.
    /// </summary>
    public void onClickGetNowChefButton()
    {
        if (mUpgradeAnimation.UI_ANIMATING)
        {
            return;
        }
        Int64 currentGoldBars = RYUserConfigManager.SharedInstance().GetUserBalance(Almevia.CurrencyType.eGoldBars);
        // Parses the cost text set by updateInfoScreenText; Convert.ToInt16 throws if the text is
        // not a number in the short range.
        int chefCost = Convert.ToInt16(m_ChefCostText.text);
        if (currentGoldBars >= chefCost)
        {
            currentGoldBars = currentGoldBars - chefCost;
            RYUserConfigManager.SharedInstance().SetUserBalance(Almevia.CurrencyType.eGoldBars, currentGoldBars);
            RYAnalyticsEventManager.SharedInstance().GoldSinkByLevel(chefCost, "Early_Chef_Purchase_" + GetMyCurrentChefId());
            RYUserConfigManager.SharedInstance().SaveChefForLaunchDisplay(GetMyCurrentChefId(), true);
            // The purchase level recorded is the count of level progress entries plus one.
            RYUserConfigManager.SharedInstance().SaveChefPurchasedLevel(GetMyCurrentChefId(), RYUserConfigManager.SharedInstance().LevelProgress.Count + 1, "chefdescription_upgrade", Almevia.SpecialChefPurchaseLocation.eEarlyUnlock);
            mChefDescriptionScreen.OnPressedCloseButton(true);
            RYChunkManager.SharedInstance().ResetValues();
            RYUserInterfaceManager.SharedInstance().DisplayUserInterface(Almevia.UserInterface.UserInterfaceStates.NewChefOpenScreen, GetMyCurrentChefId());
        }
        else
        {
           
            Almevia.UserInterface.RYUserInterface.UserInterfaceCommunicationData tmpData = new Almevia.UserInterface.RYUserInterface.UserInterfaceCommunicationData(Almevia.UserInterface.UserInterfaceStates.ChefDescriptionScreen, Almevia.UserInterface.AlertStatus.eNuetral);
            RYUserInterfaceManager.SharedInstance().DisplayUserInterface(Almevia.UserInterface.UserInterfaceStates.ShopGoldbarUIScreen,tmpData);

        }
    }

    /// <summary>
    /// Shrinks the upgrade-view elements over 0.3 s and folds the box panel vertically. The booster
    /// vanishes at once and moves to its info slot after the score panel closes. The main figure
    /// then grows to 0.9 and moves to the info anchor over 1 s, playing its cooking animation once.
    /// </summary>
    private void StartUpgradeToInfoScreenAnimation()
    {
        Debug.Log("dev--RYSubChefUpgrade--UpgradeInfo");
        if (isFullUpgraded)
        {
            m_FullUpgradeText.transform.DOScale(Vector3.zero, 0.3f);
        }
        else
        {
            m_CardBase.transform.DOScale(Vector3.zero, 0.3f);
        }
        m_ChefBoxPanel.transform.DOScale(new Vector3(1, 0, 1), 0.3f);
        m_GlowImg.transform.DOScale(Vector3.zero, 0.3f);
        m_BaseLineImg.transform.DOScale(Vector3.zero, 0.3f);
        m_ProgressBarDull.transform.DOScale(Vector3.zero, 0.3f);
        m_ProgressBarGlow.transform.DOScale(Vector3.zero, 0.3f);

        for (int i = 0; i < m_UpgrageFullImg.Length; i++)
        {
            m_UpgrageFullImg[i].transform.DOScale(Vector3.zero, 0.3f);
        }
        for (int i = 0; i < m_UpgradeScreenChefUI.Length; i++)
        {
            if (i != evolveLevel - 1)
            {
                m_UpgradeScreenChefUI[i].transform.DOScale(Vector3.zero, 0.3f);

            }
        }
        ryBoooster.transform.localScale = Vector3.zero;
        m_ScorePanel.transform.DOScale(Vector3.zero, 0.3f).OnComplete(MoveBoosterToInfoscreen);
        // The info panels are activated while still at scale zero; ChefReachedOnInfoScreen scales
        // them up.
        infoTextPanel.SetActive(true);
        infoCookingSpeedPanel.SetActive(true);
        infoPowerPanel.SetActive(true);

        Vector3 tmpvec = NewInfoScreenTransform.transform.position;
        m_UpgradeScreenChefUI[evolveLevel - 1].transform.DOScale(new Vector3(0.9f, 0.9f, 0.9f), 1f).SetDelay(0.3f);
        m_UpgradeScreenChefUI[evolveLevel - 1].transform.DOMove(new Vector3(tmpvec.x, tmpvec.y, tmpvec.z), 1f).SetDelay(0.3f).OnComplete(ChefReachedOnInfoScreen);
        m_UpgradeScreenChefUI[evolveLevel - 1].PlayChefAnimation(ChefAnimationStatus.eCookingAnim, false, 1f, (resp) =>
        {
            m_UpgradeScreenChefUI[evolveLevel - 1].PlayChefAnimation(ChefAnimationStatus.eIdleAnim, true);
        });
    }

    private void MoveBoosterToInfoscreen()
    {
        ryBoooster.gameObject.transform.position = mBoosterPosInfoScreen.transform.position;
    }

    private void MoveBoosterToUpgradecreen()
    {
        ryBoooster.gameObject.transform.position = mBoosterPosUpgradeScreen.transform.position;
    }

    /// <summary>
    /// The ray glow appears only for special chefs, and the "get now" button only when such a chef
    /// is not yet purchased. The text panel's completion ends the transition.
    /// </summary>
    private void ChefReachedOnInfoScreen()
    {
        infoCookingSpeedPanel.transform.DOScale(Vector3.one, 0.3f);
        infoPowerPanel.transform.DOScale(Vector3.one, 0.3f);
        ryBoooster.transform.DOScale(new Vector3(0.7f, 0.7f, 0.7f), 0.3f);
        mChefBaseImg.transform.DOScale(Vector3.one, 0.3f);
        if(isSpecialChef)
        {
            m_BackRayGlowObj[0].transform.parent.transform.DOScale(new Vector3(1.2f, 1.2f, 1.2f), 0.3f);
            if (!isPurchesedChef)
            {
                mGetNowButtonObj.transform.DOScale(Vector3.one, 0.3f);
            }
        }
        infoTextPanel.transform.DOScale(Vector3.one, 0.3f).OnComplete(FinishUpgradeToInfoScreenAnimation);
    }

    /// <summary>
    /// Re-enables the layout group that OnPressedInfoButton disabled before the transition. It also
    /// makes the chef button tappable and starts the idle loop timer.
    /// </summary>
    private void FinishUpgradeToInfoScreenAnimation()
    {
        m_VerticalLayoutGroup.enabled = true;
        m_ChefDescriptionText.transform.localScale = Vector3.one;
        isAnimating = false;
        m_ChefButton.gameObject.SetActive(true);
        m_ChefButton.interactable = true;
        CheckForLoopAnimation();
    }

    /// <summary>
    /// Reverses the info view. The booster shrinks, jumps back to its upgrade slot when the power
    /// panel closes, and regrows at 0.5 s with the rest of the upgrade view. The glow bar's
    /// completion ends the transition.
    /// </summary>
    private void StartInfoToUpgradeScreenAnimation()
    {
        infoCookingSpeedPanel.transform.DOScale(Vector3.zero, 0.3f).SetEase(Ease.OutExpo);
        ryBoooster.transform.DOScale(Vector3.zero, 0.3f).SetEase(Ease.OutExpo);
        infoPowerPanel.transform.DOScale(Vector3.zero, 0.3f).SetEase(Ease.OutExpo).OnComplete(MoveBoosterToUpgradecreen);
        infoTextPanel.transform.DOScale(Vector3.zero, 0.3f).SetEase(Ease.OutExpo);
        m_BackRayGlowObj[0].transform.parent.transform.DOScale(Vector3.zero, 0.3f).SetEase(Ease.OutExpo);
        mChefBaseImg.transform.DOScale(Vector3.zero, 0.3f).SetEase(Ease.OutExpo);

        float newScale = 0.7f;
        newScale = mChefDescriptionScreen.GetAdjustScaleValue(newScale, GetMyCurrentChefId());
        m_UpgradeScreenChefUI[evolveLevel - 1].transform.DOScale(new Vector3(newScale, newScale, newScale), 1f).SetEase(Ease.OutExpo);
        m_UpgradeScreenChefUI[evolveLevel - 1].transform.DOMove(m_ChefsPossition[evolveLevel - 1], 0.5f).SetEase(Ease.OutExpo);
        if (isFullUpgraded)
        {
            m_FullUpgradeText.transform.DOScale(Vector3.one, 0.3f).SetEase(Ease.OutExpo).SetDelay(0.5f);
        }
        else
        {
            m_CardBase.transform.DOScale(Vector3.one, 0.3f).SetEase(Ease.OutExpo).SetDelay(0.5f);
        }
        m_ChefBoxPanel.transform.DOScale(Vector3.one, 0.3f).SetEase(Ease.OutExpo).SetDelay(0.5f);
        m_GlowImg.transform.DOScale(Vector3.one, 0.3f).SetEase(Ease.OutExpo).SetDelay(0.5f);
        m_BaseLineImg.transform.DOScale(Vector3.one, 0.3f).SetEase(Ease.OutExpo).SetDelay(0.5f);
        m_ProgressBarDull.transform.DOScale(Vector3.one, 0.3f).SetEase(Ease.OutExpo).SetDelay(0.5f);
        ryBoooster.transform.DOScale(new Vector3(0.7f, 0.7f, 0.7f), 0.3f).SetEase(Ease.OutExpo).SetDelay(0.5f);
        m_ScorePanel.transform.DOScale(Vector3.one, 0.3f).SetEase(Ease.OutExpo).SetDelay(0.5f);
        for (int i = 0; i < m_UpgrageFullImg.Length; i++)
        {
            int index = ((evolveLevel - 1) * 2) + upgradelevel;
            if (i == index && i % 2 == 0)
            {
                m_UpgrageFullImg[i].transform.DOScale(new Vector3(1.4f, 1.4f, 1.4f), 0.5f).SetEase(Ease.OutExpo);
            }
            else
            {
                m_UpgrageFullImg[i].transform.DOScale(Vector3.one, 0.5f).SetEase(Ease.OutExpo);
            }
        }
        for (int i = 0; i < m_UpgradeScreenChefUI.Length; i++)
        {
            if (i != evolveLevel - 1)
            {
                float newScale1 = 0.36f + (0.04f * i);
                newScale1 = mChefDescriptionScreen.GetAdjustScaleValue(newScale1, GetMyCurrentChefId());
                m_UpgradeScreenChefUI[i].transform.DOScale(new Vector3(newScale1, newScale1, newScale1), 0.3f).SetEase(Ease.OutExpo).SetDelay(0.5f);
            }
        }


        m_ProgressBarGlow.transform.DOScale(Vector3.one, 0.3f).SetEase(Ease.OutExpo).SetDelay(0.5f).OnComplete(FinishInfoToUpgradeScreenAnimation);
    }

    /// <summary>
    /// Hiding the chef button also stops the idle loop, because startLoopAnimation requires the
    /// button to be active.
    /// </summary>
    private void FinishInfoToUpgradeScreenAnimation()
    {
        isAnimating = false;
        m_ChefButton.gameObject.SetActive(false);
        m_ChefButton.interactable = false;
    }

    public void OnPressedInfoButton()
    {
        // Taps are dropped only when the card tutorial and the upgrade animation are both running.
        if (mChefDescriptionScreen.CARD_TUTORIAL_EXECUTING && mUpgradeAnimation.UI_ANIMATING)
        {
            return;
        }
        if (!isAnimating)
        {
            RYSoundManager.SharedInstance().PlaySFX(AudioClips.sx_dialog_close_01);
            isAnimating = true;
            // The sprite and view state flip before the tweens start, so a second tap before
            // completion is stopped by isAnimating and not by the view state.
            if (!isInfoScreen)
            {
                m_InfoButton.image.sprite = m_InfoToBackButtonSprite;
                isInfoScreen = true;
                m_VerticalLayoutGroup.enabled = false;
                StartUpgradeToInfoScreenAnimation();

                RYAnalyticsEventManager.SharedInstance().ChefInfoClicked((Almevia.ChefType)GetMyCurrentChefId());
            }
            else
            {
                m_InfoButton.image.sprite = m_InfoButtonSprite;
                isInfoScreen = false;
                StartInfoToUpgradeScreenAnimation();
            }
        }
    }

    public float GetAdjustScaleValue(float scale)
    {
        return mChefDescriptionScreen.GetAdjustScaleValue(scale, GetMyCurrentChefId());
    }

    /// <summary>
    /// Reads the ingredient and booster type from chef data and replays the booster with speed 0,
    /// which leaves it frozen. Any exception from the lookups or conversions is swallowed, and the
    /// booster is left as it was.
    /// </summary>
    public void PauseBoosterSpineAnimation()
    {
        try
        {
            Almevia.IngredientsType chefIngredient = (Almevia.IngredientsType)Convert.ToInt32(RYChefDetailManager.SharedInstance().GetChefDataFromParam(myCurrentChefId, ChefParam.eIngredientType));
            Almevia.IngredientBoosters chefBoosterType = (Almevia.IngredientBoosters)Convert.ToInt16(RYChefDetailManager.SharedInstance().GetChefDataFromParam(myCurrentChefId, ChefParam.eBoosterType));
            String animationNames = RYCellDisplayManager.SharedInstance().getIngredientBoosterAnimationNames(myCurrentChefId, chefIngredient, chefBoosterType);
            ryBoooster.PlayIngredientAnimation(animationNames, true, 0f,null,true,true);
        }
        catch
        {

        }
    }

    /// <summary>
    /// A tap picks one of three animations; Random.Range with int arguments returns 0, 1 or 2.
    /// Cooking and booster play once and then return to idle. Dance loops until a dummy 3.5 s tween
    /// ends it.
    /// </summary>
    public void OnPressedChef()
    {
        if (!isAnimating && !isChefAnimating)
        {
            isChefAnimating = true;
            ChefAnimationStatus eAnimationType = ChefAnimationStatus.eCookingAnim;
            int randInt = UnityEngine.Random.Range(0, 3);
            Boolean isContinue = false;
            if (randInt == 0)
            {
                eAnimationType = ChefAnimationStatus.eCookingAnim;
            }
            else if (randInt == 1)
            {
                eAnimationType = ChefAnimationStatus.eBoosterAnim;
            }
            else if (randInt == 2)
            {
                eAnimationType = ChefAnimationStatus.eDanceAnim;
                isContinue = true;
            }
            if (isContinue)
            {
                m_UpgradeScreenChefUI[evolveLevel - 1].PlayChefAnimation(eAnimationType, true);
                DOTween.To((res) =>
                {
                }, 0, 1, 3.5f).OnComplete(FinishDanceAnim);
            }
            else
            {
                m_UpgradeScreenChefUI[evolveLevel - 1].PlayChefAnimation(eAnimationType, isContinue, 1,(resp) =>
                {
                    m_UpgradeScreenChefUI[evolveLevel - 1].PlayChefAnimation(ChefAnimationStatus.eIdleAnim, true);
                    isChefAnimating = false;
                    CheckForLoopAnimation();
                });

            }
        }
    }

    private void FinishDanceAnim()
    {
        m_UpgradeScreenChefUI[evolveLevel - 1].PlayChefAnimation(ChefAnimationStatus.eIdleAnim, true);
        isChefAnimating = false;
        CheckForLoopAnimation();
    }

    /// <summary>
    /// Uses a 5 s scale tween on the chef button as a timer. Earlier tweens are killed first, so
    /// only one timer is pending.
    /// </summary>
    private void CheckForLoopAnimation()
    {
        m_ChefButton.transform.DOKill();
        m_ChefButton.transform.DOScale(Vector3.one, 5f).OnComplete(startLoopAnimation);
    }

    /// <summary>
    /// Plays one cooking animation when nothing else is animating; FinishDanceAnim then re-arms the
    /// timer, which repeats the idle animation about every 5 s while the info view is open.
    /// </summary>
    private void startLoopAnimation()
    {
        if (!isAnimating && !isChefAnimating && m_ChefButton.gameObject.activeSelf)
        {
            isChefAnimating = true;
           
            m_UpgradeScreenChefUI[evolveLevel - 1].PlayChefAnimation(ChefAnimationStatus.eCookingAnim, false, 1f, (res) => {
                FinishDanceAnim(); });
        }
    }

    

   

}
