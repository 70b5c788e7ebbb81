/*
 * Tracks trophy-style goals in three index ranges: below 100 for the 34 single-run goals, 100 to
 * 199 for the 15 lifetime goals, and 200 and up for the 26 story missions. Each goal has an entry
 * in a name table, a description table and a coin-reward table. Gameplay code reports events
 * through ObjectDestroyed, BoostUsed, HeadStartUsed and similar methods, and Update polls the
 * run's distance, coins and score twice a second. A goal met during a run is only marked in the
 * display arrays and shown as a sliding banner through UnlockAchAtRuntime; LevelFinished later
 * commits those marks through UnlockAch, which saves and feeds the objective counters on
 * Game_Controller_Script. Orb, world and costume goals skip the marking step and commit at once
 * with their coin reward. Start must run before Init and the checks, because it fills the tables
 * and finds the controller they use.
 */
using System;
using UnityEngine;

[Serializable]
public class Ach_Script : MonoBehaviour
{
	/// <summary>
	/// Committed single-run flags, indexed by goal number 0 to 33; only UnlockAch sets entries to
	/// true.
	/// </summary>
	[NonSerialized]
	public static bool[] AchUnlockArray_S = new bool[34];

	/// <summary>
	/// Run-time marks for single-run goals: Init copies the committed flags in, UnlockAchAtRuntime
	/// sets new ones during a run, and LevelFinished commits each entry that is set here but not in
	/// AchUnlockArray_S.
	/// </summary>
	[NonSerialized]
	public static bool[] AchDisplayUnlockArray_S = new bool[34];

	/// <summary>
	/// Ten counters in five pairs, one pair per destroyable type: the even slot counts this run's
	/// destructions outside story mode, and the odd slot starts from the lifetime total and counts
	/// every destruction.
	/// </summary>
	private int[] AchElementsDestroyerArray;

	/// <summary>
	/// Order of the single-run goals: entry i is the goal shown in menu row i and the goal tried
	/// i-th when picking the current objective. It holds each of 0 to 33 exactly once.
	/// </summary>
	[NonSerialized]
	public static int[] Seq_Arr_S = new int[34];

	private int DestroyerNum;

	private int GodNum;

	private int CPNearMissNum;

	private int CPWithoutBoost;

	/// <summary>
	/// Lifetime headstart count, static so it survives Init between runs; reaching 20 marks goal
	/// 114.
	/// </summary>
	[NonSerialized]
	public static int TotalHeadStartsUsed;

	private int BoostUsed_1;

	private int BoostUsed_2;

	/// <summary>
	/// Level 3 boost count, which Init does not clear, so it keeps rising across runs.
	/// </summary>
	[NonSerialized]
	public static int BoostUsed_3;

	private int SecondLifeUsed;

	private int WingsUsed;

	private int SecondWindWon;

	[NonSerialized]
	public static float ShopStareTime;

	private int PitsDeath;

	[NonSerialized]
	public static bool[] AchUnlockArray_A = new bool[15];

	[NonSerialized]
	public static bool[] AchDisplayUnlockArray_A = new bool[15];

	[NonSerialized]
	public static int[] Seq_Arr_A = new int[15];

	/// <summary>
	/// Time of the last goal poll; Update uses it to run CheckForAch at most every half second.
	/// </summary>
	private float StartTime;

	/// <summary>
	/// Coin rewards for each group, read only through GetCoinIncrement.
	/// </summary>
	private int[] Ach_Coin_Incr_S;

	private int[] Ach_Coin_Incr_A;

	private int[] Ach_Coin_Incr_M;

	[NonSerialized]
	public static bool[] AchUnlockArray_M = new bool[26];

	private Game_Controller_Script Game_Controller_Script_H;

	public Material MM_OM_Icon_On;

	public Material MM_OM_Icon_Off;

	private Transform MM_OM_Obj_S_Subgroup;

	private Transform MM_OM_Obj_A_Subgroup;

	private Transform MM_OM_Obj_M_Subgroup;

	private TextMesh Ach_Display_Heading_TM;

	private TextMesh Ach_Display_Desc_TM;

	private Transform Ach_Display_T;

	/// <summary>
	/// Time stamp for the banner; state 3 waits three seconds from it.
	/// </summary>
	private float Ach_Display_ST;

	/// <summary>
	/// Banner state: 0 idle, 1 about to start, 2 sliding in, 3 holding, 4 sliding out.
	/// </summary>
	private int Ach_Display_Status;

	/// <summary>
	/// Local y that the banner slides in from and back to; DisplayAchUnlock sets it for the chosen
	/// panel.
	/// </summary>
	private float Ach_Display_SYP;

	/// <summary>
	/// Local y where the banner rests while it is shown.
	/// </summary>
	private float Ach_Display_FYP;

	private AudioSource AC_Sound_AS;

	/// <summary>
	/// Goal indices committed by UnlockAch since the last Init, in commit order; LevelFinished
	/// watches its length to detect new commits.
	/// </summary>
	[NonSerialized]
	public static int[] ObjectivesCompletedInThisGame;

	/// <summary>
	/// Lifetime destroy counts for the five types; slot i matches the odd slot 2i+1 of
	/// AchElementsDestroyerArray.
	/// </summary>
	[NonSerialized]
	public static int[] AchElementsDestroyerTotalsArray = new int[5];

	[NonSerialized]
	public static string[] Ach_List_name_S = new string[34];

	[NonSerialized]
	public static string[] Ach_List_name_A = new string[15];

	[NonSerialized]
	public static string[] Ach_List_name_M = new string[26];

	[NonSerialized]
	public static string[] Ach_Descs_S = new string[34];

	[NonSerialized]
	public static string[] Ach_Descs_A = new string[15];

	[NonSerialized]
	public static string[] Ach_Descs_M = new string[26];

	/// <summary>
	/// World number that picks which distance, orb-free and boost goals apply; only 1 and 2 are
	/// checked, so any other value skips those goals.
	/// </summary>
	[NonSerialized]
	public static int Curr_World = 1;

	/// <summary>
	/// Next goal still unmarked at run time, as a goal index, or -1 once every single-run and
	/// lifetime goal is marked.
	/// </summary>
	[NonSerialized]
	public static int CurrentObjectiveAtRuntime = 1;

	/// <summary>
	/// Allocates the per-instance tables. Start replaces the coin tables with their real values,
	/// and DisplayAchUnlock sets the banner heights before any slide begins.
	/// </summary>
	public Ach_Script()
	{
		AchElementsDestroyerArray = new int[10];
		Ach_Coin_Incr_S = new int[34];
		Ach_Coin_Incr_A = new int[15];
		Ach_Coin_Incr_M = new int[26];
		Ach_Display_SYP = -30f;
		Ach_Display_FYP = 6f;
	}

	public virtual void Start()
	{
		// Name and description tables are indexed by position within their group, so entry k is
		// goal k, k+100 or k+200.
		Ach_List_name_S = new string[34]
		{
			"Iron Will", "High-Souled", "An Unstoppable Force", "A Night-Sky Full Of Dreams", "Night Of A Thousand Dreams", "Dream Runner", "Great Prospect", "Holy warrior", "The God of night", "God of Destruction",
			"God of Gravity", "God's Hand", "His Lord's Grace", "Defiant Servant", "Rebellion!", "Forest Wanderer", "Jungle King", "Forest God", "Fire Wings", "Silver Rising",
			"Viper Rising", "Helios Rising", "Helmet Collector", "Windmaster", "Speed Demon", "Untouchable", "Unstoppable", "Lucky Charm", "Small Leap", "Huge Leap",
			"Mega Leap", "Jungle Sprint", "Jungle Defiance", "Jungle Rebellion"
		};
		Ach_List_name_A = new string[15]
		{
			"Ring Stone Demolisher", "Gate Demolisher", "Moving Walls Demolisher", "Heavy Stone Demolisher", "Boulder Demolisher", "Enter The Forest World", "Gold Feet", "Supreme", "Dream Hunter", "Dream Conqueror",
			"Dream Seeker", "The God Of Dreams", "Boost Maniac", "Nitro!", "Headstarter Supreme"
		};
		Ach_List_name_M = new string[26]
		{
			"The Night Starts", "Hyper Speed", "First Hunt", "Magnetic", "Moon Run", "Erosion", "Rally", "Rally II", "The Destroyer", "\"It gets easier\"",
			"Final Pieces", "Find SparQ", "Battle", "The God Amulet", "Unlocking the God Amulet", "Siper's Hideout", "Running An Errand", "Earning The Wings", "Clueless", "Going To Lotch",
			"The Gamble", "Run Like Hell", "Last Run", "All Is Lost", "DOMO", "Deception"
		};
		Ach_Descs_S = new string[34]
		{
			"Run 5000 meters in World 1 in one run", "Run 12000 meters in World 1 in one run", "Run 25000 meters in World 1 in one run", "Collect 750 coins in one run", "Collect 1500 coins in one run", "Collect 2500 coins in one run", "Get 25000 score in one run", "Get 250000 score in one run", "Get 1000000 score in one run", "Completely upgrade the Destroyer",
			"Completely upgrade the Magnetism", "Completely upgrade the God", "Use 2nd-life twice in one run", "Run 4000 meters without an orb in one run in World 1", "Run 8000 meters without an orb in one run in World 1", "Run 2500 meters in World 2 in one run", "Run 4000 meters in World 2 in one run", "Run 8000 meters in World 2 in one run", "Do level 2 boost 15 times in one run in World 1", "Complete the Silver Armor",
			"Complete the Viper Armor", "Complete the Helios Armor", "Buy any 3 helmets", "Completely upgrade the 2nd Wind", "Completely upgrade the Boost", "Completely upgrade the Strength", "Completely upgrade the Vitality", "Get lucky with 2nd Wind twice in one run", "Use level 1 Headstart", "Use level 2 Headstart",
			"Use level 3 Headstart", "Do level 2 Boost 15 times in one run in World 2", "Run 4000 meters without an orb in one run in World 2", "Run 8000 meters without an orb in one run in World 2"
		};
		Ach_Descs_A = new string[15]
		{
			"Destroy 500 Ring Stones overall", "Destroy 200 Gates overall", "Destroy 300 Moving Walls overall", "Destroy 300 Heavy Stones overall", "Destroy 200 Boulders overall", "Unlock World 2", "Run an aggregate 50,000 meters", "Run an aggregate 100,000 meters", "Collect an aggregate 10000 coins", "Collect an aggregate 25000 coins",
			"Get 5 million aggregate score", "Get 20 million aggregate score", "Reach level 3 Boost 60 times overall", "Reach level 3 Boost 150 times overall", "Use any Headstart 20 times overall"
		};
		Ach_Descs_M = new string[26]
		{
			"Complete Mission 1-1: The Night Starts", "Complete Mission 1-2: Hyper Speed", "Complete Mission 1-3: First Hunt", "Complete Mission 1-4: Magnetic", "Complete Mission 1-5: Moon Run", "Complete Mission 1-6: Erosion", "Complete Mission 1-7: Rally", "Complete Mission 1-8: Rally II", "Complete Mission 1-9: The Destroyer", "Complete Mission 1-10: \"It Gets Easier\"",
			"Complete Mission 1-11: Final Pieces", "Complete Mission 1-12: Find SparQ", "Complete Mission 1-13: Battle", "Complete Mission 2-1: The God Amulet", "Complete Mission 2-2: Unlock God Amulet", "Complete Mission 2-3: Siper's Hideout", "Complete Mission 2-4: Running An Errand", "Complete Mission 2-5: Earning The Wings", "Complete Mission 2-6: Clueless", "Complete Mission 2-7: Going To Lotch",
			"Complete Mission 2-8: The Gamble", "Complete Mission 2-9: Run like hell", "Complete Mission 2-10: Last Run", "Complete Mission 2-11: All Is Lost", "Complete Mission 2-12: DOMO", "Complete Mission 2-13: Deception"
		};
		// Needs a scene object named Controller that carries Game_Controller_Script; if it is
		// missing, the GetData call below throws.
		Game_Controller_Script_H = GameObject.Find("Controller").GetComponent(typeof(Game_Controller_Script)) as Game_Controller_Script;
		Seq_Arr_S = new int[34]
		{
			0, 3, 4, 6, 27, 5, 12, 28, 1, 29,
			23, 7, 10, 19, 13, 9, 30, 18, 14, 31,
			15, 20, 16, 11, 17, 2, 33, 21, 24, 32,
			25, 22, 26, 8
		};
		// Lifetime order, holding each of 0 to 14 exactly once.
		Seq_Arr_A = new int[15]
		{
			6, 8, 10, 0, 1, 12, 4, 2, 13, 3,
			14, 5, 7, 9, 11
		};
		// The flags and lifetime counters are reset before GetData runs; Init then copies whatever
		// the flags hold after that call into the run-time marks.
		AchUnlockArray_S = new bool[34];
		AchUnlockArray_A = new bool[15];
		AchUnlockArray_M = new bool[26];
		// Reward example: goal 2 pays Ach_Coin_Incr_S[2] = 1000 coins, or 2000 when
		// DreamMaker_Enabled is set.
		Ach_Coin_Incr_S = new int[34]
		{
			300, 500, 1000, 300, 500, 1000, 450, 1000, 2000, 800,
			800, 800, 2000, 600, 1400, 250, 600, 1000, 500, 1500,
			2500, 3000, 1000, 2000, 1500, 2000, 1400, 2000, 350, 700,
			1200, 550, 800, 1600
		};
		Ach_Coin_Incr_A = new int[15]
		{
			200, 400, 350, 350, 300, 2000, 500, 1000, 1000, 2000,
			1000, 2000, 800, 1500, 1000
		};
		Ach_Coin_Incr_M = new int[26]
		{
			100, 100, 200, 200, 200, 400, 800, 900, 1200, 600,
			900, 600, 1200, 200, 900, 700, 900, 200, 100, 1500,
			700, 750, 350, 400, 2000, 3000
		};
		AchElementsDestroyerTotalsArray = new int[5];
		TotalHeadStartsUsed = 0;
		BoostUsed_3 = 0;
		Game_Controller_Script_H.GetData();
		ShopStareTime = 0f;
		PitsDeath = 0;
		// The unlock sound comes from an AudioSource on this same object.
		AC_Sound_AS = gameObject.GetComponent(typeof(AudioSource)) as AudioSource;
		// Init runs after GetData, so its display marks and current objective reflect the flags as
		// they stand after that call.
		Init();
		ReportAllAchievementsToGC();
	}

	public virtual void Init()
	{
		int i = 0;
		// Each run starts with an empty list, so that LevelFinished can tell whether anything new
		// was committed.
		ObjectivesCompletedInThisGame = new int[0];
		// Refreshes the controller's objective values from the committed flags;
		// CurrentObjectiveAtRuntime copies one of them below.
		Update_Game_Controller_Objectives_Variables();
		AchElementsDestroyerArray = new int[10];
		DestroyerNum = 0;
		GodNum = 0;
		CPNearMissNum = 0;
		CPWithoutBoost = 0;
		BoostUsed_1 = 0;
		BoostUsed_2 = 0;
		SecondLifeUsed = 0;
		WingsUsed = 0;
		SecondWindWon = 0;
		// Seeds only the odd, always-counting slots with the lifetime totals, so the thresholds in
		// ObjectDestroyed compare against overall counts; the even slots restart at zero.
		for (i = 0; i < 5; i++)
		{
			AchElementsDestroyerArray[i * 2 + 1] = AchElementsDestroyerTotalsArray[i];
		}
		// Run-time marks start out equal to the committed flags, so a goal already earned never
		// shows the banner again.
		for (i = 0; i < AchUnlockArray_S.Length; i++)
		{
			AchDisplayUnlockArray_S[i] = AchUnlockArray_S[i];
		}
		for (i = 0; i < AchUnlockArray_A.Length; i++)
		{
			AchDisplayUnlockArray_A[i] = AchUnlockArray_A[i];
		}
		CurrentObjectiveAtRuntime = Game_Controller_Script.Current_Objective;
		// Restarts the poll timer for Update.
		StartTime = Time.time;
	}

	public virtual void Update()
	{
		// Polls at most every 0.5 s. The timer restarts even while a menu is open, so the first
		// poll after leaving a menu can come up to half a second later.
		if (Time.time - StartTime > 0.5f)
		{
			if (!Game_Controller_Script.InsideMenu)
			{
				CheckForAch();
			}
			StartTime = Time.time;
		}
		// The banner animates every frame, including while a menu is open.
		SlideAchDisplay();
	}

	private void CheckForAch()
	{
		// Takes one snapshot of this run's distance, coins and score per poll.
		int current_Visual_N = Score_and_Shaska_Displayer.Current_Visual_Mileage;
		int currency_Units = Powerups_Main_Script.Currency_Units;
		int level_Score = InGame_Script.Level_Score;
		// Single-run goals apply only outside story mode; the lifetime goals below are checked in
		// every mode.
		if (!Game_Controller_Script.Story_Mode)
		{
			if (Curr_World == 1)
			{
				// The tiers are nested and the thresholds are strict: a run at 13000 meters in
				// World 1 marks goals 0 and 1 but not 2. Marking a goal that is already marked
				// does nothing in UnlockAchAtRuntime.
				if (current_Visual_N > 5000)
				{
					UnlockAchAtRuntime(0);
					if (current_Visual_N > 12000)
					{
						UnlockAchAtRuntime(1);
						if (current_Visual_N > 25000)
						{
							UnlockAchAtRuntime(2);
						}
					}
				}
			}
			else if (Curr_World == 2 && current_Visual_N > 2500)
			{
				UnlockAchAtRuntime(15);
				if (current_Visual_N > 4000)
				{
					UnlockAchAtRuntime(16);
					if (current_Visual_N > 8000)
					{
						UnlockAchAtRuntime(17);
					}
				}
			}
			if (currency_Units > 750)
			{
				UnlockAchAtRuntime(3);
				if (currency_Units > 1500)
				{
					UnlockAchAtRuntime(4);
					if (currency_Units > 2500)
					{
						UnlockAchAtRuntime(5);
					}
				}
			}
			if (level_Score > 25000)
			{
				UnlockAchAtRuntime(6);
				if (level_Score > 250000)
				{
					UnlockAchAtRuntime(7);
					if (level_Score > 1000000)
					{
						UnlockAchAtRuntime(8);
					}
				}
			}
			// The orb-free goals require currency_Units to be exactly zero when the poll runs.
			if (currency_Units == 0)
			{
				if (Curr_World == 1)
				{
					if (current_Visual_N > 4000)
					{
						UnlockAchAtRuntime(13);
						if (current_Visual_N > 8000)
						{
							UnlockAchAtRuntime(14);
						}
					}
				}
				else if (Curr_World == 2 && current_Visual_N > 4000)
				{
					UnlockAchAtRuntime(32);
					if (current_Visual_N > 8000)
					{
						UnlockAchAtRuntime(33);
					}
				}
			}
		}
		// Lifetime goals add the stored total to this run's value: a Total_Mileage of 48000 plus
		// 2500 this run gives 50500, which marks goal 106.
		if (Game_Controller_Script.Total_Mileage + current_Visual_N > 50000)
		{
			UnlockAchAtRuntime(106);
			if (Game_Controller_Script.Total_Mileage + current_Visual_N > 100000)
			{
				UnlockAchAtRuntime(107);
			}
		}
		if (Game_Controller_Script.Total_Currency + currency_Units > 10000)
		{
			UnlockAchAtRuntime(108);
			if (Game_Controller_Script.Total_Currency + currency_Units > 25000)
			{
				UnlockAchAtRuntime(109);
			}
		}
		if (Game_Controller_Script.Total_Score + level_Score > 5000000)
		{
			UnlockAchAtRuntime(110);
			if (Game_Controller_Script.Total_Score + level_Score > 20000000)
			{
				UnlockAchAtRuntime(111);
			}
		}
	}

	/// <summary>
	/// Commits one goal: it sets the flag, can increment NumObjectiveCompleted, logs an analytics
	/// event, records the index and saves. The index range picks the S, A or M flag array, after
	/// subtracting 100 or 200.
	/// </summary>
	public virtual void UnlockAch(int index, bool UpdateObjectiveCompletedOrNot)
	{
		int achNumber = 0;
		if (index < 100)
		{
			if (!AchUnlockArray_S[index])
			{
				// LevelFinished passes false and recounts NumObjectiveCompleted afterwards; the
				// direct unlocks pass true so the count stays current.
				if (UpdateObjectiveCompletedOrNot)
				{
					Game_Controller_Script.NumObjectiveCompleted++;
				}
				AchUnlockArray_S[index] = true;
				achNumber = index + 1;
				// Event names use the 1-based position, so index 0 is logged as 1.
				FlurryBinding.logEvent("Trophy_Endless " + (index + 1), false);
			}
		}
		else if (index < 200)
		{
			if (!AchUnlockArray_A[index - 100])
			{
				if (UpdateObjectiveCompletedOrNot)
				{
					Game_Controller_Script.NumObjectiveCompleted++;
				}
				AchUnlockArray_A[index - 100] = true;
				achNumber = index - 100 + 1;
				FlurryBinding.logEvent("Trophy_Lifetime " + (index - 99), false);
			}
		}
		else if (!AchUnlockArray_M[index - 200])
		{
			if (UpdateObjectiveCompletedOrNot)
			{
				Game_Controller_Script.NumObjectiveCompleted++;
			}
			AchUnlockArray_M[index - 200] = true;
			achNumber = index - 200 + 1;
			FlurryBinding.logEvent("Mission " + (index - 199) + " done", false);
		}
		// The index is appended whether or not the flag was already set, and the array grows by
		// one through a full copy.
		int i = 0;
		int[] oldList = new int[ObjectivesCompletedInThisGame.Length];
		for (i = 0; i < ObjectivesCompletedInThisGame.Length; i++)
		{
			oldList[i] = ObjectivesCompletedInThisGame[i];
		}
		ObjectivesCompletedInThisGame = new int[oldList.Length + 1];
		for (i = 0; i < oldList.Length; i++)
		{
			ObjectivesCompletedInThisGame[i] = oldList[i];
		}
		ObjectivesCompletedInThisGame[ObjectivesCompletedInThisGame.Length - 1] = index;
		// Saves after every commit, so a LevelFinished pass with several commits saves once per
		// commit.
		Game_Controller_Script_H.SaveData();
	}

	/// <summary>
	/// Marks a single-run or lifetime goal as met for this run and shows the banner only the first
	/// time. Indices of 200 and above are ignored here.
	/// </summary>
	public virtual void UnlockAchAtRuntime(int index)
	{
		if (index < 100)
		{
			if (!AchDisplayUnlockArray_S[index])
			{
				AchDisplayUnlockArray_S[index] = true;
				DisplayAchUnlock(index);
			}
		}
		else if (index < 200 && !AchDisplayUnlockArray_A[index - 100])
		{
			AchDisplayUnlockArray_A[index - 100] = true;
			DisplayAchUnlock(index);
		}
	}

	/// <summary>
	/// Finds the first goal in Seq order whose run-time mark is still clear. Single-run goals are
	/// tried first, and lifetime goals (reported as index + 100) only when every single-run goal is
	/// marked.
	/// </summary>
	public virtual void SetCurrentObjectiveAtRuntime()
	{
		int i = 0;
		CurrentObjectiveAtRuntime = -1;
		for (i = 0; i < AchDisplayUnlockArray_S.Length; i++)
		{
			if (!AchDisplayUnlockArray_S[Seq_Arr_S[i]])
			{
				CurrentObjectiveAtRuntime = Seq_Arr_S[i];
				break;
			}
		}
		if (CurrentObjectiveAtRuntime != -1)
		{
			return;
		}
		for (i = 0; i < AchDisplayUnlockArray_A.Length; i++)
		{
			if (!AchDisplayUnlockArray_A[Seq_Arr_A[i]])
			{
				CurrentObjectiveAtRuntime = Seq_Arr_A[i] + 100;
				break;
			}
		}
	}

	/// <summary>
	/// Commits the run: it stores the running destroy counts as the lifetime totals, turns runtime-marked
	/// achievements into real unlocks, and recomputes the score.
	/// </summary>
	public virtual void LevelFinished()
	{
		// Copies the odd, always-counting destroy slots back into the lifetime totals, and the
		// next Init seeds from them again.
		int i = 0;
		while (i < 5)
		{
			AchElementsDestroyerTotalsArray[i] = AchElementsDestroyerArray[i * 2 + 1];
			i++;
		}
		int completedBefore = ObjectivesCompletedInThisGame.Length;
		// The loop repeats because commits raise NumObjectiveCompleted, which multiplies the
		// score, which can cross new score thresholds in CheckForAch. It ends on the first pass
		// that commits nothing.
		while (true)
		{
			completedBefore = ObjectivesCompletedInThisGame.Length;
			for (i = 0; i < AchUnlockArray_S.Length; i++)
			{
				if (AchDisplayUnlockArray_S[i] && !AchUnlockArray_S[i])
				{
					UnlockAch(i, false);
				}
			}
			for (i = 0; i < AchUnlockArray_A.Length; i++)
			{
				if (AchDisplayUnlockArray_A[i] && !AchUnlockArray_A[i])
				{
					UnlockAch(i + 100, false);
				}
			}
			// In story mode the finished mission is committed and shown here. World 2, mission 3
			// gives (2-1)*13+3-1 = 15, which is index 215. This uses Missions_Script.Curr_World,
			// not this class's Curr_World.
			if (Game_Controller_Script.Story_Mode && !AchUnlockArray_M[(Missions_Script.Curr_World - 1) * 13 + Missions_Script.CurrentMission_CW - 1])
			{
				UnlockAch((Missions_Script.Curr_World - 1) * 13 + Missions_Script.CurrentMission_CW - 1 + 200, false);
				DisplayAchUnlock((Missions_Script.Curr_World - 1) * 13 + Missions_Script.CurrentMission_CW - 1 + 200);
			}
			// When nothing has been committed since Init, the score is still computed once before
			// the loop exits.
			if (ObjectivesCompletedInThisGame.Length == 0)
			{
				Update_Game_Controller_Objectives_Variables();
				InGame_Script.Level_Score = (int)(Controller_Script.Current_Mileage * 1f + Powerups_Main_Script.Currency_Units * 10);
				InGame_Script.Level_Score *= Game_Controller_Script.NumObjectiveCompleted + 1;
				Game_Controller_Script_H.UpdateStats();
			}
			if (completedBefore >= ObjectivesCompletedInThisGame.Length)
			{
				break;
			}
			Update_Game_Controller_Objectives_Variables();
			// Score is distance plus ten per coin, times completed objectives plus one: 3000
			// meters and 200 coins with 4 objectives give (3000+2000)*5 = 25000.
			InGame_Script.Level_Score = (int)(Controller_Script.Current_Mileage * 1f + Powerups_Main_Script.Currency_Units * 10);
			InGame_Script.Level_Score *= Game_Controller_Script.NumObjectiveCompleted + 1;
			Game_Controller_Script_H.UpdateStats();
			// Polls again with the new score, so any newly crossed thresholds are marked before
			// the next pass.
			CheckForAch();
		}
		// Runs once, after the loop has ended.
		Game_Controller_Script_H.ResetStatsVariables(1);
	}

	/// <summary>
	/// Recomputes three controller values from the committed flags. Current_Objective is the first
	/// open goal in Seq order (single-run, then lifetime + 100, else -1). Story_Current_Objective
	/// is the first open mission in plain order. NumObjectiveCompleted is the count of all set
	/// flags.
	/// </summary>
	public virtual void Update_Game_Controller_Objectives_Variables()
	{
		int i = 0;
		Game_Controller_Script.Current_Objective = -1;
		for (i = 0; i < AchUnlockArray_S.Length; i++)
		{
			if (!AchUnlockArray_S[Seq_Arr_S[i]])
			{
				Game_Controller_Script.Current_Objective = Seq_Arr_S[i];
				break;
			}
		}
		if (Game_Controller_Script.Current_Objective == -1)
		{
			for (i = 0; i < AchUnlockArray_A.Length; i++)
			{
				if (!AchUnlockArray_A[Seq_Arr_A[i]])
				{
					Game_Controller_Script.Current_Objective = Seq_Arr_A[i] + 100;
					break;
				}
			}
		}
		Game_Controller_Script.Story_Current_Objective = -1;
		for (i = 0; i < AchUnlockArray_M.Length; i++)
		{
			if (!AchUnlockArray_M[i])
			{
				Game_Controller_Script.Story_Current_Objective = i;
				break;
			}
		}
		Game_Controller_Script.NumObjectiveCompleted = 0;
		for (i = 0; i < AchUnlockArray_S.Length; i++)
		{
			if (AchUnlockArray_S[i])
			{
				Game_Controller_Script.NumObjectiveCompleted++;
			}
		}
		for (i = 0; i < AchUnlockArray_A.Length; i++)
		{
			if (AchUnlockArray_A[i])
			{
				Game_Controller_Script.NumObjectiveCompleted++;
			}
		}
		for (i = 0; i < AchUnlockArray_M.Length; i++)
		{
			if (AchUnlockArray_M[i])
			{
				Game_Controller_Script.NumObjectiveCompleted++;
			}
		}
	}

	/// <summary>
	/// Shows the banner for any index range; the panel and its start and rest heights depend on
	/// whether a menu is open.
	/// </summary>
	private void DisplayAchUnlock(int index)
	{
		if (!Game_Controller_Script.InsideMenu)
		{
			// The panel objects are looked up by path on each call, and a missing path throws at
			// .transform.
			Ach_Display_T = GameObject.Find("HUD_Main_Group/HUD_Group/HUD_Ach_Display_Group").transform;
			Ach_Display_Heading_TM = Ach_Display_T.Find("Ach_Display/Heading").GetComponent(typeof(TextMesh)) as TextMesh;
			Ach_Display_Desc_TM = Ach_Display_T.Find("Ach_Display/Desc").GetComponent(typeof(TextMesh)) as TextMesh;
			Ach_Display_SYP = -30f;
			Ach_Display_FYP = 4f;
		}
		else
		{
			Ach_Display_T = GameObject.Find("Camera_Group/Main Camera/Ach_Display_Main_Group/Ach_Display_Group").transform;
			Ach_Display_Heading_TM = Ach_Display_T.Find("Ach_Display/Heading").GetComponent(typeof(TextMesh)) as TextMesh;
			Ach_Display_Desc_TM = Ach_Display_T.Find("Ach_Display/Desc").GetComponent(typeof(TextMesh)) as TextMesh;
			Ach_Display_SYP = 180f;
			Ach_Display_FYP = 148f;
		}
		// Range routing is the same as in UnlockAch: 0-99 single-run, 100-199 lifetime, 200 and up
		// missions.
		if (index < 100)
		{
			Ach_Display_Heading_TM.text = Ach_List_name_S[index];
			Ach_Display_Desc_TM.text = Ach_Descs_S[index];
		}
		else if (index < 200)
		{
			index -= 100;
			Ach_Display_Heading_TM.text = Ach_List_name_A[index];
			Ach_Display_Desc_TM.text = Ach_Descs_A[index];
		}
		else
		{
			index -= 200;
			Ach_Display_Heading_TM.text = Ach_List_name_M[index];
			Ach_Display_Desc_TM.text = Ach_Descs_M[index];
		}
		// Status 1 makes the next SlideAchDisplay call snap the panel to its start height; a
		// banner already in view restarts from there.
		Ach_Display_Status = 1;
		if (Game_Controller_Script.SoundEnabled)
		{
			AC_Sound_AS.Play();
		}
	}

	/// <summary>
	/// Advances the banner state machine by one frame. Each state first drops to idle if the panel
	/// transform has been destroyed.
	/// </summary>
	private void SlideAchDisplay()
	{
		if (Ach_Display_Status == 0)
		{
			return;
		}
		if (Ach_Display_Status == 1)
		{
			if (!Ach_Display_T)
			{
				Ach_Display_Status = 0;
			}
			else
			{
				Vector3 localPosition = Ach_Display_T.localPosition;
				localPosition.y = Ach_Display_SYP;
				Ach_Display_T.localPosition = localPosition;
				Ach_Display_ST = Time.time;
				Ach_Display_Status = 2;
			}
		}
		else if (Ach_Display_Status == 2)
		{
			if (!Ach_Display_T)
			{
				Ach_Display_Status = 0;
			}
			else
			{
				Vector3 localPosition = Ach_Display_T.localPosition;
				// Moves deltaTime*5 of the remaining distance each frame, about 8% at 60 fps, so
				// the banner eases in and needs the 0.1 snap to finish.
				localPosition.y = Mathf.Lerp(Ach_Display_T.localPosition.y, Ach_Display_FYP, Time.deltaTime * 5f);
				Ach_Display_T.localPosition = localPosition;
				if (Mathf.Abs(Ach_Display_T.localPosition.y - Ach_Display_FYP) < 0.1f)
				{
					Vector3 finalPosition = Ach_Display_T.localPosition;
					finalPosition.y = Ach_Display_FYP;
					Ach_Display_T.localPosition = finalPosition;
					Ach_Display_ST = Time.time;
					Ach_Display_Status = 3;
				}
			}
		}
		else if (Ach_Display_Status == 3)
		{
			if (!Ach_Display_T)
			{
				Ach_Display_Status = 0;
			}
			else if (Time.time - Ach_Display_ST > 3f)
			{
				// Keeps the banner up for three seconds before it slides out.
				Ach_Display_ST = Time.time;
				Ach_Display_Status = 4;
			}
		}
		else
		{
			if (Ach_Display_Status != 4)
			{
				return;
			}
			if (!Ach_Display_T)
			{
				Ach_Display_Status = 0;
				return;
			}
			Vector3 localPosition = Ach_Display_T.localPosition;
			localPosition.y = Mathf.Lerp(Ach_Display_T.localPosition.y, Ach_Display_SYP, Time.deltaTime * 5f);
			Ach_Display_T.localPosition = localPosition;
			if (!(Mathf.Abs(Ach_Display_T.localPosition.y - Ach_Display_SYP) >= 0.1f))
			{
				Vector3 parkedPosition = Ach_Display_T.localPosition;
				// Parks the panel far off-screen at y = 10000 instead of disabling it.
				parkedPosition.y = 10000f;
				Ach_Display_T.localPosition = parkedPosition;
				Ach_Display_Status = 0;
			}
		}
	}

	/// <summary>
	/// Cuts the banner off at once: it parks the panel and stops the state machine.
	/// </summary>
	public virtual void HideAchievement()
	{
		if (Ach_Display_T)
		{
			Vector3 localPosition = Ach_Display_T.localPosition;
			localPosition.y = 10000f;
			Ach_Display_T.localPosition = localPosition;
		}
		Ach_Display_Status = 0;
	}

	/// <summary>
	/// Counts a destroyed obstacle of type 1 to 5 and marks its lifetime goal once the
	/// always-counting slot passes the threshold. Types 4 and 5 use slots 8/9 and 6/7 and map to
	/// goals 104 and 103. Any other type is ignored.
	/// </summary>
	public virtual void ObjectDestroyed(int index)
	{
		if (index == 1)
		{
			if (!Game_Controller_Script.Story_Mode)
			{
				AchElementsDestroyerArray[0]++;
			}
			AchElementsDestroyerArray[1]++;
			// Example: with a lifetime total of 498 seeded by Init, the third ring stone this run
			// makes 501 and marks goal 100.
			if (AchElementsDestroyerArray[1] > 500)
			{
				UnlockAchAtRuntime(100);
			}
		}
		else if (index == 2)
		{
			if (!Game_Controller_Script.Story_Mode)
			{
				AchElementsDestroyerArray[2]++;
			}
			AchElementsDestroyerArray[3]++;
			if (AchElementsDestroyerArray[3] > 200)
			{
				UnlockAchAtRuntime(101);
			}
		}
		else if (index == 3)
		{
			if (!Game_Controller_Script.Story_Mode)
			{
				AchElementsDestroyerArray[4]++;
			}
			AchElementsDestroyerArray[5]++;
			if (AchElementsDestroyerArray[5] > 300)
			{
				UnlockAchAtRuntime(102);
			}
		}
		else if (index == 4)
		{
			if (!Game_Controller_Script.Story_Mode)
			{
				AchElementsDestroyerArray[8]++;
			}
			AchElementsDestroyerArray[9]++;
			if (AchElementsDestroyerArray[9] > 200)
			{
				UnlockAchAtRuntime(104);
			}
		}
		else if (index == 5)
		{
			if (!Game_Controller_Script.Story_Mode)
			{
				AchElementsDestroyerArray[6]++;
			}
			AchElementsDestroyerArray[7]++;
			if (AchElementsDestroyerArray[7] > 300)
			{
				UnlockAchAtRuntime(103);
			}
		}
	}

	public virtual void OrbUnlocked(int orbNumber)
	{
		// Orb numbers 0-2 map to single-run goals 9-11, and 3 and up map to goals from 23 on; orb
		// 4 gives 23+4-3 = 24.
		int achIndex = (orbNumber < 3) ? (9 + orbNumber) : (23 + orbNumber - 3);
		if (!AchUnlockArray_S[achIndex])
		{
			// Pays the reward and shows the banner before committing, without going through the
			// run-time marks.
			AddCurrencyShaska(achIndex);
			DisplayAchUnlock(achIndex);
			UnlockAch(achIndex, true);
		}
	}

	/// <summary>
	/// Commits lifetime goal 105 directly with its reward. There is no flag check here, so each
	/// call adds the coins and shows the banner; UnlockAch leaves an existing flag as it is.
	/// </summary>
	public virtual void World_Unlocked()
	{
		AddCurrencyShaska(105);
		DisplayAchUnlock(105);
		UnlockAch(105, true);
	}

	/// <summary>
	/// Counts powerup types 0 and 2 for this run; other numbers are ignored.
	/// </summary>
	public virtual void PU_Collected(int PU_Number)
	{
		if (PU_Number == 0)
		{
			DestroyerNum++;
		}
		else if (PU_Number == 2)
		{
			GodNum++;
		}
	}

	/// <summary>
	/// Events 0, 1 and 3 only increment run counters. Events 2 and 4 count only while goals 12 and
	/// 27 are uncommitted, and they mark those goals on the second occurrence in a run.
	/// </summary>
	public virtual void Ach_SpecialCase(int whatHappened)
	{
		if (whatHappened == 0)
		{
			CPNearMissNum++;
		}
		else if (whatHappened == 1)
		{
			CPWithoutBoost++;
		}
		else if (!AchUnlockArray_S[12] && whatHappened == 2)
		{
			SecondLifeUsed++;
			if (SecondLifeUsed >= 2)
			{
				UnlockAchAtRuntime(12);
			}
		}
		else if (whatHappened == 3)
		{
			WingsUsed++;
		}
		else if (!AchUnlockArray_S[27] && whatHappened == 4)
		{
			SecondWindWon++;
			if (SecondWindWon >= 2)
			{
				UnlockAchAtRuntime(27);
			}
		}
	}

	/// <summary>
	/// Level 2 boosts count per run and mark goal 18 in World 1 or goal 31 in World 2 from the
	/// fifteenth use. Level 3 boosts use the static counter, so the 60 and 150 totals for goals 112
	/// and 113 can span runs.
	/// </summary>
	public virtual void BoostUsed(int boost_Level)
	{
		if (boost_Level == 1)
		{
			BoostUsed_1++;
			return;
		}
		if (boost_Level == 2)
		{
			BoostUsed_2++;
			if (Curr_World == 1)
			{
				if (!AchUnlockArray_S[18] && BoostUsed_2 >= 15)
				{
					UnlockAchAtRuntime(18);
				}
			}
			else if (Curr_World == 2 && !AchUnlockArray_S[31] && BoostUsed_2 >= 15)
			{
				UnlockAchAtRuntime(31);
			}
		}
		else
		{
			if (boost_Level != 3)
			{
				return;
			}
			BoostUsed_3++;
			if (!AchUnlockArray_A[12] && BoostUsed_3 >= 60)
			{
				UnlockAchAtRuntime(112);
			}
			if (!AchUnlockArray_A[13] && BoostUsed_3 >= 150)
			{
				UnlockAchAtRuntime(113);
			}
		}
	}

	/// <summary>
	/// Every headstart counts toward the lifetime 20-use goal 114. The first use of level 1, 2 or 3
	/// marks goal 28, 29 or 30.
	/// </summary>
	public virtual void HeadStartUsed(int headStartNumber)
	{
		TotalHeadStartsUsed++;
		if (!AchUnlockArray_A[14] && TotalHeadStartsUsed >= 20)
		{
			UnlockAchAtRuntime(114);
		}
		if (!AchUnlockArray_S[28] && headStartNumber == 1)
		{
			UnlockAchAtRuntime(28);
		}
		else if (!AchUnlockArray_S[29] && headStartNumber == 2)
		{
			UnlockAchAtRuntime(29);
		}
		else if (!AchUnlockArray_S[30] && headStartNumber == 3)
		{
			UnlockAchAtRuntime(30);
		}
	}

	/// <summary>
	/// Only counts the pit death for this run.
	/// </summary>
	public virtual void DeathByPit()
	{
		PitsDeath++;
	}

	/// <summary>
	/// Armor set i (0-2) is complete when buy-list slots 4+i, 7+i and 10+i are all bought, which
	/// commits goal 19+i. Any three of slots 0-3 bought commits goal 22.
	/// </summary>
	public virtual void CostumeBought()
	{
		int i = 0;
		for (i = 0; i < 3; i++)
		{
			if (AchUnlockArray_S[19 + i] || !Game_Controller_Script.costumes_buy_list[4 + i] || !Game_Controller_Script.costumes_buy_list[7 + i] || !Game_Controller_Script.costumes_buy_list[10 + i])
			{
				continue;
			}
			AddCurrencyShaska(19 + i);
			DisplayAchUnlock(19 + i);
			UnlockAch(19 + i, true);
		}
		int helmetsBought = 0;
		// Once goal 22 is committed, this return skips the helmet count; the armor loop above has
		// already run.
		if (AchUnlockArray_S[22])
		{
			return;
		}
		for (i = 0; i < 4; i++)
		{
			if (Game_Controller_Script.costumes_buy_list[i])
			{
				helmetsBought++;
			}
		}
		if (helmetsBought >= 3)
		{
			AddCurrencyShaska(22);
			DisplayAchUnlock(22);
			UnlockAch(22, true);
		}
	}

	/// <summary>
	/// Looks up the reward by index range and doubles it when DreamMaker_Enabled is true. For
	/// example, index 105 reads Ach_Coin_Incr_A[5] = 2000, or 4000 doubled.
	/// </summary>
	public virtual int GetCoinIncrement(int index)
	{
		bool flag = true;
		int num = 1;
		if (Game_Controller_Script.DreamMaker_Enabled == flag)
		{
			num = 2;
		}
		if (index < 100)
		{
			return Ach_Coin_Incr_S[index] * num;
		}
		if (index >= 200)
		{
			return Ach_Coin_Incr_M[index - 200] * num;
		}
		return Ach_Coin_Incr_A[index - 100] * num;
	}

	/// <summary>
	/// Returns the name for any index range. A negative index, such as the -1 that
	/// Current_Objective holds when nothing is open, gives an empty string, as does a lifetime or
	/// mission index past the end of its table.
	/// </summary>
	public virtual string Get_Ach_Heading(int index)
	{
		if (index >= 100)
		{
			if (index >= 200)
			{
				return (index - 200 <= Ach_List_name_M.Length - 1 && index != -1) ? Ach_List_name_M[index - 200] : string.Empty;
			}
			return (index - 100 <= Ach_List_name_A.Length - 1 && index != -1) ? Ach_List_name_A[index - 100] : string.Empty;
		}
		return (index >= 0) ? Ach_List_name_S[index] : string.Empty;
	}

	/// <summary>
	/// Uses the same routing and empty-string cases as Get_Ach_Heading, but returns descriptions.
	/// </summary>
	public virtual string Get_Ach_Desc(int index)
	{
		if (index >= 100)
		{
			if (index >= 200)
			{
				return (index - 200 <= Ach_Descs_M.Length - 1 && index != -1) ? Ach_Descs_M[index - 200] : string.Empty;
			}
			return (index - 100 <= Ach_Descs_A.Length - 1 && index != -1) ? Ach_Descs_A[index - 100] : string.Empty;
		}
		return (index >= 0) ? Ach_Descs_S[index] : string.Empty;
	}

	/// <summary>
	/// Builds the objectives menu rows on the first call and refreshes their state on every call.
	/// </summary>
	public virtual void MM_OM_Init()
	{
		int i = 0;
		Transform transform = null;
		// The rows are built only while the S subgroup reference is unset, so later calls only
		// refresh them.
		if (!MM_OM_Obj_S_Subgroup)
		{
			Transform sGroup = GameObject.Find("MainMenu/MM_Objectives_Menu/MM_OM_Obj_Group/MM_OM_Obj_S_Group").transform;
			Transform aGroup = GameObject.Find("MainMenu/MM_Objectives_Menu/MM_OM_Obj_Group/MM_OM_Obj_A_Group").transform;
			Transform mGroup = GameObject.Find("MainMenu/MM_Objectives_Menu/MM_OM_Obj_Group/MM_OM_Obj_M_Group").transform;
			MM_OM_Obj_S_Subgroup = new GameObject("MM_OM_Obj_S_Subgroup").transform;
			MM_OM_Obj_A_Subgroup = new GameObject("MM_OM_Obj_A_Subgroup").transform;
			MM_OM_Obj_M_Subgroup = new GameObject("MM_OM_Obj_M_Subgroup").transform;
			MM_OM_Obj_S_Subgroup.parent = sGroup;
			MM_OM_Obj_S_Subgroup.localPosition = new Vector3(0f, -0.35f, 0f);
			MM_OM_Obj_S_Subgroup.localEulerAngles = new Vector3(0f, 0f, 0f);
			MM_OM_Obj_S_Subgroup.localScale = new Vector3(1f, 1f, 1f);
			MM_OM_Obj_A_Subgroup.parent = aGroup;
			MM_OM_Obj_A_Subgroup.localPosition = new Vector3(0f, -0.35f, 0f);
			MM_OM_Obj_A_Subgroup.localEulerAngles = new Vector3(0f, 0f, 0f);
			MM_OM_Obj_A_Subgroup.localScale = new Vector3(1f, 1f, 1f);
			MM_OM_Obj_M_Subgroup.parent = mGroup;
			MM_OM_Obj_M_Subgroup.localPosition = new Vector3(0f, -0.35f, 0f);
			MM_OM_Obj_M_Subgroup.localEulerAngles = new Vector3(0f, 0f, 0f);
			MM_OM_Obj_M_Subgroup.localScale = new Vector3(1f, 1f, 1f);
			// Each row is a clone of the S_Objective_1 row already in the scene, which is
			// destroyed after cloning; all three groups use this one template.
			GameObject template = GameObject.Find("MainMenu/MM_Objectives_Menu/MM_OM_Obj_Group/MM_OM_Obj_S_Group/S_Objective_1");
			for (i = 0; i < AchUnlockArray_S.Length; i++)
			{
				transform = ((GameObject)UnityEngine.Object.Instantiate(template)).transform;
				transform.parent = MM_OM_Obj_S_Subgroup;
				transform.localPosition = new Vector3(0f, 0f, 0f);
				transform.localEulerAngles = new Vector3(0f, 0f, 0f);
				transform.localScale = new Vector3(1f, 1f, 1f);
				Vector3 localPosition = transform.localPosition;
				// Rows step down by 0.8 from 1.4: row 0 sits at 1.4 and row 5 at 1.4 - 4.0 = -2.6.
				localPosition.y = 1.4f - 0.8f * i;
				transform.localPosition = localPosition;
				transform.name = "S_Objective_" + (i + 1);
			}
			for (i = 0; i < AchUnlockArray_A.Length; i++)
			{
				transform = ((GameObject)UnityEngine.Object.Instantiate(template)).transform;
				transform.parent = MM_OM_Obj_A_Subgroup;
				transform.localPosition = new Vector3(0f, 0f, 0f);
				transform.localEulerAngles = new Vector3(0f, 0f, 0f);
				transform.localScale = new Vector3(1f, 1f, 1f);
				Vector3 localPosition = transform.localPosition;
				localPosition.y = 1.4f - 0.8f * i;
				transform.localPosition = localPosition;
				transform.name = "A_Objective_" + (i + 1);
			}
			for (i = 0; i < AchUnlockArray_M.Length; i++)
			{
				transform = ((GameObject)UnityEngine.Object.Instantiate(template)).transform;
				transform.parent = MM_OM_Obj_M_Subgroup;
				transform.localPosition = new Vector3(0f, 0f, 0f);
				transform.localEulerAngles = new Vector3(0f, 0f, 0f);
				transform.localScale = new Vector3(1f, 1f, 1f);
				Vector3 localPosition = transform.localPosition;
				localPosition.y = 1.4f - 0.8f * i;
				transform.localPosition = localPosition;
				transform.name = "M_Objective_" + (i + 1);
			}
			UnityEngine.Object.Destroy(template);
		}
		// Single-run and lifetime rows follow Seq order, so row i shows goal Seq_Arr_S[i]; mission
		// rows use plain index order.
		for (i = 0; i < AchUnlockArray_S.Length; i++)
		{
			transform = MM_OM_Obj_S_Subgroup.Find("S_Objective_" + (i + 1));
			if (!AchUnlockArray_S[Seq_Arr_S[i]])
			{
				transform.Find("BG_On").renderer.enabled = false;
				transform.Find("BG_Off").renderer.enabled = true;
				transform.Find("Icon").renderer.material = MM_OM_Icon_Off;
			}
			else
			{
				transform.Find("BG_On").renderer.enabled = true;
				transform.Find("BG_Off").renderer.enabled = false;
				transform.Find("Icon").renderer.material = MM_OM_Icon_On;
				// Unlocked rows hide the coin reward by moving its group out to x = 1000.
				Vector3 bonusPosition = transform.Find("Bonus_Group").localPosition;
				bonusPosition.x = 1000f;
				transform.Find("Bonus_Group").localPosition = bonusPosition;
			}
			(transform.Find("Heading").GetComponent(typeof(TextMesh)) as TextMesh).text = Ach_List_name_S[Seq_Arr_S[i]];
			(transform.Find("Desc").GetComponent(typeof(TextMesh)) as TextMesh).text = Ach_Descs_S[Seq_Arr_S[i]];
			(transform.Find("Bonus_Group/Bonus").GetComponent(typeof(TextMesh)) as TextMesh).text = string.Empty + GetCoinIncrement(Seq_Arr_S[i]);
		}
		// Lifetime rows pass Seq_Arr_A[i] + 100 to GetCoinIncrement so it reads the lifetime
		// reward table.
		for (i = 0; i < AchUnlockArray_A.Length; i++)
		{
			transform = MM_OM_Obj_A_Subgroup.Find("A_Objective_" + (i + 1));
			if (!AchUnlockArray_A[Seq_Arr_A[i]])
			{
				transform.Find("BG_On").renderer.enabled = false;
				transform.Find("BG_Off").renderer.enabled = true;
				transform.Find("Icon").renderer.material = MM_OM_Icon_Off;
			}
			else
			{
				transform.Find("BG_On").renderer.enabled = true;
				transform.Find("BG_Off").renderer.enabled = false;
				transform.Find("Icon").renderer.material = MM_OM_Icon_On;
				Vector3 bonusPosition = transform.Find("Bonus_Group").localPosition;
				bonusPosition.x = 1000f;
				transform.Find("Bonus_Group").localPosition = bonusPosition;
			}
			(transform.Find("Heading").GetComponent(typeof(TextMesh)) as TextMesh).text = Ach_List_name_A[Seq_Arr_A[i]];
			(transform.Find("Desc").GetComponent(typeof(TextMesh)) as TextMesh).text = Ach_Descs_A[Seq_Arr_A[i]];
			(transform.Find("Bonus_Group/Bonus").GetComponent(typeof(TextMesh)) as TextMesh).text = string.Empty + GetCoinIncrement(Seq_Arr_A[i] + 100);
		}
		// Mission rows pass i + 200 so GetCoinIncrement reads the mission reward table.
		for (i = 0; i < AchUnlockArray_M.Length; i++)
		{
			transform = MM_OM_Obj_M_Subgroup.Find("M_Objective_" + (i + 1));
			if (!AchUnlockArray_M[i])
			{
				transform.Find("BG_On").renderer.enabled = false;
				transform.Find("BG_Off").renderer.enabled = true;
				transform.Find("Icon").renderer.material = MM_OM_Icon_Off;
			}
			else
			{
				transform.Find("BG_On").renderer.enabled = true;
				transform.Find("BG_Off").renderer.enabled = false;
				transform.Find("Icon").renderer.material = MM_OM_Icon_On;
				Vector3 bonusPosition = transform.Find("Bonus_Group").localPosition;
				bonusPosition.x = 1000f;
				transform.Find("Bonus_Group").localPosition = bonusPosition;
			}
			(transform.Find("Heading").GetComponent(typeof(TextMesh)) as TextMesh).text = Ach_List_name_M[i];
			(transform.Find("Desc").GetComponent(typeof(TextMesh)) as TextMesh).text = Ach_Descs_M[i];
			(transform.Find("Bonus_Group/Bonus").GetComponent(typeof(TextMesh)) as TextMesh).text = string.Empty + GetCoinIncrement(i + 200);
		}
	}

	/// <summary>
	/// Adds the goal's reward, doubled when DreamMaker_Enabled is set, to the current coin balance.
	/// </summary>
	private void AddCurrencyShaska(int ach_Number)
	{
		Game_Controller_Script.Current_Currency += GetCoinIncrement(ach_Number);
	}

	/// <summary>
	/// Finds the 1-based position of the last set flag across the S, A and M arrays laid end to
	/// end. A later group overrides an earlier one, so lifetime goal 2 as the last set flag gives
	/// 2+1+34 = 37.
	/// </summary>
	private void ReportAllAchievementsToGC()
	{
		int highestUnlocked = 0;
		int i = 0;
		while (i < AchUnlockArray_S.Length)
		{
			if (AchUnlockArray_S[i])
			{
				highestUnlocked = i + 1;
			}
			i++;
		}
		for (i = 0; i < AchUnlockArray_A.Length; i++)
		{
			if (AchUnlockArray_A[i])
			{
				highestUnlocked = i + 1 + AchUnlockArray_S.Length;
			}
		}
		for (i = 0; i < AchUnlockArray_M.Length; i++)
		{
			if (AchUnlockArray_M[i])
			{
				highestUnlocked = i + 1 + AchUnlockArray_S.Length + AchUnlockArray_A.Length;
			}
		}
	}

	public virtual void Main()
	{
	}
}
