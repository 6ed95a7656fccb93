/*
 * Drives the kitchen scenery behind the game and the recipe health (goal) bar. StartEnvtSystem
 * reads the level's kitchen config, loads each pattern prefab from asset bundles and then calls
 * SetUpKitchenSet. That method places the patterns on a six-column, 32-unit grid and builds
 * parallel per-recipe lists of appliance ids, item ids, stand positions and tint colours. Two
 * kitchen-set clones take turns as "current" and "next" while updateNewData,
 * MoveCameraToNextRecipe and EventCompleateCameraMove step through those lists. SetHealthPoint
 * animates currentHealth toward a new value frame by frame, and a recipe finishes once the bar is
 * full and the chop-animation event has arrived. All state lives in instance fields, and
 * resetValue unsubscribes the events, clears the lists and destroys the spawned objects so setup
 * can run again.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Almevia;
using UnityEngine;


public class RYEnvtSystem : MonoBehaviour
{

    /// <summary>
    /// Sprite, position and animator arrays are indexed directly by appliance and item ids.
    /// StartEnvtSystem loads it from Resources when it is null, and resetValue nulls it, so every
    /// run after a reset reloads it.
    /// </summary>
    [SerializeField]
    private RYEnvtScriptableHolder
        envtScriptableHolder;

    /// <summary>
    /// m_KitchenSet is the template that CreateKitchenSet clones for the current and next sets.
    /// goalBarPrefeb is instantiated once in each SetUpKitchenSet.
    /// </summary>
    public GameObject m_KitchenSet, goalBarPrefeb;

    /// <summary>
    /// Progress toward currentManager's max health. After an overflow it keeps the remainder
    /// (NewHealth minus max) for the next recipe. For goal-specific recipes it is overwritten with
    /// the achieved goal count before each use.
    /// </summary>
    private float
        currentHealth;

    private GameObject GoalBar;
    private RYGoalBarController ryGoalBarController;

    /// <summary>
    /// totalTime is the elapsed time of the running UpdateAlpha fade. inTimeHealth is the per-frame
    /// health step that SetHealthPoint computes and updateHealth applies.
    /// </summary>
    private float
        totalTime,
        inTimeHealth;

    /// <summary>
    /// Peak alpha of the wall backgrounds on a 0–255 scale, divided by 255 before use: 96 gives
    /// about 0.376. resetValue raises it to 160, so fades after a reset are stronger.
    /// </summary>
    private int
        AlphaValue = 96;

    /// <summary>
    /// isGoalBarFull and isChopAnimCompleate must both be true before ChopAnimationComplete
    /// finishes a recipe, and the two can become true in either order. isLoop is true while
    /// IncreaseHealthBar is still filling.
    /// </summary>
    private bool
        isGoalBarFull,
        isChopAnimCompleate,
        isLoop;

    /// <summary>
    /// Parallel lists indexed by currentKitchenSetIndex, one entry per appliance in the player's
    /// list plus one closing entry (base 0, top 0, centre -100) added by SetLocalApplianceData.
    /// </summary>
    private List<int>
        ApplinceBaseIdList = new List<int>(),
        ApplinceTopIdList = new List<int>(),
        ApplinceCenterIdList = new List<int>();

    /// <summary>
    /// One list of 1-based item ids per recipe for each side. updateKitchenSet fills at most six
    /// slots per side from these.
    /// </summary>
    private List<List<int>>
        ApplinceLeftItemList = new List<List<int>>(),
        ApplinceRightItemList = new List<List<int>>();

    /// <summary>
    /// Prefab names from the config's kitchen_set entries, in config order. PatternLocation at the
    /// same index holds the grid cell where that prefab is placed.
    /// </summary>
    private List<String>
        PatternNameList = new List<string>();

    private List<int>
        PatternLocation = new List<int>();

    /// <summary>
    /// Counts recipes finished through EventCompleateCameraMove and selects the
    /// ApplinceCenterIdList entry that decides whether the current set's flame shows.
    /// </summary>
    private int
        compleateRecipeIndex;

    /// <summary>
    /// Grid numbers from the config's "path" array. SetLocalApplianceData walks them back and forth
    /// to pick one stand per recipe.
    /// </summary>
    private List<int>
        defaultStandList = new List<int>();

    /// <summary>
    /// One grid number per recipe entry. SetUpKitchenSet matches these against the kitchen-set
    /// positions of the placed patterns to build KitchenStandList.
    /// </summary>
    private List<int>
        CameraMoveList = new List<int>();

    /// <summary>
    /// PatternListResource holds the loaded prefabs in PatternNameList order. PatternList holds
    /// their scene instances, and setManagerList holds each instance's SetManager at the same
    /// index.
    /// </summary>
    private List<GameObject>
        PatternListResource = new List<GameObject>(),
        PatternList = new List<GameObject>();

    private List<SetManager>
        setManagerList = new List<SetManager>();

    /// <summary>
    /// World positions of the stands to visit, in recipe order. TintColorList holds the matching
    /// floor colour at each index.
    /// </summary>
    private List<Vector3>
        KitchenStandList = new List<UnityEngine.Vector3>();

    private List<Color>
        TintColorList = new List<Color>();

    private Color
        currentFloorColor,
        nextFloorColor;

    private GameObject
        currentSet,
        nextSet;

    private RYKitchenSetManager
        currentManager,
        nextManager;

    /// <summary>
    /// Offset subtracted from a stand position to place the camera, so the camera ends up 1.3 units
    /// above and 9.6 units behind the stand on z.
    /// </summary>
    private Vector3
        camDistance;

    /// <summary>
    /// totalKitchenSet is the number of recipe entries, including the closing one.
    /// currentKitchenSetIndex is the entry the next refresh of nextSet will use.
    /// </summary>
    private int
        totalKitchenSet,
        currentKitchenSetIndex;

    /// <summary>
    /// AlphaBg_1 is the wall renderer fading out (current colour) and AlphaBg_2 the one fading in
    /// (next colour). EventCompleateCameraMove swaps them after each move.
    /// </summary>
    private SpriteRenderer
        AlphaBg_1,
        AlphaBg_2;

    private bool
            isShowHealthBar;

    /// <summary>
    /// Index into KitchenStandList and TintColorList of the stand most recently given to a set.
    /// SetKitchenSetPossition advances it and wraps it to 0.
    /// </summary>
    private int
            applincePossitonIndex;

    /// <summary>
    /// The hideOverlay flag from the last SetHealthPoint call. It is passed on each time this class
    /// calls onEventCompleateEnvtScene.
    /// </summary>
    private bool mHideOverlay;

    /// <summary>
    /// Applies to both sets, so the hidden one cannot show appliances during a cutscene. Both
    /// managers must exist, so this only works after SetUpKitchenSet.
    /// </summary>
    public void setApplFalseForCutscenePlay()
    {
        currentManager.setApplFalse();
        nextManager.setApplFalse();
    }

    public void resetApplFalseForCutscenePlay()
    {
        currentManager.resetApplFalse();
        nextManager.resetApplFalse();
    }

    /// <summary>
    /// Each handler is removed before it is added. A delegate built from the same target and method
    /// compares equal, so repeated calls leave exactly one subscription of each handler.
    /// </summary>
    public void setEvents()
    {
        GameEventManager.Instance.EventChopAnimationComplete -=
            new GameEventManager.GameEvent(
              EventChopAnimationComplete);
        GameEventManager.Instance.EventChopAnimationComplete +=
            new GameEventManager.GameEvent(
              EventChopAnimationComplete);

        GameEventManager.Instance.EventItemCollected -=
           new GameEventManager.GameEventIngredientsType(
             OnItemsCollected);
        GameEventManager.Instance.EventItemCollected +=
            new GameEventManager.GameEventIngredientsType(
              OnItemsCollected);

        GameEventManager.Instance.EventGridCurrentActionCompleted -=
            new GameEventManager.GameEvent(
              OnGridActionCompleteEvent);
        GameEventManager.Instance.EventGridCurrentActionCompleted +=
            new GameEventManager.GameEvent(
              OnGridActionCompleteEvent);

        GameEventManager.Instance.EventBlockerItemCollected -=
           new GameEventManager.GameEventBlockerIngType(
             OnBlockerCollected);
        GameEventManager.Instance.EventBlockerItemCollected +=
            new GameEventManager.GameEventBlockerIngType(
              OnBlockerCollected);
    }


    /// <summary>
    /// Reads three two-digit hex pairs as red, green and blue, with alpha fixed at 255. For
    /// example, "FF8000" gives (255, 128, 0). A string shorter than six characters makes Substring
    /// throw.
    /// </summary>
    private Color HexToColor(String hex)
    {
        //change it into 3 parts R , G , B
        byte r = byte.Parse(hex.Substring(0, 2),
            System.Globalization.NumberStyles.HexNumber);
        byte g = byte.Parse(hex.Substring(2, 2),
            System.Globalization.NumberStyles.HexNumber);
        byte b = byte.Parse(hex.Substring(4, 2),
            System.Globalization.NumberStyles.HexNumber);

        //return the new color32
        return new Color32(r, g, b, 255);
    }

    /// <summary>
    /// Kitchen-set managers that resetValue destroys and ResetAllFlames turns off.
    /// </summary>
    private List<RYKitchenSetManager> mKitchenSetGenerated
        = new List<RYKitchenSetManager>();

    /// <summary>
    /// Shows and scales the goal bar for a new recipe and sets the current set's max health. Basket
    /// recipes, the value -999 or a missing currentManager take the hide path instead.
    /// </summary>
    public void UpdateRecipieHealth(int health,
        RecipeComplexityLevel eComplexityLevel, RecipeType eRecipeType)
    {
        if (eRecipeType != RecipeType.eBasket
            && currentManager != null && (health != -999))
        {
            currentManager.SetMaxHealth(health);
            this.ryGoalBarController.SetGoalBarScale(
                eComplexityLevel, eRecipeType);
            isShowHealthBar = true;

            // The bar appears after the 1.2-second delay inside showHealthBar. CanShowDummyRecipe
            // is passed as isDummy, which keeps the bar object hidden while the fill logic still
            // runs.
            StartCoroutine(showHealthBar(isShowHealthBar,
                    RYGamePlayer.SharedInstance().CanShowDummyRecipe));
        }
        else
        {
            // With no bar to fill, the scene is reported complete at once so the flow waiting on
            // onEventCompleateEnvtScene can continue.
            this.isShowHealthBar = false;
            this.GoalBar.SetActive(this.isShowHealthBar);
            GameEventManager.Instance.
                onEventCompleateEnvtScene(mHideOverlay);
        }
    }

    /// <summary>
    /// Only non-goal-specific recipes take the new value. Goal-specific recipes keep the max health
    /// they were given.
    /// </summary>
    public void ChangerecipiesHealthAfterChefUpgrade(int recipeHealth)
    {
        if (currentManager != null &&
             !(RYGamePlayer.SharedInstance()
                .IsGoalSpecificRecipe(RYGameSceneManager.SharedInstance()
                .mRecipeController.CURRENT_RECIPE.mRecipeType)))
        {
            currentManager.SetMaxHealth(recipeHealth);
        }
    }


    /// <summary>
    /// Appends to the stand and pattern lists without clearing them, so resetValue must run between
    /// two loads.
    /// </summary>
    private void LoadValidKitchenList()
    {
        string currentLevelId = RYGridConfigManger.Instance().getCurrentLevelKitchenSet();
        if (string.IsNullOrEmpty(currentLevelId))
        {
            // An empty or missing level kitchen-set id falls back to the "101" config entry.
            currentLevelId = "101";
        }

        Dictionary<string, object> mainDict
            = RYConfigManager.SharedInstance().KITCHEN_SET;
        // An id missing from KITCHEN_SET makes the dictionary indexer throw KeyNotFoundException.
        mainDict = mainDict[currentLevelId] as Dictionary<string, object>;

        // "path" lists the grid numbers of the stands. Convert.ToInt32 accepts the boxed numeric
        // types a JSON parser may produce.
        List<object> pathNoList = mainDict["path"] as List<object>;
        for (int j = 0; j < pathNoList.Count; j++)
        {
            defaultStandList.Add(Convert.ToInt32(pathNoList[j]));
        }

        // Each kitchen_set entry pairs a pattern_id prefab name with the grid_index where it is
        // placed. mainDict is reused here to hold each entry.
        List<object> defaultKitchenSetList = mainDict["kitchen_set"] as List<object>;
        for (int k = 0; k < defaultKitchenSetList.Count; k++)
        {
            mainDict = defaultKitchenSetList[k] as Dictionary<string, object>;

            String prefabName = mainDict["pattern_id"] as String;
            int gridIndex = Convert.ToInt32(mainDict["grid_index"]);
            PatternNameList.Add(prefabName);
            PatternLocation.Add(gridIndex);
        }
    }

    /// <summary>
    /// Walks the object and all its descendants depth-first.
    /// </summary>
    private void ChangeShaderForGameObject(GameObject g)
    {
        if (g != null)
        {
            //Get sprite renderer
            SpriteRenderer spR = g.GetComponent<SpriteRenderer>();

            // The change is made on sharedMaterial, so it affects every renderer that shares that
            // material, not only this object.
            if (spR != null && spR.sharedMaterial != null)
            {
                //Get shader from spriter renderer and change 
                spR.sharedMaterial.shader = Shader.Find("Sprites/Default");
            }

            // The recursion stops at null objects and at leaves with no children.
            var t1 = g.transform;
            int t1Count = t1.childCount;
            for (int i = 0; i < t1Count; i++)
            {
                ChangeShaderForGameObject(g.transform.GetChild(i).gameObject);
            }
        }
    }

    /// <summary>
    /// Builds PatternNameList through LoadValidKitchenList, then loads one prefab per name. If
    /// there are no names the loop never runs and inLoaded is not called. A download that reports
    /// false never calls loadPattern, so that prefab is never counted and inLoaded does not run.
    /// </summary>
    private void LoadFromResorce(Action<bool> inLoaded)
    {
        LoadValidKitchenList();

        // Bundle loads finish asynchronously, so each callback keeps its own index and the
        // prefabs are kept in PatternNameList order; inLoaded runs once all of them are loaded.
        GameObject[] loadedPatterns = new GameObject[PatternNameList.Count];
        int loadedCount = 0;
        for (int i = 0; i < PatternNameList.Count; i++)
        {
            // A copy of i per iteration, so each asynchronous callback writes to its own slot and
            // not to the loop variable's final value.
            int index = i;
            String PatternPath = String.Format("KitchenSetPrefabs/{0}",
                PatternNameList[i]);

            // Filled inside the bundle callback. If it is still null, LoadFromDownloadedAsset
            // searches the level-map bundles.
            GameObject prefebs = null;
            string currentUrl =
                RYAssetBundleManager.SharedInstance().GetPathForAssetBundle(RemyAssetBundleType
                    .ekitchensetprefabs);

            // Deferred so it can run either at once, when the bundle is cached, or after the
            // download finishes.
            Action loadPattern = () =>
            {
                RYAssetBundleManager.SharedInstance()
                    .loadCachedAssetBundleFromStream(currentUrl,
                        RemyAssetBundleType.ekitchensetprefabs, (obj) =>
                        {
                            prefebs =
                                        RYAssetBundleManager.SharedInstance().getAssetFromAssetBundle(RemyAssetBundleType
                                                .ekitchensetprefabs, PatternNameList[index]) as
                                            GameObject;

                            LoadFromDownloadedAsset(PatternNameList[index], prefebs,
                                (data) =>
                                {
                                    // LoadCompleted has just appended this prefab to
                                    // PatternListResource. It is taken back off and stored at its
                                    // own index so that loads finishing out of order still end up
                                    // in PatternNameList order.
                                    loadedPatterns[index] = PatternListResource[PatternListResource.Count - 1];
                                    PatternListResource.RemoveAt(PatternListResource.Count - 1);
                                    loadedCount++;
                                    // The count reaches the array length only after every
                                    // pattern's callback has run. The ordered array is then copied
                                    // back and the caller is notified, once.
                                    if (loadedCount == loadedPatterns.Length)
                                    {
                                        PatternListResource.AddRange(loadedPatterns);
                                        if (inLoaded != null)
                                        {
                                            inLoaded(true);
                                        }
                                    }
                                });
                        }, null);
            };

            // If the bundle is not already available it is downloaded first. The number 25 is
            // passed unchanged to both the check and the download call.
            if (!RYAssetBundleManager.SharedInstance()
                    .checkIfAssetAvailable(currentUrl,
                        25))
            {
                RYAssetBundleManager.SharedInstance().downloadAssetBundles(
                    RemyAssetBundleType.ekitchensetprefabs, 25, currentUrl,
                    null,
                    (resp) =>
                    {
                        // Only a successful download continues to load the pattern.
                        if (resp)
                        {
                            loadPattern();
                        }
                    }, true, false, RemyAssetBundle.eNone);
            }
            else
            {
                loadPattern();
            }


        }
    }

    /// <summary>
    /// Reports finalPrefab through the local LoadCompleted once it is found. A null prefab is
    /// searched for by name in the level-map bundles in turn: After100, After180, After300,
    /// After380, After500.
    /// </summary>
    private void LoadFromDownloadedAsset(string patterName,
        GameObject finalPrefab,
        Action<bool> inLoaded)
    {
        // A prefab already found in the kitchen-set bundle is used without touching the level-map
        // bundles.
        if (finalPrefab != null)
        {
            LoadCompleted();
        }
        else
        {
            // Load from Bundels...
            string url = RYAssetBundleManager.SharedInstance().GetURLForAsset(
                RemyAssetBundleType.eLevelMapBundle, RemyAssetBundle.eAssetBundleAfter100);

            // Each step runs only if its bundle URL is non-empty and the previous bundle did not
            // contain the prefab. If no step finds it, LoadCompleted and inLoaded are not called.
            if (!string.IsNullOrEmpty(url))
            {
                RYAssetBundleManager.SharedInstance().loadCachedAssetBundle(url,
                    RemyAssetBundle.eAssetBundleAfter100,
                    delegate (bool status)
                    {
                        finalPrefab =
                            RYAssetBundleManager.SharedInstance().getPrefebByName(patterName,
                                RemyAssetBundle.eAssetBundleAfter100);

                        if (finalPrefab != null)
                        {
                            LoadCompleted();
                        }
                        else
                        {
                            url = RYAssetBundleManager.SharedInstance().GetURLForAsset(
                                RemyAssetBundleType.eLevelMapBundle, RemyAssetBundle.eAssetBundleAfter180);

                            if (!string.IsNullOrEmpty(url))
                            {
                                RYAssetBundleManager.SharedInstance().loadCachedAssetBundle(url,
                                    RemyAssetBundle.eAssetBundleAfter180,
                                    delegate (bool resp180)
                                    {
                                        finalPrefab =
                                            RYAssetBundleManager.SharedInstance().getPrefebByName(
                                                patterName,
                                                RemyAssetBundle.eAssetBundleAfter180);

                                        if (finalPrefab != null)
                                        {
                                            LoadCompleted();
                                        }
                                        else if (finalPrefab == null)
                                        {
                                            url = RYAssetBundleManager.SharedInstance().GetURLForAsset(
                                                RemyAssetBundleType.eLevelMapBundle, RemyAssetBundle.eAssetBundleAfter300);

                                            if (!string.IsNullOrEmpty(url))
                                            {
                                                RYAssetBundleManager.SharedInstance().loadCachedAssetBundle(url,
                                                    RemyAssetBundle.eAssetBundleAfter300,
                                                    delegate (bool resp300)
                                                    {
                                                        finalPrefab =
                                                            RYAssetBundleManager.SharedInstance()
                                                                .getPrefebByName(patterName,
                                                                    RemyAssetBundle.eAssetBundleAfter300);

                                                        if (finalPrefab != null)
                                                        {
                                                            LoadCompleted();
                                                        }
                                                        else if (finalPrefab == null)
                                                        {
                                                            url = RYAssetBundleManager.SharedInstance()
                                                                .GetURLForAsset(
                                                                    RemyAssetBundleType.eLevelMapBundle,
                                                                    RemyAssetBundle.eAssetBundleAfter380);

                                                            if (!string.IsNullOrEmpty(url))
                                                            {
                                                                RYAssetBundleManager.SharedInstance()
                                                                    .loadCachedAssetBundle(url,
                                                                        RemyAssetBundle.eAssetBundleAfter380,
                                                                        delegate (bool resp380)
                                                                        {
                                                                            finalPrefab =
                                                                                RYAssetBundleManager
                                                                                    .SharedInstance()
                                                                                    .getPrefebByName(
                                                                                        patterName,
                                                                                        RemyAssetBundle
                                                                                            .eAssetBundleAfter380);

                                                                            if (finalPrefab != null)
                                                                            {
                                                                                LoadCompleted();
                                                                            }
                                                                            else if (finalPrefab == null)
                                                                            {
                                                                                url =
                                                                                    RYAssetBundleManager
                                                                                        .SharedInstance()
                                                                                        .GetURLForAsset(
                                                                                            RemyAssetBundleType
                                                                                                .eLevelMapBundle,
                                                                                            RemyAssetBundle
                                                                                                .eAssetBundleAfter500);

                                                                                if (!string.IsNullOrEmpty(url))
                                                                                {
                                                                                    RYAssetBundleManager
                                                                                        .SharedInstance()
                                                                                        .loadCachedAssetBundle(
                                                                                            url,
                                                                                            RemyAssetBundle
                                                                                                .eAssetBundleAfter500,
                                                                                            delegate (bool resp500)
                                                                                            {
                                                                                                finalPrefab =
                                                                                                    RYAssetBundleManager
                                                                                                        .SharedInstance()
                                                                                                        .getPrefebByName(
                                                                                                            patterName,
                                                                                                            RemyAssetBundle
                                                                                                                .eAssetBundleAfter500);

                                                                                                if (finalPrefab !=
                                                                                                    null)
                                                                                                {
                                                                                                    LoadCompleted();
                                                                                                }
                                                                                            });
                                                                                }
                                                                            }
                                                                        });
                                                            }
                                                        }
                                                    });
                                            }
                                        }
                                    });
                            }
                        }
                    });
            }
        }

        // The local function captures finalPrefab and inLoaded, so whichever nested callback found
        // the prefab reports the value it assigned.
        void LoadCompleted()
        {
            // Resources are added in load order; LoadFromResorce puts them back in PatternNameList
            // order before SetUpKitchenSet pairs them by index with PatternLocation.
            PatternListResource.Add(finalPrefab);

            if (inLoaded != null)
            {
                inLoaded(true);
            }
        }
    }

    /// <summary>
    /// Turns a grid number into a position on a six-column grid with 32-unit cells. For example, 8
    /// gives column 2, row 1, which is (64, 0, 32).
    /// </summary>
    private Vector3 getVector3Possition(int locationNo)
    {
        int x = locationNo % 6;
        int y = locationNo / 6;
        Vector3 v3 = new Vector3(x * 32, 0, y * 32);

        return v3;
    }

    /// <summary>
    /// The inverse of getVector3Possition: shifting by 16 before dividing maps a position to the
    /// cell whose centre is within half a cell. For example, (64, y, 32) gives x = 80/32 = 2 and y
    /// = 48/32 = 1, so cell 1*6+2 = 8.
    /// </summary>
    private int getGridNo(Vector3 standPos)
    {
        int x = (int)((standPos.x - -16) / 32);
        int y = (int)((standPos.z - -16) / 32);

        int gridNo = ((y * 6) + x);

        return gridNo;
    }

    /// <summary>
    /// Entry point. The kitchen set is built only after every pattern prefab has loaded, because
    /// SetUpKitchenSet indexes PatternListResource and PatternLocation together.
    /// </summary>
    public void StartEnvtSystem()
    {
        if (envtScriptableHolder == null)
        {
            envtScriptableHolder =
                (RYEnvtScriptableHolder)Resources.Load("ScriptableObjects/ApplianceDetails");
        }

        LoadFromResorce((status) => { SetUpKitchenSet(); });
    }

    /// <summary>
    /// Needs PatternListResource, PatternLocation and defaultStandList to be filled. It builds the
    /// appliance and stand lists, places the two alternating sets on the first two stands and
    /// creates a hidden goal bar.
    /// </summary>
    private void SetUpKitchenSet()
    {
        // Subscribes the health and chop handlers, which use currentManager and
        // ryGoalBarController, both set later in this method.
        setEvents();

        //< Emit event for score box updates
        GameEventManager.Instance.
            onUpdateRemainingMoves(
            RYGamePlayer.SharedInstance().REMAINING_MOVES);

        GameEventManager.Instance.
            onInitializeObjectives(
            RYGamePlayer.SharedInstance().GOAL_DETAILS);
        //> Emit event for score box updates

        SetLocalApplianceData();

        // Includes the closing entry that SetLocalApplianceData appends, so the highest index
        // always points at it.
        totalKitchenSet = ApplinceBaseIdList.Count;
        currentKitchenSetIndex = 0;

        // Each loaded pattern is instantiated at its config grid cell but keeps its prefab's own
        // height and rotation.
        for (int i = 0; i < PatternListResource.Count; i++)
        {
            Vector3 standPos = getVector3Possition(PatternLocation[i]);
            standPos = new Vector3(standPos.x, PatternListResource[i].transform.position.y, standPos.z);

            PatternList.Add(Instantiate(PatternListResource[i], standPos, PatternListResource[i].transform.rotation));

            setManagerList.Add(PatternList[i].GetComponent<SetManager>());
        }

        // For each recipe's grid number, the first kitchen-set point (across the patterns, in
        // order) that lies in that cell supplies the stand position and tint colour.
        // KitchenStandList therefore follows recipe order.
        bool check = false;
        for (int i = 0; i < CameraMoveList.Count; i++)
        {
            for (int j = 0; j < PatternList.Count; j++)
            {
                for (int j2 = 0; j2 < setManagerList[j].kitchensets.Length; j2++)
                {
                    if (CameraMoveList[i] == getGridNo(setManagerList[j].kitchensets[j2].position))
                    {
                        KitchenStandList.Add(setManagerList[j].kitchensets[j2].position);
                        TintColorList.Add(setManagerList[j].colorList[j2]);
                        // Setting j2 to the length ends the inner loop after the first match in
                        // this pattern.
                        j2 = setManagerList[j].kitchensets.Length;
                        check = true;
                    }
                }

                if (check)
                {
                    check = false;
                    // Setting j to PatternList.Count stops the search over patterns once a match
                    // has been found, so each grid number adds at most one stand.
                    j = PatternList.Count;
                }
            }
        }

        // A stand at (64, 0, 32) puts the camera at (64, 1.3, 22.4).
        camDistance = new Vector3(0f, -1.3f, 9.6f);

        // The first clone becomes the current set at stand 0, and the camera starts there.
        currentSet = CreateKitchenSet();
        currentManager = currentSet.GetComponent<RYKitchenSetManager>();

        applincePossitonIndex = 0;

        Vector3 kitchenSetPossition = KitchenStandList[applincePossitonIndex];
        currentSet.transform.position = kitchenSetPossition;

        Vector3 camDefaultPossition = kitchenSetPossition - camDistance;
        RYEnvtCamController.SharedInstance().setEnvtCamPossition(
            camDefaultPossition);

        // Index 0 here, before increasekitchenSetIndex advances it for the next set.
        updateKitchenSet(currentManager, ApplinceBaseIdList[currentKitchenSetIndex],
            ApplinceTopIdList[currentKitchenSetIndex],
            ApplinceCenterIdList[currentKitchenSetIndex],
            ApplinceLeftItemList[currentKitchenSetIndex],
            ApplinceRightItemList[currentKitchenSetIndex]);

        // Setting up alpha for intial kitchen.
        currentManager.setAllOrderLayer();

        // compleateRecipeIndex is 0 on a first run and after resetValue. A centre id of -1, -100
        // or 1 leaves the flame off, and any other id turns it on.
        int index = ApplinceCenterIdList[compleateRecipeIndex];

        if (index == -1 || index == -100 || index == 1)
            currentManager.SetActiveFlame(false);
        else
            currentManager.SetActiveFlame(true);

        // Clamped to totalKitchenSet - 1, so with a single entry both sets use entry 0.
        increasekitchenSetIndex();

        currentFloorColor = TintColorList[applincePossitonIndex];

        AlphaBg_1 = currentManager.getBgWallSpriteRenderer();
        // The current wall starts fully tinted, at AlphaValue.
        AlphaBg_1.color = new Color(currentFloorColor.r, currentFloorColor.g, currentFloorColor.b, AlphaValue / 255f);

        // SetKitchenSetPossition moves applincePossitonIndex to 1, or wraps to 0 when there is
        // only one stand.
        nextSet = CreateKitchenSet();
        nextManager = nextSet.GetComponent<RYKitchenSetManager>();
        SetKitchenSetPossition(nextSet);
        updateKitchenSet(nextManager, ApplinceBaseIdList[currentKitchenSetIndex],
            ApplinceTopIdList[currentKitchenSetIndex],
            ApplinceCenterIdList[currentKitchenSetIndex],
            ApplinceLeftItemList[currentKitchenSetIndex],
            ApplinceRightItemList[currentKitchenSetIndex]);

        nextManager.setAllOrderLayer();
        // The next set always starts with its flame off. EventCompleateCameraMove turns it on once
        // the set becomes current.
        nextManager.SetActiveFlame(false);

        increasekitchenSetIndex();

        nextFloorColor = TintColorList[applincePossitonIndex];

        AlphaBg_2 = nextManager.getBgWallSpriteRenderer();
        // Alpha 0 keeps the next wall's tint invisible until UpdateAlpha fades it in.
        AlphaBg_2.color = new Color(nextFloorColor.r, nextFloorColor.g, nextFloorColor.b, 0);

        currentHealth = 0;
        // Hidden until UpdateRecipieHealth shows it for a recipe.
        GoalBar = (GameObject)Instantiate(goalBarPrefeb,
            goalBarPrefeb.transform.position, goalBarPrefeb.transform.rotation);
        this.isShowHealthBar = false;
        this.GoalBar.SetActive(this.isShowHealthBar);
        ryGoalBarController = GoalBar.GetComponent<RYGoalBarController>();
        // Reset after the flame check above has used it, so the first EventCompleateCameraMove
        // reads entry 1.
        compleateRecipeIndex = 0;
    }

    public int GetApplinceOrderLayer()
    {
        return currentManager.GetTopApplinceOrder();
    }

    /// <summary>
    /// Undoes setup so that StartEnvtSystem can run again. It unsubscribes the handlers, clears the
    /// lists, destroys the instances and both sets, zeroes the counters and returns the environment
    /// camera to the origin.
    /// </summary>
    public void resetValue()
    {
        GameEventManager.Instance.EventChopAnimationComplete -=
            new GameEventManager.GameEvent(
              EventChopAnimationComplete);
        GameEventManager.Instance.EventItemCollected -=
           new GameEventManager.GameEventIngredientsType(
             OnItemsCollected);
        GameEventManager.Instance.EventBlockerItemCollected -=
           new GameEventManager.GameEventBlockerIngType(
             OnBlockerCollected);
        GameEventManager.Instance.EventGridCurrentActionCompleted -=
           new GameEventManager.GameEvent(
             OnGridActionCompleteEvent);
        ApplinceBaseIdList.Clear();
        ApplinceTopIdList.Clear();
        ApplinceCenterIdList.Clear();
        ApplinceLeftItemList.Clear();
        ApplinceRightItemList.Clear();
        defaultStandList.Clear();
        PatternNameList.Clear();
        PatternLocation.Clear();
        CameraMoveList.Clear();
        PatternListResource.Clear();

        // The scene instances are destroyed before the list is cleared. The prefabs in
        // PatternListResource are only dropped from the list.
        for (int i = 0; i < PatternList.Count; i++)
            Destroy(PatternList[i]);

        PatternList.Clear();
        setManagerList.Clear();
        KitchenStandList.Clear();
        TintColorList.Clear();

        totalKitchenSet = 0;
        compleateRecipeIndex = 0;
        currentKitchenSetIndex = 0;

        currentManager = null;
        Destroy(currentSet);
        nextManager = null;
        Destroy(nextSet);

        currentHealth = 0;
        ryGoalBarController = null;

        Destroy(GoalBar);

        totalTime = 0;
        inTimeHealth = 0;
        // Fades after a reset use 160 rather than the starting 96.
        AlphaValue = 160;
        isGoalBarFull = false;
        isChopAnimCompleate = false;
        isLoop = false;

        AlphaBg_1 = null;
        AlphaBg_2 = null;

        envtScriptableHolder = null;

        RYEnvtCamController.SharedInstance().setEnvtCamPossition(new Vector3(0, 0, 0));
        RYEnvtCamController.SharedInstance().ResetEnvtCamera();

        // Destroy all game object.
        for (int iTemp = 0; iTemp < mKitchenSetGenerated.Count; iTemp++)
        {
            // These are destroyed through their managers' game objects.
            Destroy(mKitchenSetGenerated[iTemp].gameObject);
        }
        mKitchenSetGenerated.Clear();
    }

    /// <summary>
    /// Draws each value with Random.Range, whose integer maximum is exclusive. On any match it
    /// draws again and resets j to i, so the whole scan restarts against the new draw.
    /// </summary>
    private int[] UniqeRandomArray(int size, int Min, int Max)
    {
        int[] array = new int[size];

        for (int i = 0; i < array.Length; i++)
        {
            int currentRandom = UnityEngine.Random.Range(Min, Max);
            for (int j = i; j >= 0; j--)
            {
                if (array[j] == currentRandom)
                {
                    currentRandom = UnityEngine.Random.Range(Min, Max);
                    j = i;
                }
            }
            array[i] = currentRandom;
        }

        return array;
    }

    /// <summary>
    /// For each appliance id it reads the base, top and centre sprite ids and the left and right
    /// item lists from RYApplianceDetailManager. It then picks a stand grid number for that recipe
    /// and finally appends the closing entry. It must run after LoadValidKitchenList has filled
    /// defaultStandList.
    /// </summary>
    private void SetLocalApplianceData()
    {
        List<int> applianceIdList = RYGamePlayer.SharedInstance().ApplianceList;

        int baseApplianceId, topApplianceId, cookingApplianceId;
        List<int> leftItemList, rightItemList;

        for (int i = 0; i < applianceIdList.Count; i++)
        {
            baseApplianceId = Convert.ToInt32(
                 RYApplianceDetailManager.SharedInstance()
                     .GetApplianceDataFromParam(
                         applianceIdList[i], ApplianceParam.eApplianceBaseId));

            topApplianceId = Convert.ToInt32(
                 RYApplianceDetailManager.SharedInstance()
                     .GetApplianceDataFromParam(
                         applianceIdList[i], ApplianceParam.eApplianceTopId));


            cookingApplianceId = Convert.ToInt32(
                 RYApplianceDetailManager.SharedInstance()
                     .GetApplianceDataFromParam(
                         applianceIdList[i], ApplianceParam.eApplianceCenterId));

            leftItemList = RYApplianceDetailManager.SharedInstance()
                .GetApplianceItems(applianceIdList[i],
                    ApplianceItemType.eLeftItems);

            rightItemList = RYApplianceDetailManager.SharedInstance()
                .GetApplianceItems(applianceIdList[i],
                    ApplianceItemType.eRightItems);

            ApplinceBaseIdList.Add(baseApplianceId);
            ApplinceTopIdList.Add(topApplianceId);
            ApplinceCenterIdList.Add(cookingApplianceId);
            ApplinceLeftItemList.Add(leftItemList);
            ApplinceRightItemList.Add(rightItemList);

            // With two or more stands the index bounces between the ends of the path. With one
            // stand, index 0 is used every time.
            if ((defaultStandList.Count - 1) > 0)
            {
                GetAFunction((defaultStandList.Count - 1), i);
            }
            else
            {
                aIndex = 0;
            }

            // aIndex is the field GetAFunction has just set.
            CameraMoveList.Add(defaultStandList[aIndex]);
        }

        // The closing entry has no centre sprite. Its centre id of -100 makes updateKitchenSet
        // mark the set as the last recipe.
        baseApplianceId = 0;
        topApplianceId = 0;
        cookingApplianceId = -100;
        leftItemList = new List<int>();
        rightItemList = new List<int>();

        ApplinceBaseIdList.Add(baseApplianceId);
        ApplinceTopIdList.Add(topApplianceId);
        ApplinceCenterIdList.Add(cookingApplianceId);
        ApplinceLeftItemList.Add(leftItemList);
        ApplinceRightItemList.Add(rightItemList);

        // The closing entry takes the next step of the same back-and-forth walk, at position
        // applianceIdList.Count.
        if ((defaultStandList.Count - 1) > 0)
        {
            GetAFunction((defaultStandList.Count - 1), applianceIdList.Count);
        }
        else
        {
            aIndex = 0;
        }

        CameraMoveList.Add(defaultStandList[aIndex]);
    }

    /// <summary>
    /// aIndex is the output of GetAFunction. count is the running suffix used in CreateKitchenSet's
    /// names and is not reset by resetValue.
    /// </summary>
    private int aIndex, count;

    /// <summary>
    /// Maps a position i onto 0..countLessOne, going up and then back down, with period
    /// 2*countLessOne. With countLessOne 3, i = 0..8 gives 0,1,2,3,2,1,0,1,2.
    /// </summary>
    private void GetAFunction(int countLessOne, int i)
    {
        aIndex = GetDiff(i, countLessOne);
        aIndex = GetDiff(aIndex, countLessOne);

        // A result above the range only happens when i exceeds 3*countLessOne. It repeats with
        // that result, which lies one period earlier. For example, with 3 and i = 10: |10-3| = 7,
        // |7-3| = 4, then i = 4 gives 2.
        if (aIndex > countLessOne)
        {
            GetAFunction(countLessOne, aIndex);
        }
    }

    /// <summary>
    /// Returns the absolute difference |a - b|.
    /// </summary>
    private int GetDiff(int a, int b)
    {
        int c = a - b;
        if (c < 0)
        {
            c = -c;
        }
        return c;
    }

    /// <summary>
    /// Stops at the last index, so once the list is used up every later set refresh reuses the
    /// closing entry.
    /// </summary>
    private void increasekitchenSetIndex()
    {
        if (currentKitchenSetIndex < totalKitchenSet - 1)
            currentKitchenSetIndex++;
    }

    public GameObject getCurrentKitchenSet()
    {
        return currentSet;
    }

    public GameObject getNextKitchenSet()
    {
        return nextSet;
    }

    /// <summary>
    /// After a 1.2-second pause it shows the bar, or finishes the recipe right away if the
    /// carried-over health already reaches max. With isShow false it empties the bar and hides it.
    /// Null references inside either branch are caught and logged.
    /// </summary>
    private IEnumerator showHealthBar(bool isShow, bool isDummy = false)
    {
        if (isShow)
        {
            yield return new WaitForSeconds(1.2f);
            try
            {
                // For goal-specific recipes the bar fill comes from the achieved goal count, and
                // the bar object stays hidden.
                if (RYGamePlayer.SharedInstance()
                    .IsGoalSpecificRecipe(RYGameSceneManager.SharedInstance()
                    .mRecipeController.CURRENT_RECIPE.mRecipeType))
                {
                    currentHealth
                        = RYGamePlayer.SharedInstance()
                        .AchievedGoalCountForRecipeHealth(RYGameSceneManager.SharedInstance().mRecipeController.CURRENT_RECIPE.mRecipeType);
                    isDummy = true;
                }
                else
                {
                    // Abs makes any negative carry-over count as positive.
                    currentHealth = Mathf.Abs(currentHealth);
                }

                GoalBar.SetActive((isShow && (!isDummy)));
                ryGoalBarController.UpdateHitPointAnimationText(currentHealth, currentManager.GetMaxHealth());
                // Fill is a percentage of max scaled onto the bar. For example, health 50 of 200
                // gives 25%, so the fill is a quarter of GetMaxScale.
                if (currentHealth < currentManager.GetMaxHealth())
                {
                    float goalFill = currentHealth * 100 / currentManager.GetMaxHealth();
                    float currentFill = this.ryGoalBarController.GetMaxScale() * goalFill / 100;
                    ryGoalBarController.updateGoalBar(currentFill);
                    ryGoalBarController.updateGoalBarAlpha(currentFill);
                    GameEventManager.Instance.onEventCompleateEnvtScene(mHideOverlay);
                }
                else
                {
                    // The carried-over health already fills the bar. The recipe then finishes here
                    // with the same steps as ChopAnimationComplete, except that the bar is hidden
                    // directly.
                    GameEventManager.Instance.onEventGoalBarFull();

                    // Any health left over after subtracting max stays in currentHealth for the
                    // next recipe.
                    this.currentHealth = this.currentHealth - currentManager.GetMaxHealth();
                    ryGoalBarController.updateGoalBar(ryGoalBarController.GetMaxScale());
                    GameEventManager.Instance.onEventSmokeChange((float)50.0);

                    // Hide hp bar after score piling is completed
                    this.isShowHealthBar = false;
                    this.GoalBar.SetActive(this.isShowHealthBar);

                    this.currentManager.SetActiveFlame(false);

                    RYRecipePlayController mRecipeController = RYGameSceneManager.SharedInstance().mRecipeController;
                    if (mRecipeController != null)
                    {
                        mRecipeController.UpdateReciepeObjectives();
                    }
                    GameEventManager.Instance.onEventFinishRecipie();

                    // The level-finish effect plays once, and only while LEVEL_COMPLETE_SHOWN is
                    // false. Otherwise the recipe-finish effect plays.
                    if (RYGamePlayer.SharedInstance().isGoalCleared())
                    {
                        if (!RYGamePlayer.SharedInstance().LEVEL_COMPLETE_SHOWN)
                        {
                            RYEffectManager.SharedInstance().createLevelFinishAnimation(this.getCurrentKitchenSet().transform.position);
                        }
                    }
                    else
                    {
                        RYEffectManager.SharedInstance().createRecipeFinishAnimation(this.getCurrentKitchenSet().transform.position);
                    }
                }
            }
            catch
            {
                RYUtilities.LogText("Remy : Unity Reporting : RyEnvtSystem : showHealthBar 1" + ": NullReferenceException");
            }
        }
        else
        {
            // Hide path: the bar and its text are reset to zero so the next recipe starts empty.
            try
            {
                ryGoalBarController.updateGoalBar(0);
                ryGoalBarController.UpdateHitPointAnimationText(0, currentManager.GetMaxHealth());
                GoalBar.SetActive(isShow);
            }
            catch
            {
                RYUtilities.LogText("Remy : Unity Reporting : " + "showHealthBar 2"
                    + ": NullReferenceException");
            }
        }

        yield return null;
    }

    public GameObject GetGoadBarGameObject()
    {
        return GoalBar;
    }

    public void AdjustFlame(bool isAdjust)
    {
        currentManager.FlameReposition(isAdjust);
    }

    /// <summary>
    /// A basket cutscene clears the centre sprite and turns the flame off. Otherwise centre sprite
    /// 0 is shown with the flame on.
    /// </summary>
    public void UpdateKetchenSetForCutscean(bool isBasket)
    {
        if (isBasket)
        {
            currentManager.setAppliancesCenter(null);
            currentManager.SetActiveFlame(false);
        }
        else
        {
            currentManager.setAppliancesCenter(this.envtScriptableHolder.m_Appliances_center_Sprite[0]);
            currentManager.SetActiveFlame(true);
        }
    }

    /// <summary>
    /// The start of the cutscene uses base and top sprite 0. The end uses base 2 and top 1.
    /// </summary>
    public void UpdateKetchenSetForGingiManCutscene(bool isCutsceneStart)
    {
        if (isCutsceneStart)
        {
            currentManager.setAppliancesBase(this.envtScriptableHolder.m_Appliances_base_Sprite[0]);
            currentManager.setAppliancesTop(this.envtScriptableHolder.m_Appliances_top_Sprite[0]);
        }
        else
        {
            currentManager.setAppliancesBase(this.envtScriptableHolder.m_Appliances_base_Sprite[2]);
            currentManager.setAppliancesTop(this.envtScriptableHolder.m_Appliances_top_Sprite[1]);
        }
    }

    public void SetActiveStatusOfItems(bool isActive)
    {
        currentManager.SetActiveStatusOfItems(isActive);
    }

    /// <summary>
    /// Loads one recipe's sprites and items into a set. Ids index the holder's arrays directly, and
    /// item ids are 1-based.
    /// </summary>
    private void updateKitchenSet(RYKitchenSetManager kitchenManager, int appliancesBaseIndex, int appliancesTopIndex, int appliancesCenterIndex, List<int> leftItemIndex, List<int> rightItemIndex)
    {
        kitchenManager.SetAsLastRecipe(false);

        kitchenManager.setAppliancesBase(
            this.envtScriptableHolder.m_Appliances_base_Sprite[appliancesBaseIndex]);

        kitchenManager.setAppliancesTop(
            this.envtScriptableHolder.m_Appliances_top_Sprite[appliancesTopIndex]);

        // Any negative centre id hides the centre sprite. Only -100 also flags the set as the last
        // recipe, which EventCompleateCameraMove checks.
        if (appliancesCenterIndex < 0)
        {
            kitchenManager.setAppliancesCenter(null);
            if (appliancesCenterIndex == -100)
            {
                kitchenManager.SetAsLastRecipe(true);
            }
        }
        else
            kitchenManager.setAppliancesCenter(
                this.envtScriptableHolder.m_Appliances_center_Sprite[appliancesCenterIndex]);

        // The set has six slots per side. Ids past the sixth are ignored, and unused slots get a
        // null sprite and animator so items from an earlier recipe do not remain.
        for (int i = 0; i < 6; i++)
        {
            if (i < leftItemIndex.Count)
            {
                // Item id 1 reads element 0 of the position, sprite and animator arrays.
                int index = (leftItemIndex[i] - 1);
                Vector3 v3 = (this.envtScriptableHolder.m_ItemPossition[index]).transform.localPosition;
                // Left items reuse the configured local position with x mirrored. For example, x
                // 0.5 becomes -0.5, while y and z stay the same.
                Vector3 v3Possition = new Vector3(-v3.x, this.envtScriptableHolder.m_ItemPossition[index].transform.localPosition.y, this.envtScriptableHolder.m_ItemPossition[index].transform.localPosition.z);

                kitchenManager.setLeftItemPossition(i, v3Possition);
                kitchenManager.setLeftItemSprite(
                    i, this.envtScriptableHolder.m_Items_Sprite[index]);

                kitchenManager.setItemAnimation(i, this.envtScriptableHolder.m_ItemAnimationController[index], true);
            }
            else
            {
                kitchenManager.setLeftItemSprite(i, null);
                kitchenManager.setItemAnimation(i, null, true);
            }
        }
        // Right items take the configured local position unchanged.
        for (int i = 0; i < 6; i++)
        {
            if (i < rightItemIndex.Count)
            {
                int index = (rightItemIndex[i] - 1);
                kitchenManager.setRightItemPossition(
                    i, this.envtScriptableHolder.m_ItemPossition[index].transform.localPosition);

                kitchenManager.setRightItemSprite(
                    i, this.envtScriptableHolder.m_Items_Sprite[index]);

                kitchenManager.setItemAnimation(i, this.envtScriptableHolder.m_ItemAnimationController[index], false);
            }
            else
            {
                kitchenManager.setRightItemSprite(i, null);
                kitchenManager.setItemAnimation(i, null, false);
            }
        }
    }

    /// <summary>
    /// Turns off the flame of every set in mKitchenSetGenerated.
    /// </summary>
    public void ResetAllFlames()
    {
        if (mKitchenSetGenerated != null && mKitchenSetGenerated.Count > 0)
        {
            for (int iGenereatedKitchen = 0; iGenereatedKitchen < mKitchenSetGenerated.Count; iGenereatedKitchen++)
            {
                mKitchenSetGenerated[iGenereatedKitchen].SetActiveFlame(false);
            }
        }
    }

    /// <summary>
    /// Clones are named KitchenSet_0, KitchenSet_1, and so on, from the running count.
    /// </summary>
    private GameObject CreateKitchenSet()
    {
        var tempKitchenSet = (GameObject)Instantiate(m_KitchenSet, m_KitchenSet.transform.position, m_KitchenSet.transform.rotation);
        tempKitchenSet.name = "KitchenSet_" + count++;

        return tempKitchenSet;
    }

    /// <summary>
    /// Clamps rather than wraps, so an index past the end points the camera at the last stand.
    /// </summary>
    private Vector3 getKetchenSetCameraPossition()
    {
        if (applincePossitonIndex > KitchenStandList.Count - 1)
            applincePossitonIndex = KitchenStandList.Count - 1;

        Vector3 camPossition = KitchenStandList[applincePossitonIndex] - camDistance;
        return camPossition;
    }

    /// <summary>
    /// Advances to the next stand, wrapping to the first after the last. For example, with 3 stands
    /// the index goes 1, 2, 0.
    /// </summary>
    private void SetKitchenSetPossition(GameObject kitcheSet)
    {
        applincePossitonIndex++;

        if (applincePossitonIndex >= KitchenStandList.Count)
            applincePossitonIndex = 0;

        kitcheSet.transform.position = KitchenStandList[applincePossitonIndex];
    }

    /// <summary>
    /// The set the camera is heading to becomes current. The old current set is moved to the
    /// following stand and refilled with the next recipe entry.
    /// </summary>
    private void updateNewData()
    {
        // Reseting animation values for all kitchen set.
        currentManager.resetAnimation();

        // References are swapped, not objects, so the two clones are reused for the whole level.
        GameObject tempKetchenSet;
        tempKetchenSet = currentSet;
        currentSet = nextSet;
        nextSet = tempKetchenSet;
        tempKetchenSet = null;

        RYKitchenSetManager tempManager;
        tempManager = currentManager;
        currentManager = nextManager;
        nextManager = tempManager;
        tempManager = null;

        // This advances applincePossitonIndex, which MoveCameraToNextRecipe and
        // EventCompleateCameraMove read afterwards.
        SetKitchenSetPossition(nextSet);
        updateKitchenSet(nextManager, ApplinceBaseIdList[currentKitchenSetIndex],
            ApplinceTopIdList[currentKitchenSetIndex],
            ApplinceCenterIdList[currentKitchenSetIndex],
            ApplinceLeftItemList[currentKitchenSetIndex],
            ApplinceRightItemList[currentKitchenSetIndex]);

        nextManager.setAllOrderLayer();

        // After this, currentKitchenSetIndex points at the entry for the following refresh.
        increasekitchenSetIndex();
    }

    /// <summary>
    /// Runs once the camera has arrived. It refreshes both sets' order layers, swaps the wall
    /// renderers for the next fade and sets the flame of the set now in front.
    /// </summary>
    public void EventCompleateCameraMove()
    {
        currentManager.setAllOrderLayer();
        nextManager.setAllOrderLayer();

        // The wall that faded in becomes AlphaBg_1, so the next UpdateAlpha fades it out.
        SpriteRenderer tempBg;
        tempBg = AlphaBg_1;
        AlphaBg_1 = AlphaBg_2;
        AlphaBg_2 = tempBg;

        nextFloorColor = TintColorList[applincePossitonIndex];

        // The closing entry ends the walk: the flame goes off, the scene is reported complete and
        // compleateRecipeIndex is not advanced.
        if (currentManager.IsLastRecipe())
        {
            currentManager.SetActiveFlame(false);
            GameEventManager.Instance.onEventCompleateEnvtScene(mHideOverlay);
            return;
        }

        // Entry 0 was handled in SetUpKitchenSet, so the first move reads entry 1.
        compleateRecipeIndex++;

        int index = ApplinceCenterIdList[compleateRecipeIndex];

        if (index == -1 || index == -100 || index == 1)
            currentManager.SetActiveFlame(false);
        else
            currentManager.SetActiveFlame(true);
    }

    public void StartUpdating()
    {
        updateNewData();
    }

    public void PlayItemAnimation()
    {
        if (currentManager != null)
            currentManager.StartItemAnimation();
    }

    /// <summary>
    /// During goal-specific recipes each collected item replays the health update with zero score,
    /// so the bar tracks the achieved goal count. OnBlockerCollected does the same for blockers.
    /// </summary>
    private void OnItemsCollected(IngredientsType inItem)
    {
        if (RYGamePlayer.SharedInstance()
            .IsGoalSpecificRecipe(RYGameSceneManager.SharedInstance()
            .mRecipeController.CURRENT_RECIPE.mRecipeType))
        {
            this.SetHealthPoint(0, 0.4f, 0, true, false, 1f);
        }
    }

    private void OnBlockerCollected(IngredientBlockers inItem)
    {
        if (RYGamePlayer.SharedInstance()
            .IsGoalSpecificRecipe(RYGameSceneManager.SharedInstance()
            .mRecipeController.CURRENT_RECIPE.mRecipeType))
        {
            this.SetHealthPoint(0, 0.4f, 0, true, false, 1f);
        }
    }

    /// <summary>
    /// Moves the bar toward currentHealth plus score over about inTime seconds. It first picks the
    /// combo animation tier from matchCount, then starts updateHealth. With the bar hidden it only
    /// reports health filled for non-goal recipes. In every case it ends with the encouragement
    /// text.
    /// </summary>
    public void SetHealthPoint(int score, float inTime,
        int matchCount, bool hideOverlay = true, bool isInGameBoosterUsed = false, float multiplerCombo = 1f)
    {
        int scoreMultiplier = 1;
        if (RYGamePlayer.SharedInstance()
            .IsGoalSpecificRecipe(RYGameSceneManager.SharedInstance()
             .mRecipeController.CURRENT_RECIPE.mRecipeType))
        {
            // Goal-specific recipes ignore the score, and the target becomes the achieved goal
            // count itself.
            score = 0;
            scoreMultiplier = 1;
            currentHealth
                = RYGamePlayer.SharedInstance()
                .AchievedGoalCountForRecipeHealth(RYGameSceneManager.SharedInstance().mRecipeController.CURRENT_RECIPE.mRecipeType);
        }

        this.mHideOverlay = hideOverlay;
        if (isShowHealthBar)
        {
            // Tiers are checked from the highest down, and each tier is used only if the config
            // has that many thresholds. For example, with thresholds [4, 6, 8] a match of 7 gives
            // tier 1, and 3 gives -1.
            List<int> comboMultiplierLengths = RYConfigManager.SharedInstance().comboMultiplierLengths();
            if (comboMultiplierLengths.Count >= 3 &&
                matchCount >= comboMultiplierLengths[2])
            {
                ryGoalBarController.SetComboAnimData(2, multiplerCombo);
            }
            else if (comboMultiplierLengths.Count >= 2 &&
                matchCount >= comboMultiplierLengths[1])
            {
                ryGoalBarController.SetComboAnimData(1, multiplerCombo);
            }
            else if (comboMultiplierLengths.Count >= 1 &&
                matchCount >= comboMultiplierLengths[0])
            {
                ryGoalBarController.SetComboAnimData(0, multiplerCombo);
            }
            else
            {
                ryGoalBarController.SetComboAnimData(-1, multiplerCombo);
            }

            // The sequence loses the full score even though the bar animates toward it over
            // several frames.
            RYGamePlayer.SharedInstance().removeHealthPointsFromRecipeSequence(score);
            float point = (float)score;
            // The target is cast to int when passed to updateHealth, so a fractional health value
            // is truncated.
            float newHealth = ((currentHealth + point) * scoreMultiplier);

            // A zero time would divide by zero in the step below.
            if (inTime == 0)
            {
                //in progress cutscene, SetHealthPoint method called twice
                inTime = (float)0.1;
            }

            // The per-frame step is computed once from this frame's deltaTime. For example, score
            // 50, inTime 0.5 and a 0.02 s frame give 2 per frame, about 25 frames.
            inTimeHealth = (((float)point / inTime) * Time.deltaTime);
            StartCoroutine(updateHealth((int)newHealth));

            GameEventManager.Instance.onEventSmokeChange((float)100);
        }
        else if (!RYGamePlayer.SharedInstance().IsGoalSpecificRecipe(RYGameSceneManager.SharedInstance().mRecipeController.CURRENT_RECIPE.mRecipeType))
        {
            // With no bar to animate, non-goal recipes are reported filled at once.
            GameEventManager.Instance.onEventRecipeHealthFilled(true);
        }

        // Uses this turn's recipe count, which is only passed on to
        // displayEncouragingTextSubConditons.
        displayEncouragingText(matchCount, RYGamePlayer.SharedInstance().TOTAL_RECIPES_COMPLETED_THIS_TURN, isInGameBoosterUsed);
    }


    /// <summary>
    /// For goal-specific recipes every completed grid action reports the recipe health as filled.
    /// </summary>
    public void OnGridActionCompleteEvent()
    {
        if (RYGamePlayer.SharedInstance()
            .IsGoalSpecificRecipe(RYGameSceneManager.
            SharedInstance().mRecipeController.CURRENT_RECIPE.mRecipeType))
        {
            GameEventManager.Instance.
                onEventRecipeHealthFilled(true);
        }
    }

    /// <summary>
    /// True only for a goal-specific recipe whose achieved goal count has reached the current set's
    /// max health.
    /// </summary>
    public bool IsGoalOrientedDishCompleted()
    {
        bool isCompleted = false;
        if (RYGamePlayer.SharedInstance()
            .IsGoalSpecificRecipe(RYGameSceneManager.SharedInstance().mRecipeController.CURRENT_RECIPE.mRecipeType)
            && RYGamePlayer.SharedInstance()
            .AchievedGoalCountForRecipeHealth(RYGameSceneManager.SharedInstance().mRecipeController.CURRENT_RECIPE.mRecipeType) >= currentManager.GetMaxHealth())
        {
            isCompleted = true;
        }
        return isCompleted;
    }

    void displayEncouragingTextSubConditons(int completedDishCount, bool isInGameBoosterUsed)
    {
        Dictionary<string, object> comboVO = new Dictionary<string, object>();
        bool isChefieGeneratedStackOrGingiChipThisMove =
            RYGamePlayer.SharedInstance().isStarOrGingyGettingCollected;

        float delay = isChefieGeneratedStackOrGingiChipThisMove == false ? 0 
            : 1.7f;
    }

    /// <summary>
    /// Picks a voice line and text for big matches. It shows nothing while the previous text is
    /// still within the move interval, and avoids playing the same voice over twice in a row.
    /// </summary>
    void displayEncouragingText(int matchCount, int completedDishCount, bool isInGameBoosterUsed)
    {
        List<int> comboMultiplierLengths = RYConfigManager.SharedInstance().comboMultiplierLengths();

        // Within the configured number of moves after the last shown text, nothing is displayed.
        if (RYGamePlayer.SharedInstance().IS_ENCOURAGEMENT_TEXT_SHOWN_FOR_PREVIOUS_MOVE
        && RYGamePlayer.SharedInstance().TOTAL_MOVES_MADE
                    - RYGamePlayer.SharedInstance().MOVE_AT_WHICH_ENCOURAGEMENT_TEXT_SHOWN <=
                RYConfigManager.SharedInstance().MovesIntervalForEncouragement())
        {

        }

        else if (matchCount >= 15)
        {
            //15+ matches for non soup dishes
            if (RYGamePlayer.SharedInstance().PREVIOUS_VOICE_OVER != AudioClips.VO_AWESOME)
            {
                // The voice over is recorded so that the next 15+ match plays the alternate line
                // instead.
                RYGamePlayer.SharedInstance().PREVIOUS_VOICE_OVER = AudioClips.VO_AWESOME;
                
                RYGameSceneManager.SharedInstance().mGridManager
                            .AnimateTextEffect(
                            RYLocalizationManager.SharedInstance().getLocalizedString("match_15_plus"),
                                AudioClips.VO_AWESOME);
            }
            else
            {
                RYGamePlayer.SharedInstance().PREVIOUS_VOICE_OVER = AudioClips.VO_WELLDONE;
                RYGameSceneManager.SharedInstance().mGridManager
                           .AnimateTextEffect(
                            RYLocalizationManager.SharedInstance().getLocalizedString("match_15_plus_alternate"),
                               AudioClips.VO_WELLDONE);
            }
        }
        else if (matchCount >= 8)
        { //8+ matches for non soup dishes

            // The parity of total moves picks the pair of lines. For example, 9 matches on move 10
            // with VO_TASTY last played gives the match_8_plus_alternate text with VO_NICEMOVE.
            if (RYGamePlayer.SharedInstance().TOTAL_MOVES_MADE % 2 == 0)
            {
              
                if (RYGamePlayer.SharedInstance().PREVIOUS_VOICE_OVER != AudioClips.VO_TASTY)
                {
                    RYGamePlayer.SharedInstance().PREVIOUS_VOICE_OVER = AudioClips.VO_TASTY;
                    RYGameSceneManager.SharedInstance().mGridManager
                        .AnimateTextEffect(
                        RYLocalizationManager.SharedInstance().getLocalizedString("match_8_plus"),
                            AudioClips.VO_TASTY);
                }
                else
                {
                    RYGamePlayer.SharedInstance().PREVIOUS_VOICE_OVER = AudioClips.VO_NICEMOVE;
                    RYGameSceneManager.SharedInstance().mGridManager
                        .AnimateTextEffect(
                        RYLocalizationManager.SharedInstance().getLocalizedString("match_8_plus_alternate"),
                            AudioClips.VO_NICEMOVE);
                }
            }
            else
            {
                if (RYGamePlayer.SharedInstance().PREVIOUS_VOICE_OVER != AudioClips.VO_GOODJOB)
                {
                    RYGamePlayer.SharedInstance().PREVIOUS_VOICE_OVER = AudioClips.VO_GOODJOB;
                    RYGameSceneManager.SharedInstance().mGridManager
                           .AnimateTextEffect(
                            RYLocalizationManager.SharedInstance().getLocalizedString("match_8_plus_good_job"),
                               AudioClips.VO_GOODJOB);
                }
                else
                {
                    RYGamePlayer.SharedInstance().PREVIOUS_VOICE_OVER = AudioClips.VO_WELLDONE;
                    RYGameSceneManager.SharedInstance().mGridManager
                           .AnimateTextEffect(
                            RYLocalizationManager.SharedInstance().getLocalizedString("match_8_plus_good_job_alternate"),
                               AudioClips.VO_WELLDONE);
                }
            }
        }
        else
        {
            // Matches below 8 go to the sub-condition check.
            displayEncouragingTextSubConditons(completedDishCount, isInGameBoosterUsed);
        }
    }

    /// <summary>
    /// WaitUntil calls IncreaseHealthBar once per frame until it returns false, which means the
    /// target was reached or the bar filled. Only then is recipe health reported filled.
    /// </summary>
    private IEnumerator updateHealth(int NewHealth)
    {
        yield return new WaitUntil(() => (!IncreaseHealthBar(inTimeHealth, NewHealth)));
        GameEventManager.Instance.onEventRecipeHealthFilled(true);
        yield return null;
    }

    /// <summary>
    /// Runs one frame of the fill and returns true while more frames are needed. Reaching the
    /// target below max snaps to it and ends the fill. Reaching max marks the bar full, carries the
    /// overflow and tries to finish the recipe.
    /// </summary>
    private bool IncreaseHealthBar(float fillSpeed, float NewHealth)
    {
        if (RYGamePlayer.SharedInstance()
            .IsGoalSpecificRecipe(RYGameSceneManager.SharedInstance()
            .mRecipeController.CURRENT_RECIPE.mRecipeType))
        {
            //Goal Oriented Recipe
            currentHealth
                = RYGamePlayer.SharedInstance()
                .AchievedGoalCountForRecipeHealth(RYGameSceneManager.SharedInstance().mRecipeController.CURRENT_RECIPE.mRecipeType);
        }

        // For goal-specific recipes fillSpeed is 0, since SetHealthPoint forced the score to 0.
        // The achieved count therefore already equals NewHealth and the fill ends on the first
        // frame.
        currentHealth += fillSpeed;
        ryGoalBarController.UpdateHitPointAnimationText(currentHealth, currentManager.GetMaxHealth());
        if (currentHealth < currentManager.GetMaxHealth())
        {
            // Overshooting the target below max is snapped back to NewHealth. For example, 48 + 4
            // with a target of 50 stops at 50.
            if (currentHealth >= NewHealth)
            {
                float goalFill = NewHealth * 100 / currentManager.GetMaxHealth();
                float currentFill = ryGoalBarController.GetMaxScale() * goalFill / 100;

                ryGoalBarController.updateGoalBar(currentFill);
                isLoop = false;
                isChopAnimCompleate = false;
                currentHealth = NewHealth;

                GameEventManager.Instance.onEventCompleateEnvtScene(mHideOverlay);

                GameEventManager.Instance.onEventSmokeChange((float)50.0);
                ryGoalBarController.StartComboAnim();
            }
            else
            {
                // Still short of the target: the bar shows the current value and isLoop keeps the
                // coroutine going.
                float goalFill = currentHealth * 100 / currentManager.GetMaxHealth();
                float currentFill = ryGoalBarController.GetMaxScale() * goalFill / 100;

                ryGoalBarController.updateGoalBar(currentFill);
                isLoop = true;
            }
        }
        else
        {
            // currentHealth has reached max health.
            GameEventManager.Instance.onEventGoalBarFull();

            isLoop = false;
            isGoalBarFull = true;
            // For example, with max 100, currentHealth 80 and NewHealth 130, the next 10-point
            // step reaches 100, and 30 is carried to the next recipe.
            currentHealth = NewHealth - currentManager.GetMaxHealth();
            ryGoalBarController.updateGoalBar(ryGoalBarController.GetMaxScale());
            ChopAnimationComplete();
        }

        // The hit-point text keeps its fade while the fill is still looping.
        ryGoalBarController.FadeHitPointAnim(isLoop);

        return isLoop;
    }

    /// <summary>
    /// Handles the chop animation's end. With the bar shown it marks the chop done and tries to
    /// finish the recipe. Goal-specific dishes that have reached max also mark the bar full here.
    /// With no bar it either plays the level-finish effect or reports the scene complete.
    /// </summary>
    private void EventChopAnimationComplete()
    {
        if (this.isShowHealthBar)
        {
            // Goal-specific dishes never overflow in IncreaseHealthBar, so the bar is marked full
            // here once the goal count reaches max.
            if (IsGoalOrientedDishCompleted())
            {
                isGoalBarFull = true;
            }
            isChopAnimCompleate = true;
            ChopAnimationComplete();

            // With a dummy recipe showing, the level-finish effect plays here, once, if the goals
            // are cleared.
            if (RYGamePlayer.SharedInstance().
                CanShowDummyRecipe && RYGamePlayer.SharedInstance().
                isGoalCleared() && RYGamePlayer.SharedInstance().LEVEL_COMPLETE_SHOWN == false)
            {
                RYEffectManager.SharedInstance().createLevelFinishAnimation(this.getCurrentKitchenSet().transform.position);
            }
        }
        else
        {
            if (RYGamePlayer.SharedInstance().isGoalCleared())
            {
                if (!RYGamePlayer.SharedInstance().LEVEL_COMPLETE_SHOWN)
                {
                    RYEffectManager.SharedInstance().createLevelFinishAnimation(this.getCurrentKitchenSet().transform.position);
                }
            }
            else
            {
                GameEventManager.Instance.onEventCompleateEnvtScene(mHideOverlay);
            }
        }
    }

    /// <summary>
    /// The camera heads to the stand at applincePossitonIndex, the one SetKitchenSetPossition last
    /// assigned to nextSet. The wall fade takes half the 0.7-second move.
    /// </summary>
    public void MoveCameraToNextRecipe()
    {
        float delay = 0.7f; // Alpha change follows the camera move, so both use this delay to blend smoothly
        RYEnvtCamController.SharedInstance().startMoveCamera(
            getKetchenSetCameraPossition(), delay);

        // Started by name, with 0.35 passed as alphaTime.
        StartCoroutine("UpdateAlpha", delay / 2);
    }

    /// <summary>
    /// Finishes the recipe only when both the full-bar flag and the chop flag are set, whichever
    /// arrives second. It then updates objectives, hides the bar, turns the flame off, calls
    /// onEventFinishRecipie and plays the level- or recipe-finish effect.
    /// </summary>
    public void ChopAnimationComplete()
    {
        if (RYGamePlayer.SharedInstance()
            .IsGoalSpecificRecipe(RYGameSceneManager.SharedInstance()
            .mRecipeController.CURRENT_RECIPE.mRecipeType))
        {
            //Goal Oriented Recipe
            currentHealth
                = RYGamePlayer.SharedInstance()
                .AchievedGoalCountForRecipeHealth(RYGameSceneManager.SharedInstance().mRecipeController.CURRENT_RECIPE.mRecipeType);
        }

        // Both flags are cleared first, so the finish steps run once per recipe.
        if (isGoalBarFull && isChopAnimCompleate)
        {
            isGoalBarFull = false;
            isChopAnimCompleate = false;

            RYRecipePlayController mRecipeController = RYGameSceneManager.SharedInstance().mRecipeController;
            if (mRecipeController != null)
            {
                mRecipeController.UpdateReciepeObjectives();
            }
            GameEventManager.Instance.onEventSmokeChange((float)50.0);
            this.isShowHealthBar = false;
            // isShowHealthBar is false here, so the coroutine takes its reset-and-hide branch.
            StartCoroutine(showHealthBar(isShowHealthBar));
            currentManager.SetActiveFlame(false);
            GameEventManager.Instance.onEventFinishRecipie();
            if (RYGamePlayer.SharedInstance().isGoalCleared())
            {
                if (RYGamePlayer.SharedInstance().LEVEL_COMPLETE_SHOWN == false)
                {
                    RYEffectManager.SharedInstance().createLevelFinishAnimation(this.getCurrentKitchenSet().transform.position);
                }
            }
            else
            {
                RYEffectManager.SharedInstance().createRecipeFinishAnimation(this.getCurrentKitchenSet().transform.position);
            }
        }
        else if (!isLoop)
        { //for dummy recipie when angle is less.
            // A chop that ends while no fill is running is not kept. It only counts when it
            // arrives while IncreaseHealthBar is still looping or after the bar has filled.
            isChopAnimCompleate = false;
        }
    }

    /// <summary>
    /// Cross-fades the two wall tints over alphaTime seconds. AlphaBg_2 rises from 0 to AlphaValue
    /// and AlphaBg_1 falls from AlphaValue to 0. The final frame sets both exactly, and an
    /// exception logs and ends the loop.
    /// </summary>
    private IEnumerator UpdateAlpha(float alphaTime)
    {
        totalTime = 0;

        // This local shadows the field of the same name, so the fade does not touch the
        // health-fill flag.
        bool isLoop = true;
        Color tempColor = Color.white;

        while (isLoop)
        {
            try
            {
                totalTime += Time.deltaTime;

                if (totalTime < alphaTime)
                {
                    // Linear ramp. For example, with AlphaValue 96 and alphaTime 0.35, at 0.175
                    // seconds both walls are at 48, which is 48/255 ≈ 0.19 alpha.
                    float tempValue = ((float)AlphaValue / alphaTime) * totalTime;

                    tempColor.r = nextFloorColor.r;
                    tempColor.g = nextFloorColor.g;
                    tempColor.b = nextFloorColor.b;
                    tempColor.a = ((tempValue) / 255);
                    AlphaBg_2.color = tempColor;

                    tempValue = AlphaValue - tempValue;

                    tempColor.r = currentFloorColor.r;
                    tempColor.g = currentFloorColor.g;
                    tempColor.b = currentFloorColor.b;
                    tempColor.a = (tempValue) / 255;
                    AlphaBg_1.color = tempColor;
                }
                else
                {
                    // Once time runs out, the end values are set exactly, so a long frame cannot
                    // leave the fade part-way.
                    tempColor.r = nextFloorColor.r;
                    tempColor.g = nextFloorColor.g;
                    tempColor.b = nextFloorColor.b;
                    tempColor.a = ((float)AlphaValue / 255);
                    AlphaBg_2.color = tempColor;

                    tempColor.r = currentFloorColor.r;
                    tempColor.g = currentFloorColor.g;
                    tempColor.b = currentFloorColor.b;
                    tempColor.a = 0;
                    AlphaBg_1.color = tempColor;
                    isLoop = false;
                }
            }
            catch
            {
                // A missing renderer ends the fade rather than throwing every frame.
                RYUtilities.LogText("Remy : Unity Reporting : RyEnvtSystem : UpdateAlpha : NullReferenceException");
                isLoop = false;
            }

            yield return null;
        }

        yield return null;
    }

    /// <summary>
    /// Previews where the bar would be after adding score, clamped at the full scale, by changing
    /// only the fill alpha and not currentHealth. Any exception is swallowed.
    /// </summary>
    public void setHealthPointAlpha(int score)
    {
        try
        {
            if (isShowHealthBar && currentManager != null)
            {
                float newHealth = currentHealth + score;
                if (newHealth < currentManager.GetMaxHealth())
                {
                    float goalFill = newHealth * 100 / currentManager.GetMaxHealth();
                    float currentFill = ryGoalBarController.GetMaxScale() * goalFill / 100;
                    ryGoalBarController.updateGoalBarAlpha(currentFill);
                }
                else
                {
                    ryGoalBarController.updateGoalBarAlpha(ryGoalBarController.GetMaxScale());
                }
            }
        }
        catch
        {
        }
        
    }
}
