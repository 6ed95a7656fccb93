// Stand-in for TextFx's TextFxTextMeshProUGUI, its TextFxAnimationManager and ContinueType: a TextMeshProUGUI whose letter animation has no frames to show, so it is over as soon as it is played.
using TMPro;

namespace TextFx
{
	public enum ContinueType
	{
		Instant,
		EndOfLoop
	}

	public class TextFxAnimationManager
	{
		public void ResetAnimation() { }

		public void PlayAnimation() { }

		public void ContinuePastLoop(ContinueType continueType, float lerpSpeed, bool trimToNextAnimation, bool hideImmediately = false) { }
	}

	public class TextFxTextMeshProUGUI : TextMeshProUGUI
	{
		readonly TextFxAnimationManager m_animationManager = new TextFxAnimationManager();

		public TextFxAnimationManager AnimationManager { get { return m_animationManager; } }
	}
}
