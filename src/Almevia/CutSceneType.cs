namespace Almevia
{
    /// <summary>
    /// Cut Screen Type
    /// </summary>
    public enum CutSceneType
    {
        /// <summary>
        /// eNone is zero, the default.
        /// </summary>
        eNone,
        eCutSceneLvl_1,
        eCutSceneLvl_2,
        eCutSceneLvl_3,
        eCutScene_GingiMan,
		eCutsceneBunny
    }
}
