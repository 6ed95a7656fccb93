// The start: Unity's part and no more. It registers the game's two scenes, loads the first and runs frames
// until the game calls Application.Quit or `--frames N` have run.
using System;
using UnityEngine;
using UnityEngine.SceneManagement;

public static class Program
{
	// Build index 0 is the first scene, 1 is "RYGameScene1"; each root behaviour is on its own GameObject.
	public static void RegisterScenes()
	{
		HeadlessEngine.RegisterScene("RYFirstScene", () => Root("RYFirstSceneManager", null));
		HeadlessEngine.RegisterScene("RYGameScene1", () =>
		{
			Root("RYUserInterfaceManager", null);
			Root("RYGameSceneManager", "GameSceneManager");
			Root("RYCellDisplayManager", null);
			Root("Almevia.SpineController.RYSpineAnimationController", null);
			Root("RYLevelMapDataManager", null);
			Root("RYEnvtCamController", "Player");
		});
	}

	// The game's classes are found by name, so the start builds and runs while some are still out of the build.
	static void Root(string typeName, string tag)
	{
		HeadlessEngine.AddRoot(typeName.Substring(typeName.LastIndexOf('.') + 1), tag, Type.GetType(typeName + ", Game"));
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
