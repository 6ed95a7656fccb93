/*
 * Groups Unity UI references into serializable holders so the inspector can wire panels, buttons
 * and texts in one place, and defines a plain record of a skill card's progress; none of these
 * types carries behaviour.
 */
using Almevia;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Unity serializes these public fields, so each appears as a nested inspector slot wherever an
/// instance is held.
/// </summary>
[System.Serializable]
public class RestUIHolder {
    [SerializeField]
    public CanvasGroup mPowerPanel;
    [SerializeField]
    public CanvasGroup mInfo;
    [SerializeField]
    public CanvasGroup mUpgradeMeterPanel;
    [SerializeField]
    public GameObject mChefLine;
    [SerializeField]
    public CanvasGroup mCardBasePanel;
    [SerializeField]
    public CanvasGroup mBackGroundBg;
    [SerializeField]
    public CanvasGroup mBottom;
    [SerializeField]
    public CanvasGroup mFullUpgrade;
    [SerializeField]
    public CanvasGroup mTextAnimBg;
    [SerializeField]
    public CanvasGroup mHeader;
    [SerializeField]
    public Image mUpgradeButton;
    /// <summary>
    /// As a public field of a serializable class, this is serialized even without the attribute.
    /// </summary>
    public GameObject mGlowList;
}

[System.Serializable]
public class UIButtons {
    [SerializeField]
    public Button mUpgradeButton;
    [SerializeField]
    public Button mChefBoxButton;
}

[System.Serializable]
public class TextAnims {
    [SerializeField]
    public TMPro.TextMeshProUGUI mMainHeader;
    [SerializeField]
    public TMPro.TextMeshProUGUI mCookingSpeedText;
    [SerializeField]
    public TMPro.TextMeshProUGUI mCookingSpeedValue;
    [SerializeField]
    public TMPro.TextMeshProUGUI mPowerText;
    [SerializeField]
    public TMPro.TextMeshProUGUI mPowerValue;
    [SerializeField]
    public Image mBoosetAnimPower;
    [SerializeField]
    public Image mBoosetAnimSpeed;
}

/// <summary>
/// Without the serializable attribute, Unity does not save or show instances in the inspector.
/// </summary>
public class Cards {
    public  SkillCardType m_CardType;
    public  int m_CardNameIndex;
    public  int m_CurrentValue;
    public  int m_OutOfValue;
    public  bool m_IsComplete;
    public  string m_SkillName;

    /// <summary>
    /// Stores arguments unchanged; nothing here checks that m_IsComplete agrees with the two
    /// values.
    /// </summary>
    public Cards(SkillCardType cardType, int cardNameIndex, int currentValue, int outOfValue, bool isCompleate, string skillName) {
        this.m_CardType = cardType;
        this.m_CardNameIndex = cardNameIndex;
        this.m_CurrentValue = currentValue;
        this.m_OutOfValue = outOfValue;
        this.m_IsComplete = isCompleate;
        this.m_SkillName = skillName;
    }
}
