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
		HeadlessEngine.RegisterScene("RYFirstScene", () => HeadlessEngine.SetFields(Root("RYFirstSceneManager", null), "{\"m_LoadingBlocks\": 10}"));
		// The game scene: its managers wake first, the interface manager (which shows the splash screen) last.
		HeadlessEngine.RegisterScene("RYGameScene1", () =>
		{
			Root("Almevia.SpineController.RYSpineAnimationController", null);
			Root("RYCellDisplayManager", null);
			Root("RYLevelMapDataManager", null);
			// The camera controller moves its child, the main camera.
			Component cam = Root("RYEnvtCamController", "Player");
			Component camera = Part(cam, "Main Camera", typeof(Camera), true);
			camera.gameObject.tag = "MainCamera";
			Set(cam, "myCamera", camera);
			Component scene = Root("RYGameSceneManager", "GameSceneManager");
			// The interface manager's canvas (its first child, which holds the screens), its dialogues and the
			// gameplay screen, which it holds ready and the game scene manager points at; hidden until shown.
			Component ui = Root("RYUserInterfaceManager", null);
			Part(ui, "Canvas", null, true);
			Component play = Part(ui, "GamePlayScreen", Game("RYGamePlayScreen"), false);
			HeadlessEngine.SetFields(play, "{\"mUserInterfaceState\": 24, \"mUserInterfaceType\": 1}"); // GameScene, a complete screen
			Set(ui, "mPreLoadedUIs", play);
			Set(scene, "mGamePlayScreen", play);
			Set(ui, "mSimpleDialogue", Part(ui, "SimpleDialogue", Game("RYSimpleDialogue"), false));
			Set(ui, "mTutorials", Part(ui, "Tutorials", Game("RYTutorialInterface"), false));
			Set(ui, "mProgressEditUI", Part(ui, "ProgressEditUI", Game("RYProgressUI"), false));
		});
	}

	// The game's classes are found by name, so the start builds and runs while some are still out of the build.
	static Type Game(string typeName) { return Type.GetType(typeName + ", Game"); }

	static Component Root(string typeName, string tag)
	{
		Type type = Game(typeName);
		return HeadlessEngine.AddRoot(typeName.Substring(typeName.LastIndexOf('.') + 1), tag, type).GetComponent(type);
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
	static void Set(Component target, string field, Component value)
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
