/*
 * Holds score tuning parsed from a configuration dictionary and turns game events into points. The
 * constructor reads base scores, tier tables for match length, chef level, blocker count and goal
 * count, plus badge and booster entries; absent keys keep the field defaults. Each tier lookup
 * clamps an input above the table's largest level to that level, uses an exact level when one
 * exists, and otherwise takes the nearest larger level. The public score methods multiply the
 * chosen tier's multiplier by a base score and round up, and badge scores reuse the match-length
 * table.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using Almevia;
public class RYScoreSystem  {


    //BASIC Scores
	int mBaseMatchScore = 1000;
    int mBonusMoveLeftScore = 1000;
	
	int mBaseBlockerScore = 2000;
	int mBaseGoalScore = 5000;
    /// <summary>
    /// Tier tables, where each MatchScore pairs a threshold (LEVEL) with a multiplier. Entries keep
    /// config order; lookups scan the whole list, so order only matters when two entries share a
    /// level, and then the later one wins.
    /// </summary>
    List<MatchScore> mMatchScores = new List<MatchScore>();
    List<MatchScore> mChefBoosters = new List<MatchScore>();
    List<MatchScore> mBlockerScores = new List<MatchScore>();
    List<MatchScore> mGoalsScores = new List<MatchScore>();
			
    /// <summary>
    /// Badge entries are appended for keys "1", "2" and "3" in that order. If a key is absent,
    /// later entries shift down, so index badgeCount-1 matches the badge number only when all three
    /// are present.
    /// </summary>
    List<BadgeScore> mBadgeScores = new List<BadgeScore>();

    List<BoosterScore> mBoosterScores = new List<BoosterScore>();
    
    #region Constructor and Init
    /// <summary>
    /// A null dictionary leaves every default in place. Values go through Convert, so a present key
    /// whose value is not numeric throws instead of being skipped.
    /// </summary>
    public RYScoreSystem(Dictionary<string, object> data)
    {
        if (data != null)
        {
            if (data.ContainsKey("base_match_score"))
            {
                mBaseMatchScore = Convert.ToInt32(data["base_match_score"]);
            }
            if (data.ContainsKey("bns_movs_left"))
            {
                mBonusMoveLeftScore = Convert.ToInt32(data["bns_movs_left"]);
            }
            if (data.ContainsKey("blck_base_score"))
            {
                mBaseBlockerScore = Convert.ToInt32(data["blck_base_score"]);
            }
            if (data.ContainsKey("goal_base_score"))
            {
                mBaseGoalScore = Convert.ToInt32(data["goal_base_score"]);
            }
            if (data.ContainsKey("match_score"))
            {
            	// Each element must itself be a dictionary; other elements, and entries without a
            	// count, are skipped. A missing mlt leaves the multiplier at 0, so that tier
            	// scores nothing.
            	List<object> listScores = data["match_score"] as List<object>;
            	if(listScores != null)
				{
				    for (int i = 0; i < listScores.Count; i++)
				    {
                        Dictionary<string, object> listDict = listScores[i] as Dictionary<string, object>;
                        if (listDict != null)
                        {
                            int length = -1;
                            float mul = 0;
                            if (listDict.ContainsKey("count"))
                            {
                                length = Convert.ToInt32(listDict["count"]);
                            }
                            if (listDict.ContainsKey("mlt"))
                            {
                                // Going through decimal accepts integer, floating-point and
                                // numeric-string values alike before narrowing to float.
                                mul = (float)Convert.ToDecimal(listDict["mlt"]);
                            }
                            if (length > -1)
                            {
                                MatchScore matchDetail = new MatchScore(length, mul);
                                if (mMatchScores == null)
                                {
                                    mMatchScores = new List<MatchScore>();
                                }
                                mMatchScores.Add(matchDetail);
                            }
                        }

				    }
				 }				
            }
            // Chef tiers use the same shape, keyed by lvl instead of count; their multiplier is
            // returned raw by GetChefMultiplier.
            if (data.ContainsKey("chef_boost"))
            {
                List<object> listScores = data["chef_boost"] as List<object>;
                if (listScores != null)
                {
                    for (int i = 0; i < listScores.Count; i++)
                    {
                        Dictionary<string, object> listDict = listScores[i] as Dictionary<string, object>;
                        if (listDict != null)
                        {
                            int evolvel = -1;
                            float mul = 0;
                            if (listDict.ContainsKey("lvl"))
                            {
                                evolvel = Convert.ToInt32(listDict["lvl"]);
                            }
                            if (listDict.ContainsKey("mlt"))
                            {
                                mul = (float)Convert.ToDecimal(listDict["mlt"]);
                            }
                            if (evolvel > -1)
                            {
                                MatchScore matchDetail = new MatchScore(evolvel, mul);
                                if (mChefBoosters == null)
                                {
                                    mChefBoosters = new List<MatchScore>();
                                }
                                mChefBoosters.Add(matchDetail);
                            }
                        }

                    }
                }
            }
            // Same parse as match_score, building the blocker-count tiers used by
            // GetScoreForBlockerDestruction.
            if (data.ContainsKey("blck_score"))
            {
                List<object> listScores = data["blck_score"] as List<object>;
                if (listScores != null)
                {
                    for (int i = 0; i < listScores.Count; i++)
                    {
                        Dictionary<string, object> listDict = listScores[i] as Dictionary<string, object>;
                        if (listDict != null)
                        {
                            int count = -1;
                            float mul = 0;
                            if (listDict.ContainsKey("count"))
                            {
                                count = Convert.ToInt32(listDict["count"]);
                            }
                            if (listDict.ContainsKey("mlt"))
                            {
                                mul = (float)Convert.ToDecimal(listDict["mlt"]);
                            }
                            if (count > -1)
                            {
                                MatchScore matchDetail = new MatchScore(count, mul);
                                if (mBlockerScores == null)
                                {
                                    mBlockerScores = new List<MatchScore>();
                                }
                                mBlockerScores.Add(matchDetail);
                            }
                        }

                    }
                }
            }
            // Same parse again for goal-count tiers. Unlike the other tables, an input below their
            // smallest level scores nothing.
            if (data.ContainsKey("goal_score"))
            {
                List<object> listScores = data["goal_score"] as List<object>;
                if (listScores != null)
                {
                    for (int i = 0; i < listScores.Count; i++)
                    {
                        Dictionary<string, object> listDict = listScores[i] as Dictionary<string, object>;
                        if (listDict != null)
                        {
                            int count = -1;
                            float mul = 0;
                            if (listDict.ContainsKey("count"))
                            {
                                count = Convert.ToInt32(listDict["count"]);
                            }
                            if (listDict.ContainsKey("mlt"))
                            {
                                mul = (float)Convert.ToDecimal(listDict["mlt"]);
                            }
                            if (count > -1)
                            {
                                MatchScore matchDetail = new MatchScore(count, mul);
                                if (mGoalsScores == null)
                                {
                                    mGoalsScores = new List<MatchScore>();
                                }
                                mGoalsScores.Add(matchDetail);
                            }
                        }

                    }
                }
            }
            // badge_score is a dictionary keyed "1" to "3". Each present key whose value is a
            // dictionary adds one BadgeScore, with x and y defaulting to 1 when missing.
            if (data.ContainsKey("badge_score"))
            {
                Dictionary<string, object> badgeList = data["badge_score"] as Dictionary<string, object>;
                if (badgeList != null)
                {
                    if (badgeList.ContainsKey("1"))
                    {
                        Dictionary<string, object> listScores = badgeList["1"] as Dictionary<string, object>;
                        if (listScores != null) {
                            int x = 1;
                            int y = 1;
                            if (listScores.ContainsKey("x"))
                            {
                                x = Convert.ToInt32(listScores["x"]);
                            }
                            if (listScores.ContainsKey("y"))
                            {
                                y = Convert.ToInt32(listScores["y"]);
                            }

                            BadgeScore badgeDetail = new BadgeScore(x, y);
                            if (mBadgeScores == null)
                            {
                                mBadgeScores = new List<BadgeScore>();
                            }
                            mBadgeScores.Add(badgeDetail);
                        }
                    }
                    if (badgeList.ContainsKey("2"))
                    {
                        Dictionary<string, object> listScores = badgeList["2"] as Dictionary<string, object>;
                        if (listScores != null)
                        {
                            int x = 1;
                            int y = 1;
                            if (listScores.ContainsKey("x"))
                            {
                                x = Convert.ToInt32(listScores["x"]);
                            }
                            if (listScores.ContainsKey("y"))
                            {
                                y = Convert.ToInt32(listScores["y"]);
                            }

                            BadgeScore badgeDetail = new BadgeScore(x, y);
                            if (mBadgeScores == null)
                            {
                                mBadgeScores = new List<BadgeScore>();
                            }
                            mBadgeScores.Add(badgeDetail);
                        }
                    }
                    if (badgeList.ContainsKey("3"))
                    {
                        Dictionary<string, object> listScores = badgeList["3"] as Dictionary<string, object>;
                        if (listScores != null)
                        {
                            int x = 1;
                            int y = 1;
                            if (listScores.ContainsKey("x"))
                            {
                                x = Convert.ToInt32(listScores["x"]);
                            }
                            if (listScores.ContainsKey("y"))
                            {
                                y = Convert.ToInt32(listScores["y"]);
                            }

                            BadgeScore badgeDetail = new BadgeScore(x, y);
                            if (mBadgeScores == null)
                            {
                                mBadgeScores = new List<BadgeScore>();
                            }
                            mBadgeScores.Add(badgeDetail);
                        }
                    }
                }
            }
            // boosters_score maps an item id string to a score. Every key must parse as an int,
            // which is cast to VirtualPurchaseItems; each value becomes that item's score.
            if (data.ContainsKey("boosters_score"))
            {
                Dictionary<string, object> boosterList = data["boosters_score"] as Dictionary<string, object>;
                if (boosterList != null && boosterList.Count > 0)
                {

                    List<string> keys = new List<string>(boosterList.Keys);
                    for (int b = 0; b < keys.Count; b++)
                    {

                        int score= Convert.ToInt32(boosterList[keys[b]]);
                        BoosterScore boostDetail = new BoosterScore(Convert.ToInt32(keys[b]), score);
                        if (mBoosterScores == null)
                        {
                            mBoosterScores = new List<BoosterScore>();
                        }
                        mBoosterScores.Add(boostDetail);
                    }
                }
            }

        }
    }
    #endregion
    //GETTING BADGE SCORE
    public int GetBadgeScoreFor(int badgeCount, int noOfMoves)
    {
        int totalScore = 0;
        // badgeCount is 1-based and becomes an index here; counts of 0 or past the table's end
        // score 0. X picks a match-length tier, multiplied by noOfMoves, and Y adds that many move
        // bonuses. Example: x=4, y=2, noOfMoves 3, base match 1000, a 1.5 tier at length 4, bonus
        // 1000 gives 3*1500 + 2*1000 = 6500.
        badgeCount--;
        if (mBadgeScores != null && mBadgeScores.Count > badgeCount && badgeCount >= 0)
        {
            int Matchlength = mBadgeScores[badgeCount].X;
            int movesleft = mBadgeScores[badgeCount].Y;
            totalScore = noOfMoves * GetScoreForMatchLength(Matchlength) + movesleft * mBonusMoveLeftScore;
        }
        return totalScore;
    }
    public int MovesLeftScore { get { return mBonusMoveLeftScore; } }
    #region Private Method
    /// <summary>
    /// Picks the blocker tier for count. Above the largest LEVEL it clamps to that level; an exact
    /// LEVEL is used as is; otherwise the next larger LEVEL is used. With levels 2, 5 and 8: count
    /// 9 gives 8, 5 gives 5, 3 gives 5, and 1 gives 2. An empty table gives null.
    /// </summary>
    MatchScore getDetailForBlockerScore(int count)
    {
        MatchScore mtchscr = null;
        // max starts at 0, so a table with no positive level clamps every positive input to level
        // 0.
        int max = 0;
        if (mBlockerScores != null)
        {
            for (int i = 0; i < mBlockerScores.Count; i++)
            {
                if (mBlockerScores[i].LEVEL > max)
                {
                    max = mBlockerScores[i].LEVEL;
                }
            }
            if (max < count)
            {
                count = max;
            }
            else
            {
                bool isMatchAvaialble = false;
                if (mBlockerScores != null)
                {
                    for (int i = 0; i < mBlockerScores.Count; i++)
                    {
                        if (mBlockerScores[i].LEVEL == count)
                        {
                            isMatchAvaialble = true;
                            break;
                        }
                    }
                }
                if (!isMatchAvaialble)
                {
                    // Starting at max makes the loop find the smallest LEVEL above the input. max
                    // is a valid fallback because it exceeds the input on this path.
                    int mincount = max;
                    for (int i = 0; i < mBlockerScores.Count; i++)
                    {
                        if (mBlockerScores[i].LEVEL < mincount && mBlockerScores[i].LEVEL > count)
                        {
                            mincount = mBlockerScores[i].LEVEL;
                        }
                    }
                    count = mincount;
                }
            }
            // If several entries share the chosen LEVEL, the last one in the list is returned.
            for (int i = 0; i < mBlockerScores.Count; i++)
            {
                if (mBlockerScores[i].LEVEL == count)
                {
                    mtchscr = mBlockerScores[i];
                }
            }
        }
        return mtchscr;
    }
    /// <summary>
    /// Same tier selection as getDetailForBlockerScore, applied to the match-length table.
    /// </summary>
    MatchScore getDetailForMatchScore(int matchLength)
    {
        MatchScore mtchscr = null;
        int max = 0;

        if (mMatchScores != null)
        {
            for (int i = 0; i < mMatchScores.Count; i++)
            {
                if (mMatchScores[i].LEVEL > max)
                {
                    max = mMatchScores[i].LEVEL;
                }
            }
            if (max < matchLength)
            {
                matchLength = max;
            }
            else
            {
                bool isMatchAvaialble = false;
                if (mMatchScores != null)
                {
                    for (int i = 0; i < mMatchScores.Count; i++)
                    {
                        if (mMatchScores[i].LEVEL == matchLength)
                        {
                            isMatchAvaialble = true;
                            break;
                        }
                    }
                }
                if (!isMatchAvaialble)
                {
                    int mincount = max;
                    for (int i = 0; i < mMatchScores.Count; i++)
                    {
                        if (mMatchScores[i].LEVEL < mincount && mMatchScores[i].LEVEL > matchLength)
                        {
                            mincount = mMatchScores[i].LEVEL;
                        }
                    }
                    matchLength = mincount;
                }
            }
            for (int i = 0; i < mMatchScores.Count; i++)
            {
                if (mMatchScores[i].LEVEL == matchLength)
                {
                    mtchscr = mMatchScores[i];
                }
            }
        }
        return mtchscr;
    }
    
    #endregion





    /// <summary>
    /// Goal points default to 0 when no tier applies, because mlt starts at 0 here, while the match
    /// and blocker methods start at 1. Example: base 5000 with a 1.5 tier gives 7500.
    /// </summary>
    public int GetScoreForGoalCompletetion(int goalCount)
    {
        int totalScore = 0;

        MatchScore mtchscr = getDetailForGoalCompletion(goalCount);

        float mlt = 0;
        if (mtchscr != null)
        {
            mlt = mtchscr.MULTIPLIER;
        }
        // CeilToInt rounds any fractional product up to the next whole point.
        totalScore = Mathf.CeilToInt(mlt * mBaseGoalScore);

        return totalScore;
    }

    /// <summary>
    /// Matches the other lookups except for one step: a goalCount below the smallest LEVEL returns
    /// null, so too few goals score nothing rather than taking the lowest tier. With levels 2 and
    /// 4, goalCount 1 gives null, 3 gives 4, and 6 gives 4. An empty table leaves min at
    /// int.MaxValue and also returns null.
    /// </summary>
    MatchScore getDetailForGoalCompletion(int goalCount)
    {
        MatchScore mtchscr = null;
        int max = 0;
        int min = int.MaxValue;

        if (mGoalsScores != null)
        {
            for (int i = 0; i < mGoalsScores.Count; i++)
            {
                if (mGoalsScores[i].LEVEL > max)
                {
                    max = mGoalsScores[i].LEVEL;
                }
                if (mGoalsScores[i].LEVEL < min)
                {
                    min = mGoalsScores[i].LEVEL;
                }
            }
            if (goalCount < min)
            {
                return null;
            }
            if (max < goalCount)
            {
                goalCount = max;
            }
            else
            {
                bool isMatchAvaialble = false;
                if (mGoalsScores != null)
                {
                    for (int i = 0; i < mGoalsScores.Count; i++)
                    {
                        if (mGoalsScores[i].LEVEL == goalCount)
                        {
                            isMatchAvaialble = true;
                            break;
                        }
                    }
                }
                if (!isMatchAvaialble)
                {
                    int mincount = max;
                    for (int i = 0; i < mGoalsScores.Count; i++)
                    {
                        if (mGoalsScores[i].LEVEL < mincount && mGoalsScores[i].LEVEL > goalCount)
                        {
                            mincount = mGoalsScores[i].LEVEL;
                        }
                    }
                    goalCount = mincount;
                }
            }
            for (int i = 0; i < mGoalsScores.Count; i++)
            {
                if (mGoalsScores[i].LEVEL == goalCount)
                {
                    mtchscr = mGoalsScores[i];
                }
            }
        }
        return mtchscr;
    }


    /// <summary>
    /// Same tier selection as getDetailForBlockerScore, applied to chef-level tiers.
    /// </summary>
    MatchScore getDetailForChefLevel(int evolvLevel)
    {
        MatchScore mtchscr = null;
        int max = 0;

        if (mChefBoosters != null)
        {
            for (int i = 0; i < mChefBoosters.Count; i++)
            {
                if (mChefBoosters[i].LEVEL > max)
                {
                    max = mChefBoosters[i].LEVEL;
                }
            }
            if (max < evolvLevel)
            {
                evolvLevel = max;
            }
            else
            {
                bool isMatchAvaialble = false;
                if (mChefBoosters != null)
                {
                    for (int i = 0; i < mChefBoosters.Count; i++)
                    {
                        if (mChefBoosters[i].LEVEL == evolvLevel)
                        {
                            isMatchAvaialble = true;
                            break;
                        }
                    }
                }
                if (!isMatchAvaialble)
                {
                    int mincount = max;
                    for (int i = 0; i < mChefBoosters.Count; i++)
                    {
                        if (mChefBoosters[i].LEVEL < mincount && mChefBoosters[i].LEVEL > evolvLevel)
                        {
                            mincount = mChefBoosters[i].LEVEL;
                        }
                    }
                    evolvLevel = mincount;
                }
            }
            for (int i = 0; i < mChefBoosters.Count; i++)
            {
                if (mChefBoosters[i].LEVEL == evolvLevel)
                {
                    mtchscr = mChefBoosters[i];
                }
            }
        }
        return mtchscr;
    }

    /// <summary>
    /// Returns the score of the first entry for this item. An item with no entry, or an absent
    /// booster table, scores 1.
    /// </summary>
    public int GetScoreForBooster(VirtualPurchaseItems item)
    {
        int score = 1;
        if (mBoosterScores != null)
        {
            for (int i = 0; i < mBoosterScores.Count; i++)
            {
                if (mBoosterScores[i].ITEM == item)
                {
                   return  mBoosterScores[i].SCORE;
                }
            }
        }
        return score;
    }


    /// <summary>
    /// Returns a raw multiplier, not points. When no chef tier is found it returns 1, which leaves
    /// any product it scales unchanged.
    /// </summary>
    public float GetChefMultiplier(int evolveLevel)
    {
        float mul = 1;
        MatchScore mtchscr = getDetailForChefLevel(evolveLevel);
        if (mtchscr != null)
        {
            mul = mtchscr.MULTIPLIER;
        }
      
        return mul;
    }
    /// <summary>
    /// Points for one match: base match score times the tier multiplier, rounded up. With no tier
    /// the plain base score is returned. With tiers at lengths 3 and 5, a length-4 match uses the
    /// length-5 multiplier, and length 7 uses it too.
    /// </summary>
    public int GetScoreForMatchLength(int length)
    {
        int totalScore = 0;

        MatchScore mtchscr = getDetailForMatchScore(length);
        float mlt = 1;
        if (mtchscr != null)
        {
            mlt = mtchscr.MULTIPLIER;
        }
        totalScore = Mathf.CeilToInt(mlt * mBaseMatchScore);
     

        return totalScore;
    }
    public int GetScoreForBlockerDestruction(int count)
    {
        int totalScore = 0;
        // A count of zero or less scores 0 without a lookup. Otherwise the blocker tier scales
        // mBaseBlockerScore, defaulting to the plain base when no tier is found.
        if(count > 0)
        {
            MatchScore mtchscr = getDetailForBlockerScore(count);

            float mlt = 1;
            if (mtchscr != null)
            {
                mlt = mtchscr.MULTIPLIER;
            }
            totalScore = Mathf.CeilToInt(mlt * mBaseBlockerScore);
        }

        return totalScore;
    }
  





    /// <summary>
    /// One booster entry: the item id cast from its config key, and the points awarded for that
    /// item.
    /// </summary>
    class BoosterScore
    {
        VirtualPurchaseItems mItemId;
        int mScore = 1;
        public BoosterScore(int id,int score)
        {
            mItemId = (VirtualPurchaseItems)id;
            mScore = score;
        }
        public VirtualPurchaseItems ITEM { get { return mItemId; } }
        public int SCORE { get { return mScore; } }
    }
    /// <summary>
    /// One tier entry. LEVEL is the threshold compared with the input (match length, chef level,
    /// blocker or goal count), and MULTIPLIER scales the base score. The constructor always
    /// overwrites both field defaults.
    /// </summary>
    class MatchScore
    {
        int mLevel = 3;
        float mMultiplier =1;
        public MatchScore(int level, float mul)
        {
            mLevel = level;
            mMultiplier = mul;
        }
        public float MULTIPLIER { get { return mMultiplier; } }
        public int LEVEL { get { return mLevel; } }
    }

    /// <summary>
    /// One badge entry: X is a match length passed to GetScoreForMatchLength, and Y is a count of
    /// moves-left bonuses.
    /// </summary>
    class BadgeScore
    {
        int mX = 3;
        int mY = 3;
        public BadgeScore(int x, int y)
        {
            mX = x;
            mY = y;
        }
        public int X { get { return mX; } }
        public int Y { get { return mY; } }
    }

}
