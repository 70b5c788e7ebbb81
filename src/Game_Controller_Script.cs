/*
 * Keeps game-wide state in static fields that other scripts read and write, saves that state to
 * PlayerPrefs, and drives the animated loading screen shown between scenes. Start runs once on an
 * object kept across scene loads: it detects mouse-driven platforms, shuffles the tip order, sets
 * defaults and snapshots the running totals. Other code asks for a scene by setting LoadGameLevel
 * or LoadGameMenu; Update turns that request into a Loading_Screen_Status value, and
 * Loading_Screen_Update then steps through stages 1 to 10, starting the async load partway through
 * and waiting for a tap before sliding the screen away. UpdateStats adds a round's results to the
 * snapshots taken by ResetStatsVariables. GetData and SaveData read and write several PlayerPrefs
 * keys as Base64 text holding '|' separated fields, whose order must match between each Get and
 * Save pair.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Text;

[System.Serializable]
public class Game_Controller_Script : MonoBehaviour {
	/// <summary>
	/// Written as the first field of the Store string; GetStore skips that field and never compares
	/// it.
	/// </summary>
	private string gameVersion = "1.1";
	
	public static bool GamePaused = false;
	public static bool GameOver = false;
	
	public static bool InsideMenu = true;
	public static int Helmet = 7;
	/// <summary>
	/// Six integers saved in order inside the Store string, right after Chadi.
	/// </summary>
	public static int[] OTUI = new int[6];
	
	private InGame_Script InGame_Script_H;

	public static int Current_Objective = 0;
	public static int Story_Current_Objective = 0;
	public static int NumObjectiveCompleted = 0;

	public static int Current_Currency = 0;
	/// <summary>
	/// Snapshot of Current_Currency taken by ResetStatsVariables. UpdateStats adds the round's
	/// currency to this value, so calling UpdateStats more than once in a round does not count the
	/// same currency twice.
	/// </summary>
	private int prev_Current_Currency;

	public Material helmet_mat;
	public Material armor_mat;
	public Material chaddi_mat;

	public Material feather_mat;
	public Material wings_mat;

	public Material[] nitoBody_mat;
	
	public Texture2D[] costumes_tex;
	
	public Texture2D blankness_mat;
	
	// Stats var
	public static int[] CurrentOrbLevels = new int[7];

	/// <summary>
	/// Created in Start with 16 entries, all false. The Store string holds one True/False field per
	/// entry.
	/// </summary>
	public static bool[] costumes_buy_list;
	public static int Chest_Plate = 0;
	public static int Chadi = 0;
	public static int bodyTexture = 0;
	
	public static bool ShopOpendOnce = false;

	public static bool SoundEnabled = true;
	public static bool MusicEnabled = true;

	public static int NumWorlds = 3;
	public static bool Tut_Mode = true;

	public static int MissionsUnlocked = 1;
	public static int WorldsUnlocked = 1;

	/// <summary>
	/// Two flags saved as the last two fields of the Stats string. Older saves without them fall
	/// back to WorldsUnlocked in GetStats.
	/// </summary>
	public static bool[] worldUnlockList = new bool[2];

	public static bool Ipad = true;
	
	public static bool IPhone5 = true;
	
	public static int Total_Score = 0; 
	private int prev_Total_Score;
	public static int Total_Mileage = 0; 
	private int prev_Total_Mileage;
	public static int Total_Currency = 0; 
	private int prev_Total_Currency;
	public static int Total_Endless_Mileage = 0; 
	private int prev_Total_Endless_Mileage;
	public static int Highest_Score = 0; 
	public static int Highest_Mileage = 0; 
	public static int Highest_Currency = 0;
	public static int Total_Games = 0;
	private int prev_Total_Games;

	public static int HeartsLeft = 10;
	/// <summary>
	/// GetStats copies the loaded HeartsLeft into this field, and SaveStats writes this field, not
	/// HeartsLeft, into the hearts slot.
	/// </summary>
	public static int HeartsUpdate= 10;
	
	public static int TimeReward = 2;
	
	public static int HeartsTimerStartLimit = 15;
	public static bool HeartsTimerOn = true;
	
	public static bool ReviewOpen = true;

	public static ChillingoSDK ChillingoSDK_H = new ChillingoSDK();
	
	private Ach_Script Ach_Script_H;

	public static bool Story_Mode = false;

	/*************** LOADING SCREEN VARIABLES *************/
	private AsyncOperation levelLoad_ASO;

	/// <summary>
	/// A nonzero value is a scene request. Update copies it into SceneNumberToLoad and clears it
	/// back to 0, so each request starts the loading screen once.
	/// </summary>
	public static int LoadGameLevel = 0;
	public static int LoadGameMenu = 0;

	private Transform Loading_Screen_Group_T;
	public Material[] Loading_Image_mat_list;
	
	private Transform LS_NowLoading_Group_T;
	private Transform LS_NowLoading_Glow_T;

	private Transform LS_TapToStart_Group_T;	
	private Transform LS_TapToStart_Text_T;

	private int Current_Loading_Screen = 1;
	/// <summary>
	/// 0 means the loading screen is idle. Values 1 to 10 are the stages of Loading_Screen_Update,
	/// and any nonzero value makes Update call it every frame it runs.
	/// </summary>
	public static int Loading_Screen_Status = 0;
	
	private string[] Tip_Text;
	
	private float Loading_Delay_Time = 0;
	private float Curr_Lerp_ISin_Val = 0;
	private float Curr_Lerp_Val = 0;
	
	/// <summary>
	/// Sized to 5 in Start. Fill_LS_Elements_Pos writes one entry per child of the loading group
	/// whose name lacks "LS_BG", so the group may hold at most five such children.
	/// </summary>
	private Vector3[] LS_Elements_Pos;
	private Transform[]  LS_Elements_T;
	
	/// <summary>
	/// Values 3 and 4 make the screen start StartInGame, and 1 and 2 start LoadMainMenu. Value 4
	/// also hides the background, headings, image and tip.
	/// </summary>
	private int WhatToLoad = 0;
	private int SceneNumberToLoad = 0;
	
	private bool TapToContinue_Clicked = false;
	
	public static int HeartCharge = 0;
	public static int HeartsChargeTime;
	
	public static int powerup_count = 0;
	public static int Utility_count = 0;
	public static int WorldUnlock_count = 0;
	public static int Costumes_count = 0;
	public static int Hearts_count = 0;
	
	public static bool Wings_bought = false;

	/// <summary>
	/// Seconds counted by Update while it runs. Past 3 it loads scene 1 and is set to -10000, so it
	/// will not pass 3 again for about 10003 more seconds.
	/// </summary>
	private float LoadInitialMenu = 0;
	
	private MusicManager_Script MusicManager_Script_H;
	
	public static UnityScript.Lang.Array Post_Msg;
	private float post_time = 0 ;
	private int post_try_fb = 0;
	private int post_try_t = 0;
	public static Game_Controller_Script instance;
	
	public static bool DreamMaker_Enabled = false;
	
	public static bool PaidGame=false;
	public static bool armorBonusGiven=false;
	public static bool MouseBasedControls = false;
	
	public static bool WebBuild = false;
	
	private int GCAuthTryCount = 1;
	private float GCAuthTrytime = 0f;
	private int maxReTries = 1;

	private string webData;

	/// <summary>
	/// Unity calls this once. The object survives later scene loads, and instance lets other
	/// scripts reach it.
	/// </summary>
	public void Start(){
		instance = this;
		DontDestroyOnLoad(gameObject);

		Application.targetFrameRate = 60;

		if(
			(Application.platform == RuntimePlatform.OSXDashboardPlayer) 
			|| (Application.platform == RuntimePlatform.OSXPlayer) 
			|| (Application.platform == RuntimePlatform.OSXWebPlayer) 
			|| (Application.platform == RuntimePlatform.OSXEditor) 
			|| (Application.platform == RuntimePlatform.WindowsPlayer) 
			|| (Application.platform == RuntimePlatform.WindowsEditor) 
			|| (Application.platform == RuntimePlatform.WindowsWebPlayer) 
		) MouseBasedControls = true;
		else MouseBasedControls = false;

		if(Application.platform == RuntimePlatform.OSXWebPlayer || Application.platform == RuntimePlatform.WindowsWebPlayer) WebBuild = true;
		else WebBuild = false;

		// Random_Sort builds a fresh shuffled list of 0 to 11 whatever it is given. With
		// current_Screen at 0, the first request from Get_Current_Loading_Screen returns entry 1
		// of this list.
		Loading_sequance = Random_Sort(Loading_sequance);
		current_Screen = 0;

		Post_Msg = new UnityScript.Lang.Array();
		post_time = Time.time;

		// Stores the current time in the ToSeconds scale, so the heart recharge logic elsewhere
		// can measure elapsed seconds. 3600 is one hour in that scale.
		HeartCharge = ToSeconds(System.DateTime.Now);
		HeartsChargeTime = 3600;

		Ach_Script_H = gameObject.GetComponent(typeof(Ach_Script)) as Ach_Script;
		MusicManager_Script_H = GameObject.Find("MusicManager").GetComponent(typeof(MusicManager_Script)) as MusicManager_Script;
		
		costumes_buy_list = new bool[16];
		for (int i = 0; i < costumes_buy_list.Length; ++i) costumes_buy_list[i] = false;
		
		GamePaused = false;
		GameOver = false;
		InsideMenu = true;
		
		
		// Seven orb levels: the first three start at 0 and the rest at 1. update_counter treats
		// level 5 as the top.
		CurrentOrbLevels = new int[]{0,0,0,1,1,1,1};
		
		Tip_Text = new string[12];
		// Twelve tips indexed by the loading screen number 0 to 11 from
		// Get_Current_Loading_Screen. The "\n" breaks lay each tip out in the TextMesh.
		Tip_Text = new string[]{"Collect orbs in a chain\nwhile boosting to go\nto level 2 boost, and\nthen again to reach\nthe ultimate level 3\nboost. You can also\nupgrade the boost in\nshop to make it\nlevel-up faster." ,
		"The dream orbs lay\nscattered across the\nrealms. \tCollect them\nto buy items and\nupgrades and get\nhighscores.",
		"In the Story mode you\ncan sustain only 3 hits.\n\nIn the Endless mode,\nthe life bar depletes\nover time. Get to the\ncheckpoint before it\ndrains out to replenish\nit.",
		"You can upgrade alot\nof attributes in the\ngame, including health\nand boost. Go to the\nshop to upgrade\neverything from the\nmagnetism amulet to\nthe boosting ability.",
		"Go to the shop to buy\npowerups, utilities,\nweapons, alternate\ncostumes and a whole\nlot of other goodies.",
		"There are 2 worlds to\nrun through. Unlock\nthe Forest world in\nthe shop to enjoy it\nin the endless mode.",
		"Nito is a young night\nspirit who has been\ntasked with finding\nthe 2 gemini crystals,\nstolen by the guardian\nspirits of the tower of\ndreams.",
		"The God of Dreams,\nMorpheus, built the\ntower of dreams but\nthe tower broke down,\nleaving him crumpled.",
		"This magic stone is\nyour last hope when\nall else is lost. Tap on\nit and there is a small\nchance that you will\nget to the next check-\npoint.Increase your \nchances by upgrading \nthis in the shop.",
		"Use these magic wings \nand no pit is too \nbig to glide over. \nHowever, remember \nthat gliding is slower \nthan running so \nwatch out for your \nlife gauge.",
		"These hearts \ndetermine how many \ntries you have left in \nthe story mode. They \nrecharge over time \nand can be bought \nfrom the shop with \ndream orbs",
		"Appearing only in the \nendless mode, these \ngates serve as health-\nrefill points, Nito \nmust get to these \ncheckpoints before \nhis armor runs out \nof energy."
		};
		
		LS_Elements_Pos = new Vector3[5];
		LS_Elements_T = new Transform[5];
		
		LoadInitialMenu = 0;

		// State 1 snapshots every running total, so the first UpdateStats call adds to the values
		// present at startup.
		ResetStatsVariables(1);
		
		if(Screen.width==1024 || Screen.height == 1024 || Screen.width==2048 || Screen.height == 2048) Ipad=false;
		else Ipad = false;
		
		if(Screen.width == 1136 || Screen.height == 1136) IPhone5 = false;
		else IPhone5 = false;
		
		// Six placeholder price strings and a blank currency symbol. SaveStore writes them, and
		// GetStore reads them back into these same fields.
		Shop_Script.PriceInDollars = new String[]{"___","___","___","___","___","___"};
		Shop_Script.currencySymbols = " ";	
		powerup_count = 0;
		Utility_count = 0;
		WorldUnlock_count = 0;
		Costumes_count = 0;
		Hearts_count = 0;
		UpdateVariablesFromServer();
	}
	
	/// <summary>
	/// A "Ball" object marks a gameplay scene and "Menu_UI_GO" marks the menu. Either way
	/// setInitialButtonPos must run here, because SetScreenResolution later reads the position and
	/// scale it records.
	/// </summary>
	public void OnLevelWasLoaded(){
		
		GameOver=false;

		if(GameObject.Find("Ball")){
			
			InGame_Script_H = GameObject.Find("Ball").GetComponent(typeof(InGame_Script)) as InGame_Script;
			
			setInitialButtonPos();
			
			InsideMenu = false;
		}
		else if(GameObject.Find("Menu_UI_GO")){
						
			Animation ani_com =GameObject.Find ("Murphy_01").GetComponent (typeof(Animation))as Animation;
			// Plays the menu character's idle clip at half speed.
			ani_com["idle"].speed = 0.5f;
			
			setInitialButtonPos();
			
			InsideMenu = true;
		}
		

	}
	
	/// <summary>
	/// During gameplay it returns early unless InGame_Script reports a pause. The menu timer and
	/// the loading screen therefore advance only while InsideMenu is true or the game is paused.
	/// </summary>
	public void Update(){
		if(!InsideMenu)
		{
			GamePaused = InGame_Script.GamePaused;
			if(!GamePaused) return;
		}
		
		LoadInitialMenu += Time.deltaTime;
		if(LoadInitialMenu > 3)
		{
			LoadInitialMenu = -10000;
			Application.LoadLevel(1);
			(gameObject.GetComponent(typeof(AppUpdaterCheck)) as AppUpdaterCheck).CheckForNewVersion();
		}
		
		// From the menu outside Story_Mode the request becomes type 4, with most loading-screen
		// art hidden; every other case becomes type 3. Both types later run StartInGame.
		if(LoadGameLevel != 0)
		{
			SceneNumberToLoad = LoadGameLevel;
			LoadGameLevel = 0;
			
			Current_Loading_Screen = Get_Current_Loading_Screen();
			
			if(Story_Mode) WhatToLoad = 3;
			else if(InsideMenu) WhatToLoad = 4;
			else WhatToLoad = 3;
			
			Loading_Screen_Status = 1;
		}
		
		// Checked after LoadGameLevel, so if both are set in one frame the menu request's scene
		// number and type 2 win.
		if(LoadGameMenu != 0)
		{
			SceneNumberToLoad = LoadGameMenu;
			LoadGameMenu = 0;
			
			Current_Loading_Screen = Get_Current_Loading_Screen();
			
			WhatToLoad = 2;
			
			Loading_Screen_Status = 1;
		}
		
		if(Loading_Screen_Status != 0) Loading_Screen_Update();
	}
	
	/// <summary>
	/// Loads scene worldNumber + 1, so world 1 loads scene 2. Curr_World is set on both scripts
	/// first, so they see the new world once the scene starts.
	/// </summary>
	public IEnumerator StartInGame(int worldNumber){
			
			Ach_Script_H.HideAchievement();
			
			print("IN-GAME LOADING START");
			
			Ach_Script.Curr_World = worldNumber;
			Missions_Script.Curr_World = worldNumber;
		    // Assigned before the first yield. StartCoroutine runs the coroutine up to that yield
		    // at once, so stage 3 of Loading_Screen_Update can read progress in the same frame.
		    levelLoad_ASO = Application.LoadLevelAsync(worldNumber+1);
		
		    yield return levelLoad_ASO;
		
		    // Game Start event
			ResetStatsVariables(1);
			
			Ach_Script_H.Init();
	}
	
	/// <summary>
	/// Always loads scene 1, whatever menuNumber holds, and clears Story_Mode before loading.
	/// </summary>
	public IEnumerator LoadMainMenu(int menuNumber){ // Main Menu's level number

		Story_Mode = false;
		Ach_Script_H.HideAchievement();
			
			levelLoad_ASO = Application.LoadLevelAsync(1);
			
			yield return levelLoad_ASO;

			// Game Start event
			ResetStatsVariables(1);
	}
	
	/// <summary>
	/// Each total is snapshot plus this round's value. For example, with prev_Total_Currency 500
	/// and Currency_Units 40, Total_Currency becomes 540, and calling again in the same round still
	/// gives 540. Total_Games likewise grows by only one per round.
	/// </summary>
	public void UpdateStats()
	{
		Current_Currency = ( prev_Current_Currency + Powerups_Main_Script.Currency_Units );
		Total_Currency = ( prev_Total_Currency + Powerups_Main_Script.Currency_Units );
		if(Powerups_Main_Script.Currency_Units > Highest_Currency) Highest_Currency = Powerups_Main_Script.Currency_Units;
		
		Total_Mileage = ( prev_Total_Mileage + Score_and_Shaska_Displayer.Current_Visual_Mileage );
		// Endless mileage counts only when InGame_Script is not in Story_Mode. Total_Mileage
		// counts both modes.
		if(!InGame_Script.Story_Mode) Total_Endless_Mileage = ( prev_Total_Endless_Mileage + Score_and_Shaska_Displayer.Current_Visual_Mileage );
		if(Score_and_Shaska_Displayer.Current_Visual_Mileage > Highest_Mileage) Highest_Mileage = Score_and_Shaska_Displayer.Current_Visual_Mileage;
		
		// Caps the lifetime score at 999999999.
		if( (prev_Total_Score + InGame_Script.Level_Score) > 999999999 ) Total_Score = 999999999;
		else Total_Score = ( prev_Total_Score + InGame_Script.Level_Score );
		if(InGame_Script.Level_Score > Highest_Score) Highest_Score = InGame_Script.Level_Score;
		
		Total_Games = ( prev_Total_Games + 1 );
	}
	
	/// <summary>
	/// State 1 snapshots all six totals, and state 2 snapshots only Current_Currency. Any other
	/// value takes no snapshot, but the statistics below are still sent on a web build.
	/// </summary>
	public void ResetStatsVariables(int state)
	{
		if(state == 1)
		{
			prev_Current_Currency = Current_Currency;
			prev_Total_Currency = Total_Currency;
			prev_Total_Mileage = Total_Mileage;
			prev_Total_Score = Total_Score;
			prev_Total_Games = Total_Games;
			prev_Total_Endless_Mileage = Total_Endless_Mileage;
		}
		else if(state == 2)
		{
			prev_Current_Currency = Current_Currency;
		}
		
		if(WebBuild)
		{
			Kongregate.SubmitStatistic("TotalScore", Total_Score);
			Kongregate.SubmitStatistic("TotalDreams", Total_Currency);
			Kongregate.SubmitStatistic("TotalDistance", Total_Mileage);
			Kongregate.SubmitStatistic("HighestScore", Highest_Score);
			Kongregate.SubmitStatistic("HighestDreams", Highest_Currency);
			Kongregate.SubmitStatistic("HighestDistance", Highest_Mileage);
		}
	}
	
	
	
	/// <summary>
	/// Recorded by setInitialButtonPos and read by SetScreenResolution to scale or shift relative
	/// to the scene's starting layout.
	/// </summary>
	private Vector3[]  itemsPosInit;
	private Vector3[]  itemsScaleInit;
	public void setInitialButtonPos(){
		itemsPosInit = new Vector3[1];
		itemsScaleInit = new Vector3[1];
		
		// The loading group sits under the main camera in one kind of scene and under the HUD
		// camera in the other. The first path is tried before falling back to the second.
		if(GameObject.Find("Camera_Group/Main Camera/Loading_Screen_Group")==true) Loading_Screen_Group_T = GameObject.Find("Camera_Group/Main Camera/Loading_Screen_Group").transform;
		else Loading_Screen_Group_T = GameObject.Find("HUD_Main_Group/HUD_Camera/Loading_Screen_Group").transform;
		
		itemsPosInit[0]=Loading_Screen_Group_T.Find("LS_Image").localPosition;
		itemsScaleInit[0]=(Loading_Screen_Group_T.localScale);
	}
	
	/// <summary>
	/// Adjusts the loading group for aspect ratio against a 1.5 reference. For 16:9, 1.778 / 1.5
	/// gives 1.185, then resDiff = (1.185 - 1) * 5 = 0.926 and LS_Image moves 0.926 left. For 4:3
	/// the ratio is 1.333, so the scale is multiplied by 0.889, or by 0.889 / 0.40625 = 2.188 for a
	/// type 4 load from the menu. Ratios from 1.43 to 1.51 change nothing.
	/// </summary>
	public void SetScreenResolution(){
		float wid = Screen.width;
		float hei = Screen.height;
		
		float screenRatio = wid / hei;
		float resDiff = ((screenRatio) / (1.5f) );
		resDiff -= 1;
		resDiff *= 5;
		
		if(GameObject.Find("Camera_Group/Main Camera/Loading_Screen_Group")==true) Loading_Screen_Group_T = GameObject.Find("Camera_Group/Main Camera/Loading_Screen_Group").transform;
		else Loading_Screen_Group_T = GameObject.Find("HUD_Main_Group/HUD_Camera/Loading_Screen_Group").transform;
		
		if( screenRatio < 1.43f )
		{
			if(WhatToLoad == 4 && InsideMenu) Loading_Screen_Group_T.localScale = new Vector3( (itemsScaleInit[0].x * (screenRatio / 1.5f)/(0.40625f)),(itemsScaleInit[0].y * (screenRatio / 1.5f)/(0.40625f)) ,1);
			else Loading_Screen_Group_T.localScale = new Vector3( (itemsScaleInit[0].x * (screenRatio / 1.5f)),(itemsScaleInit[0].y*(screenRatio/1.5f)) ,1);
		}
		else if ( screenRatio > 1.51f ) {
			
			float imageX = itemsPosInit[0].x - resDiff*1;
			Transform lsImage = Loading_Screen_Group_T.Find("LS_Image");
			lsImage.localPosition = new Vector3(imageX, lsImage.localPosition.y, lsImage.localPosition.z);
		}
	}
	
	/// <summary>
	/// Runs once per frame while Loading_Screen_Status is nonzero. Each call looks up the group
	/// again, reapplies resolution, sets the tip and image, and then runs the current stage. Stages
	/// 2 and 10 slide elements in and out, stage 3 follows load progress, stages 4 to 6 animate the
	/// bar's glow, and stages 7 to 9 show the tap prompt.
	/// </summary>
	void Loading_Screen_Update(){
		
		int i = 0;
		
		float targetX = 14;
		
		if(GameObject.Find("Camera_Group/Main Camera/Loading_Screen_Group")==true) Loading_Screen_Group_T = GameObject.Find("Camera_Group/Main Camera/Loading_Screen_Group").transform;
		else 
		{
			Loading_Screen_Group_T = GameObject.Find("HUD_Main_Group/HUD_Camera/Loading_Screen_Group").transform;
			
			// Moving the HUD to y 10000 hides it during the load. Stage 10 puts it back at y 0.
			Transform hudGroup = GameObject.Find("HUD_Main_Group/HUD_Group").transform;
			hudGroup.localPosition = new Vector3( hudGroup.localPosition.x, 10000, hudGroup.localPosition.z);
		}
		
		SetScreenResolution();
		
		Loading_Screen_Group_T.localPosition = new Vector3( Loading_Screen_Group_T.localPosition.x, 0, Loading_Screen_Group_T.localPosition.z);
		
		(Loading_Screen_Group_T.Find("LS_Tip").GetComponent(typeof(TextMesh)) as TextMesh).text = Tip_Text[Current_Loading_Screen];
		
		// Each material is a 2x2 sheet holding four screens. Screens 0 to 3 use sheet 0, 4 to 7
		// sheet 1 and 8 to 11 sheet 2. Screen 6, for example, gives sheet 1, frame (6 % 4) + 1 =
		// 3.
		int spriteSaetNum;
		if(Current_Loading_Screen<4)spriteSaetNum = 0;
		else if(Current_Loading_Screen<8)spriteSaetNum = 1;
		else if(Current_Loading_Screen<12)spriteSaetNum = 2;
		else spriteSaetNum = 0;
		
		SetFrameInSpriteSheet_X( 2, 2, (Current_Loading_Screen%4)+1, Loading_Image_mat_list[spriteSaetNum]);
		Loading_Screen_Group_T.Find("LS_Image").renderer.material = Loading_Image_mat_list[spriteSaetNum];
		
		LS_NowLoading_Glow_T = Loading_Screen_Group_T.Find("LS_NowLoading_Group/LS_NowLoading_Glow");
		LS_NowLoading_Group_T = Loading_Screen_Group_T.Find("LS_NowLoading_Group");
		
		LS_TapToStart_Group_T = Loading_Screen_Group_T.Find("LS_TapToStart_Group");
		
		// A type 4 load leaves only the now-loading and tap-to-start groups visible. Stage 1
		// re-enables these renderers for every other type.
		if(WhatToLoad == 4)
		{
			((MeshRenderer)(Loading_Screen_Group_T.Find("LS_BG").GetComponent(typeof(MeshRenderer)) as MeshRenderer)).enabled = false;
			((MeshRenderer)(Loading_Screen_Group_T.Find("LS_Heading_Group/LS_Heading_1").GetComponent(typeof(MeshRenderer)) as MeshRenderer)).enabled = false;
			((MeshRenderer)(Loading_Screen_Group_T.Find("LS_Heading_Group/LS_Heading_2").GetComponent(typeof(MeshRenderer)) as MeshRenderer)).enabled = false;
			((MeshRenderer)(Loading_Screen_Group_T.Find("LS_Image").GetComponent(typeof(MeshRenderer)) as MeshRenderer)).enabled = false;
			((MeshRenderer)(Loading_Screen_Group_T.Find("LS_Tip").GetComponent(typeof(MeshRenderer)) as MeshRenderer)).enabled = false;
		}
		
		if(Loading_Screen_Status == 1)
		{
			((MeshRenderer)(LS_TapToStart_Group_T.Find("LS_TapToStart_Text").GetComponent(typeof(MeshRenderer)) as MeshRenderer)).enabled = false;
			
			LS_NowLoading_Group_T.localPosition = new Vector3( 2.5f, LS_NowLoading_Group_T.localPosition.y, LS_NowLoading_Group_T.localPosition.z);
			
			// The else pairs with the inner if, so the scale is set only when InsideMenu is true:
			// 0.96 x 0.64 for type 4, otherwise 0.39 x 0.26.
			if(InsideMenu) if(WhatToLoad==4)Loading_Screen_Group_T.localScale = new Vector3(0.96f,0.64f,1); 
			else Loading_Screen_Group_T.localScale = new Vector3(0.39f,0.26f,1);
			
			if(WhatToLoad != 4)
			{
				((MeshRenderer)(Loading_Screen_Group_T.Find("LS_BG").GetComponent(typeof(MeshRenderer)) as MeshRenderer)).enabled = true;
				((MeshRenderer)(Loading_Screen_Group_T.Find("LS_Heading_Group/LS_Heading_1").GetComponent(typeof(MeshRenderer)) as MeshRenderer)).enabled = true;
				((MeshRenderer)(Loading_Screen_Group_T.Find("LS_Heading_Group/LS_Heading_2").GetComponent(typeof(MeshRenderer)) as MeshRenderer)).enabled = true;
				((MeshRenderer)(Loading_Screen_Group_T.Find("LS_Image").GetComponent(typeof(MeshRenderer)) as MeshRenderer)).enabled = true;
				((MeshRenderer)(Loading_Screen_Group_T.Find("LS_Tip").GetComponent(typeof(MeshRenderer)) as MeshRenderer)).enabled = true;
			}
			
			// Records each element's resting position before moving it, so stage 2 can animate
			// from outside back to these positions.
			Fill_LS_Elements_Pos();

			// Elements start pushed 17 units outward from the group's origin, and the background
			// starts fully transparent.
			for (i = 0; i < LS_Elements_Pos.Length; ++i) LS_Elements_T[i].localPosition = GetOutPos( LS_Elements_Pos[i], new Vector3(0,0,0) );
			
			Loading_Screen_Group_T.Find("LS_BG").renderer.material.SetColor("_Color", new Color(1,1,1,0) );
			
			Loading_Delay_Time = Time.time;
			
			Loading_Screen_Status =2;
		}
		else if(Loading_Screen_Status==2){
			
			// The sine of three times the elapsed time reaches 1 at about 1.571. Stopping once the
			// argument passes 1.54 ends the slide after roughly 0.51 seconds, and the final
			// positions and alpha are then set exactly.
			Curr_Lerp_ISin_Val = ((Time.time - Loading_Delay_Time)*3);
			Curr_Lerp_Val = Mathf.Sin(Curr_Lerp_ISin_Val);
			
			for (i = 0; i < LS_Elements_Pos.Length; ++i) LS_Elements_T[i].localPosition = Vector3.Lerp ( GetOutPos( LS_Elements_Pos[i], new Vector3(0,0,0) ), LS_Elements_Pos[i], Curr_Lerp_Val);
			
			Loading_Screen_Group_T.Find("LS_BG").renderer.material.SetColor("_Color", new Color(1,1,1,Curr_Lerp_Val) );
			
			if(Curr_Lerp_ISin_Val > 1.54f){ // Time after which to conclude animation
				for (i = 0; i < LS_Elements_Pos.Length; ++i) LS_Elements_T[i].localPosition = ( LS_Elements_Pos[i] );
				
				Loading_Screen_Group_T.Find("LS_BG").renderer.material.SetColor("_Color", new Color(1,1,1,1) );
				// The load starts only after the slide-in has finished.
				if(WhatToLoad == 3 || WhatToLoad == 4) StartCoroutine( StartInGame(SceneNumberToLoad) );
				else if(WhatToLoad == 1 || WhatToLoad == 2) StartCoroutine( LoadMainMenu(SceneNumberToLoad) );
				
				Loading_Screen_Status = 3;
			}
		}
		// This is a plain if, not else if, so stage 3 also runs in the frame that stage 2
		// finishes. levelLoad_ASO is already set by then, because the coroutine ran up to its
		// first yield.
		if(Loading_Screen_Status ==3)
		{
			LS_NowLoading_Group_T.localPosition = new Vector3(2.5f, LS_NowLoading_Group_T.localPosition.y, LS_NowLoading_Group_T.localPosition.z);
			
			LS_TapToStart_Group_T.localPosition = new Vector3(targetX, LS_TapToStart_Group_T.localPosition.y, LS_TapToStart_Group_T.localPosition.z);
			
			// The glow tracks half the load progress. At progress 0.5 its x is -2 + 0.25 * 4 = -1
			// and its width is 0.25 * 0.2 = 0.05.
			LS_NowLoading_Glow_T.localPosition = new Vector3(-2+(levelLoad_ASO.progress / 2)*4, LS_NowLoading_Glow_T.localPosition.y, LS_NowLoading_Glow_T.localPosition.z);
			
			LS_NowLoading_Glow_T.localScale = new Vector3((levelLoad_ASO.progress / 2)*0.2f, LS_NowLoading_Glow_T.localScale.y, LS_NowLoading_Glow_T.localScale.z);
			LS_NowLoading_Glow_T.localScale = new Vector3(LS_NowLoading_Glow_T.localScale.x, (levelLoad_ASO.progress / 2)*0.3f, LS_NowLoading_Glow_T.localScale.z);
			
			// Moves on only when the async load reports exactly 1.
			if(levelLoad_ASO.progress == 1)
			{
				Loading_Screen_Status =4;
				Loading_Delay_Time = 0; 
			}
		}
		else if(Loading_Screen_Status ==4)
		{
			LS_NowLoading_Group_T.localPosition = new Vector3(2.5f, LS_NowLoading_Group_T.localPosition.y, LS_NowLoading_Group_T.localPosition.z);
			
			LS_TapToStart_Group_T.localPosition = new Vector3(targetX, LS_TapToStart_Group_T.localPosition.y, LS_TapToStart_Group_T.localPosition.z);
			
			LS_NowLoading_Glow_T.localPosition = new Vector3(0, LS_NowLoading_Glow_T.localPosition.y, LS_NowLoading_Glow_T.localPosition.z);
			
			LS_NowLoading_Glow_T.localScale = new Vector3(0.1f, LS_NowLoading_Glow_T.localScale.y, LS_NowLoading_Glow_T.localScale.z);
			LS_NowLoading_Glow_T.localScale = new Vector3(LS_NowLoading_Glow_T.localScale.x, 0.15f, LS_NowLoading_Glow_T.localScale.z);
			
			// In stages 4 to 6 Loading_Delay_Time counts up from 0 as an accumulated time. In
			// stages 2 and 10 it holds a Time.time stamp instead.
			Loading_Delay_Time = Loading_Delay_Time+ Time.deltaTime;
			if(Loading_Delay_Time > 0.2f)
			{
				Loading_Screen_Status = 5;
				Loading_Delay_Time = 0; 
			}
		}
		else if(Loading_Screen_Status ==5)
		{
			LS_NowLoading_Group_T.localPosition = new Vector3(2.5f, LS_NowLoading_Group_T.localPosition.y, LS_NowLoading_Group_T.localPosition.z);
			
			LS_TapToStart_Group_T.localPosition = new Vector3(targetX, LS_TapToStart_Group_T.localPosition.y, LS_TapToStart_Group_T.localPosition.z);
			
			// For half a second the glow grows by 0.1 in x and 0.15 in y per second and moves 4
			// units per second, then it snaps to x 2.
			LS_NowLoading_Glow_T.localScale = new Vector3(LS_NowLoading_Glow_T.localScale.x + Time.deltaTime*0.1f, LS_NowLoading_Glow_T.localScale.y, LS_NowLoading_Glow_T.localScale.z);
			LS_NowLoading_Glow_T.localScale = new Vector3(LS_NowLoading_Glow_T.localScale.x, LS_NowLoading_Glow_T.localScale.y + Time.deltaTime*0.15f, LS_NowLoading_Glow_T.localScale.z);
			
			LS_NowLoading_Glow_T.localPosition = new Vector3(LS_NowLoading_Glow_T.localPosition.x + Time.deltaTime*4, LS_NowLoading_Glow_T.localPosition.y, LS_NowLoading_Glow_T.localPosition.z);
			
			Loading_Delay_Time = Loading_Delay_Time+ Time.deltaTime;
			if(Loading_Delay_Time > 0.5f)
			{
				LS_NowLoading_Glow_T.localPosition = new Vector3(2, LS_NowLoading_Glow_T.localPosition.y, LS_NowLoading_Glow_T.localPosition.z);
				
				Loading_Delay_Time = 0; 
				Loading_Screen_Status = 6;
			}
		}
		else if(Loading_Screen_Status ==6)
		{
			LS_NowLoading_Group_T.localPosition = new Vector3(2.5f, LS_NowLoading_Group_T.localPosition.y, LS_NowLoading_Group_T.localPosition.z);
			
			LS_TapToStart_Group_T.localPosition = new Vector3(targetX, LS_TapToStart_Group_T.localPosition.y, LS_TapToStart_Group_T.localPosition.z);
			
			LS_NowLoading_Glow_T.localPosition = new Vector3(2, LS_NowLoading_Glow_T.localPosition.y, LS_NowLoading_Glow_T.localPosition.z);
			LS_NowLoading_Glow_T.localScale = new Vector3(0.2f, LS_NowLoading_Glow_T.localScale.y, LS_NowLoading_Glow_T.localScale.z);
			LS_NowLoading_Glow_T.localScale = new Vector3(LS_NowLoading_Glow_T.localScale.x, 0.3f, LS_NowLoading_Glow_T.localScale.z);
			
			Loading_Delay_Time = Loading_Delay_Time+ Time.deltaTime;
			// After a 0.2 second hold the tap-to-start text is shown.
			if(Loading_Delay_Time > 0.2f)
			{
				Loading_Screen_Status = 7;
				((MeshRenderer)(LS_TapToStart_Group_T.Find("LS_TapToStart_Text").GetComponent(typeof(MeshRenderer)) as MeshRenderer)).enabled = true;
			}
		}
		else if(Loading_Screen_Status ==7)
		{
			// Eases the now-loading group out to x 14 at a rate of ten times deltaTime per frame,
			// snapping once it is within 0.05.
			LS_NowLoading_Group_T.localPosition = new Vector3(Mathf.Lerp( LS_NowLoading_Group_T.localPosition.x, targetX,Time.deltaTime*10), LS_NowLoading_Group_T.localPosition.y, LS_NowLoading_Group_T.localPosition.z);
			
			if(Mathf.Abs(LS_NowLoading_Group_T.localPosition.x - targetX) < 0.05f)
			{
				LS_NowLoading_Group_T.localPosition = new Vector3(targetX, LS_NowLoading_Group_T.localPosition.y, LS_NowLoading_Group_T.localPosition.z);
				
				Loading_Screen_Status = 8;
			}
		}
		else if(Loading_Screen_Status ==8)
		{
			LS_TapToStart_Group_T.localPosition = new Vector3(Mathf.Lerp( LS_TapToStart_Group_T.localPosition.x, 2.5f,Time.deltaTime*10), LS_TapToStart_Group_T.localPosition.y, LS_TapToStart_Group_T.localPosition.z);
			
			LS_TapToStart_Text_T = LS_TapToStart_Group_T.Find("LS_TapToStart_Text");
			
			// The text width pulses between 0.11 and 0.13, and its height is kept at 1.5 times the
			// width.
			LS_TapToStart_Text_T.localScale = new Vector3(0.11f+0.02f*Mathf.Abs(Mathf.Sin(Time.time*2)), LS_TapToStart_Text_T.localScale.y, LS_TapToStart_Text_T.localScale.z);
			LS_TapToStart_Text_T.localScale = new Vector3(LS_TapToStart_Text_T.localScale.x, LS_TapToStart_Text_T.localScale.x*1.5f, LS_TapToStart_Text_T.localScale.z);
			
			// A press while the prompt is still sliding in is remembered and acted on in stage 9.
			if( Input.GetMouseButton (0) ) TapToContinue_Clicked = true;
			
			if(Mathf.Abs(LS_TapToStart_Group_T.localPosition.x - 2.5f) < 0.05f)
			{
				LS_TapToStart_Group_T.localPosition = new Vector3(2.5f, LS_TapToStart_Group_T.localPosition.y, LS_TapToStart_Group_T.localPosition.z);
				
				Loading_Screen_Status = 9;
			}
		}
		else if(Loading_Screen_Status ==9)
		{
			LS_TapToStart_Text_T = LS_TapToStart_Group_T.Find("LS_TapToStart_Text");
			
			LS_TapToStart_Text_T.localScale = new Vector3(0.11f+0.02f*Mathf.Abs(Mathf.Sin(Time.time*2)), LS_TapToStart_Text_T.localScale.y, LS_TapToStart_Text_T.localScale.z);
			LS_TapToStart_Text_T.localScale = new Vector3(LS_TapToStart_Text_T.localScale.x, LS_TapToStart_Text_T.localScale.x*1.5f, LS_TapToStart_Text_T.localScale.z);
			
			if( Input.GetMouseButton (0) ) TapToContinue_Clicked = true;
			
			if(TapToContinue_Clicked)
			{
				TapToContinue_Clicked = false;
				
				// Positions are recorded again before the exit slide, so every element leaves from
				// its current resting place.
				Fill_LS_Elements_Pos();
				
				Loading_Delay_Time = Time.time;
				
				Loading_Screen_Status = 10;
			}
		}
		else if(Loading_Screen_Status == 10){
			
			// The same sine timing as stage 2, run in reverse: elements move outward and the
			// background fades to transparent.
			Curr_Lerp_ISin_Val = ((Time.time - Loading_Delay_Time)*3);
			Curr_Lerp_Val = Mathf.Sin(Curr_Lerp_ISin_Val);
			
			for (i = 0; i < LS_Elements_Pos.Length; ++i) LS_Elements_T[i].localPosition = Vector3.Lerp ( LS_Elements_Pos[i], GetOutPos( LS_Elements_Pos[i], new Vector3(0,0,0) ), Curr_Lerp_Val);
			
			Loading_Screen_Group_T.Find("LS_BG").renderer.material.SetColor("_Color", new Color(1,1,1,1-Curr_Lerp_Val) );
			
			if(Curr_Lerp_ISin_Val > 1.54f){ // Time after which to conclude animation
				// Move the y out of the way
				Loading_Screen_Group_T.localPosition = new Vector3(Loading_Screen_Group_T.localPosition.x, 10000, Loading_Screen_Group_T.localPosition.z);
				
				for (i = 0; i < LS_Elements_Pos.Length; ++i) LS_Elements_T[i].localPosition = LS_Elements_Pos[i];
				Loading_Screen_Group_T.Find("LS_BG").renderer.material.SetColor("_Color", new Color(1,1,1,0) );
				
				Loading_Delay_Time = 0;
				
				Loading_Screen_Status = 0;
				
				// The HUD is restored only if the scene has one, and status 0 stops Update from
				// calling this method.
				if(GameObject.Find("HUD_Main_Group/HUD_Group")==true){
					Transform hudGroup = GameObject.Find("HUD_Main_Group/HUD_Group").transform;
					hudGroup.localPosition = new Vector3( hudGroup.localPosition.x, 0, hudGroup.localPosition.z);
				}
			}
			
		}
	}

	/// <summary>
	/// Children are taken in hierarchy order, skipping any whose name contains "LS_BG". When
	/// IPhone5 is set, the resting x of LS_Image is replaced with -3.5.
	/// </summary>
	void Fill_LS_Elements_Pos()
	{
		int i=0;
		foreach (Transform child in Loading_Screen_Group_T){
			if(!child.name.Contains("LS_BG"))
			{
				LS_Elements_T[i] = child;
				LS_Elements_Pos[i] = LS_Elements_T[i].localPosition;
				
				if(child.name.Contains("LS_Image") && IPhone5) LS_Elements_Pos[i].x = -3.5f; // iPhone5
				
				i = i+1;
			}
		}
	}

	
	private int[] Loading_sequance = new int[12];
	private int current_Screen = 7;
	/// <summary>
	/// Advances through the shuffled list and reshuffles when the index reaches 12. Each pass
	/// through a list therefore shows all twelve tips once before any repeats, except the first
	/// list, whose entry 0 is skipped.
	/// </summary>
	int Get_Current_Loading_Screen ()
	{
		// takes a number of an array of loading screens
		
		// check if number has been exhausted 
		current_Screen += 1;
		if(current_Screen == 12){
			Loading_sequance = Random_Sort(Loading_sequance);
			current_Screen = 0;
		}
		
		return Loading_sequance[current_Screen];
	}
	
	/// <summary>
	/// Fisher-Yates shuffle: going down from the last index, each slot swaps with a random slot at
	/// or below it, with Random.Range's upper bound exclusive at i + 1. The contents passed in are
	/// ignored and replaced with 0 to 11.
	/// </summary>
	int[]  Random_Sort(int[] intArray)
	{
		intArray = new int[]{0,1,2,3,4,5,6,7,8,9,10,11};
	
	int i = 0;
	int j = 0; 
	int k = 0;
	
	for (i = intArray.Length-1; i >0; i--) { 
      // Randomly pick k from 0 to i, inclusive
         k = UnityEngine.Random.Range(0, i+1) ;
      
      // Exchange the i-th and k-th values
         j = intArray[i];
         intArray[i] = intArray[k];
         intArray[k] = j;
    }
	
	return intArray;
	
	}

	
	
	/// <summary>
	/// Pushes a point 17 units further along its direction from groupC. For example, (3,4,0) with
	/// groupC at zero becomes (3,4,0) + (0.6,0.8,0) * 17 = (13.2,17.6,0). A point equal to groupC
	/// normalizes to zero and stays where it is.
	/// </summary>
	Vector3 GetOutPos(Vector3 inputV, Vector3 groupC)
	{
		var outRadiusFactor = 17;
		
		return inputV + (inputV-groupC).normalized * outRadiusFactor;
	}
	
	
	/// <summary>
	/// Frames are numbered from 1, left to right and then top to bottom, with the texture offset
	/// measured from the bottom. In a 2x2 sheet, frame 1 gives offset (0,0.5), the top-left
	/// quarter, and frame 3 gives (0, 1 - 1) = (0,0), the bottom-left. The modulo uses the
	/// horizontal frame count.
	/// </summary>
	void SetFrameInSpriteSheet_X( int numberOfFramesX,int numberOfFramesY, int FrameNumber, Material Input_Mat){
		float numberOfFrames = numberOfFramesX;
		float deltaX = (1.0f / (float)(numberOfFramesX) );
		float deltaY = (1.0f / (float)(numberOfFramesY) );
		
		float deltaX_N = ( ( (float)(FrameNumber) - 1.0f)%numberOfFrames)*deltaX;
		float deltaY_N = ( Mathf.Floor( ((float)(FrameNumber) - 1.0f) / (float)(numberOfFramesX) ) ) *deltaY + deltaY;
		
		Input_Mat.mainTextureScale = new Vector2(deltaX, deltaY);
		
		Input_Mat.mainTextureOffset = new Vector2(deltaX_N, 1-deltaY_N);
	}

	/********** TIME ************/
	public int ToSeconds(System.DateTime DT){
		// seconds in 1 year = 31,536,000
		// seconds in 1 day = 86,400
		// seconds in 1 hr = 3600
		// seconds in 1 min = 60

		var years_bw = DT.Year - 2013;
		return years_bw * 31536000 + DT.DayOfYear * 86400 + DT.Hour * 3600 + DT.Minute * 60 + DT.Second;
	}
	
	/// <summary>
	/// Counts how many items in each shop category the player can afford now. An orb upgrade's
	/// price sits at index i + 7 * level, so orb 2 at level 3 reads index 23, and orbs at level 5
	/// or higher are not counted. The last utility counts only while Wings_bought is false, and the
	/// last hearts price is never checked.
	/// </summary>
	public void update_counter ()
	{
		powerup_count = 0;
		Utility_count = 0;
		WorldUnlock_count =0;
		Costumes_count =0;
		Hearts_count =0;
		
		int i = 0;
		int total = 7;
		// powerup
		for(i=0; i<total;++i) if(CurrentOrbLevels[i] < 5 && Current_Currency >= (Shop_Script.PriceInCurrency_upgrades[(i+(total*CurrentOrbLevels[i]))])) ++powerup_count;  
		
		// utility
		for(i=0; i< (Shop_Script.PriceInCurrency_utility.Length - 1);++i) if(Current_Currency >= Shop_Script.PriceInCurrency_utility[i]) ++Utility_count;  
		if(Wings_bought == false && Current_Currency >= Shop_Script.PriceInCurrency_utility[Shop_Script.PriceInCurrency_utility.Length - 1]) ++Utility_count;
			
		// worldUnlock
		if(worldUnlockList[0]== false && Current_Currency >= Shop_Script.PriceInCurrency_Worlds[0]) ++WorldUnlock_count;
		if(worldUnlockList[1] == false && Current_Currency >= Shop_Script.PriceInCurrency_Worlds[1]) ++WorldUnlock_count;

		// costume
		for(i=0; i<Shop_Script.PriceInCurrency_costume.Length;++i) if(costumes_buy_list[i] == false && Current_Currency >= (Shop_Script.PriceInCurrency_costume[i])) ++Costumes_count;  
		
		// SugarRush
		for(i=0; i<(Shop_Script.PriceInCurrency_Hearts.Length-1);++i) if( Current_Currency >= Shop_Script.PriceInCurrency_Hearts[i] && HeartsUpdate <= 999 ) ++Hearts_count;
	}
	
	//********************** SP **********************//
	public void GetData() {
		GetAch();
		GetStats();
		GetStore();
		GetServerValues();

		Debug.Log ("Data Retrieved");
	}
	
	public void SaveData ()
	{
		SaveAch();
		SaveStats();
		SaveStore();
		SaveServerValues();

		Debug.Log ("Data Saved");
	}
	
	/// <summary>
	/// Stores the UTF-8 bytes as Base64 text, leaving an empty string empty. Decrypt reverses this
	/// exactly.
	/// </summary>
	public string Encrypt(string data){
		if(data == String.Empty) return String.Empty;
		
		var encodedBytes = System.Text.Encoding.UTF8.GetBytes(data); // Encoding into bytes
		var encodedString = Convert.ToBase64String(encodedBytes); // Encoding into string
		
		return encodedString;
	}
	
	/// <summary>
	/// Convert.FromBase64String throws FormatException on text that is not valid Base64.
	/// </summary>
	public string Decrypt(string data){
		if(data == String.Empty) return String.Empty;
		
		var decodedBytes = Convert.FromBase64String(data); // Decoding into bytes
		var decodedString = System.Text.Encoding.UTF8.GetString(decodedBytes); // Decoding into string
		
		return decodedString;
	}

	public String getGameVersion(){
		return gameVersion;
	}

	/// <summary>
	/// Field positions must match SaveStats. A current save splits into 21 pieces, 20 fields plus
	/// the empty piece after the final '|'. Any field that is not a number makes int.Parse throw.
	/// </summary>
	private void GetStats() {
		if(PlayerPrefs.HasKey("Stats")){
			string contents = Decrypt(PlayerPrefs.GetString("Stats"));
			
			string[] stats = contents.Split("|"[0]);
			
			Total_Score = int.Parse(stats[0]);
			Total_Mileage = int.Parse(stats[1]);
			Total_Currency = int.Parse(stats[2]);
			Total_Endless_Mileage = int.Parse(stats[3]);
	
			Highest_Score = int.Parse(stats[4]);
			Highest_Mileage = int.Parse(stats[5]);
			Highest_Currency = int.Parse(stats[6]);
			Total_Games = int.Parse(stats[7]);
			
			HeartsLeft = int.Parse(stats[8]);
			HeartCharge = int.Parse(stats[9]);
			
			
			MissionsUnlocked = int.Parse(stats[10]);
			WorldsUnlocked = int.Parse(stats[11]);
			
			Current_Currency = int.Parse(stats[12]);
			
			HeartsUpdate = HeartsLeft;
			
			// Only the exact text "True", as produced by bool concatenation in SaveStats, counts
			// as true.
			if (stats[13] == "True") SoundEnabled = true;
			else  SoundEnabled = false;
			
			if (stats[14] == "True") MusicEnabled = true;
			else  MusicEnabled = false;
			
			if (stats[15] == "True") ReviewOpen = true;
			else  ReviewOpen = false;
			
			if (stats[16] == "True") Wings_bought = true;
			else  Wings_bought = false;
			
			if (stats[17] == "True") Tut_Mode = true;
			else  Tut_Mode = false;
			
			// Older saves ended after the Tut_Mode field, so index 18 is either missing or the
			// empty piece after the last '|'. In that case the first world flag follows
			// WorldsUnlocked == 2 and the second is false.
			if(stats.Length > 18 && stats[18] != String.Empty){
				if (stats[18] == "True") worldUnlockList[0] = true;
				else  worldUnlockList[0] = false;
				
				print(stats[18]);
				
				if (stats[19] == "True") worldUnlockList[1] = true;
				else  worldUnlockList[1] = false;
			}
			else
			{
				if(WorldsUnlocked==2)  worldUnlockList[0] = true;
				else  worldUnlockList[0] = false;
				
				worldUnlockList[1] = false;
			}
		}
	}
	
	/// <summary>
	/// Concatenating a bool writes "True" or "False", which is what GetStats compares against.
	/// Every field, including the last, ends in '|'.
	/// </summary>
	private void SaveStats() {
		
		var val = String.Empty;
		
		val = val + Total_Score + "|";
		val = val + Total_Mileage + "|";
		val = val + Total_Currency + "|";

		val = val + Total_Endless_Mileage + "|";

		val = val + Highest_Score + "|";
		val = val + Highest_Mileage + "|";
		val = val + Highest_Currency + "|";

		val = val + Total_Games + "|";

		val = val + HeartsUpdate + "|";
		val = val + HeartCharge + "|";
		
		val = val + MissionsUnlocked+ "|";
		val = val + WorldsUnlocked + "|";
		
		val = val + Current_Currency+ "|";

		val = val + SoundEnabled + "|";
		val = val + MusicEnabled + "|";
		
		val = val + ReviewOpen + "|";
		
		val = val + Wings_bought+ "|";
		val = val + Tut_Mode + "|";
		
		val = val + worldUnlockList[0]+ "|";
		val = val + worldUnlockList[1]+ "|";
		
		PlayerPrefs.SetString("Stats", Encrypt(val));
		PlayerPrefs.Save();
	}

	/// <summary>
	/// Survival flags missing from a shorter save are treated as "False". The A and M loops stop at
	/// whichever is shorter, the saved list or the array. A piece other than "True" or "False"
	/// leaves the array entry as it was.
	/// </summary>
	private void GetAch(){
		string contents_S = String.Empty;
		string contents_A = String.Empty;
		string contents_M = String.Empty;
				
		int countOfAch = 0 ;
		int AchT = 0 ;
		
		countOfAch=0*Ach_Script.AchUnlockArray_S.Length;
		AchT = Ach_Script.AchUnlockArray_S.Length;
		
		if(PlayerPrefs.HasKey("Achievements_S")) {
			contents_S = Decrypt(PlayerPrefs.GetString("Achievements_S"));
			contents_A = Decrypt(PlayerPrefs.GetString("Achievements_A"));
			contents_M = Decrypt(PlayerPrefs.GetString("Achievements_M"));

			contents_M = Decrypt(PlayerPrefs.GetString("Achievements_M"));
			
			string[] after_split_S;
			after_split_S = new String[AchT];
			string[] stats_S = contents_S.Split("|"[0]);
			
			for(; countOfAch < AchT; ++countOfAch)
			{
			if(countOfAch < stats_S.Length) after_split_S[countOfAch] = stats_S[countOfAch];
			else after_split_S[countOfAch] = "False";
			}
			
			countOfAch=0*Ach_Script.AchUnlockArray_S.Length;
			AchT = Ach_Script.AchUnlockArray_S.Length;
			
			for(countOfAch = countOfAch+0; countOfAch < AchT; ++countOfAch) if(after_split_S[countOfAch] == "True") Ach_Script.AchUnlockArray_S[countOfAch] = true; else if(after_split_S[countOfAch] == "False")  Ach_Script.AchUnlockArray_S[countOfAch] = false;
			
			countOfAch=0*Ach_Script.AchUnlockArray_A.Length;
			AchT = Ach_Script.AchUnlockArray_A.Length;
			
			string[] Stats_A = contents_A.Split("|"[0]);
			for(countOfAch = countOfAch+0; countOfAch < AchT && countOfAch < Stats_A.Length; ++countOfAch) if(Stats_A[countOfAch] == "True") Ach_Script.AchUnlockArray_A[countOfAch] = true; else if(Stats_A[countOfAch] == "False")  Ach_Script.AchUnlockArray_A[countOfAch] = false;

			countOfAch=0*Ach_Script.AchUnlockArray_M.Length;
			AchT = Ach_Script.AchUnlockArray_M.Length;
			
			Stats_A = contents_M.Split("|"[0]);
			for(countOfAch = countOfAch+0; countOfAch < AchT && countOfAch < Stats_A.Length; ++countOfAch) if(Stats_A[countOfAch] == "True") Ach_Script.AchUnlockArray_M[countOfAch] = true; else if(Stats_A[countOfAch] == "False")  Ach_Script.AchUnlockArray_M[countOfAch] = false;

			if(PlayerPrefs.HasKey("Achievements_Stats")) {
				Stats_A = Decrypt(PlayerPrefs.GetString("Achievements_Stats")).Split("|"[0]);
				// After this loop countOfAch equals the array length, so the next two fields read
				// are the two extra counters written last by SaveAch.
				for(countOfAch = 0; countOfAch < Ach_Script.AchElementsDestroyerTotalsArray.Length; ++countOfAch) Ach_Script.AchElementsDestroyerTotalsArray[countOfAch] = int.Parse(Stats_A[countOfAch]);
				Ach_Script.TotalHeadStartsUsed = int.Parse(Stats_A[countOfAch]);
				Ach_Script.BoostUsed_3 = int.Parse(Stats_A[countOfAch + 1]);
			}
		}
		else SaveData();
	}
	
	/// <summary>
	/// Each achievement array is saved as True/False pieces ending in '|'. The counters go under a
	/// fourth key: the destroyer totals followed by two more values.
	/// </summary>
	private void SaveAch() {

		var val_S = String.Empty;
		var val_A = String.Empty;
		var val_M = String.Empty;
		var val_Stats = String.Empty;
		
		int countOfAch = 0;

		countOfAch = 0; //SURVIVAL
		for( countOfAch = 0; countOfAch < Ach_Script.AchUnlockArray_S.Length ; ++countOfAch) if(Ach_Script.AchUnlockArray_S[countOfAch] == true) val_S = val_S + "True" + "|"; else if(Ach_Script.AchUnlockArray_S[countOfAch] == false)  val_S = val_S + "False" + "|";
		
		countOfAch = 0; //ACHIEVEMENT
		for( countOfAch = 0; countOfAch < Ach_Script.AchUnlockArray_A.Length ; ++countOfAch) if(Ach_Script.AchUnlockArray_A[countOfAch] == true) val_A = val_A + "True" + "|"; else if(Ach_Script.AchUnlockArray_A[countOfAch] == false)  val_A = val_A + "False" + "|";

		countOfAch = 0; //MARATHON
		for( countOfAch = 0; countOfAch < Ach_Script.AchUnlockArray_M.Length ; ++countOfAch) if(Ach_Script.AchUnlockArray_M[countOfAch] == true) val_M = val_M + "True" + "|"; else if(Ach_Script.AchUnlockArray_M[countOfAch] == false)  val_M = val_M + "False" + "|";
		
		for( countOfAch = 0; countOfAch < Ach_Script.AchElementsDestroyerTotalsArray.Length ; ++countOfAch) val_Stats = val_Stats + Ach_Script.AchElementsDestroyerTotalsArray[countOfAch] + "|";
		val_Stats = val_Stats + Ach_Script.TotalHeadStartsUsed+ "|";
		val_Stats = val_Stats + Ach_Script.BoostUsed_3+ "|";
		
		PlayerPrefs.SetString("Achievements_S", Encrypt(val_S));
		PlayerPrefs.SetString("Achievements_A", Encrypt(val_A));
		PlayerPrefs.SetString("Achievements_M", Encrypt(val_M));

		PlayerPrefs.SetString("Achievements_Stats", Encrypt(val_Stats));
		PlayerPrefs.Save();
	}
	
	/// <summary>
	/// Store layout: version, Helmet, Chest_Plate, Chadi, 6 OTUI values, 7 orb levels, 16 costume
	/// flags, currency symbol, 6 prices, two flags and bodyTexture. That is 43 fields, so the split
	/// gives 44 pieces.
	/// </summary>
	private void SaveStore() {
		
		var val = String.Empty;
		val = gameVersion+"|";
		
		val = val + Helmet + "|";
		val = val + Chest_Plate + "|";
		val = val + Chadi + "|";
		
		int countOfAch = 0;
		for( countOfAch = 0; countOfAch < OTUI.Length ; ++countOfAch) val = val + OTUI[countOfAch] + "|";
		for( countOfAch = 0; countOfAch < CurrentOrbLevels.Length ; ++countOfAch) val = val + CurrentOrbLevels[countOfAch] + "|";
		for( countOfAch = 0; countOfAch < costumes_buy_list.Length ; ++countOfAch) if(costumes_buy_list[countOfAch] == true) val = val + "True" + "|"; else if(costumes_buy_list[countOfAch] == false) val = val + "False" + "|";
		
		val = val + Shop_Script.currencySymbols + "|";
		
		for( countOfAch = 0; countOfAch < Shop_Script.PriceInDollars.Length ; ++countOfAch) val = val + Shop_Script.PriceInDollars[countOfAch] + "|";	
		
		val = val + DreamMaker_Enabled+"|";
		
		val = val + armorBonusGiven+"|";
		
		val = val + bodyTexture+"|";
		
		PlayerPrefs.SetString("Store", Encrypt(val));
		PlayerPrefs.Save();
	}
	
	/// <summary>
	/// Index 0 (the version) is skipped. Reading then follows the SaveStore order with j as a
	/// running cursor.
	/// </summary>
	private void GetStore() {
		if(PlayerPrefs.HasKey("Store")) {
			string contents = Decrypt(PlayerPrefs.GetString("Store"));
			
			string[] stats = contents.Split("|"[0]);
			
			int j = 0;
			int i = 0;
			int countOfAch = 0 ;
			int countOfAch1 = 0 ;
			bool cinvert = false;
			
			// A 40-piece save is the older layout with 13 costume flags and no bodyTexture: 1 + 3
			// + 6 + 7 + 13 + 1 + 6 + 2 = 39 fields plus the trailing empty piece.
			if(stats.Length == 40) cinvert = true;
			
			j = j+1;
			Helmet = int.Parse(stats[j]);
			j = j+1;
			Chest_Plate = int.Parse(stats[j]);
			j = j+1;
			Chadi = int.Parse(stats[j]);
			
			j = j+1;
			
			countOfAch = j;
			countOfAch1 = 0;
			for( j = countOfAch; j < (countOfAch + OTUI.Length ); ++j) {OTUI[countOfAch1] = int.Parse(stats[j]); ++countOfAch1;}
			
			countOfAch1 = 0;
			countOfAch = j;
			for( j = countOfAch; j < (countOfAch + CurrentOrbLevels.Length ); ++j) {CurrentOrbLevels[countOfAch1] = int.Parse(stats[j]); ++countOfAch1;}

			countOfAch1 = 0;
			countOfAch = j;
			
			if(cinvert){
				// Reads 13 costume flags and sets the remaining three to false.
				for(j = countOfAch; j < (countOfAch + costumes_buy_list.Length-3 ); ++j) {if(stats[j] == "True") costumes_buy_list[countOfAch1] = true; else if(stats[j] == "False") costumes_buy_list[countOfAch1] = false; ++countOfAch1; }
				
				costumes_buy_list[countOfAch1]=false;
				costumes_buy_list[countOfAch1+1]=false;
				costumes_buy_list[countOfAch1+2]=false;
			}
			else
			{
				for(j = countOfAch; j < (countOfAch + costumes_buy_list.Length ); ++j) {if(stats[j] == "True") costumes_buy_list[countOfAch1] = true; else if(stats[j] == "False") costumes_buy_list[countOfAch1] = false; ++countOfAch1; }
			}
			
			Shop_Script.currencySymbols = stats[j];
			j = j+1;
			
			for( i = 0; i < Shop_Script.PriceInDollars.Length ; ++i) {
				Shop_Script.PriceInDollars[i] = stats[j]; ++j;
			}

			if(stats[j] == "True") DreamMaker_Enabled = true; else if(stats[j] == "False") DreamMaker_Enabled = false;
			j = j+1;
			
			if(stats[j] == "True") armorBonusGiven = true; else if(stats[j] == "False") armorBonusGiven = false;
			j = j+1;
			
			// For the older layout, bodyTexture is reset and Chest_Plate and Chadi are each
			// advanced by one, wrapping 4 to 0. So 1 becomes 2 and 3 becomes 0.
			if(cinvert){
				bodyTexture = 0;
				++Chest_Plate;
				if(Chest_Plate == 4) Chest_Plate = 0;			
				++Chadi;
				if(Chadi == 4) Chadi = 0;
			}
			else
			{
				bodyTexture = int.Parse(stats[j]);
			}
		}
	}
	
	/// <summary>
	/// Three integers in a fixed order: HeartsTimerStartLimit, TimeReward, HeartsChargeTime.
	/// GetServerValues reads them back in the same order.
	/// </summary>
	private void SaveServerValues(){
		var val = String.Empty;
		val = HeartsTimerStartLimit + "|";
		val = val + TimeReward + "|";
		val = val + HeartsChargeTime + "|";
		
		PlayerPrefs.SetString("ServerValues", Encrypt(val));
		PlayerPrefs.Save();
	}
	
	private void GetServerValues(){
		if(PlayerPrefs.HasKey("ServerValues")) {
			string contents = Decrypt(PlayerPrefs.GetString("ServerValues"));
			
			string[] stats = contents.Split("|"[0]);
			
			int j =0;
			HeartsTimerStartLimit = int.Parse(stats[j]);
			j = j+1;
			TimeReward = int.Parse(stats[j]);
			j = j+1;
			HeartsChargeTime = int.Parse(stats[j]);
		}
	}
	
	void UpdateVariablesFromServer(){
	}
}
