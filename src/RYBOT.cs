/*
 * Plays the match-connecting game automatically and records statistics about the matches made.
 * SharedInstance creates the single bot and a scene object carrying its settings. newPlay scans
 * the grid manager's cells once per ingredient type and picks one group by a fixed priority of
 * goals. It then replays that group as a pointer down, a pointer enter on each cell and a pointer
 * up. matchSuccessful fills per-ingredient histograms of match lengths, writeLog appends them as
 * one CSV row to bot.txt, and clearData resets them.
 */
using System.Collections.Generic;

using System;
using UnityEngine;
using System.IO;

public class RYBOT
{
	/// <summary>
	/// Histogram of match lengths for one ingredient, indexed directly by the number of cells in a
	/// match; slots 0 to 2 stay zero because matchSuccessful only counts matches of more than two
	/// cells.
	/// </summary>
	private class	IngredientDet
	{
		public		int[]	matchLength = new int[20];

		public IngredientDet()
		{
			for (int i=0; i<matchLength.Length; i++)
			{
				matchLength[i] = 0;
			}
		}

		public void clear()
		{
			for (int i=0; i<matchLength.Length; i++)
			{
				matchLength[i] = 0;
			}
		}

		/// <summary>
		/// Produces 14 comma-separated values: the counts for lengths 3 to 15, then the sum of
		/// lengths 16 to 19, one value for each of the 14 columns an ingredient has in the writeLog
		/// header.
		/// </summary>
		public string getMatchDetails()
		{
			string data = string.Empty;

			for (int i=3; i<16; i++)
			{
				data += matchLength[i];
				data += ",";
			}

			int x = 0;
			for (int i=16; i<matchLength.Length; i++)
			{
				x += matchLength[i];
			}

			data += x;

			return data;
		}
	}

	private		bool						aiRunning;
	private		static		RYBOT			m_bot;
	/// <summary>
	/// Slot i holds the histogram for the ingredient whose CELL_INDEX is i + 1, and the log header
	/// lists the ingredients' columns in that slot order.
	/// </summary>
	private		IngredientDet[]				ingdetails = new IngredientDet[5];
	private		static		RYbotSettings	m_settings;
	/// <summary>
	/// Shared by both file writers; each write opens, uses and closes it in turn.
	/// </summary>
	private		static		FileStream		m_fileStream;

	/// <summary>
	/// Counts of matches by size band: 3 to 5, 6 to 9, 10 to 14, and exactly 15 cells.
	/// </summary>
	private		int							m_match3;
	private		int							m_match6;
	private		int							m_match10;
	private		int							m_match15;

	/// <summary>
	/// Reads true only while newPlay runs, so code reached through the simulated pointer calls sees
	/// it set; each return path out of newPlay clears it unless an exception escapes.
	/// </summary>
	public bool BOT_PLAYING
	{
		get {
			return aiRunning;
		}
	}

	private RYBOT()
	{
		for (int i=0; i<5; i++)
		{
			ingdetails[i] = new IngredientDet();
		}
	}

	/// <summary>
	/// Lazily creates the bot and, on the first call only, a "BOT_SETTINGS" scene object whose
	/// RYbotSettings component getSetting later returns.
	/// </summary>
	public static RYBOT SharedInstance()
	{
		if (m_bot == null)
		{
			m_bot = new RYBOT();
			GameObject o = new GameObject("BOT_SETTINGS");
			o.AddComponent<RYbotSettings>();
			m_settings = o.GetComponent<RYbotSettings>();
		}

		return m_bot;
	}

	public void clearData()
	{
		m_match3 = 0;
		m_match6 = 0;
		m_match10 = 0;
		m_match15 = 0;
		for (int i=0; i<ingdetails.Length; i++)
		{
			if (ingdetails[i] != null)
			{
				ingdetails[i].clear();
			}
		}
	}

	public void matchSuccessful(List<RYCell> match)
	{
		// A null list or one of two cells or fewer changes nothing.
		int total = (match == null ? 0 : match.Count);

		if (total > 2)
		{
			// Lengths over 15 fall in no band, but they are still recorded in the histogram below
			// when under 20.
			switch (total) 
			{
				case 3 :
				case 4 :
				case 5 :
					m_match3++;
					break;

				case 6 :
				case 7 :
				case 8 :
				case 9 :
					m_match6++;
					break;

				case 10 :
				case 11 :
				case 12 :
				case 13 :
				case 14 :
					m_match10++;
					break;

				case 15 :
					m_match15++;
					break;
			}

			// Any exception is swallowed, so a CELL_INDEX outside 1 to 5 or a length of 20 or more
			// leaves the histograms unchanged; a 7-cell match whose first cell has CELL_INDEX 2
			// increments ingdetails[1].matchLength[7].
			try
			{
				ingdetails[(int)match[0].CELL_INDEX-1].matchLength[total]++;
			} catch {}
		}
	}

	/// <summary>
	/// Appends one line "level,hitpoint,Level Completed" or "level,hitpoint,Level Failed" to
	/// hitPoints.txt under the persistent data path; both branches write the same line, creating
	/// the file when it is missing.
	/// </summary>
	public void writeHitPointsInFile(int level, double hitpoint, bool isCompleted)
	{
		string filePath = Application.persistentDataPath + "/hitPoints.txt";
		if (File.Exists(filePath))
		{
			m_fileStream = new FileStream (filePath, FileMode.Append, FileAccess.Write);
			StreamWriter writer = new StreamWriter (m_fileStream);
			string isCompletedString = (isCompleted ? "Level Completed" : "Level Failed");
			writer.WriteLine (level.ToString () + "," + (hitpoint) + "," + isCompletedString);
			writer.Close ();
			m_fileStream.Close ();
		}
		else
		{
			m_fileStream = new FileStream (filePath,FileMode.OpenOrCreate,FileAccess.Write);
			StreamWriter writer = new StreamWriter (m_fileStream);
			string isCompletedString = (isCompleted ? "Level Completed" : "Level Failed");
			writer.WriteLine (level.ToString () + "," + (hitpoint) + "," + isCompletedString);
			writer.Close ();
			m_fileStream.Close();
		}
	}

	public void writeLog(bool levelComplete)
	{
		// There are 4 leading columns and then 14 per ingredient, 74 in all; the header is written
		// only when bot.txt does not yet exist.
		string header = "level," +
					"moves_made," +
					"level_completed," +
					"hitpoints," +
					"strawberry3," +
					"strawberry4," +
					"strawberry5," +
					"strawberry6," +
					"strawberry7," +
					"strawberry8," +
					"strawberry9," +
					"strawberry10," +
					"strawberry11," +
					"strawberry12," +
					"strawberry13," +
					"strawberry14," +
					"strawberry15," +
					"strawberry15&more," +
					"meat3," +
					"meat4," +
					"meat5," +
					"meat6," +
					"meat7," +
					"meat8," +
					"meat9," +
					"meat10," +
					"meat11," +
					"meat12," +
					"meat13," +
					"meat14," +
					"meat15," +
					"meat15&more," +
					"bracolli3," +
					"bracolli4," +
					"bracolli5," +
					"bracolli6," +
					"bracolli7," +
					"bracolli8," +
					"bracolli9," +
					"bracolli10," +
					"bracolli11," +
					"bracolli12," +
					"bracolli13," +
					"bracolli14," +
					"bracolli15," +
					"bracolli15&more," +
					"cheese3," +
					"cheese4," +
					"cheese5," +
					"cheese6," +
					"cheese7," +
					"cheese8," +
					"cheese9," +
					"cheese10," +
					"cheese11," +
					"cheese12," +
					"cheese13," +
					"cheese14," +
					"cheese15," +
					"cheese15&more," +
					"spice3," +
					"spice4," +
					"spice5," +
					"spice6," +
					"spice7," +
					"spice8," +
					"spice9," +
					"spice10," +
					"spice11," +
					"spice12," +
					"spice13," +
					"spice14," +
					"spice15," +
					"spice15&more";

		// levelComplete is a bool, so it appears as True or False in the row, unlike the text that
		// writeHitPointsInFile writes.
		string logString = RYGamePlayer.SharedInstance().CURRENT_LEVEL+","+RYGamePlayer.SharedInstance().TOTAL_MOVES_MADE+","+levelComplete+","+ RYGamePlayer.SharedInstance().HITPOINTS_ACHIEVED+",";
		// Each ingredient's block of 14 values is followed by a comma, in ingdetails slot order.
		for (int i=0; i<5; i++)
		{
			logString += ingdetails[i].getMatchDetails() + ",";
		}

		string filePath = Application.persistentDataPath + "/bot.txt";
		if (File.Exists(filePath))
		{
		}
		else
		{
			m_fileStream = new FileStream (filePath,FileMode.OpenOrCreate,FileAccess.Write);
			StreamWriter writer = new StreamWriter (m_fileStream);
			writer.WriteLine (header);
			writer.Close ();
			m_fileStream.Close();
		}

		// The row is appended after the header step, so a new file gets the header first and the
		// row second.
		m_fileStream = new FileStream (filePath,FileMode.Append,FileAccess.Write);
		StreamWriter writer2  = new StreamWriter (m_fileStream);
		writer2.WriteLine (logString);
		writer2.Close();
		m_fileStream.Close();
	}

	public List<List<RYCell>> getAllPossibleMatches(Almevia.IngredientsType type)
	{
		RYGridManager gridManager = RYGameSceneManager.SharedInstance().mGridManager;
		List<bool> equal = new List<bool>();

		RYCell[,]            grid = gridManager.CELL_HOLDER;
		int					rowTotal = gridManager.TOTAL_ROWS;
		int			 		colTotal = gridManager.TOTAL_COLUMNS; 

		// Flattens the grid row by row into one flag per cell: true only for a normal cell whose
		// ingredient is the requested type.
		for (int rows = 0; rows < rowTotal; rows++)
		{
			for (int cols = 0; cols < colTotal; cols++)
			{
				if (grid[rows, cols].CELL_TYPE == Almevia.CellTypes.eNormal)
				{
					if (grid[rows,cols].CELL_INDEX == type)
					{
						equal.Add(true);
					}
					else
					{
						equal.Add(false);
					}
				}
				else
				{
					equal.Add(false);
				}
			}
		}

		// Each returned entry is a list of flat ids, turned back into cells with id / colTotal and
		// id % colTotal; with 7 columns, id 17 becomes row 2, column 3.
		List<object> colors = FloodFillingAlgo.allPossibleMatches(rowTotal, colTotal, equal);
		List<List<RYCell>> matches = new List<List<RYCell>>();

		for (int i=0; i<colors.Count; i++)
		{
			List<int> match = colors[i] as List<int>;
			List<RYCell> temp = new List<RYCell>();
			for (int j=0; j<match.Count; j++)
			{
				temp.Add(grid[getRowIndexById(match[j], colTotal), getColumnIndexById(match[j], colTotal)]);
			}

			// Groups of fewer than three cells are dropped.
			if (temp.Count > 2)
			{
				// A group is skipped only when every group already kept lies wholly inside it;
				// with {A,B,C} kept, {A,B,C} and {A,B,C,D} are skipped but {D,E,F} is added.
				bool exists = true;

				for (int w=0; w<matches.Count; w++)
				{
					List<RYCell> existing = matches[w];

					for (int k=0; k<existing.Count; k++)
					{
						if (!temp.Contains(existing[k]))
						{
							exists = false;
							// Setting w past the end stops the outer loop as soon as one kept
							// group is found that is not contained.
							w = matches.Count;
							break;
						}
					}
				}

				if (!exists || matches.Count == 0)
				{
					matches.Add(temp);
				}
			}
		}

		return matches;
	}

	public List<List<RYCell>> getAllPossibleIsLands(Almevia.IngredientsType type)
	{
		RYGridManager gridManager = RYGameSceneManager.SharedInstance().mGridManager;
		List<bool> equal = new List<bool>();

		RYCell[,]            grid = gridManager.CELL_HOLDER;
		int					rowTotal = gridManager.TOTAL_ROWS;
		int			 		colTotal = gridManager.TOTAL_COLUMNS; 

		for (int rows = 0; rows < rowTotal; rows++)
		{
			for (int cols = 0; cols < colTotal; cols++)
			{
				if (grid[rows, cols].CELL_TYPE == Almevia.CellTypes.eNormal)
				{
					if (grid[rows,cols].CELL_INDEX == type)
					{
						equal.Add(true);
					}
					else
					{
						equal.Add(false);
					}
				}
				else
				{
					equal.Add(false);
				}
			}
		}

		// Uses the same flag grid but keeps only groups of three cells or fewer, the reverse of
		// the filter in getAllPossibleMatches.
		List<object> colors = IsLandAlgo.allPossibleMatches(rowTotal, colTotal, equal);
		List<List<RYCell>> matches = new List<List<RYCell>>();

		for (int i=0; i<colors.Count; i++)
		{
			List<int> match = colors[i] as List<int>;
			List<RYCell> temp = new List<RYCell>();
			for (int j=0; j<match.Count; j++)
			{
				temp.Add(grid[getRowIndexById(match[j], colTotal), getColumnIndexById(match[j], colTotal)]);
			}

			if (temp.Count <= 3)
			{
				matches.Add(temp);
			}
		}

		return matches;
	}

	private int getRowIndexById(int id, int col)
	{
		return id/col;
	}

	private int getColumnIndexById(int id, int col)
	{
		return id%col;
	}

	/// <summary>
	/// Counts the cells whose collectible, as reported by the grid manager, equals type.
	/// </summary>
	private int totalCollectibleInTheMatch(List<RYCell> match, Almevia.Collectibles type)
	{
		RYGridManager gridManager = RYGameSceneManager.SharedInstance().mGridManager;

		int r = 0;
		for (int i=0; i<match.Count; i++)
		{
			Almevia.Collectibles celTtype = gridManager.getCollectibleInTheCell(match[i]);
			if (celTtype == type)
			{
				r++;
			}
		}
		return r;
	}

	/// <summary>
	/// Counts distinct neighbours outside the match whose ingredient equals type; done keeps each
	/// neighbour once, so a neighbour touched by two match cells counts only once.
	/// </summary>
	private int totalStarsAdjcentToTheMatch(List<RYCell> match, Almevia.IngredientsType type)
	{
		RYGridManager gridManager = RYGameSceneManager.SharedInstance().mGridManager;

		int r = 0;
		List<RYCell> done = new List<RYCell>();

		for (int i=0; i<match.Count; i++)
		{
			List<RYCell> adj = gridManager.getAdjacentCells(match[i]);
			if (adj != null)
			{
				for (int j=0; j<adj.Count; j++)
				{
					if (!done.Contains(adj[j]) && !match.Contains(adj[j]))
					{
						done.Add(adj[j]);
					}
				}
			}
		}

		for (int i=0; i<done.Count; i++)
		{
			if (done[i].CELL_INDEX == type)
			{
				r++;
			}
		}

		return r;
	}

	public RYbotSettings getSetting()
	{
		return m_settings;
	}

	/// <summary>
	/// Picks one group in four tiers, each tried only when the earlier ones chose nothing: special
	/// ingredient goals, collectible goals, basic ingredient goals, and then the highest score.
	/// </summary>
	public void newPlay()
	{
		aiRunning = true;

		List<RYCell> setToPlay = null;
		List<List<RYCell>> trisfruits = getAllPossibleMatches (Almevia.IngredientsType.eFruits);
		List<List<RYCell>> trisVeggies = getAllPossibleMatches (Almevia.IngredientsType.eVeggies);
		List<List<RYCell>> tristedMilkProducts = getAllPossibleMatches (Almevia.IngredientsType.eMilkProducts);
		List<List<RYCell>> tristedMeat = getAllPossibleMatches (Almevia.IngredientsType.eMeat);
		List<List<RYCell>> trisSpice = getAllPossibleMatches (Almevia.IngredientsType.eSpices);

		// maxc is read at maxc[(int)type], so the fixed slots filled below (fruits 1, meat 2,
		// veggies 3, milk 4, spices 5) must match those enum values; slot 0 stays -1.
		int[] maxc = new int[]{-1,0,0,0,0,0};
		int maxco = 0;
		for (int i=0; i<trisfruits.Count; i++) 
		{
			if (trisfruits[i].Count > maxco)
			{
				maxco = trisfruits[i].Count;
			}
		}
		maxc [1] = maxco;
		maxco = 0;
		for (int i=0; i<trisVeggies.Count; i++) 
		{
			if (trisVeggies[i].Count > maxco)
			{
				maxco = trisVeggies[i].Count;
			}
		}
		maxc [3] = maxco;
		maxco = 0;
		for (int i=0; i<tristedMeat.Count; i++) 
		{
			if (tristedMeat[i].Count > maxco)
			{
				maxco = tristedMeat[i].Count;
			}
		}
		maxc [2] = maxco;
		maxco = 0;
		for (int i=0; i<tristedMilkProducts.Count; i++) 
		{
			if (tristedMilkProducts[i].Count > maxco)
			{
				maxco = tristedMilkProducts[i].Count;
			}
		}
		maxc [4] = maxco;
		maxco = 0;
		for (int i=0; i<trisSpice.Count; i++) 
		{
			if (trisSpice[i].Count > maxco)
			{
				maxco = trisSpice[i].Count;
			}
		}
		maxc [5] = maxco;

		List<GoalDetail> target = RYGamePlayer.SharedInstance().GOAL_DETAILS;
		Almevia.IngredientsType needType = Almevia.IngredientsType.eNone;
		Almevia.Collectibles collectType = Almevia.Collectibles.eNone;
		Almevia.IngredientsType specialType = Almevia.IngredientsType.eNone;

		List<Almevia.IngredientsType> availabelTypes = new List<Almevia.IngredientsType> { Almevia.IngredientsType.eFruits, Almevia.IngredientsType.eVeggies, Almevia.IngredientsType.eSpices, Almevia.IngredientsType.eMilkProducts, Almevia.IngredientsType.eMeat };
		int needMaxCount = -1;

		// The first open ingredient goal whose type is not one of the five basic ones sets the
		// special type; any later such goals are ignored.
		foreach (GoalDetail fd in target)
		{
			if (fd.GOAL_TYPE == Almevia.GoalType.eIngredient && fd.COUNT > 0 && !availabelTypes.Contains((Almevia.IngredientsType)fd.SubType))
			{
				specialType = (Almevia.IngredientsType)fd.SubType;
				break;
			}
		}

		if (specialType != Almevia.IngredientsType.eNone)
		{
			List<List<RYCell>> allPossibleMatches = new List<List<RYCell>>();
			allPossibleMatches.AddRange(trisfruits);
			allPossibleMatches.AddRange(trisVeggies);
			allPossibleMatches.AddRange(tristedMilkProducts);
			allPossibleMatches.AddRange(trisSpice);
			allPossibleMatches.AddRange(tristedMeat);

			int totalStar = 0;
			// Picks the group with the most distinct neighbours of the special type; ties keep the
			// first group found, and when no group touches one, nothing is chosen and the next
			// tier runs.
			for (int i=0; i<allPossibleMatches.Count; i++)
			{
				int total = totalStarsAdjcentToTheMatch(allPossibleMatches[i], specialType);
				if (total > totalStar)
				{
					setToPlay = allPossibleMatches[i];
					totalStar = total;
				}
			}
		}
			
		if (setToPlay == null)
		{
			// Only the first open collectible goal is considered.
			foreach (GoalDetail fd in target)
			{
				if (fd.GOAL_TYPE == Almevia.GoalType.eCollectible && fd.COUNT > 0)
				{
					collectType = (Almevia.Collectibles)fd.SubType;
					break;
				}
			}

			if (collectType != Almevia.Collectibles.eNone)
			{
                List<List<RYCell>> allPossibleMatches = new List<List<RYCell>>();
                allPossibleMatches.AddRange(trisfruits);
                allPossibleMatches.AddRange(trisVeggies);
                allPossibleMatches.AddRange(tristedMilkProducts);
                allPossibleMatches.AddRange(trisSpice);
                allPossibleMatches.AddRange(tristedMeat);

                int totalCollectible = 0;
                // The group holding the most of that collectible wins, with the first group kept
                // on ties and none chosen when every count is zero.
                for (int i=0; i<allPossibleMatches.Count; i++)
                {
                    int total = totalCollectibleInTheMatch(allPossibleMatches[i], collectType);
                    if (total > totalCollectible)
                    {
                        setToPlay = allPossibleMatches[i];
                        totalCollectible = total;
                    }
                }
			}
		}

		if (setToPlay == null)
		{
			//check for ingredients goal
			foreach (GoalDetail fd in target)
			{
				// Among open basic-ingredient goals, the type with the longest available group
				// wins; needMaxCount starts at -1, so the first such goal wins even when its type
				// has no group, and ties keep the earlier goal.
				if (fd.GOAL_TYPE == Almevia.GoalType.eIngredient && availabelTypes.Contains((Almevia.IngredientsType)fd.SubType) && fd.COUNT > 0)
				{
					Almevia.IngredientsType type = (Almevia.IngredientsType)fd.SubType;
					if (maxc[((int)type)] > needMaxCount)
					{
						needMaxCount = maxc[((int)type)];
						needType = type;
					}
				}
			}
		}

		if (needType != Almevia.IngredientsType.eNone)
		{
			List<List<RYCell>> allPossibleMatch = null;

			switch (needType) 
			{
				case Almevia.IngredientsType.eFruits :
					allPossibleMatch = trisfruits;
					break;

				case Almevia.IngredientsType.eMeat :
					allPossibleMatch = tristedMeat;
					break;

				case Almevia.IngredientsType.eMilkProducts :
					allPossibleMatch = tristedMilkProducts;
					break;

				case Almevia.IngredientsType.eSpices :
					allPossibleMatch = trisSpice;
					break;

				case Almevia.IngredientsType.eVeggies :
					allPossibleMatch = trisVeggies;
					break;

				default :
					allPossibleMatch = null;
					break;
			}
				
			if (allPossibleMatch != null)
			{
				// Takes the first group whose length equals that type's longest; if the type has
				// no group, the list is empty and the score fallback runs.
				for (int i=0; i<allPossibleMatch.Count; i++)
				{
					List<RYCell> match = allPossibleMatch[i];
					if (match.Count == maxc[((int)needType)])
					{
						setToPlay = match;
						break;
					}
				}
			}
		}

		if (setToPlay == null)
		{
			// Starting at -1 lets any group scoring zero or more be chosen; ties keep the earlier
			// group in fruits, veggies, milk, spices, meat order.
			float maxScore = -1F;
			List<RYCell> bestMove = null;

            List<List<RYCell>> allMatches = new List<List<RYCell>>();
            allMatches.AddRange(trisfruits);
            allMatches.AddRange(trisVeggies);
            allMatches.AddRange(tristedMilkProducts);
            allMatches.AddRange(trisSpice);
            allMatches.AddRange(tristedMeat);

			for (int i=0; i<allMatches.Count; i++)
			{
				List<RYCell> aMatch = allMatches[i];
				float s = getScoreForTheMatch(aMatch);
				if (s > maxScore)
				{
					bestMove = aMatch;
					maxScore = s;
				}
			}

			if (bestMove != null)
			{
				setToPlay = bestMove;
			}
		}
			
		// With no group found, the bot stops without making a move.
		if (setToPlay != null && setToPlay.Count > 0)
		{
			makeTheMatch(setToPlay);
		}
		else
		{
			aiRunning = false;
		}
	}

	/// <summary>
	/// The score is hit points times cell count times the combo multiplier for that count; with no
	/// chef found, 50 is used, so a 4-cell group with a multiplier of 1.5 scores 50 × 4 × 1.5 =
	/// 300.
	/// </summary>
	private float getScoreForTheMatch(List<RYCell> match)
	{
		RYChefAnimation chef = null;
		if (match != null && match.Count > 0)
		{
			chef = RYGameSceneManager.SharedInstance().mChefController.GetChefObjectFronIngredient(match[0].CELL_INDEX);
		}

		float score = 0F;
		float x = (chef == null ? (float)50 : chef.CHEF_HIT_POINT);
		int count = (match == null ? 0 : match.Count);
		float factor = RYConfigManager.SharedInstance().getComboMultipliers(count);

		score = x * count * factor;
		return score;
	}

	private void		makeTheMatch(List<RYCell> match)
	{
		RYGridManager gridManager = RYGameSceneManager.SharedInstance().mGridManager;

		// When the 4 bit of the first cell's CELL_BOOSTER is set, the list is reversed in place,
		// so the drag begins at the other end and the caller's list is reordered too.
		if ((match[0].CELL_BOOSTER & 4) != 0)
		{
			match.Reverse();
		}

		if (match != null && match.Count > 2)
		{
			// Replays a player's drag: down on the first cell, enter on every cell including the
			// first, then up on the last.
			gridManager.pointerDownOn(match[0]);
			for (int i=0; i<match.Count; i++)
			{
				gridManager.pointerEnteredOn(match[i]);
			}
			gridManager.pointerUpOn(match[match.Count-1]);
			aiRunning = false;
		}
		else
		{
			aiRunning = false;
		}
	}

	/// <summary>
	/// Public entry point that makes one bot move.
	/// </summary>
	public void		Play()
	{
		newPlay();
	}
}
