/*
 * Checks the bad word filter: a listed word is masked in any case, even with punctuation stuck to
 * it, while a longer word containing it stays.
 */
using Xunit;

namespace Game.Tests
{
	public class BadWordFilterTests
	{
		[Fact]
		public void MasksBadWordsWhateverTheirCaseOrTrailingPunctuationAndKeepsOtherWords()
		{
			var filter = new BadWordFilter();
			Assert.Equal("you ** !!", filter.GetFilteredString("you Jerk !!"));
			Assert.Equal("what a **", filter.GetFilteredString("what a jerk!!"));
			Assert.Equal("jerky snacks", filter.GetFilteredString("jerky snacks"));
		}
	}
}
