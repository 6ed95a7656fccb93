/*
 * Manages a fanned stack of chef cards for one ingredient type. IntializeStack reorders the chef
 * list so that the saved, newly unlocked or currently viewed chef comes first, activates one card
 * object per chef, and shows either the front card's booster or a lock. Shuffle then runs a chain
 * of tweens: the front card lifts toward the rear slot while the others slide forward, changeDepth
 * reorders the siblings, and changeCards rotates m_stackCards, advances m_currentIndexInList and
 * reports the new front chef. The booster display and the selected chef are read from
 * m_stackCards[0].
 */
using DG.Tweening;
using Almevia;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
public class RYCardsStack : MonoBehaviour
{
    /// <summary>
    /// Slot transforms, from the front at 0 to the rear. clubAllCards gathers every card at slot 3,
    /// so that call needs at least four slots.
    /// </summary>
    [SerializeField] Transform[] m_stackPositions;
    /// <summary>
    /// Card objects in their current visual order. changeCards rotates this array so that element 0
    /// is the front card after each shuffle.
    /// </summary>
    [SerializeField] GameObject[] m_stackCards;
    [SerializeField] TMPro.TextMeshProUGUI m_tagText;
    /// <summary>
    /// Number of chefs of this type. Zero or less locks the stack, and more than one enables
    /// shuffling, the tap hint and the club and spread animations.
    /// </summary>
    [SerializeField] int m_totalCards = 0;
    /// <summary>
    /// Array slot of the card that moves during a shuffle. This class never changes it.
    /// </summary>
    [SerializeField] int m_currentIndex = 0;
    [SerializeField] Image m_boosterImage;
    [SerializeField] Sprite m_lock;
    [SerializeField] TMPro.TextMeshProUGUI m_boosterRange;
    /// <summary>
    /// Chef data in display order; after IntializeStack, element 0 is the chef on the front card.
    /// </summary>
    [SerializeField] List<RYChefCard> m_cardsDetail;
    [SerializeField] GameObject m_NewUnlockedBadge;
    [SerializeField] Color m_cardColor, m_lockedColor;
    [SerializeField] Image m_glow;
    [SerializeField] TMPro.TextMeshProUGUI mChefPower;
    [SerializeField] Image textBar;
    /// <summary>
    /// Index in m_cardsDetail of the front chef. Each finished shuffle advances it by one with
    /// wraparound, and IntializeStack keeps it unless told to reset or the list has become shorter
    /// than the index.
    /// </summary>
    private int m_currentIndexInList = 0;
    private IngredientsType m_type;
    [SerializeField] Image mDotHintClickImage;

    /// <summary>
    /// Function to Club all the cars into the middle. CAlled before cards animation
    /// </summary>
    public void clubAllCards()
    {
        // With one card or none there is nothing to gather.
        if (m_totalCards > 1)
        {
            for (int i = 0; i < m_stackCards.Length; i++)
            {
                m_stackCards[i].transform.position = m_stackPositions[3].position;
            }
        }
    }

    /// <summary>
    /// Function to spread all the card at their initial positions. Called after clubbing
    /// </summary>
    public void spreadAllCards()
    {
        if (m_totalCards > 1)
        {
            for (int i = 0; i < m_stackCards.Length; i++)
            {
                // Front cards take longer to spread: slot 0 takes 0.32 s, slot 1 takes 0.24 s and
                // slot 3 takes 0.08 s.
                m_stackCards[i].transform.DOMove(m_stackPositions[i].position, 0.08f * (4 - i));
            }
        }
    }

    /// <summary>
    /// Function to give total no of cards in the specified type 
    /// </summary>
    public int TOTAL_CARDS
    {
        get { return m_totalCards; }
    }

    /// <summary>
    /// On the special-event screen, this is passed to updateCard as the locked flag for the first
    /// two cards.
    /// </summary>
    private bool mSpecialEventBlock = false;

    /// <summary>
    /// Function to update all the cards (Background color and locked)
    /// </summary>
    private void updateAllCards()
    {
		if (RYSpecialEventManager.SharedInstance ().IS_SPECIAL_EVENT_SCREEN)
		{
			// Only the first two cards receive data, and later cards keep whatever they showed.
			// Each pass hides that card's badge, and the front card's badge is switched back on
			// whenever card 0 or 1 is filled.
			for (int i = 0; i < m_cardsDetail.Count; i++) {
				m_stackCards [i].GetComponent<RYCardUI> ().badgeVisibility (false);
				if (i == 0 || i == 1) {
					m_stackCards [i].GetComponent<RYCardUI> ().updateCard (m_cardsDetail [i], mSpecialEventBlock);
					m_stackCards [0].GetComponent<RYCardUI> ().badgeVisibility (true);
				}
			}
		}
		else
		{
			for (int i = 0; i < m_cardsDetail.Count; i++) {
				m_stackCards [i].GetComponent<RYCardUI> ().badgeVisibility (false);
				if (i == 0 || i == 1) {
					// Outside the special event, cards are locked only when the type has no chefs.
					m_stackCards [i].GetComponent<RYCardUI> ().updateCard (m_cardsDetail [i], ((m_totalCards > 0) ? false : true));
					m_stackCards [0].GetComponent<RYCardUI> ().badgeVisibility (true);
				}
			}
		}
    }

    public GameObject SELECTED_CHEF
    {
        get
        {
            try
            {
                // Any exception, such as an empty array or a missing RYCardUI, yields null.
                return m_stackCards[0].GetComponent<RYCardUI>().CHEF_SPINE;
            }
            catch
            {
                return null;
            }
        }
    }
    private bool isNewChefUnlocked()
    {
        bool retVal = false;
        // Finds the chef tied to the previous level (CURRENT_LEVEL - 1). It counts as new only if
        // that chef is in this stack and the current level has a replay count of zero.
        int chefId = RYChefDetailManager.SharedInstance().GetUnlcokedChefUnlockedAtLevel(RYGamePlayer.SharedInstance().CURRENT_LEVEL - 1,1);
        if(m_cardsDetail!=null)
        {
            for (int i = 0; i < m_cardsDetail.Count; i++)
            {
                if (m_cardsDetail[i].CHEF_ID == chefId && RYUserConfigManager.SharedInstance().getReplayCount(RYGamePlayer.SharedInstance().CURRENT_LEVEL)==0)
                {
                    retVal = true;
                    break;
                }
            }
        }
        return retVal;
    }

    public int GetRecentlyUnlockedChefId()
    {
        int recentlyUnlocked = -1;
        int highestUnlockLevel = -1;
        if (m_cardsDetail != null)
        {
            for (int i = 0; i < m_cardsDetail.Count; i++)
            {
                // Keeps the chef with the highest unlock level, and a tie keeps the earlier chef.
                // For example, unlock levels 5, 12, 12 return the second chef, and a null or empty
                // list returns -1.
                int chefUnlockLevel = System.Convert.ToInt32(RYChefDetailManager.SharedInstance().GetChefDataFromParam(m_cardsDetail[i].CHEF_ID, ChefParam.eChefUnlockLevel));
                if (chefUnlockLevel > highestUnlockLevel)
                {
                    highestUnlockLevel = chefUnlockLevel;
                    recentlyUnlocked = m_cardsDetail[i].CHEF_ID;
                }
            }
        }
        return recentlyUnlocked;
    }
    public void showNewUnlockedChefAnimation()
    {
        if (isNewChefUnlocked())
        {
            // On level 3 the new-badge flag is saved, but the badge is not shown or animated.
            if (RYGamePlayer.SharedInstance().CURRENT_LEVEL != 3)
            {
                int chefId = RYChefDetailManager.SharedInstance().GetUnlcokedChefUnlockedAtLevel(RYGamePlayer.SharedInstance().CURRENT_LEVEL - 1,1);
                // The PlayerPrefs key is the chef id followed by "_newBadge"; chef 7, for example,
                // gives "7_newBadge".
                string str = chefId.ToString() + "_newBadge";
                PlayerPrefs.SetInt(str, 1);
                if (RYSpecialEventManager.SharedInstance().IS_SPECIAL_EVENT_SCREEN)
                {
                    m_NewUnlockedBadge.SetActive(false);
                }
                else
                {
                    m_NewUnlockedBadge.SetActive(true);
                }
                // From() tweens the X scale from 0 up to the badge's current scale. When it
                // finishes, hideBadge waits and may shuffle.
                m_NewUnlockedBadge.transform.DOScale(new Vector3(0, 1, 1), 0.3f).From().OnComplete(delegate()
                {
                    StartCoroutine(hideBadge());
                });
            }
            else
            {
                int chefId = RYChefDetailManager.SharedInstance().GetUnlcokedChefUnlockedAtLevel(RYGamePlayer.SharedInstance().CURRENT_LEVEL - 1,1);
                string str = chefId.ToString() + "_newBadge";
                PlayerPrefs.SetInt(str, 1);
            }
        }
    }
    private IEnumerator hideBadge()
    {
        yield return new WaitForSeconds(0.8f);
        m_NewUnlockedBadge.SetActive(false);
        // If the front chef is not the one saved for this ingredient type, the stack shuffles once
        // with no callback, so the next chef comes forward.
        if (isSelectedPreviuosly(SELECTED_CHEF_ID, m_type) == false)
            Shuffle(null);

    }
    public int SELECTED_CHEF_ID
    {
        get
        {
            try
            {
                // Returns -1 when the front card has no data or any lookup throws.
                return m_stackCards[0].GetComponent<RYCardUI>().CARD.CHEF_ID;
            }
            catch
            {
                return -1;
            }
        }
    }
    public void animateStack()
    {
        // Tweens the stack's Y scale to 1 over half a second with an OutExpo ease.
        base.transform.DOScaleY(1, 0.5f).SetEase(Ease.OutExpo);
    }
    private bool isSelectedPreviuosly(int chefId, IngredientsType type)
    {
        // Stays -2, the PlayerPrefs default used here, when nothing is saved under the type's key
        // or the type is none of the five cases.
        int lastSelectedChefId = -2;
        switch (type)
        {
            case IngredientsType.eMeat:
                lastSelectedChefId = PlayerPrefs.GetInt("pink_chef", -2);
                break;
            case IngredientsType.eVeggies:
                lastSelectedChefId = PlayerPrefs.GetInt("green_chef", -2);
                break;
            case IngredientsType.eFruits:
                lastSelectedChefId = PlayerPrefs.GetInt("red_chef", -2);
                break;
            case IngredientsType.eMilkProducts:
                lastSelectedChefId = PlayerPrefs.GetInt("yellow_chef", -2);
                break;
            case IngredientsType.eSpices:
                lastSelectedChefId = PlayerPrefs.GetInt("brown_chef", -2);
                break;
        }
        if (chefId == lastSelectedChefId)
            return true;
        else return false;
    }

    public IngredientsType CardIngredientType
    {
        get
        {
            return m_type;
        }
    }

    /// <summary>
    /// Intialize stacks when a new type is selected
    /// </summary>
    /// <param name="details">list chef details</param>
    /// <param name="inTotalCards">total cards</param>
    /// <param name="type">type of ingredient selected</param>
    /// <param name="resetSelectionbool">reset the selection</param>
    public void IntializeStack(List<RYChefCard> details, int inTotalCards, IngredientsType type, int resetSelectionbool, bool specialEventBlock = false, bool isFromIngame = false)
	{
        // The tap hint is hidden on every call; animateDot shows it again later, only for stacks
        // with more than one chef.
        if (mDotHintClickImage != null)
        {
            mDotHintClickImage.gameObject.SetActive(false);
        }
		mSpecialEventBlock = specialEventBlock;
	    if (!isFromIngame)
	    {
            string tagText = RYLocalizationManager.SharedInstance().getLocalizedString("new");
            // If the lookup returns the text "new_tag", the tag falls back to the literal "NEW".
            if (tagText == "new_tag")
                tagText = "NEW";
            m_tagText.text = tagText;
        }
	    
		// Goes back to the first chef when a reset is requested or when the saved index no longer
		// fits the new list.
		if(resetSelectionbool==1 || m_currentIndexInList>=details.Count)
		{
            m_currentIndexInList = 0;
		}
		m_totalCards = inTotalCards;
        m_type = type;
        for (int i = 0; i < m_stackCards.Length; i++)
        {
            m_stackCards[i].GetComponent<RYCardUI>().updateCardColor(m_cardColor, m_lockedColor);
            m_stackCards[i].GetComponent<RYCardUI>().SetIsFromGamePlay(isFromIngame);
        }
		if (!isFromIngame)
		{
			m_NewUnlockedBadge.SetActive(false);
		}
		// The chef saved for this type moves to the front. Because m_cardsDetail keeps the same
		// reference, the caller's list is reordered in place.
		if (m_totalCards >1 && !isFromIngame)
		{
			for (int j = 0; j < details.Count; j++) {
				int chefId = details [j].CHEF_ID;
				if (isSelectedPreviuosly (chefId, type)) {
					RYChefCard tempHigh = details [j];
					details.RemoveAt (j);
					details.Insert (0, tempHigh);
					break;
				}
			}
		}

        m_cardsDetail = details;
        // On a reset, a newly unlocked chef then takes the front place instead of the saved choice
        // moved there just above.
        if (resetSelectionbool == 1 || m_currentIndexInList >= details.Count)
		{
			if(m_totalCards > 1)
			{
	            if(isNewChefUnlocked())
	            {
	                int chefId = RYChefDetailManager.SharedInstance().GetUnlcokedChefUnlockedAtLevel(RYGamePlayer.SharedInstance().CURRENT_LEVEL - 1,1);
	                for (int i = 0; i < details.Count; i++)
	                {
	                    int id = details[i].CHEF_ID;
	                    if (chefId == id)
	                    {
	                        RYChefCard temp = details[i];
	                        details.RemoveAt(i);
	                        details.Insert(0, temp);
	                        break;
	                    }

	                }
	            }
			}
        }

        // Without a reset, the chef at the kept index is brought to the front; for example, index
        // 2 of [A,B,C,D] gives [C,A,B,D].
        if (resetSelectionbool == 0)
        {
            RYChefCard temp = details[m_currentIndexInList];
            details.RemoveAt(m_currentIndexInList);
            details.Insert(0, temp);
        }

        // Both branches give one card object per chef, with at least one object, shown as a locked
        // card, when the type has no chefs.
        int noOfCardsToShow = 1;
		if(RYSpecialEventManager.SharedInstance().IS_SPECIAL_EVENT_SCREEN)
		{
			noOfCardsToShow = 1;
			noOfCardsToShow = (m_totalCards <= 0) ? 1 : m_totalCards;
		}
		else
		{
			noOfCardsToShow = (m_totalCards <= 0) ? 1 : m_totalCards;
		}
        for (int i = 0; i < m_stackCards.Length; i++)
        {
            m_stackCards[i].gameObject.SetActive((i < noOfCardsToShow));
        }
        updateAllCards();
		if (RYSpecialEventManager.SharedInstance ().IS_SPECIAL_EVENT_SCREEN)
		{
			// A locked stack shows the lock sprite, hides the power and range texts and recentres
			// the icon. Only the non-event branch below also hides the glow.
			if (specialEventBlock) {
				m_boosterImage.sprite = m_lock;
                textBar.gameObject.SetActive(false);
                mChefPower.gameObject.SetActive(false);
				m_boosterRange.gameObject.SetActive (false);
				m_boosterImage.transform.localPosition = new Vector3 (0, 5.55f, 0);
			} else {
				updateBoosterImage ();
			}
		}
		else
		{
			if (inTotalCards > 0)
				updateBoosterImage ();
			else {
				m_boosterImage.sprite = m_lock;
                textBar.gameObject.SetActive(false);
                mChefPower.gameObject.SetActive(false);
				m_glow.gameObject.SetActive (false);
				m_boosterImage.transform.localPosition = new Vector3 (0, 5.55f, 0);
				m_boosterRange.gameObject.SetActive (false);
			}
		}

        // Only stacks with more than one chef get the pulsing tap hint.
        if (m_totalCards > 1)
        {
            animateDot();
        }

    }

    IEnumerator animateDotAfterAWhile()
    {
        // Waits for RYConstants.kPointEightSeconds, so the hint appears after the stack has been
        // set up.
        yield return RYConstants.kPointEightSeconds;
        if (mDotHintClickImage != null)
        {
            // Kills tweens on the image and resets alpha to 0.8. It then loops a 2 s linear fade
            // to 0.25 and a shrink to 0.8 scale without end.
            mDotHintClickImage.DOKill(false);
            Color col = mDotHintClickImage.color;
            col.a = 0.8f;
            mDotHintClickImage.color = col;
            mDotHintClickImage.gameObject.SetActive(true);
            mDotHintClickImage.DOFade(0.25f, 2f).SetEase(Ease.Linear).SetLoops(-1);
            mDotHintClickImage.transform.DOScale(Vector3.one * 0.8f, 2f).SetEase(Ease.Linear).SetLoops(-1);
        }
    }

    private void animateDot()
    {
        StartCoroutine(animateDotAfterAWhile());
    }
    
    /// <summary>
    /// Boosters listed here show "+range" as their power text; every other booster shows a strength
    /// string from the booster details.
    /// </summary>
    private bool isStrengthDisplayBooster(IngredientBoosters booster)
    {
        switch (booster)
        {
            case IngredientBoosters.e3MovesBooster:
            case IngredientBoosters.eMultipleIngredientConverter:
            case IngredientBoosters.ePestBuster:
            case IngredientBoosters.eExtraMatchBooster:
            case IngredientBoosters.eMagicalHatBooster:
            case IngredientBoosters.eElfBooster:
                return false;
            default:
                return true;
        }
    }

    private void updateBoosterImage()
    {
        RYChefCard card = m_stackCards[0].GetComponent<RYCardUI>().CARD;
        if (card != null)
        {
            m_boosterImage.sprite = RYCellDisplayManager.SharedInstance().getBoosterSprite(card.CHEF_BOOSTER, card.CHEF_INGREDIENT, RYGridConfigManger.Instance().getCurrentLevelIngredientSet());
            // Line boosters are drawn larger, horizontal at 1.3 and vertical at 1.2, and these two
            // branches set the z scale to 0.
            if (card.CHEF_BOOSTER == IngredientBoosters.eHorizontalBooster)
            {
                m_boosterImage.gameObject.transform.localScale = new Vector3(1.3f, 1.3f, 0f);
            }
            else if (card.CHEF_BOOSTER == IngredientBoosters.eVerticalBooster)
            {
                m_boosterImage.gameObject.transform.localScale = new Vector3(1.2f, 1.2f, 0f);
            }
            else
            {
                m_boosterImage.gameObject.transform.localScale = Vector3.one;
            }
            // Only these three boosters show the range label, for example "+3" for a range of 3.
            if (card.CHEF_BOOSTER == IngredientBoosters.eMultipleIngredientConverter ||
                    card.CHEF_BOOSTER == IngredientBoosters.e3MovesBooster || card.CHEF_BOOSTER == IngredientBoosters.eExtraMatchBooster)
            {
                string str = "+{0}";
                m_boosterRange.text = string.Format(str, card.BOOSTER_RANGE);
                m_boosterRange.gameObject.SetActive(true);
            }
            else
            {
                m_boosterRange.gameObject.SetActive(false);
            }

            // Strength lookups use a zero-based index: range 3 reads entry 2, and a range of 0 or
            // below reads entry 0.
            int rangeIndex = card.BOOSTER_RANGE;
            rangeIndex--;
            rangeIndex = (rangeIndex <= -1) ? 0 : rangeIndex;
            if (isStrengthDisplayBooster(card.CHEF_BOOSTER) == false)
            {
                string str = "+{0}";
                mChefPower.text = string.Format(str, card.BOOSTER_RANGE);
            }
            else
            {
                mChefPower.text = RYChefDetailManager.SharedInstance().GetBoosterDetails(card.CHEF_BOOSTER, BoosterParam.eStrengthDisplay, rangeIndex);
            }
        }
        else
        {
            // With no front card, the sprite and power text keep their previous values.
            m_boosterRange.gameObject.SetActive(false);
        }
    }

    public void UpdateChefLevelText()
    {
        // Refreshes the front card after an in-game upgrade. Unlike updateBoosterImage, it neither
        // hides the range label for other boosters nor updates the power text or sprite.
        RYChefCard card = m_stackCards[0].GetComponent<RYCardUI>().CARD;
        if (card != null)
        {
            m_stackCards[0].GetComponent<RYCardUI>().UpdateChefLevel(card);
            if (card.CHEF_BOOSTER == IngredientBoosters.eMultipleIngredientConverter ||
                card.CHEF_BOOSTER == IngredientBoosters.e3MovesBooster || card.CHEF_BOOSTER == IngredientBoosters.eExtraMatchBooster)
            {
                string str = "+{0}";
                m_boosterRange.text = string.Format(str, card.BOOSTER_RANGE);
                m_boosterRange.gameObject.SetActive(true);
            }
        }
    }

    /// <summary>
    /// Changes the stack order
    /// </summary>
    /// <param name="onShuffleComp">On shuffle complete.</param>
    public void Shuffle(System.Action<int> onShuffleComp)
    {
        // A single-chef or locked stack ignores the call, and the callback is then never invoked.
        if (m_totalCards > 1)
        {
            // Kept until changeCards ends the tween chain, then called with the new front chef id
            // and cleared. Calling Shuffle again before then replaces it.
            m_OnShuffleComplete = onShuffleComp;
            m_shuffling = true;
            // Both moves start in the same frame, so the front card lifts while the cards behind
            // it slide forward.
            moveFrontCardToBack();
            moveRearCardToFront();
        }
    }

    private System.Action<int> m_OnShuffleComplete;

    private bool m_shuffling = false;

    public bool SHUFFLING
    {
        get { return m_shuffling; }
    }


    /// <summary>
    /// Only clears the flag. Tweens already running still finish, and changeCards still invokes the
    /// callback.
    /// </summary>
    public void stopShuffling()
    {
        m_shuffling = false;
    }

    private void moveFrontCardToBack()
    {
        try
        {
            if (m_totalCards > 1)
            {
                // Loads the chef after the front one into card 1 before it slides forward,
                // wrapping to the start at the end of the list.
                int nextCard = (m_currentIndexInList + 1) % m_cardsDetail.Count;
                m_stackCards[1].GetComponent<RYCardUI>().updateCard(m_cardsDetail[nextCard]);
            }
            // The moving card rises one unit above the rear slot, and changeDepth continues the
            // chain from there.
            m_stackCards[m_currentIndex].transform.DOMove(m_stackPositions[m_totalCards - 1].position + new Vector3(0, 1, 0), 0.2f).OnComplete(changeDepth);
        }
        catch
        {

        }
    }

    private void moveRearCardToFront()
    {
        // Each card behind the front slides one slot forward. With 3 cards and m_currentIndex 0,
        // card 1 goes to slot 0 and card 2 to slot 1.
        for (int i = 1; i < m_totalCards; i++)
        {
            int nextCardIndex = (m_currentIndex + i) % m_totalCards;
            if(nextCardIndex != m_currentIndex)
            {
                int toIndex = nextCardIndex - 1;
                toIndex = (toIndex >= 0) ? toIndex : m_totalCards - 1;
                m_stackCards[nextCardIndex].transform.DOMove(m_stackPositions[toIndex].position, 0.1f).OnComplete(delegate ()
                {
                    // Each finished slide shows the badge of card 1, the card taking the front
                    // place.
                    m_stackCards[1].GetComponent<RYCardUI>().badgeVisibility(true);
                });
            }
            else
            {
                break;
            }
        }
    }

    private void changeDepth()
    {
        int count = base.gameObject.transform.childCount;
        int increament = 1;
        // Sibling index 1 places the departing card early in drawing order, so later siblings draw
        // over it. It also hides that card's badge before it drops into the rear slot.
        m_stackCards[m_currentIndex].transform.SetSiblingIndex(1);
        m_stackCards[m_currentIndex].GetComponent<RYCardUI>().badgeVisibility(false);
        for (int i = 1; i < m_totalCards; i++)
        {
            int nextCardIndex = (m_currentIndex + 1) % m_totalCards;
            if (nextCardIndex != m_currentIndex)
            {
                m_stackCards[nextCardIndex].transform.SetSiblingIndex(count - increament);
                increament--;
            }
            else
            {
                break;
            }
        }
        
        // changeCards runs once the card has settled in the rear slot.
        m_stackCards[m_currentIndex].transform.DOMove(m_stackPositions[m_totalCards - 1].position, 0.1f).OnComplete(changeCards);
    }
    /// <summary>
    /// Only the front card is asked to animate, and animateChef does nothing if that card is
    /// locked.
    /// </summary>
    public void animateChefs()
    {
        if (m_totalCards > 0)
        {
            m_stackCards[0].GetComponent<RYCardUI>().animateChef();
        }
    }

    private void changeCards()
    {
        // Rotates the first m_totalCards entries left by one, so [A,B,C] becomes [B,C,A]. The new
        // card 0 already holds the chef that moveFrontCardToBack loaded into card 1.
        GameObject temp = m_stackCards[0];
        for (int i = 0; i < m_totalCards - 1; i++)
        {
            m_stackCards[i] = m_stackCards[i + 1];
        }
        m_stackCards[m_totalCards - 1] = temp;

        // Advances the list index, fills card 1 with the chef after the new front, and sets later
        // cards, up to the chef count, to null.
        int nextCard = (m_currentIndexInList + 1) % m_cardsDetail.Count;
        m_currentIndexInList = nextCard;
        for (int i = 0; i < m_cardsDetail.Count; i++)
        {
            if (i == 1)
            {
                m_stackCards[i].GetComponent<RYCardUI>().updateCard(m_cardsDetail[nextCard]);
            }
            else if (i != 0)
            {
                m_stackCards[i].GetComponent<RYCardUI>().updateCard(null);
            }
            nextCard = (nextCard + 1) % m_cardsDetail.Count;
        }
        // The flag is cleared before the callback runs, and the booster display is refreshed from
        // the new front card last.
        m_shuffling = false;
        if (m_OnShuffleComplete != null)
        {
            m_OnShuffleComplete(SELECTED_CHEF_ID);
            m_OnShuffleComplete = null;
        }
        updateBoosterImage();
    }
}
