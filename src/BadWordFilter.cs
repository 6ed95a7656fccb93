/*
 * Masks listed words in a sentence. The input is split on spaces and each token is lowercased and
 * tested against every listed word followed only by trailing punctuation. Any token that matches
 * is replaced whole by "**", and the tokens are then joined back with single spaces.
 */
using System.Text.RegularExpressions;

public class BadWordFilter
{
    /// <summary>
    /// This suffix allows zero or more of these punctuation characters and then the end of the
    /// token, so a listed word followed by "!?" matches but one followed by extra letters does not.
    /// </summary>
    private readonly string[] mRegexFormats = { "[!@#$%^&*(),.?\":{}|<>]*$" };

    /// <summary>
    /// Holds the tokens of one sentence: Words returns the same array that ChangeWord edits, and
    /// Sentence rebuilds the text from it.
    /// </summary>
    private class SentenceDivider
    {
        private string[] mActualDividedWords;

        public SentenceDivider(string inSentence)
        {
            // Splits on single spaces only, so doubled spaces give empty tokens, which keep their
            // place when the sentence is rejoined.
            mActualDividedWords = inSentence.Split(' ');
        }

        public string[] Words
        {
            get { return mActualDividedWords; }
        }

        public void ChangeWord(int index, string inNewWord)
        {
            mActualDividedWords[index] = inNewWord;
        }

        public string Sentence
        {
            get
            {
                string sentence = string.Empty;
                for (int i = 0; i < mActualDividedWords.Length; i++)
                {
                    sentence += mActualDividedWords[i] + " ";
                }

                // Removes the space added after the last token and any trailing whitespace the
                // input had, e.g. "ok " splits to "ok" and "", joins as "ok  " and returns "ok".
                sentence = sentence.TrimEnd();
                return sentence;
            }
        }
    }

    //Fill this Array, with all the bad words,
    private string[] mBadWords = new string[]
    {
        "anal",
        "anus",
        "arse",
        "ass",
        "asshole",
        "asslicker",
        "ballsack",
        "bastard",
        "biatch",
        "bitch",
        "bollock",
        "bollok",
        "boner",
        "boob",
        "bugger",
        "butt",
        "buttplug",
        "clitoris",
        "cock",
        "coon",
        "cunt",
        "damn",
        "dildo",
        "dyke",
        "feck",
        "fellate",
        "fellatio",
        "felching",
        "flange",
        "homo",
        "jizz",
        "labia",
        "muff",
        "piss",
        "poop",
        "prick",
        "pube",
        "queer",
        "scrotum",
        "slut",
        "smegma",
        "spunk",
        "blowjob",
        "bullshit",
        "dick",
        "fuckface",
        "fuck",
        "fucking",
        "fudgepacker",
        "goddamn",
        "knobend",
        "nigger",
        "nigga",
        "jerk",
        "pussy",
        "penis",
        "shit",
        "fuckit",
        "fuckoff",
        "shithole",
        "fucked"
    };


    public BadWordFilter()
    {
    }

    public string GetFilteredString(string inActualString)
    {
        string filteredString = inActualString;
        // Null or empty input is returned unchanged.
        if (string.IsNullOrEmpty(inActualString) == false)
        {
            var sentenceDivider = new SentenceDivider(inActualString);
            string[] words = sentenceDivider.Words;

            for (int i = 0; i < words.Length; i++)
            {
                string lowerCaseWord = words[i].ToLower();

                for (int j = 0; j < mBadWords.Length; j++)
                {
                    for (int k = 0; k < mRegexFormats.Length; k++)
                    {
                        // The "^" here and the suffix's "$" make the pattern cover the whole
                        // token, not just part of it.
                        string format = "^" + mBadWords[j] + mRegexFormats[k];
                        if (Regex.IsMatch(lowerCaseWord, format) == true)
                        {
                            // The whole token, punctuation included, becomes "**"; the loops keep
                            // testing the lowercased copy, so a later match only rewrites the same
                            // slot.
                            sentenceDivider.ChangeWord(i, "**");
                        }
                    }
                }
            }

            filteredString = sentenceDivider.Sentence;
        }

        return filteredString;
    }
}
