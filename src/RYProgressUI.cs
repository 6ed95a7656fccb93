/*
 * A debug panel that edits saved player state. Each time it is enabled it fills input fields with
 * default numbers, colours toggle buttons from PlayerPrefs flags and shows the A/B config and
 * analytics status. Its button callbacks flip the "autoupgrade", "end_game_attempt",
 * "test_stage_server_value_editor" and "editor_churn_change_factor" prefs and recolour or relabel
 * to match. OnUpdateProgressClicked rewrites level progress, chef upgrades (only while
 * "autoupgrade" is 1) and both currencies through the user config singleton. It then reruns
 * achievements, saves the config and rebuilds the journal. The dropdown picks a chef id that
 * onClickSelectButton opens on the new-chef screen.
 */
using System;
using System.Collections.Generic;
using Almevia;
using UnityEngine;
using UnityEngine.UI;

public class RYProgressUI : MonoBehaviour 
{
    public List<Almevia.ChefType> mChefType;
    
    /// <summary>
    /// mLevelProgress, mGolds and mStars sit on GameObjects that also carry an InputField: OnEnable
    /// writes defaults into the InputField, while OnUpdateProgressClicked reads these Text
    /// components.
    /// </summary>
    public Text mLevelProgress;
    
    public Text mStars;
    
    public Text mGolds;

    public Text mConfigEntered;
    public Text m_currentConfigVersion;

    /// <summary>
    /// Status labels filled by SetUpLogs from the analytics manager each time the panel is enabled.
    /// </summary>
    public Text isFingerPrintDownloaded, isVersionUpgradeServerEnabled, isVersionUpgradeLocalEnabled, isFreeOffers, totalFilesDownloaded;
    public Text m_filesDownloaded;
    public Text m_serverAdressText;
    public Image m_backgroundPanel;
    public Text m_churnValue;

    public GameObject mAutoUpgrage;
    public GameObject mEndGameAttempt;
    /// <summary>
    /// Defaults written into the input fields on every OnEnable; startLevel seeds the level field.
    /// </summary>
    int starsToCredit = 100000;
    int goldToCredit = 100000;
    int startLevel = 99;
    /// <summary>
    /// Chef id set by OnSelectDropDown as index + 201, so 201 matches dropdown index 0.
    /// </summary>
    int mChefId = 201;


    /// <summary>
    /// Local copy of the "autoupgrade" pref; OnEnable sets it true when the pref is 1, and
    /// onClickAutoUpgradeButton flips it and writes it back.
    /// </summary>
    bool isAutoUpgradeActive = false;

    /// <summary>
    /// Runs on every activation, so reopening the panel shows the current prefs; only the enabled
    /// state of each toggle is coloured green here.
    /// </summary>
    void OnEnable()
    {
        mLevelProgress.GetComponent<InputField>().text = startLevel.ToString();
        mGolds.GetComponent<InputField>().text = goldToCredit.ToString();
        mStars.GetComponent<InputField>().text = goldToCredit.ToString();

        if (PlayerPrefs.GetInt("autoupgrade", 0) == 1 )
        {
            isAutoUpgradeActive = true;
            mAutoUpgrage.GetComponent<Image>().color = new Color(0f, 1f, 0f);
        }

        
        if (PlayerPrefs.GetInt("end_game_attempt", 0) == 1)
        {
            mEndGameAttempt.GetComponent<Image>().color = new Color(0f, 1f, 0f);
        }

        mConfigEntered.text = RYUserConfigManager.SharedInstance ().GetABTestingConfig().ToString();
        // Resets the IsFirstLaunch pref to 0 whenever the panel opens.
        PlayerPrefs.SetInt ("IsFirstLaunch", 0);

        
        // Stored 0, the default when unset, shows Staging on white and 1 shows Testing on cyan;
        // OnClickServerChange uses the same mapping.
        if (PlayerPrefs.GetInt("test_stage_server_value_editor", 0) == 0)
        {
            m_serverAdressText.text = "Staging";
            m_backgroundPanel.color = Color.white;
        }
        else
        {
            m_serverAdressText.text = "Testing";
            m_backgroundPanel.color = Color.cyan;
        }
        setupChurnValue();

        SetUpLogs();
    }
    /// <summary>
    /// Reads the analytics manager's flags and download count into labelled strings; the downloaded
    /// file names are shown as given.
    /// </summary>
    private void SetUpLogs()
    {
        m_currentConfigVersion.text = "Current Config is : " + RYUserConfigManager.SharedInstance().GetABTestingConfig();

        
        isFingerPrintDownloaded.text = "Finger print Downloaded : " + RYAnalyticsEventManager.SharedInstance().isFingerPrintDownloaded.ToString();
        isVersionUpgradeServerEnabled.text = "Version Upgrade Server : " + RYAnalyticsEventManager.SharedInstance().isVersionUpgradeServerEnabled.ToString();
        isVersionUpgradeLocalEnabled.text = "Version Upgrade Local : " + RYAnalyticsEventManager.SharedInstance().isVersionUpgradeLocalEnabled.ToString();
        isFreeOffers.text = "Free Offers : " + RYAnalyticsEventManager.SharedInstance().isFreeOffers.ToString();
        totalFilesDownloaded.text = "Files Downloaded : " + RYAnalyticsEventManager.SharedInstance().totalFilesDownloaded.ToString();
        m_filesDownloaded.text = RYAnalyticsEventManager.SharedInstance().filesDownloadedNames;
    }
    /// <summary>
    /// Saves levels 1 to lvl as played, so the next level to play is lvl + 1; as an edit, without
    /// the server sync or the leaderboard update.
    /// </summary>
    void AddLevelProgress (int lvl)
    {
        // Example: lvl 3 saves levels 1, 2 and 3, and only the level 3 call passes true for the
        // fifth argument; lvl 0 or less saves nothing.
        for (int i = 1; i <= lvl; i++)
        {
            RYUserConfigManager.SharedInstance().SaveLevelProgress(i, 0, 0, 1, i == lvl, true);
        }
    }

    public void OnToggleEndGameAttempt()
    {
        // Any non-zero stored value becomes 0 and 0 becomes 1; the colour is then set from the
        // value read back.
        int toggle = PlayerPrefs.GetInt("end_game_attempt", 0);
        toggle = toggle != 0 ? 0 : 1;
        PlayerPrefs.SetInt("end_game_attempt", toggle);

        if (PlayerPrefs.GetInt("end_game_attempt", 0) == 1)
        {
            mEndGameAttempt.GetComponent<Image>().color = new Color(0f, 1f, 0f);
        }
        else
        {
            mEndGameAttempt.GetComponent<Image>().color = new Color(1f, 0f, 0f);
        }
    }

    public void OnConfigModify()        
    {
        int configEdited = PlayerPrefs.GetInt("edited_abtest_config", RYUserConfigManager.SharedInstance().GetABTestingConfig());
        // Convert.ToInt16 throws on non-numeric text or values outside -32768 to 32767, and then
        // the config is not set and the panel stays open.
        int newConfigEdited = Convert.ToInt16(mConfigEntered.text);
        RYUserConfigManager.SharedInstance().SetABTestingConfig(newConfigEdited);
        OnCloseClicked();
    }

    public void OnUpdateProgressClicked()  //callback on Update process
    {
        // Read before Clear, so count is the number of saved entries plus one; for example 10
        // entries give 11.
        var count = RYUserConfigManager.SharedInstance().LevelProgress.Count + 1;
        RYUserConfigManager.SharedInstance().LevelProgress.Clear();
        string levelProgressString = mLevelProgress.text.ToString();
        // Empty text becomes 0, which the next line raises to count; non-numeric text throws and
        // none of the steps below run.
        int levelProgressValue = (string.IsNullOrEmpty (levelProgressString))? 0 : Convert.ToInt32 (levelProgressString);
        // Floor at count: with count 11, entering 5 becomes 11 and entering 50 stays 50. Levels 1
        // to 49 are then saved, so progress is never set below what was saved before.
        levelProgressValue = levelProgressValue <= count ? count : levelProgressValue;
        AddLevelProgress (levelProgressValue - 1);
        // Same level bound as the level progress; returns at once unless the "autoupgrade" pref is
        // 1.
        UpgradeAllChefs (levelProgressValue - 1);

        string goldString = mGolds.text.ToString();
        int goldValue = (string.IsNullOrEmpty (goldString))? 0 : Convert.ToInt32 (goldString);
        // An empty field sets the balance to 0; a non-numeric one throws, leaving later balances
        // and the refresh steps undone.
        RYUserConfigManager.SharedInstance().SetUserBalance(CurrencyType.eGoldBars, goldValue, true);

        string starsString = mStars.text.ToString();
        int starsValue = (string.IsNullOrEmpty (starsString))? 0 : Convert.ToInt32 (starsString);
        RYUserConfigManager.SharedInstance().SetUserBalance(CurrencyType.eStars, starsValue, true);
        
        // Achievements, config save and journal setup run last so they all see the new level and
        // balances.
        RYAchievementManager.SharedInstance().AchievementCheckForAllAchivements();

        RYConfigUpdateManager.SharedInstance().SaveUpdatedConfigToFile(true);
        RYJournalManager.SharedInstance().JournalSetup(true);
    }

    public void OnCloseClicked()  //callback on Close
    {
        gameObject.SetActive(false);
    }

    /// <summary>
    /// Example: index 0 gives 201, index 3 gives 204.
    /// </summary>
    public void OnSelectDropDown(int index)
    {
        mChefId = index + 201;
    }

    public void onClickSelectButton()
    {
        // Ids 202 and 204 do nothing and the panel stays open; every other id closes the panel and
        // opens the new-chef screen.
        if (mChefId != 204 && mChefId != 202)
        {
            OnCloseClicked();
            RYChunkManager.SharedInstance().ResetValues(false);
            RYRemyExtraDataHolderManager.SharedInstance().CONTINUE_BUTTON_NOT_REQUIRED = true;
            RYUserInterfaceManager.SharedInstance().DisplayUserInterface(Almevia.UserInterface.UserInterfaceStates.NewChefOpenScreen, mChefId);
        }
    }

    /// <summary>
    /// Green (0,1,0) means on and red (1,0,0) off, the same colours the end-game toggle uses.
    /// </summary>
    public void onClickAutoUpgradeButton()
    {
        isAutoUpgradeActive = !isAutoUpgradeActive;
        PlayerPrefs.SetInt("autoupgrade", isAutoUpgradeActive ? 1 : 0);
        mAutoUpgrage.GetComponent<Image>().color = isAutoUpgradeActive ? new Color(0f, 1f, 0f) : new Color(1f, 0f, 0f);
    }

    public void OnClickServerChange()
    {
        if (PlayerPrefs.GetInt("test_stage_server_value_editor", 0) == 0)
        {
            PlayerPrefs.SetInt("test_stage_server_value_editor", 1);
            m_serverAdressText.text = "Testing";
            m_backgroundPanel.color = Color.cyan;
        }
        else
        {
            PlayerPrefs.SetInt("test_stage_server_value_editor", 0);
            m_serverAdressText.text = "Staging";
            m_backgroundPanel.color = Color.white;
        }
    }

    public void OnClickChurnChange()
    {
        int churnValue = PlayerPrefs.GetInt("editor_churn_change_factor", 0);
        // Cycles 0 to 4: a stored 4 becomes 5, which wraps to 0.
        churnValue++;
        if(churnValue > 4)
        {
            churnValue = 0;
        }
        PlayerPrefs.SetInt("editor_churn_change_factor", churnValue);
        setupChurnValue();
    }

    void setupChurnValue()
    {
        // Stored values outside 0 to 4 leave the label unchanged.
        switch (PlayerPrefs.GetInt("editor_churn_change_factor", 0))
        {
            case 0:
                m_churnValue.text = "Non Churner";
                break;
            case 1:
                m_churnValue.text = "Low Churner";
                break;
            case 2:
                m_churnValue.text = "Moderate Churner";
                break;
            case 3:
                m_churnValue.text = "High Churner";
                break;
            case 4:
                m_churnValue.text = "Full Churnerd";
                break;
            default:
                break;
        }
    }

    private void UpgradeAllChefs (int userlevel)
    {
        // Does nothing unless the pref is 1, so OnUpdateProgressClicked only upgrades chefs while
        // the auto-upgrade toggle is on.
        if (PlayerPrefs.GetInt("autoupgrade", 0) != 1)
        {
            return;
        }
        List<ChefType> allChefsList = new List<ChefType>();
        allChefsList.Add (ChefType.eLeo);
        allChefsList.Add (ChefType.eBob);
        allChefsList.Add (ChefType.eLeo);
        allChefsList.Add (ChefType.eLily);
        allChefsList.Add (ChefType.ePops);
        allChefsList.Add (ChefType.eKhufu);
        allChefsList.Add (ChefType.eAmy);
        allChefsList.Add (ChefType.eCowBoy);
        allChefsList.Add (ChefType.eTapDancer);
        allChefsList.Add (ChefType.eGrandMa);
        allChefsList.Add (ChefType.ePirate);
        allChefsList.Add (ChefType.eBallet);
        allChefsList.Add (ChefType.eViking);
        allChefsList.Add (ChefType.eJake);
        allChefsList.Add (ChefType.ePainter);
        allChefsList.Add (ChefType.eClown);
        allChefsList.Add (ChefType.eHula);
        allChefsList.Add (ChefType.eKung_fu_master);
        allChefsList.Add (ChefType.eMagician);
        allChefsList.Add (ChefType.eNinja);
        allChefsList.Add (ChefType.eRockstar);
        allChefsList.Add (ChefType.eSumowrestler);
        allChefsList.Add (ChefType.eWitch);
        allChefsList.Add (ChefType.eMonk);
        allChefsList.Add (ChefType.eFootballer);
        allChefsList.Add (ChefType.eThaikon);
        allChefsList.Add (ChefType.eZombie);
        allChefsList.Add (ChefType.eElf);

        // Each enum value is cast to int and used as the chef id for upgradeChef.
        for (int i = 0; i < allChefsList.Count; i++)
        {
            upgradeChef ((int)allChefsList[i], userlevel);
        }
    }   

    private void upgradeChef (int chefID, int userLevel)
    {
        // Collects every (upgrade level j, evolve level i, threshold) step for evolve levels 1 to
        // 5 and upgrade levels 0 to that evolve level's max; a threshold of -1 marks a missing
        // step and is skipped.
        List<ChefProDetails> tempList = new List<ChefProDetails>();
        for (int i = 1; i <= 5; i++)
        {
            for(int maxUpgradeLevel = RYConfigManager.SharedInstance().GetMaxUpgradeLevelByEvolveLevel(i), j = 0; j <= maxUpgradeLevel; j++)
            {                
                int upGradeLevel = Convert.ToInt32(RYChefDetailManager.SharedInstance().GetChefUpgradeCardsThrushHold(chefID, j, i));
                if (upGradeLevel != -1)
                {
                    ChefProDetails pd = new ChefProDetails(j, i, upGradeLevel,chefID);
                    tempList.Add(pd);
                }                
            }
        }

        // The parameters are declared as (p2, p1) and p1 is compared to p2, so the list sorts
        // descending: highest evolve level first, then highest upgrade level within it.
        tempList.Sort(delegate(ChefProDetails p2, ChefProDetails p1) 
            {
                int res = p1.evoLevel.CompareTo(p2.evoLevel);
                if (res == 0)
                {
                    res = p1.upLevel.CompareTo(p2.upLevel);
                }
                return res;
            }
        );
        
        // The first step with threshold at or below userLevel is the highest reachable one, and
        // only it is saved. Example: steps (evo 2, up 3, 40), (evo 2, up 2, 30), (evo 1, up 5, 20)
        // with userLevel 35 save evo 2, up 2. If no step qualifies, nothing is saved.
        for (int i = 0; i < tempList.Count; i++)
        {
            if (tempList[i].thresholudLevel <= userLevel)
            {
              RYUserConfigManager.SharedInstance().SaveChefUpgradeLevel((ChefType)chefID, tempList[i].upLevel, tempList[i].evoLevel, true);
              break;
            }
        }
    }

}
