// The start: Unity's part and no more. It registers the game's two scenes, loads the first and runs frames
// until the game calls Application.Quit or `--frames N` have run.
using System;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;

public static class Program
{
	// Build index 0 is the first scene, 1 is "RYGameScene1"; each root behaviour is on its own GameObject.
	public static void RegisterScenes()
	{
		// The first scene's manager, with its ten loading blocks.
		HeadlessEngine.RegisterScene("RYFirstScene", () => HeadlessEngine.SetFields(Root(typeof(RYFirstSceneManager), null), "{\"m_LoadingBlocks\": 10}"));
		// The game scene: its managers wake first, the interface manager (which shows the splash screen) last.
		HeadlessEngine.RegisterScene("RYGameScene1", () =>
		{
			Component spine = Root(typeof(Almevia.SpineController.RYSpineAnimationController), null);
			Component cellDisplay = Root(typeof(RYCellDisplayManager), null);
			Root(typeof(RYLevelMapDataManager), null);
			// The camera controller moves its child, the kitchen's camera; the main camera draws the grid and
			// the game's 2D pieces from in front of the origin.
			Component cam = Root(typeof(RYEnvtCamController), "Player");
			Set(cam, "myCamera", Part(cam, "Environment Camera", typeof(Camera), true));
			HeadlessEngine.AddRoot("Main Camera", "MainCamera", typeof(Camera)).transform.position = new Vector3(0, 0, -10);
			Component scene = Root(typeof(RYGameSceneManager), "GameSceneManager");
			// The interface manager's canvas (its first child, which holds the screens), its dialogues and the
			// gameplay screen, which it holds ready and the game scene manager points at; hidden until shown.
			Component ui = Root(typeof(RYUserInterfaceManager), null);
			Part(ui, "Canvas", null, true);
			// The pop-up background, whose image is the event blocker image the pop-ups' alpha is set through.
			Component popUpBg = Part(ui, "PopUpBackground", typeof(UnityEngine.UI.Image), false);
			Set(ui, "mPopUpBackground", popUpBg.gameObject);
			Set(ui, "mEventBlockerImage", popUpBg);
			Component play = Part(ui, "GamePlayScreen", typeof(RYGamePlayScreen), false);
			HeadlessEngine.SetFields(play, "{\"mUserInterfaceState\": 24, \"mUserInterfaceType\": 1}"); // GameScene, a complete screen
			Set(ui, "mPreLoadedUIs", play);
			Set(scene, "mGamePlayScreen", play);
			Set(ui, "mSimpleDialogue", SimpleDialogue(Part(ui, "SimpleDialogue", typeof(RYSimpleDialogue), false)));
			Set(ui, "mTutorials", Tutorials(Part(ui, "Tutorials", typeof(RYTutorialInterface), false)));
			Set(ui, "mProgressEditUI", ProgressEditUI(Part(ui, "ProgressEditUI", typeof(RYProgressUI), false)));
			GamePlayContent(scene, play, cellDisplay, spine);
		});
	}

	// What a level's play uses from the game scene: the art tables it indexes, the gameplay screen's goal
	// panel, the kitchen, the grid and its touch input, the level end effect, with the prefabs and assets they
	// instantiate (Assets/Resources/SceneAssets).
	static void GamePlayContent(Component scene, Component play, Component cellDisplay, Component spine)
	{
		Set(spine, "mSpineChefModel", Resources.Load<GameObject>("SceneAssets/ChefModel").GetComponent<RYChefHolder>());
		HeadlessEngine.SetFields(cellDisplay, """
			{"m_IngredientGoalSpritesDetails": [{"ingredientSet": 0, "m_sprites": 30}, {"ingredientSet": 1, "m_sprites": 30}, {"ingredientSet": 2, "m_sprites": 30}],
			"m_IngredientPiecesSpritesDetails": [{"ingredientSet": 0, "m_sprites": 30}, {"ingredientSet": 1, "m_sprites": 30}, {"ingredientSet": 2, "m_sprites": 30}],
			"m_boosterDetailsNew": [{"m_ingredientSet": 0, "m_boosterDetail": []}], "m_musicSprite": 2, "m_soundSprite": 2,
			"mGridBackgroundSprites": 8, "mSpecialEventGridBackgroundSprite": 8, "mSplashesNewTypes": 5,
			"mHorizontalBoosterIndiviualSprite": 5, "mDiagonalBoosterIndiviualSprite": 5, "mSubscriptionIcons": 2,
			"m_virtualItemDetails": [{"m_item": 14}, {"m_item": 15}, {"m_item": 16}, {"m_item": 17}]}
			""");
		Set(cellDisplay, "m_RayEffect", Resources.Load<GameObject>("SceneAssets/RayEffect").GetComponent<RYRayEffect>());
		HeadlessEngine.SetFields(play, """
			{"CompleateImg": 3, "objGoals": 3, "objGoalsBorder": 3, "objGoalsBase": 3, "BaseGoals": 3, "textObjective_Count": 3,
			"m_inGameBoostersPositions": 5, "m_MaskGridImg": 2}
			""");
		// The booster tray, which fills itself with copies of one booster button.
		Component tray = Part(play, "BoosterTray", typeof(FancyScrollView.ScrollView), true);
		Set(play, "m_scrollView", tray);
		Set(tray, "cellPrefab", Resources.Load<GameObject>("SceneAssets/InGameBooster").GetComponent<RYInGameUI>());
		// The goal panel's three goals, each an icon on a framed box, and its skip button.
		Component goals = Part(play, "GoalPanel", typeof(RYGoalsPanelScreen), true);
		Part(goals, "SkipButton", typeof(UnityEngine.UI.Image), true);
		HeadlessEngine.SetFields(goals, """
			{"m_goalDetails": [{"m_mainSprite": "Goal0/Frame/Icon"}, {"m_mainSprite": "Goal1/Frame/Icon"}, {"m_mainSprite": "Goal2/Frame/Icon"}],
			"m_SkipButton": "SkipButton"}
			""");
		for (int g = 0; g < 3; g++) play.transform.Find("GoalPanel/Goal" + g + "/Frame").gameObject.AddComponent<UnityEngine.UI.Image>();
		// The booster meter each chef in play gets a copy of, with the moves text of its animation.
		Component meter = Part(play, "BoosterMeter", typeof(RYBoosterMeter), false);
		Part(Part(meter, "Animation", typeof(UnityEngine.UI.Image), true), "Text", typeof(TMPro.TextMeshProUGUI), true);
		HeadlessEngine.SetFields(meter, """{"mAnimationObject": "Animation"}""");
		Component envt = Part(scene, "EnvtSystem", typeof(RYEnvtSystem), true);
		envt.gameObject.AddComponent<RYEffectManager>();
		Set(envt, "m_KitchenSet", Resources.Load<GameObject>("SceneAssets/KitchenSet"));
		Set(envt, "goalBarPrefeb", Resources.Load<GameObject>("SceneAssets/GoalBar"));
		Set(envt, "envtScriptableHolder", Resources.Load("ScriptableObjects/ApplianceDetails"));
		Component grid = Part(scene, "GridManager", typeof(RYGridManager), true);
		grid.gameObject.AddComponent<RYUserTouch>();
		GameObject sprite = Resources.Load<GameObject>("SceneAssets/Sprite"), spriteBelow = Resources.Load<GameObject>("SceneAssets/SpriteBelow");
		foreach (string f in new[] { "m_GridBaseUnitOrth", "m_GridBackground", "m_GridBackground_gradient", "m_GridBackground_top" }) Set(grid, f, sprite);
		foreach (string f in new[] { "m_GridBackground_gradient_top", "pBlackOverlay" }) Set(grid, f, spriteBelow);
		// The dim panel behind a picked booster, which fades through its sprite.
		Set(play, "pBoosterpanel", sprite);
		HeadlessEngine.SetFields(grid, """{"m_TotalBorderRenderer": 2}""");
		Set(grid, "m_cellUnit", Resources.Load<GameObject>("SceneAssets/Cell"));
		Set(grid, "p_SwapperPrefab", Resources.Load<GameObject>("SceneAssets/SwapperRing"));
		Set(grid, "pTutorialWhitePanel", Resources.Load<GameObject>("SceneAssets/TutorialWhitePanel"));
		Set(grid, "levelBalanceData", Resources.Load("SceneAssets/LevelBalancingData"));
		Set(Part(scene, "GridBaseManager", typeof(RYGridBaseManager), true), "pBaseBorder", Resources.Load<GameObject>("SceneAssets/BaseBorder"));
		// The level end effect's dancing chef stands on a chef holder's platform.
		Component levelEnd = Part(scene, "LevelEndEffect", typeof(RYLevelEndEffect), false);
		HeadlessEngine.SetFields(levelEnd, """{"mLevelEndPosition": 3, "mChef": "ChefHolder/Chef"}""");
		levelEnd.transform.Find("ChefHolder").gameObject.AddComponent<RYChefHolder>();
	}

	// The simple dialogue's slide-in panels: each slides its panel in from the side, with Bob on it.
	static Component SimpleDialogue(Component dialogue)
	{
		HeadlessEngine.SetFields(dialogue, """
			{"SlideDialogue": {"mMainObject": "Slide"}, "IAPSuccessDialogue": {"mMainObject": "IAPSuccess"},
			"SyncGameDialogue": {"mMainObject": "GameSync"}, "m_sbuLoginScreen": {"mMainObject": "SubLogin"}}
			""");
		foreach (string panel in new[] { "Slide", "IAPSuccess", "GameSync", "SubLogin" })
			HeadlessEngine.SetFields(dialogue.transform.Find(panel).gameObject.AddComponent<RYSlidingAnimationWithBob>(), """{"m_panel": "Panel", "m_rySpineUIBOB": "Panel/Bob"}""");
		return dialogue;
	}

	// The tutorial's small and big dialogues, each with its title, description, OK button and image as its
	// children 2 to 5, which the tutorial reads by index.
	static Component Tutorials(Component tutorials)
	{
		HeadlessEngine.SetFields(tutorials, """{"mSmallDialogue": "Small", "mBigDialogue": "Big", "mPositions": 7}""");
		foreach (string dialogue in new[] { "Small", "Big" })
		{
			Component d = tutorials.transform.Find(dialogue).gameObject.AddComponent<UnityEngine.UI.UIFlippable>();
			foreach (var (name, type) in new[] { ("Background", null), ("Pointer", null), ("Title", typeof(TMPro.TextMeshProUGUI)),
				("Description", typeof(TMPro.TextMeshProUGUI)), ("OkButton", typeof(UnityEngine.UI.Button)), ("Image", typeof(UnityEngine.UI.Image)) })
				Part(d, name, type, true);
		}
		return tutorials;
	}

	// The progress edit panel: its level, gold and stars input fields (each showing its text in the text the panel
	// reads) and the images of its two toggles.
	static Component ProgressEditUI(Component panel)
	{
		HeadlessEngine.SetFields(panel, """{"mLevelProgress": "Level", "mGolds": "Golds", "mStars": "Stars", "mAutoUpgrage": "AutoUpgrade", "mEndGameAttempt": "EndGameAttempt"}""");
		foreach (string input in new[] { "Level", "Golds", "Stars" })
			Set(panel.transform.Find(input).gameObject.AddComponent<UnityEngine.UI.InputField>(), "m_TextComponent", panel.transform.Find(input).GetComponent<UnityEngine.UI.Text>());
		foreach (string toggle in new[] { "AutoUpgrade", "EndGameAttempt" }) panel.transform.Find(toggle).gameObject.AddComponent<UnityEngine.UI.Image>();
		return panel;
	}

	static Component Root(Type type, string tag)
	{
		return HeadlessEngine.AddRoot(type.Name, tag, type).GetComponent(type);
	}

	// An object below a root, with a component of the type (none for null).
	static Component Part(Component root, string name, Type type, bool active)
	{
		var go = new GameObject(name);
		go.transform.SetParent(root.transform, false);
		go.SetActive(active);
		return type is null ? go.transform : go.AddComponent(type);
	}

	// Sets a serialized field of a scene object (an array field gets the one value).
	static void Set(Component target, string field, UnityEngine.Object value)
	{
		FieldInfo f = target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
		Array one = f.FieldType.IsArray ? Array.CreateInstance(f.FieldType.GetElementType(), 1) : null;
		one?.SetValue(value, 0);
		f.SetValue(target, one ?? (object)value);
	}

	public static void Main(string[] args)
	{
		int i = Array.IndexOf(args, "--frames");
		int frames = i >= 0 && i + 1 < args.Length ? int.Parse(args[i + 1]) : int.MaxValue;
		RegisterScenes();
		SceneManager.LoadScene(0);
		HeadlessEngine.RunFrames(frames);
		HeadlessEngine.Quit();
	}
}
