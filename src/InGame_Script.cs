using System;
using UnityEngine;

[Serializable]
public class InGame_Script : MonoBehaviour
{
	/// <summary>
	/// Set only by SetupDeathMenu. Once it is true, LateUpdate returns at its first check, so the
	/// run-start logic, the lives check and the pause key all stop while the end-of-run menus play.
	/// </summary>
	private bool GameOver;
	/// <summary>
	/// Start sets this true, and LateUpdate flips it to false when the start text is cleared.
	/// MakeGamePause and SetupDeathMenu set it again, and pause state 5 clears it when the pause
	/// menu has fully closed.
	/// </summary>
	public static bool GamePaused;
	private Controller_Script Controller_Script_H;
	private GUIText GO_Text;
	/// <summary>
	/// SetChildGroups needs CurrentPatch and NextPatch set beforehand. It fills the checkpoint,
	/// obstacle and pit-cover group fields below from their children.
	/// </summary>
	public static GameObject CurrentPatch;
	public static GameObject NextPatch;
	public static GameObject CPs_Group;
	public static GameObject NextCPs_Group;
	public static GameObject Obstacles_Group;
	public static GameObject NextObstacles_Group;
	public static GameObject Pit_Covers_Group;
	/// <summary>
	/// Holds the world positions of the Pit_Collider children of the current obstacles group;
	/// Next_PC_Positions holds those of the next patch. Both are rebuilt on each SetChildGroups
	/// call and sized to the number of matches.
	/// </summary>
	public static Vector3[] PC_Positions;
	public static Vector3[] Next_PC_Positions;
	/// <summary>
	/// When true, SetChildGroups leaves the pit covers at z 0 rather than pushing them to z 10000.
	/// Start resets it to false on every load.
	/// </summary>
	public static bool GodMode;
	public static bool PitFallingStart;
	public static bool DeathByCollision;
	private Transform PM_T;
	private Transform PM_BG_Group_T;
	private Transform PM_Elements_T;
	/// <summary>
	/// PM_Buttons_T and PM_Buttons_S are parallel arrays of PM_Num_Buttons (12) entries. The S
	/// array holds each element's rest localPosition, captured in Start and later shifted for
	/// layout. Writing a y of 10000 or 1000 into an entry keeps that element off the visible menu
	/// when the menu grows in.
	/// </summary>
	private Transform[] PM_Buttons_T;
	private Vector3[] PM_Buttons_S;
	/// <summary>
	/// This is the point the grow animation radiates from. GetOutPos pushes each rest position 300
	/// units away from it along the line from this centre.
	/// </summary>
	private Vector3 PM_Group_Center;
	private int PM_Num_Buttons;
	private Material PM_BG_Mat;
	/// <summary>
	/// The index order is 0 resume, 1 new game, 2 exit. Get_PM_Clicks hit-tests in this order and
	/// passes the matching index to PM_ProcessClicks.
	/// </summary>
	private Transform[] PM_Clickables = new Transform[3];
	/// <summary>
	/// Each entry is a pair of divisors of Screen.height that gives the hit box for the clickable
	/// with the same index. For example, on a 640-pixel-high screen, entry 0 of (2.5, 4.5) gives a
	/// box 256 by about 142 pixels. Start replaces this array with four entries, although only the
	/// first three are read.
	/// </summary>
	private Vector2[] PM_BSizes = new Vector2[4];
	private Transform PM_Click_Visual_T;
	/// <summary>
	/// A value of -1 means no pause button is being held. Otherwise it is the index chosen on the
	/// frame the press began.
	/// </summary>
	private int PM_Clicked_Index = -1;
	/// <summary>
	/// This is shared by all three click readers. It stays false from the first pressed frame until
	/// release, so a press that starts off a button cannot pick one up by sliding onto it.
	/// </summary>
	private bool MouseReleased = true;
	/// <summary>
	/// This is the Time.timeScale used while any menu is up. Menu animations multiply
	/// Time.deltaTime or Time.time differences by a rate and divide by this value, which turns
	/// scaled time back into real time. At 0.01 and 60 fps, deltaTime of about 0.000167 divided by
	/// 0.01 gives about 0.0167, the real frame time.
	/// </summary>
	public static float MenuSpeedFactor = 0.01f;
	public static bool SoundEnabled = true;
	/// <summary>
	/// Start copies the seven slots from the controller. Story gating then zeroes or clamps slots 0
	/// to 2, tutorial mode sets slot 4 to 4, and UpdateLives writes slot 3.
	/// </summary>
	public static int[] CurrentOrbLevels = new int[7];
	/// <summary>
	/// The pause machine run by Update has these states: 0 idle; 1 set up (set by MakeGamePause); 2
	/// background shrinks in while buttons grow; 3 interactive; 4 close requested by the resume
	/// button; 5 background grows out and play resumes.
	/// </summary>
	public static int PauseStatus;
	private Transform PM_Cam_Group_T;
	/// <summary>
	/// Set by ShrinkNewButtons(0) once the buttons have reached their rests. Pause state 2 needs
	/// both this flag and the background scale check before it advances.
	/// </summary>
	private bool PM_GrowComplete;
	/// <summary>
	/// These three text meshes all show Game_Controller_Script.HeartsLeft. UpdateHeartsText
	/// rewrites them together.
	/// </summary>
	private TextMesh PM_HeartsLeft_TM;
	private TextMesh DM_HeartsLeft_1_TM;
	private TextMesh DM_HeartsLeft_2_TM;
	public Material PM_Title_Mid_Story;
	public Material PM_Title_Left_Story;
	public Material PM_Title_Right_Story;
	private Transform DM_T;
	private Transform DM_Post_Group_T;
	private TextMesh DM_Post_Text;
	private Transform DM_Elements_T;
	/// <summary>
	/// DM_Buttons_T and DM_Buttons_S are parallel arrays of DM_Num_Buttons (17) entries, holding
	/// transforms and their rest localPositions. Entries 8 and 9 (glow rays and success title) are
	/// left out of several loops because the story fade code places them itself.
	/// </summary>
	private Transform[] DM_Buttons_T;
	private Vector3[] DM_Buttons_S;
	private Vector3 DM_Group_Center;
	private int DM_Num_Buttons;
	public Material DM_BG_Top_mat;
	public Material DM_BG_Bottom_mat;
	public Material DM_MissionFailed_BG_mat;
	/// <summary>
	/// The fixed order matters. Indices 0 to 12 are read by Get_DM_Clicks and 13 to 14 by
	/// Get_DMPostClicks. Each index also selects the hit box in DM_BSizes and the branch in
	/// DM_ProcessClicks.
	/// </summary>
	private Transform[] DM_Clickables = new Transform[15];
	private Vector2[] DM_BSizes = new Vector2[15];
	/// <summary>
	/// These are the rest positions used when the end-of-run menu grows in. SetupDeathMenu shifts
	/// their y by 10000 or sets y to 10000 to choose which buttons a menu type shows.
	/// </summary>
	private Vector3[] DM_Clickables_S;
	/// <summary>
	/// Both DM_Clicked_Index and DM_Clicked_Post_Index use -1 for "no button held". They follow the
	/// same press, drag and release pattern as PM_Clicked_Index.
	/// </summary>
	private int DM_Clicked_Index = -1;
	private int DM_Clicked_Post_Index = -1;
	/// <summary>
	/// Cast to int, this indexes Failed_Text, which has seven entries in Start. The value is read
	/// when the end-of-run menu is built in death state 1.
	/// </summary>
	public static TypesOfFail Failed_Type = TypesOfFail.normal;
	/// <summary>
	/// The end-of-run machine has these states: 0 idle; 1 set up; 2 fade in and grow; 3 take one
	/// heart in story mode; 4 interactive; 5 leave for the share panel.
	/// </summary>
	private int DeathStatus;
	/// <summary>
	/// The objective tally machine has these states: 0 idle; 1 clone one row per objective; 2 fade
	/// in; 3 slide the list in; 4 count rows into the multiplier and currency; 5 commit after a
	/// pause and open the results menu.
	/// </summary>
	private int TrophyStatus;
	/// <summary>
	/// The share panel machine has these states: 1 set up; 2 grow; 3 clicks; 4 rebuild the
	/// end-of-run menu and move to -1. A value of -1 marks a return from the panel, which skips the
	/// background fade in death states 1 and 2.
	/// </summary>
	private int PostStatus;
	/// <summary>
	/// A value of -1 means no heart refill animation is running. States 0 to 3 are stepped by
	/// updateHearts, and the last state writes HeartsUpdate into HeartsLeft.
	/// </summary>
	private int HeartStatus = -1;
	/// <summary>
	/// A value of -1 means idle. Death state 3 sets it to 0 when a story death has left HeartsLeft
	/// above HeartsUpdate, then steps it 1 and 2 before returning to -1.
	/// </summary>
	private int HeartMinusStatus = -1;
	/// <summary>
	/// The alpha lerps toward 1.1 rather than 1 so that the "greater than 1" completion test in
	/// death and trophy state 2 can be met in finite time.
	/// </summary>
	private float DM_BG_Alpha;
	private Transform DM_Cam_Group_T;
	private bool DM_GrowComplete;
	private Camera HUD_Cam;
	/// <summary>
	/// This holds the last tilt applied by GetGyroRot, wrapped into -180 to 180. Lerping from it
	/// stays on the short arc instead of sweeping through 360 degrees.
	/// </summary>
	private Vector3 Cam_Group_Previous_Rot;
	public static int Level_Score;
	/// <summary>
	/// This picks which group GetGyroRot tilts: 0 the pause elements, 1 the end-of-run elements, 2
	/// the share panel.
	/// </summary>
	private int PauseOrDeathFlag;
	private Game_Controller_Script Game_Controller_Script_H;
	private Ach_Script Ach_Script_H;
	private Missions_Script Missions_Script_H;
	public GameObject InGame_Music_Prefab_H;
	public static bool MouseBasedControls = true;
	/// <summary>
	/// Start sets this true when an object named "Controller" exists, and this class never sets it
	/// false. Many branches read settings, achievements and saves through the controller only when
	/// it is true.
	/// </summary>
	public static bool LoadedFromMenu;
	/// <summary>
	/// The sine argument shared by every timed animation here: ShrinkNewButtons, the fade entry,
	/// the heart loss and heart refill. Animations that run in the same frame overwrite each
	/// other's value.
	/// </summary>
	private float Curr_Lerp_ISin_Val;
	private float Curr_Lerp_Val;
	/// <summary>
	/// This is the Time.time at which the current menu grow started. ShrinkNewButtons measures
	/// elapsed time from it.
	/// </summary>
	private float StartTime;
	/// <summary>
	/// The sine argument of ShrinkNewButtons grows by this many units per real second. Since 1.56
	/// is roughly a quarter turn, a grow lasts about 0.52 real seconds.
	/// </summary>
	private float M_Move_Speed = 3.0f;
	public bool STM_Flag;
	private GameObject Stats_Menu_H;
	public GameObject Stats_Menu;
	/// <summary>
	/// After the first instantiation, DisplayStatsMenu reactivates the same stats menu object
	/// instead of creating another.
	/// </summary>
	private bool STM_Instantiated_Flag;
	public GameObject ShopPromo_Menu;
	public bool SPM_Flag;
	private GameObject Hearts_Menu_H;
	public GameObject Hearts_Menu;
	public bool HM_Flag;
	private GameObject Review_Menu_H;
	public GameObject Review_Menu;
	public bool RM_Flag;
	public GameObject Shop_Menu;
	public GameObject Shop_Prefab;
	public bool SM_Flag;
	public GameObject Confirmation_Menu;
	public bool CM_Flag;
	private SoundManager_Script SM_Script_H;
	public static bool Tut_Mode;
	private string textFieldString = "Let's run and catch your dreams";
	public static bool Story_Mode;
	/// <summary>
	/// This is the Time.timeScale restored when play resumes. LateUpdate writes it each unpaused
	/// frame, and the retry, exit and store clicks reset it to 1.
	/// </summary>
	public static float InGameTimeScale = 1.0f;
	/// <summary>
	/// LateUpdate opens the end-of-run menu only when lives reach zero and this flag is true. Start
	/// clears it.
	/// </summary>
	public static bool okToDie;
	public static bool Starting_Story_Ended;
	public static bool Ipad;
	public static bool iphone5;
	private MusicManager_Script MusicManager_Script_H;
	private string[] Failed_Text;
	public int Curr_World = 1;
	public static bool WebBuild;
	/// <summary>
	/// While false, Get_PM_Clicks and Get_DM_Clicks ignore input. The clicks that load another
	/// scene set it false.
	/// </summary>
	private bool ClickingEnabled = true;
	public GameObject HUD_DreamMaker_Group_H;
	public int CurrentMenuType = 1;
	/// <summary>
	/// Ach_Item_done is the index of the tally row being counted. Tro_Item_Group_Y is the list
	/// group's y, captured just before a row finishes, and the list scrolls one row (23 units)
	/// above it.
	/// </summary>
	private int Ach_Item_done;
	private float Tro_Item_Group_Y;
	/// <summary>
	/// This is the number of tally rows: the objectives completed this game, or 2 when the scene
	/// runs without the controller.
	/// </summary>
	private int Ach_Num;
	private float moveTime;
	/// <summary>
	/// These are the running totals shown while objectives are tallied. SetupDeathMenu seeds them
	/// from the controller and the run's currency, and trophy state 5 commits the currency total.
	/// </summary>
	private int PreviousMultiplier = 1;
	private int PreviousCurrentCurrency;
	/// <summary>
	/// This ensures Update_DM_Numbers(0) is called only on the first entry into death state 1. A
	/// rebuild after the share panel leaves the numbers as they are.
	/// </summary>
	private bool DM_Numbers_Set;
	/// <summary>
	/// Records which share button opened the panel: 0 for the TW button, 1 for the FB button.
	/// </summary>
	private int post;
	private bool once = true;
	public Material Heart_mat;
	/// <summary>
	/// This is the current frame of the heart sprite sheet during refill state 2. It plays from 35
	/// up to 64 and is then reset to 35.
	/// </summary>
	private float heartFrame = 35;
	
	/// <summary>
	/// Start resets the statics that persist between loads, pulls settings from the controller or
	/// uses standalone defaults, and finds and caches every HUD and menu transform. It finishes by
	/// capturing the layout bases and applying the aspect-ratio adjustment. The scene must contain
	/// Ball, Sound_Manager, GameOver_Text, HUD_Camera and the HUD_Main_Group hierarchy, because
	/// each Find result is dereferenced without a check.
	/// </summary>
	public virtual void Start()
	{
		GodMode = false;
		PitFallingStart = false;
		DeathByCollision = false;
		PauseStatus = 0;
		okToDie = false;
		Starting_Story_Ended = false;
		InGameTimeScale = 1.0f;
		ResetInGameVariables();
		// These two flags live on another script and would otherwise carry their values over from
		// the previous load.
		Current_Hearts_Script.DestroyIt = false;
		Current_Hearts_Script.ChangeIt = false;
		MouseBasedControls = true;
		WebBuild = false;
		int i;
		i = 0;
		// The order of these texts must match the integer values of TypesOfFail, because death
		// state 1 indexes this array with the cast value of Failed_Type.
		Failed_Text = new string[7];
		Failed_Text[0] = "Your armor ran out of energy";
		Failed_Text[1] = "You couldn`t reach in time";
		Failed_Text[2] = "You were spotted. Came too close to SparQ";
		Failed_Text[3] = "Your opponent got away";
		Failed_Text[4] = "The Crystal eroded";
		Failed_Text[5] = "You died in pit";
		Failed_Text[6] = "Lotch collected the crystal before you.";
		Failed_Type = TypesOfFail.normal;
		Controller_Script.Current_Mileage = 0;
		// The presence of this object decides LoadedFromMenu. That in turn decides whether the
		// controller, achievement and music components below are fetched at all.
		if (GameObject.Find("Controller"))
		{
			LoadedFromMenu = true;
		}
		if (Story_Mode)
		{
			Controller_Script.start_boost = false;
		}
		// This is the default for a scene run without the controller. The LoadedFromMenu branch
		// below resets it to 0 for endless and 100 for story.
		Controller_Script.run_increment = 100.0f;
		Controller_Script_H = (Controller_Script)GetComponent(typeof(Controller_Script));
		Missions_Script_H = (Missions_Script)GameObject.Find("Ball").GetComponent(typeof(Missions_Script));
		if (LoadedFromMenu)
		{
			// These copy the controller's static settings into this class's statics, so other
			// in-game scripts read them from here.
			MouseBasedControls = Game_Controller_Script.MouseBasedControls;
			WebBuild = Game_Controller_Script.WebBuild;
			Ipad = Game_Controller_Script.Ipad;
			iphone5 = Game_Controller_Script.IPhone5;
			Game_Controller_Script_H = (Game_Controller_Script)GameObject.Find("Controller").GetComponent(typeof(Game_Controller_Script));
			Ach_Script_H = (Ach_Script)GameObject.Find("Controller").GetComponent(typeof(Ach_Script));
			MusicManager_Script_H = (MusicManager_Script)GameObject.Find("MusicManager").GetComponent(typeof(MusicManager_Script));
			i = 0;
			for (; i < 7; i++)
			{
				CurrentOrbLevels[i] = Game_Controller_Script.CurrentOrbLevels[i];
			}
			// Tutorial mode carries over only in world 1. In any other world it is forced off.
			if (Ach_Script.Curr_World == 1)
			{
				Tut_Mode = Game_Controller_Script.Tut_Mode;
			}
			else
			{
				Tut_Mode = false;
			}
			Story_Mode = Game_Controller_Script.Story_Mode;
			// These are the endless-mode defaults. The story block below overrides the boost and
			// run increment.
			Controller_Script.start_boost = true;
			Controller_Script.BoostUnavailable = false;
			Controller_Script.run_increment = 0;
			if (Story_Mode)
			{
				Controller_Script.run_increment = 100.0f;
				Controller_Script.start_boost = false;
				// Story gating by mission and world. In world 1 the boost is unavailable before
				// mission 3, orb 1 is off before mission 5 and orb 0 before mission 10. Orb 2 and
				// the wings are off throughout world 1 and, in world 2, before missions 3 and 6.
				// Once an orb is unlocked its level is clamped to 1 to 5, so it is at least 1. For
				// example, world 2 mission 4 gives orb 2 a level of at least 1 with the wings
				// still disabled.
				if ((Missions_Script.CurrentMission_CW < 3) && (Missions_Script.Curr_World == 1))
				{
					Controller_Script.BoostUnavailable = true;
				}
				if (((Missions_Script.CurrentMission_CW < 5) && (Missions_Script.Curr_World == 1)))
				{
					CurrentOrbLevels[1] = 0;
				}
				else
				{
					CurrentOrbLevels[1] = Mathf.Clamp(CurrentOrbLevels[1], 1, 5);
				}
				if (((Missions_Script.CurrentMission_CW < 10) && (Missions_Script.Curr_World == 1)))
				{
					CurrentOrbLevels[0] = 0;
				}
				else
				{
					CurrentOrbLevels[0] = Mathf.Clamp(CurrentOrbLevels[0], 1, 5);
				}
				if ((((Missions_Script.CurrentMission_CW < 3) && (Missions_Script.Curr_World == 2)) || (Missions_Script.Curr_World == 1)))
				{
					CurrentOrbLevels[2] = 0;
				}
				else
				{
					CurrentOrbLevels[2] = Mathf.Clamp(CurrentOrbLevels[2], 1, 5);
				}
				if ((((Missions_Script.CurrentMission_CW < 6) && (Missions_Script.Curr_World == 2)) || (Missions_Script.Curr_World == 1)))
				{
					Controller_Script.Wings_Enabled = false;
				}
				else
				{
					Controller_Script.Wings_Enabled = true;
				}
			}
			else
			{
				// Outside story mode, the wings follow the purchase flag kept by the controller.
				Controller_Script.Wings_Enabled = Game_Controller_Script.Wings_bought;
			}
		}
		else
		{
			// These are the standalone defaults, used when the scene starts without the
			// controller: orbs 0 to 2 off, orbs 3 to 6 at level 1, a 10-second heart charge and
			// the wings on.
			CurrentOrbLevels = new int[]
			{
				0,
				0,
				0,
				1,
				1,
				1,
				1
			};
			Ipad = false;
			iphone5 = false;
			Game_Controller_Script.HeartsChargeTime = 10;
			Controller_Script.Wings_Enabled = true;
		}
		if (Game_Controller_Script.DreamMaker_Enabled)
		{
			Instantiate_DreamMaker_Group_H();
		}
		// Tutorial mode runs after the branches above, so its boost and orb 4 settings override
		// them.
		if (Tut_Mode)
		{
			Controller_Script.start_boost = false;
			CurrentOrbLevels[4] = 4;
		}
		SM_Script_H = (SoundManager_Script)GameObject.Find("Sound_Manager").GetComponent(typeof(SoundManager_Script));
		Elements_Generator_Script.MaxDifficulty = 100;
		GameOver = false;
		// The game stays paused from here until LateUpdate clears the start text on the first
		// frame the loading screen reports status 0.
		GamePaused = true;
		GO_Text = (GUIText)GameObject.Find("GameOver_Text").GetComponent(typeof(GUIText));
		Transform world;
		// In endless mode the start text doubles as the trigger LateUpdate compares against, so
		// the two strings must match exactly. In story mode the cave is lifted and destroyed now,
		// and the text is blanked below.
		if (!(Story_Mode))
		{
			GO_Text.text = "click\nto\nstart";
		}
		else
		{
			world = GameObject.Find("World_Select_Cave").transform;
			world.localPosition =
			new Vector3(world.localPosition.x, 10000, world.localPosition.z);
			UnityEngine.Object.Destroy(world.gameObject);
		}
		if (Story_Mode)
		{
			GO_Text.text = " ";
		}
		PM_T = GameObject.Find("HUD_Main_Group/PauseMenu").transform;
		PM_BG_Group_T = GameObject.Find("HUD_Main_Group/PauseMenu/PM_BG_Plane_Group").transform;
		PM_Elements_T = GameObject.Find("HUD_Main_Group/PauseMenu/PM_Elements").transform;
		// Pause states 1, 2 and 5 recolour this material each frame to fade the background.
		PM_BG_Mat = PM_BG_Group_T.Find("PM_BG_Plane/PM_BG_Plane/pauseBG").renderer.material;
		PM_Clickables[0] = PM_Elements_T.Find("PM_Resume");
		PM_Clickables[1] = PM_Elements_T.Find("PM_Newgame");
		PM_Clickables[2] = PM_Elements_T.Find("PM_Exit");
		PM_Click_Visual_T = PM_Elements_T.Find("PM_Click_Visual");
		PM_BSizes = new Vector2[]{new Vector2(2.5f, 4.5f), new Vector2(4.0f, 5.5f), new Vector2(2.5f, 6), new Vector2(6, 6)};
		// Menus are hidden by moving them 10000 units along x, and shown by setting x back to 0.
		PM_T.localPosition =
		new Vector3(10000, PM_T.localPosition.y, PM_T.localPosition.z);
		PM_Num_Buttons = 12;
		PM_Buttons_T = new Transform[PM_Num_Buttons];
		PM_Buttons_S = new Vector3[PM_Num_Buttons];
		PM_Buttons_T[0] = PM_Elements_T.Find("PM_Click_Visual");
		PM_Buttons_T[1] = PM_Elements_T.Find("PM_Currency_Group");
		PM_Buttons_T[2] = PM_Elements_T.Find("PM_Exit");
		PM_Buttons_T[3] = PM_Elements_T.Find("PM_Mileage_Group");
		PM_Buttons_T[4] = PM_Elements_T.Find("PM_Newgame");
		PM_Buttons_T[5] = PM_Elements_T.Find("PM_Resume");
		PM_Buttons_T[6] = PM_Elements_T.Find("PM_Score_Group");
		PM_Buttons_T[7] = PM_Elements_T.Find("PM_Title");
		PM_Buttons_T[8] = PM_Elements_T.Find("PM_CO");
		PM_Buttons_T[9] = PM_Elements_T.Find("PM_Hearts_Group");
		PM_Buttons_T[10] = PM_Elements_T.Find("PM_HeartsLeft");
		PM_Buttons_T[11] = PM_Elements_T.Find("PM_Hearts_Group/PM_Heart");
		// The rest positions are read from the scene before any device or aspect adjustment. Later
		// code adjusts these stored values rather than the transforms.
		i = 0;
		for (; i < PM_Num_Buttons; i++)
		{
			PM_Buttons_S[i] = PM_Buttons_T[i].localPosition;
		}
		PM_Group_Center = PM_Elements_T.Find("PM_GroupCenter").localPosition;
		PM_Click_Visual_T.localPosition =
		new Vector3(10000, PM_Click_Visual_T.localPosition.y, PM_Click_Visual_T.localPosition.z);
		// This is the same transform as PM_Elements_T. GetGyroRot tilts it while the pause menu is
		// open, and the hearts menu can be parented under it.
		PM_Cam_Group_T = GameObject.Find("HUD_Main_Group/PauseMenu/PM_Elements").transform;
		PM_HeartsLeft_TM = (TextMesh)PM_Buttons_T[10].GetComponent(typeof(TextMesh));
		DM_T = GameObject.Find("HUD_Main_Group/DeathMenu").transform;
		DM_Post_Text = (TextMesh)GameObject.Find("HUD_Main_Group/DeathMenu/DM_Post_Group/DM_Post_Text").GetComponent(typeof(TextMesh));
		DM_Post_Group_T = GameObject.Find("HUD_Main_Group/DeathMenu/DM_Post_Group").transform;
		DM_Elements_T = GameObject.Find("HUD_Main_Group/DeathMenu/DM_Elements").transform;
		DM_Clickables[0] = DM_Elements_T.Find("DM_Newgame");
		DM_Clickables[1] = DM_Elements_T.Find("DM_Exit");
		DM_Clickables[2] = DM_Elements_T.Find("DM_Stats");
		DM_Clickables[3] = DM_Elements_T.Find("DM_Store");
		DM_Clickables[4] = DM_Elements_T.Find("DM_TW");
		DM_Clickables[5] = DM_Elements_T.Find("DM_FB");
		DM_Clickables[6] = DM_Elements_T.Find("DM_GC");
		DM_Clickables[7] = DM_Elements_T.Find("DM_Success_Hearts_Group");
		DM_Clickables[8] = DM_Elements_T.Find("DM_Success_HeartsLeft");
		DM_Clickables[9] = DM_Elements_T.Find("DM_Failed_Hearts_Group");
		DM_Clickables[10] = DM_Elements_T.Find("DM_Failed_HeartsLeft");
		DM_Clickables[11] = DM_Elements_T.Find("DM_Chapters");
		DM_Clickables[12] = DM_Elements_T.Find("DM_Next");
		DM_Clickables[13] = DM_Post_Group_T.Find("DM_Post");
		DM_Clickables[14] = DM_Post_Group_T.Find("DM_Post_Cancel");
		// The three social buttons are raised to y 1000 before their rest positions are captured,
		// so they stay off the menu unless SetupDeathMenu shifts their rest y back down.
		DM_Clickables[4].localPosition =
		new Vector3(DM_Clickables[4].localPosition.x, 1000, DM_Clickables[4].localPosition.z);
		DM_Clickables[5].localPosition =
		new Vector3(DM_Clickables[5].localPosition.x, 1000, DM_Clickables[5].localPosition.z);
		DM_Clickables[6].localPosition =
		new Vector3(DM_Clickables[6].localPosition.x, 1000, DM_Clickables[6].localPosition.z);
		DM_Clickables_S = new Vector3[DM_Clickables.Length];
		i = 0;
		for (; i < DM_Clickables.Length; i++)
		{
			DM_Clickables_S[i] = DM_Clickables[i].localPosition;
		}
		// There are fifteen hit-box divisor pairs, one for each entry of DM_Clickables. The larger
		// divisors for indices 4 to 10 give smaller boxes.
		DM_BSizes = new Vector2[]{new Vector2(3, 6), new Vector2(3, 6), new Vector2(3, 6), new Vector2(3, 6), new Vector2(10, 10), new Vector2(10, 10), new Vector2(10, 10), new Vector2(8, 8), new Vector2(8, 8), new Vector2(8, 8), new Vector2(8, 8), new Vector2(3, 6), new Vector2(3, 6), new Vector2(3, 6), new Vector2(3, 6)};
		DM_T.localPosition =
		new Vector3(10000, DM_T.localPosition.y, DM_T.localPosition.z);
		DM_Num_Buttons = 17;
		DM_Buttons_T = new Transform[DM_Num_Buttons];
		DM_Buttons_S = new Vector3[DM_Num_Buttons];
		DM_Buttons_T[0] = DM_Elements_T.Find("DM_Currency_Group");
		DM_Buttons_T[1] = DM_Elements_T.Find("DM_Mileage_Group");
		DM_Buttons_T[2] = DM_Elements_T.Find("DM_Score_Group");
		DM_Buttons_T[3] = DM_Elements_T.Find("DM_CO_Group");
		DM_Buttons_T[4] = DM_Elements_T.Find("DM_Multiplier_Group");
		DM_Buttons_T[5] = DM_Elements_T.Find("DM_Objective_Title");
		DM_Buttons_T[6] = DM_Elements_T.Find("DM_MissionFailed_BG");
		DM_Buttons_T[7] = DM_Elements_T.Find("DM_Success_Glow_Group");
		DM_Buttons_T[8] = DM_Elements_T.Find("DM_Success_Glow_Rays_Group");
		DM_Buttons_T[9] = DM_Elements_T.Find("DM_Title_Success");
		DM_Buttons_T[10] = DM_Elements_T.Find("DM_Title_Gameover");
		DM_Buttons_T[11] = DM_Post_Group_T.Find("DM_Post");
		DM_Buttons_T[12] = DM_Post_Group_T.Find("DM_Post_Cancel");
		DM_Buttons_T[13] = DM_Post_Group_T.Find("DM_Post_BG");
		DM_Buttons_T[14] = DM_Post_Group_T.Find("DM_Post_Text");
		DM_Buttons_T[15] = GameObject.Find("HUD_Main_Group/DeathMenu/DM_Trophy_Group/DM_Ach_Screen").transform;
		DM_Buttons_T[16] = DM_Post_Group_T.Find("DM_Post_Title");
		// Rest positions are captured after all the Finds. Entry 15 is the achievement list group,
		// which the tally slides and scrolls.
		i = 0;
		for (; i < DM_Num_Buttons; i++)
		{
			DM_Buttons_S[i] = DM_Buttons_T[i].localPosition;
		}
		DM_Group_Center = DM_Elements_T.Find("DM_GroupCenter").localPosition;
		DeathStatus = 0;
		TrophyStatus = 0;
		DM_Cam_Group_T = GameObject.Find("HUD_Main_Group/DeathMenu/DM_Elements").transform;
		DM_HeartsLeft_1_TM = (TextMesh)DM_Clickables[8].GetComponent(typeof(TextMesh));
		DM_HeartsLeft_2_TM = (TextMesh)DM_Clickables[10].GetComponent(typeof(TextMesh));
		HUD_Cam = GameObject.Find("HUD_Camera").camera;
		Cam_Group_Previous_Rot = new Vector3(0, 0, 0);
		SoundEnabled = Game_Controller_Script.SoundEnabled;
		// Story mode swaps the Story and Endless variants of the pause and end-of-run buttons by
		// moving one to y 0 and the other to y 10000, relabels the stat titles and puts the story
		// materials on the pause title.
		if (Story_Mode)
		{
			PM_Buttons_T[4].Find("Story").localPosition =
			new Vector3(PM_Buttons_T[4].Find("Story").localPosition.x, 0, PM_Buttons_T[4].Find("Story").localPosition.z);
			PM_Buttons_T[4].Find("Endless").localPosition =
			new Vector3(PM_Buttons_T[4].Find("Endless").localPosition.x, 10000, PM_Buttons_T[4].Find("Endless").localPosition.z);
			PM_Buttons_T[5].Find("Story").localPosition =
			new Vector3(PM_Buttons_T[5].Find("Story").localPosition.x, 0, PM_Buttons_T[5].Find("Story").localPosition.z);
			PM_Buttons_T[5].Find("Endless").localPosition =
			new Vector3(PM_Buttons_T[5].Find("Endless").localPosition.x, 10000, PM_Buttons_T[5].Find("Endless").localPosition.z);
			((TextMesh)PM_Buttons_T[2].Find("PM_Exit_Text").GetComponent(typeof(TextMesh))).text = "@MENU";
			((TextMesh)PM_Buttons_T[1].Find("PM_Currency_Title").GetComponent(typeof(TextMesh))).text = "dreams";
			((TextMesh)PM_Buttons_T[6].Find("PM_Score_Title").GetComponent(typeof(TextMesh))).text = "score";
			((TextMesh)PM_Buttons_T[3].Find("PM_Mileage_Title").GetComponent(typeof(TextMesh))).text = "distance";
			((TextMesh)PM_Buttons_T[8].Find("Next").GetComponent(typeof(TextMesh))).text = "next";
			PM_Buttons_T[7].Find("PM_Title_Mid").renderer.material = PM_Title_Mid_Story;
			PM_Buttons_T[7].Find("PM_Title_Left").renderer.material = PM_Title_Left_Story;
			PM_Buttons_T[7].Find("PM_Title_Right").renderer.material = PM_Title_Right_Story;
			((TextMesh)DM_Clickables[1].Find("DM_Exit_Text").GetComponent(typeof(TextMesh))).text = "@MENU";
			DM_Clickables[0].Find("Story").localPosition =
			new Vector3(DM_Clickables[0].Find("Story").localPosition.x, 0, DM_Clickables[0].Find("Story").localPosition.z);
			DM_Clickables[0].Find("Story_Success").localPosition =
			new Vector3(DM_Clickables[0].Find("Story_Success").localPosition.x, 10000, DM_Clickables[0].Find("Story_Success").localPosition.z);
			DM_Clickables[0].Find("Endless").localPosition =
			new Vector3(DM_Clickables[0].Find("Endless").localPosition.x, 10000, DM_Clickables[0].Find("Endless").localPosition.z);
			((TextMesh)DM_Buttons_T[0].Find("DM_Currency_Title").GetComponent(typeof(TextMesh))).text = "dreams";
			((TextMesh)DM_Buttons_T[2].Find("DM_Score_Title").GetComponent(typeof(TextMesh))).text = "score";
			((TextMesh)DM_Buttons_T[1].Find("DM_Mileage_Title").GetComponent(typeof(TextMesh))).text = "distance";
			((TextMesh)DM_Buttons_T[4].Find("DM_Multiplier_Title").GetComponent(typeof(TextMesh))).text = "multiplier";
			((TextMesh)DM_Buttons_T[3].Find("Next").GetComponent(typeof(TextMesh))).text = "next";
			UpdateHeartsText();
			// When HeartsUpdate exceeds 999, the pause and end-of-run heart widgets are parked at
			// y 10000 and HeartsLeft is set to match.
			if (Game_Controller_Script.HeartsUpdate > 999)
			{
				// The assignment inside the constructor writes y into the array element, and the
				// new vector with the same y then replaces the element. The net effect is y =
				// 10000.
				PM_Buttons_S[9]=
				new Vector3(PM_Buttons_S[9].x, PM_Buttons_S[9].y = 10000, PM_Buttons_S[9].z);
				PM_Buttons_S[10]=
				new Vector3(PM_Buttons_S[10].x, PM_Buttons_S[10].y = 10000, PM_Buttons_S[10].z);
				DM_Clickables_S[7]=
				new Vector3(DM_Clickables_S[7].x, DM_Clickables_S[7].y = 10000, DM_Clickables_S[7].z);
				DM_Clickables_S[8]=
				new Vector3(DM_Clickables_S[8].x, DM_Clickables_S[8].y = 10000, DM_Clickables_S[8].z);
				DM_Clickables_S[9]=
				new Vector3(DM_Clickables_S[9].x, DM_Clickables_S[9].y = 10000, DM_Clickables_S[9].z);
				DM_Clickables_S[10]=
				new Vector3(DM_Clickables_S[10].x, DM_Clickables_S[10].y = 10000, DM_Clickables_S[10].z);
				Game_Controller_Script.HeartsLeft = Game_Controller_Script.HeartsUpdate;
			}
		}
		else
		{
			// In endless mode the pause heart widgets are hidden and both enemy health bars are
			// destroyed. setInitialButtonPos and SetScreenResolution check for these bars only in
			// story mode.
			PM_Buttons_S[9]=
			new Vector3(PM_Buttons_S[9].x, PM_Buttons_S[9].y = 10000, PM_Buttons_S[9].z);
			PM_Buttons_S[10]=
			new Vector3(PM_Buttons_S[10].x, PM_Buttons_S[10].y = 10000, PM_Buttons_S[10].z);
			UnityEngine.Object.Destroy(GameObject.Find("HUD_Main_Group/HUD_Group/Healthbar_Enemy_1"));
			UnityEngine.Object.Destroy(GameObject.Find("HUD_Main_Group/HUD_Group/Healthbar_Enemy_2"));
		}
		//IPAD SET HEIGHT POSITIONS-------------------------------------
		if (Ipad)
		{
			// The HUD rows move 11 units on an iPad, upward for the top elements and downward for
			// the achievement display and boost. The pause and end-of-run titles gain 9 units in
			// their stored rests, so the grow animation lands there.
			if (Story_Mode)
			{
				GameObject.Find("HUD_Main_Group/HUD_Group/Healthbar_Enemy_1").transform.localPosition =
				new Vector3(GameObject.Find("HUD_Main_Group/HUD_Group/Healthbar_Enemy_1").transform.localPosition.x, GameObject.Find("HUD_Main_Group/HUD_Group/Healthbar_Enemy_1").transform.localPosition.y + 11, GameObject.Find("HUD_Main_Group/HUD_Group/Healthbar_Enemy_1").transform.localPosition.z);
				GameObject.Find("HUD_Main_Group/HUD_Group/Healthbar_Enemy_2").transform.localPosition =
				new Vector3(GameObject.Find("HUD_Main_Group/HUD_Group/Healthbar_Enemy_2").transform.localPosition.x, GameObject.Find("HUD_Main_Group/HUD_Group/Healthbar_Enemy_2").transform.localPosition.y + 11, GameObject.Find("HUD_Main_Group/HUD_Group/Healthbar_Enemy_2").transform.localPosition.z);
			}
			GameObject.Find("HUD_Main_Group/HUD_Group/Healthbar").transform.localPosition =
			new Vector3(GameObject.Find("HUD_Main_Group/HUD_Group/Healthbar").transform.localPosition.x, GameObject.Find("HUD_Main_Group/HUD_Group/Healthbar").transform.localPosition.y + 11, GameObject.Find("HUD_Main_Group/HUD_Group/Healthbar").transform.localPosition.z);
			GameObject.Find("HUD_Main_Group/HUD_Group/HUD_Currency_Group").transform.localPosition =
			new Vector3(GameObject.Find("HUD_Main_Group/HUD_Group/HUD_Currency_Group").transform.localPosition.x, GameObject.Find("HUD_Main_Group/HUD_Group/HUD_Currency_Group").transform.localPosition.y + 11, GameObject.Find("HUD_Main_Group/HUD_Group/HUD_Currency_Group").transform.localPosition.z);
			GameObject.Find("HUD_Main_Group/HUD_Group/HUD_Score_Group").transform.localPosition =
			new Vector3(GameObject.Find("HUD_Main_Group/HUD_Group/HUD_Score_Group").transform.localPosition.x, GameObject.Find("HUD_Main_Group/HUD_Group/HUD_Score_Group").transform.localPosition.y + 11, GameObject.Find("HUD_Main_Group/HUD_Group/HUD_Score_Group").transform.localPosition.z);
			GameObject.Find("HUD_Main_Group/HUD_Group/HUD_Ach_Display_Group").transform.localPosition =
			new Vector3(GameObject.Find("HUD_Main_Group/HUD_Group/HUD_Ach_Display_Group").transform.localPosition.x, GameObject.Find("HUD_Main_Group/HUD_Group/HUD_Ach_Display_Group").transform.localPosition.y - 11, GameObject.Find("HUD_Main_Group/HUD_Group/HUD_Ach_Display_Group").transform.localPosition.z);
			GameObject.Find("HUD_Main_Group/HUD_Group/HUD_Boost").transform.localPosition =
			new Vector3(GameObject.Find("HUD_Main_Group/HUD_Group/HUD_Boost").transform.localPosition.x, GameObject.Find("HUD_Main_Group/HUD_Group/HUD_Boost").transform.localPosition.y - 11, GameObject.Find("HUD_Main_Group/HUD_Group/HUD_Boost").transform.localPosition.z);
			GameObject.Find("HUD_Main_Group/HUD_Group/HUD_otui_left").transform.localPosition =
			new Vector3(GameObject.Find("HUD_Main_Group/HUD_Group/HUD_otui_left").transform.localPosition.x, GameObject.Find("HUD_Main_Group/HUD_Group/HUD_otui_left").transform.localPosition.y + 11, GameObject.Find("HUD_Main_Group/HUD_Group/HUD_otui_left").transform.localPosition.z);
			GameObject.Find("HUD_Main_Group/HUD_Group/HUD_Pause").transform.localPosition =
			new Vector3(GameObject.Find("HUD_Main_Group/HUD_Group/HUD_Pause").transform.localPosition.x, GameObject.Find("HUD_Main_Group/HUD_Group/HUD_Pause").transform.localPosition.y + 11, GameObject.Find("HUD_Main_Group/HUD_Group/HUD_Pause").transform.localPosition.z);
			GameObject.Find("HUD_Main_Group/DeathMenu/DM_BG_Plane_Group/DM_BG_Plane_Group").transform.localScale =
			new Vector3(GameObject.Find("HUD_Main_Group/DeathMenu/DM_BG_Plane_Group/DM_BG_Plane_Group").transform.localScale.x, GameObject.Find("HUD_Main_Group/DeathMenu/DM_BG_Plane_Group/DM_BG_Plane_Group").transform.localScale.y + 0.1f, GameObject.Find("HUD_Main_Group/DeathMenu/DM_BG_Plane_Group/DM_BG_Plane_Group").transform.localScale.z);
			print("IPAD true");
			PM_Buttons_S[7]=
			new Vector3(PM_Buttons_S[7].x, PM_Buttons_S[7].y = PM_Buttons_S[7].y + 9, PM_Buttons_S[7].z);
			DM_Buttons_S[9]=
			new Vector3(DM_Buttons_S[9].x, DM_Buttons_S[9].y = DM_Buttons_S[9].y + 9, DM_Buttons_S[9].z);
			DM_Buttons_S[10]=
			new Vector3(DM_Buttons_S[10].x, DM_Buttons_S[10].y = DM_Buttons_S[10].y + 9, DM_Buttons_S[10].z);
		}
		// The iphone5 flag shifts the HUD sideways: the mission bar to x 149, orbs and boost
		// toward one side, and currency and score 17 units apart.
		if (iphone5)
		{
			if (Story_Mode)
			{
				GameObject.Find("HUD_Main_Group/HUD_Group/Mission_Bar_Group").transform.localPosition =
				new Vector3(149, GameObject.Find("HUD_Main_Group/HUD_Group/Mission_Bar_Group").transform.localPosition.y, GameObject.Find("HUD_Main_Group/HUD_Group/Mission_Bar_Group").transform.localPosition.z);
			}
			GameObject.Find("HUD_Main_Group/HUD_Group/HUD_Orbs").transform.localPosition =
			new Vector3(GameObject.Find("HUD_Main_Group/HUD_Group/HUD_Orbs").transform.localPosition.x - 25, GameObject.Find("HUD_Main_Group/HUD_Group/HUD_Orbs").transform.localPosition.y, GameObject.Find("HUD_Main_Group/HUD_Group/HUD_Orbs").transform.localPosition.z);
			GameObject.Find("HUD_Main_Group/HUD_Group/HUD_Currency_Group").transform.localPosition =
			new Vector3(GameObject.Find("HUD_Main_Group/HUD_Group/HUD_Currency_Group").transform.localPosition.x + 17, GameObject.Find("HUD_Main_Group/HUD_Group/HUD_Currency_Group").transform.localPosition.y, GameObject.Find("HUD_Main_Group/HUD_Group/HUD_Currency_Group").transform.localPosition.z);
			GameObject.Find("HUD_Main_Group/HUD_Group/HUD_Score_Group").transform.localPosition =
			new Vector3(GameObject.Find("HUD_Main_Group/HUD_Group/HUD_Score_Group").transform.localPosition.x - 17, GameObject.Find("HUD_Main_Group/HUD_Group/HUD_Score_Group").transform.localPosition.y, GameObject.Find("HUD_Main_Group/HUD_Group/HUD_Score_Group").transform.localPosition.z);
			GameObject.Find("HUD_Main_Group/HUD_Group/HUD_Boost").transform.localPosition =
			new Vector3(GameObject.Find("HUD_Main_Group/HUD_Group/HUD_Boost").transform.localPosition.x - 40, GameObject.Find("HUD_Main_Group/HUD_Group/HUD_Boost").transform.localPosition.y, GameObject.Find("HUD_Main_Group/HUD_Group/HUD_Boost").transform.localPosition.z);
			print("iphone5 true");
		}
		HM_Flag = false;
		RM_Flag = false;
		SPM_Flag = false;
		SM_Flag = false;
		CM_Flag = false;
		// The order matters. The layout bases must be captured after all device offsets above, so
		// that they include them, and before SetScreenResolution, which rebuilds positions from
		// those bases.
		setInitialButtonPos();
		SetScreenResolution();
	}

	Vector3[] itemsPosInit;
	Vector3[] itemsScaleInit;

	/// <summary>
	/// This records the unadjusted positions and scales that SetScreenResolution adds its aspect
	/// offsets to, so repeated SetScreenResolution calls do not accumulate shifts. itemsPosInit[4],
	/// [5] and [6] hold scales, not positions.
	/// </summary>
	public virtual void setInitialButtonPos()
	{
		itemsPosInit = new Vector3[26];
		itemsScaleInit = new Vector3[16];
		
		// The HUD bases come from the live transforms, which already include the device offsets
		// applied in Start.
		itemsPosInit[0] = GameObject.Find("HUD_Main_Group/HUD_Group/HUD_Orbs").transform.localPosition;
		// HUD_Orbs
		itemsPosInit[1] =  GameObject.Find("HUD_Main_Group/HUD_Group/HUD_Currency_Group").transform.localPosition;
		// HUD_Currency_Group
		itemsPosInit[2] = GameObject.Find("HUD_Main_Group/HUD_Group/HUD_Score_Group").transform.localPosition;
		// HUD_Score_Group
		itemsPosInit[3] = GameObject.Find("HUD_Main_Group/HUD_Group/HUD_Boost").transform.localPosition;
		// HUD_Boost
		itemsPosInit[4] = GameObject.Find("HUD_Main_Group/HUD_Group/Healthbar").transform.localScale;
		
		// In story mode only one enemy bar base is stored: slot 5 when the first bar exists,
		// otherwise slot 6.
		if (Story_Mode)
		{
			if (GameObject.Find("HUD_Main_Group/HUD_Group/Healthbar_Enemy_1"))
			{
				itemsPosInit[5]  = GameObject.Find("HUD_Main_Group/HUD_Group/Healthbar_Enemy_1").transform.localScale;
			}
			else
			{
				itemsPosInit[6] = GameObject.Find("HUD_Main_Group/HUD_Group/Healthbar_Enemy_2").transform.localScale;
			}
			// HUD_Healthbar_Enemy_2
			itemsPosInit[7] = GameObject.Find("HUD_Main_Group/HUD_Group/Mission_Bar_Group").transform.localPosition;
			// HUD_crystal
			itemsPosInit[8] = GameObject.Find("HUD_Main_Group/HUD_Group/HUD_Crystal").transform.localPosition;
		}
		
		/// MENU
		///
		itemsPosInit[9] = PM_Buttons_S[1]; // pm_currency_group
		// The menu bases come from the stored rest arrays, not the transforms, so they keep the
		// hides and device shifts written into those arrays in Start.
		itemsPosInit[10] = PM_Buttons_S[2]; // pm_exit
		itemsPosInit[11] = PM_Buttons_S[3]; // pm_mileage
		itemsPosInit[12] = PM_Buttons_S[4]; // pm_newgame
		itemsPosInit[13] = PM_Buttons_S[5]; // pm_resume

		itemsPosInit[14] = PM_Buttons_S[9];
		itemsPosInit[15] = PM_Buttons_S[10];
		
		
		itemsPosInit[14] = PM_Buttons_S[9];
		itemsPosInit[15] = PM_Buttons_S[10];
		
		/// DEATH MENU POSITIONS

		itemsPosInit[16] = DM_Clickables_S[0];// Newgame
		// These death menu bases also take the social buttons' raised y from Start. Only x is
		// later adjusted from them.
		itemsPosInit[17] = DM_Clickables_S[1];// Exit

		itemsPosInit[18] = DM_Clickables_S[3];// Store
		itemsPosInit[19] = DM_Clickables_S[4];// Twitter
		itemsPosInit[20] = DM_Clickables_S[5];// Facebook

		itemsPosInit[21] = DM_Clickables_S[6];// GPlus

		itemsPosInit[22] = DM_Clickables_S[7]; // HEArt/earned from win
		itemsPosInit[23] = DM_Clickables_S[8]; // HEArt/earned from win

		/////// CHAPTERS

		itemsPosInit[24] =  DM_Clickables_S[11];// Chapters
		itemsPosInit[25] = DM_Clickables_S[12];// Next

		/////////////
		itemsScaleInit[0] = PM_Buttons_T[4].localScale;
		// Only the first four scale slots are filled: the new game and resume buttons and the two
		// pause heart widgets.
		itemsScaleInit[1] = PM_Buttons_T[5].localScale;
		itemsScaleInit[2] = PM_Buttons_T[9].localScale;
		itemsScaleInit[3] = PM_Buttons_T[10].localScale;

	}

	/// <summary>
	/// Computes a shift factor from the aspect ratio and moves HUD and menu elements sideways by
	/// multiples of it. The factor is 0 at 3:2, positive for wider screens and negative for
	/// narrower ones. All results are built from the setInitialButtonPos bases, so that method must
	/// run first.
	/// </summary>
	public virtual void SetScreenResolution()
	{
		
		float w;
		w = Screen.width;
		
		float h;
		h = Screen.height;
		
		print((("==> val is " + (w/h))));
		
		float aspect;
		
		aspect = w / h;
		
		float Ratio;
		// Ratio = (aspect / 1.5 - 1) * 5. A 16:9 screen gives (1.778 / 1.5 - 1) * 5 ≈ 0.93, so an
		// element using Ratio * 30 moves about 28 units. A 4:3 screen gives ≈ -0.56.
		Ratio = aspect/1.5f;
		Ratio --;
		Ratio*=5;
		
		print((("==> ChangeRatio is " + Ratio)));
		
		// HUD elements move by Ratio * 30. Orbs, score and boost move in the negative x direction
		// and currency in the positive, so on a wider screen they spread apart and on a narrower
		// one they pull together.
		GameObject.Find("HUD_Main_Group/HUD_Group/HUD_Orbs").transform.localPosition =
			new Vector3(itemsPosInit[0].x -  Ratio*30 , GameObject.Find("HUD_Main_Group/HUD_Group/HUD_Orbs").transform.localPosition.y, GameObject.Find("HUD_Main_Group/HUD_Group/HUD_Orbs").transform.localPosition.z);
		GameObject.Find("HUD_Main_Group/HUD_Group/HUD_Currency_Group").transform.localPosition =
			new Vector3(itemsPosInit[1].x +  Ratio*30 , GameObject.Find("HUD_Main_Group/HUD_Group/HUD_Currency_Group").transform.localPosition.y, GameObject.Find("HUD_Main_Group/HUD_Group/HUD_Currency_Group").transform.localPosition.z);
		GameObject.Find("HUD_Main_Group/HUD_Group/HUD_Score_Group").transform.localPosition =
			new Vector3(itemsPosInit[2].x -  Ratio*30 , GameObject.Find("HUD_Main_Group/HUD_Group/HUD_Score_Group").transform.localPosition.y, GameObject.Find("HUD_Main_Group/HUD_Group/HUD_Score_Group").transform.localPosition.z);
		GameObject.Find("HUD_Main_Group/HUD_Group/HUD_Boost").transform.localPosition =
			new Vector3(itemsPosInit[3].x - Ratio*30 , GameObject.Find("HUD_Main_Group/HUD_Group/HUD_Boost").transform.localPosition.y, GameObject.Find("HUD_Main_Group/HUD_Group/HUD_Boost").transform.localPosition.z);
		
		// At an aspect of 1.4 or wider, the health bar and the four pause scales return to their
		// base values. Below 1.4, the health bar and the new game and resume buttons are scaled by
		// Ratio, which is negative there. For example, at 4:3 the x scales drop by about 0.56 and
		// the y scales by about 0.19.
		if(aspect >= 1.4f)
		{
			GameObject.Find("HUD_Main_Group/HUD_Group/Healthbar").transform.localScale =
				new Vector3(itemsPosInit[4].x , GameObject.Find("HUD_Main_Group/HUD_Group/Healthbar").transform.localScale.y, GameObject.Find("HUD_Main_Group/HUD_Group/Healthbar").transform.localScale.z);
			
			PM_Buttons_T[4].localScale =
				new Vector3(itemsScaleInit[0].x , itemsScaleInit[0].y, PM_Buttons_T[4].localScale.z);
			
			PM_Buttons_T[5].localScale =
				new Vector3(itemsScaleInit[1].x , itemsScaleInit[1].y, PM_Buttons_T[5].localScale.z);
			
			PM_Buttons_T[9].localScale =
				new Vector3(itemsScaleInit[2].x , PM_Buttons_T[9].localScale.y, PM_Buttons_T[9].localScale.z);
			
			PM_Buttons_T[10].localScale =
				new Vector3(itemsScaleInit[3].x , PM_Buttons_T[10].localScale.y, PM_Buttons_T[10].localScale.z);
			
		}
		else
		{
            // Increasing X axis of healthbar.
            GameObject.Find("HUD_Main_Group/HUD_Group/Healthbar").transform.localScale =
				new Vector3(itemsPosInit[4].x +  Ratio  , GameObject.Find("HUD_Main_Group/HUD_Group/Healthbar").transform.localScale.y, GameObject.Find("HUD_Main_Group/HUD_Group/Healthbar").transform.localScale.z);
			
			// Below an aspect of 1.4, the pause heart widgets keep whatever scale they have; only
			// the two buttons here are rescaled.
			PM_Buttons_T[4].localScale =
				new Vector3(itemsScaleInit[0].x +  Ratio  , itemsScaleInit[0].y+Ratio/3  , PM_Buttons_T[4].localScale.z);

			
			PM_Buttons_T[5].localScale =
				new Vector3(itemsScaleInit[1].x +  Ratio  , itemsScaleInit[1].y+Ratio/3  , PM_Buttons_T[5].localScale.z);
		}
		
		if (Story_Mode)
		{
			// Below an aspect of 1.3, the story enemy bar that still exists is resized from its
			// stored base, checking bar 1 first and then bar 2.
			if (aspect < 1.3f)
			{
				if (GameObject.Find("HUD_Main_Group/HUD_Group/Healthbar_Enemy_1"))
				{
					
					GameObject.Find("HUD_Main_Group/HUD_Group/Healthbar_Enemy_1").transform.localScale =
						new Vector3(itemsPosInit[5].x +  Ratio  , GameObject.Find("HUD_Main_Group/HUD_Group/Healthbar_Enemy_1").transform.localScale.y, GameObject.Find("HUD_Main_Group/HUD_Group/Healthbar_Enemy_1").transform.localScale.z);
				}
				else if (GameObject.Find("HUD_Main_Group/HUD_Group/Healthbar_Enemy_2"))
				{
					GameObject.Find("HUD_Main_Group/HUD_Group/Healthbar_Enemy_2").transform.localScale =
						new Vector3(itemsPosInit[6].x +  Ratio  , GameObject.Find("HUD_Main_Group/HUD_Group/Healthbar_Enemy_2").transform.localScale.y, GameObject.Find("HUD_Main_Group/HUD_Group/Healthbar_Enemy_2").transform.localScale.z);
				}
			}
			GameObject.Find("HUD_Main_Group/HUD_Group/Mission_Bar_Group").transform.localPosition =
				new Vector3(itemsPosInit[7].x +  Ratio*30 , GameObject.Find("HUD_Main_Group/HUD_Group/Mission_Bar_Group").transform.localPosition.y, GameObject.Find("HUD_Main_Group/HUD_Group/Mission_Bar_Group").transform.localPosition.z);
			// mission_bar_group
			GameObject.Find("HUD_Main_Group/HUD_Group/HUD_Crystal").transform.localPosition =
				new Vector3(itemsPosInit[8].x -  Ratio*30 , GameObject.Find("HUD_Main_Group/HUD_Group/HUD_Crystal").transform.localPosition.y, GameObject.Find("HUD_Main_Group/HUD_Group/HUD_Crystal").transform.localPosition.z);
		}
		
		
		
		// The pause and end-of-run rest positions are shifted by 13 to 17 times Ratio. The grow
		// animations then land the buttons at these adjusted x values, while y and z keep the
		// stored values.
		PM_Buttons_S[1] = new Vector3(PM_Buttons_S[1].x=itemsPosInit[9].x - Ratio*17 , PM_Buttons_S[1].y, PM_Buttons_S[1].z);
		
		PM_Buttons_S[2] = new Vector3(PM_Buttons_S[2].x=itemsPosInit[10].x - Ratio*17 , PM_Buttons_S[2].y, PM_Buttons_S[2].z);
		
		PM_Buttons_S[3] = new Vector3(PM_Buttons_S[3].x=itemsPosInit[11].x + Ratio*17 , PM_Buttons_S[3].y, PM_Buttons_S[3].z);
		
		PM_Buttons_S[4] = new Vector3(PM_Buttons_S[4].x=itemsPosInit[12].x - Ratio*15 , PM_Buttons_S[4].y, PM_Buttons_S[4].z);
		
		PM_Buttons_S[5] = new Vector3(PM_Buttons_S[5].x=itemsPosInit[13].x + Ratio*15 , PM_Buttons_S[5].y, PM_Buttons_S[5].z);
		
		PM_Buttons_S[9] = new Vector3(PM_Buttons_S[9].x=itemsPosInit[14].x - Ratio*15 , PM_Buttons_S[9].y, PM_Buttons_S[9].z);
		
		PM_Buttons_S[10] = new Vector3(PM_Buttons_S[10].x=itemsPosInit[15].x - Ratio*15 , PM_Buttons_S[10].y, PM_Buttons_S[10].z);
		
		/////// DM

		DM_Clickables_S[0] = new Vector3(DM_Clickables_S[0].x=itemsPosInit[16].x - Ratio*13 , DM_Clickables_S[0].y, DM_Clickables_S[0].z);
		
		// The exit button shifts by 17 units per Ratio, unlike the 13 used for the other
		// end-of-run buttons.
		DM_Clickables_S[1] = new Vector3(DM_Clickables_S[1].x=itemsPosInit[17].x - Ratio*17 , DM_Clickables_S[1].y, DM_Clickables_S[1].z);
		
		DM_Clickables_S[3] = new Vector3(DM_Clickables_S[3].x=itemsPosInit[18].x + Ratio*13 , DM_Clickables_S[3].y, DM_Clickables_S[3].z);


		DM_Clickables_S[4] = new Vector3(DM_Clickables_S[4].x=itemsPosInit[19].x - Ratio*13 , DM_Clickables_S[4].y, DM_Clickables_S[4].z);

		DM_Clickables_S[5] = new Vector3(DM_Clickables_S[5].x=itemsPosInit[20].x - Ratio*13 , DM_Clickables_S[5].y, DM_Clickables_S[5].z);

		DM_Clickables_S[6] = new Vector3(DM_Clickables_S[6].x=itemsPosInit[21].x + Ratio*13 , DM_Clickables_S[6].y, DM_Clickables_S[6].z);

		DM_Clickables_S[7] = new Vector3(DM_Clickables_S[7].x=itemsPosInit[22].x - Ratio*13 , DM_Clickables_S[7].y, DM_Clickables_S[7].z);

		DM_Clickables_S[8] = new Vector3(DM_Clickables_S[8].x=itemsPosInit[23].x - Ratio*13 , DM_Clickables_S[8].y, DM_Clickables_S[8].z);

		DM_Clickables_S[11] = new Vector3(DM_Clickables_S[11].x=itemsPosInit[24].x - Ratio*13 , DM_Clickables_S[11].y, DM_Clickables_S[11].z);

		DM_Clickables_S[12] = new Vector3(DM_Clickables_S[12].x=itemsPosInit[25].x + Ratio*13 , DM_Clickables_S[12].y, DM_Clickables_S[12].z);

		
	}
	
	/// <summary>
	/// Update steps, in order, the pause machine, the story fade and glow, the heart timer, the
	/// end-of-run machine, the tally machine and the share panel machine. Each machine is keyed on
	/// its own status field, so several can advance in one frame. An early return in death state 3
	/// skips the rest of that frame.
	/// </summary>
	public virtual void Update()
	{
		int i;
		i = 0;
		Transform t;
		Material heartFadeMat;
		Material minusOneMat;
		Transform heartFade;
		Transform minusOne;
		if (PauseStatus == 0)
		{
		}
		else
		{
			if (PauseStatus == 1)
			{
				// Pause state 1 is the one-frame setup. It refreshes the heart count and
				// objective, shows the menu, scatters the buttons to their out positions and
				// starts the background at scale 6 with zero alpha.
				PM_HeartsLeft_TM.text = (string.Empty + Game_Controller_Script.HeartsLeft);
				PM_Update_Objective();
				PM_GrowComplete = false;
				PauseOrDeathFlag = 0;
				PM_T.localPosition =
				new Vector3(0, PM_T.localPosition.y, PM_T.localPosition.z);
				PM_Elements_T.localPosition =
				new Vector3(0, PM_Elements_T.localPosition.y, PM_Elements_T.localPosition.z);
				i = 0;
				for (; i < PM_Num_Buttons; i++)
				{
					PM_Buttons_T[i].localPosition = GetOutPos(PM_Buttons_S[i], PM_Group_Center);
				}
				PM_BG_Group_T.localScale = new Vector3(6, 6, 6);
				if (Story_Mode)
				{
					PM_BG_Mat.SetColor("_Color", new Color(1, 1, 0, 0));
				}
				else
				{
					PM_BG_Mat.SetColor("_Color", new Color(0, 1, 1, 0));
				}
				// Recording StartTime here starts the grow that ShrinkNewButtons(0) times in the
				// next state.
				PauseStatus = 2;
				StartTime = Time.time;
			}
			else
			{
				if (PauseStatus == 2)
				{
					// The background scale lerps from 6 toward 1.2 at a real-time rate of 13 per
					// second, and alpha follows as (6 - scale.x) / 5. For example, a scale of 3.6
					// gives an alpha of 0.48, and 1.2 gives 0.96 before the final snap to 1.
					PM_BG_Group_T.localScale =
					Vector3.Lerp(PM_BG_Group_T.localScale, new Vector3(1.2f, 1, 1), Time.deltaTime * 13 / MenuSpeedFactor);
					if (Story_Mode)
					{
						PM_BG_Mat.SetColor("_Color", new Color(1, 1, 0, (6 - PM_BG_Group_T.localScale.x) / 5));
					}
					else
					{
						PM_BG_Mat.SetColor("_Color", new Color(0, 1, 1, (6 - PM_BG_Group_T.localScale.x) / 5));
					}
					
					if (PM_GrowComplete == false)
					{
						ShrinkNewButtons(0);
					}
					// The pause menu becomes interactive only when both the background has nearly
					// reached 1.2 and the buttons have reached their rests.
					if (PM_BG_Group_T.localScale.x < 1.23f && PM_GrowComplete)
					{
						PM_BG_Group_T.localScale = new Vector3(1.2f, 1, 1);
						if (Story_Mode)
						{
							PM_BG_Mat.SetColor("_Color", new Color(1, 1, 0, 1));
						}
						else
						{
							PM_BG_Mat.SetColor("_Color", new Color(0, 1, 1, 1));
						}
						PM_Elements_T.localPosition =
						new Vector3(0, PM_Elements_T.localPosition.y, PM_Elements_T.localPosition.z);
						PauseStatus = 3;
					}
				}
				else
				{
					if (PauseStatus == 3)
					{
						if (Story_Mode)
						{
							// This call covers story mode while the pause menu is interactive. The
							// check after the machines covers every other state, so HeartTimer
							// runs once per frame in story mode.
							HeartTimer();
						}
						Get_PM_Clicks();
						GetGyroRot();
					}
					else
					{
						if (PauseStatus == 4)
						{
							// Pause state 4 is set by the resume button. It hides the elements at
							// once and lets the background alone animate out.
							PM_Elements_T.localPosition =
							new Vector3(10000, PM_Elements_T.localPosition.y, PM_Elements_T.localPosition.z);
							Time.timeScale = MenuSpeedFactor;
							PauseStatus = 5;
						}
						else
						{
							if (PauseStatus == 5)
							{
								// The background now lerps toward 10 while alpha goes from 0
								// toward negative values. The threshold of 5.9 sits below the
								// target, so the close is sure to finish.
								PM_BG_Group_T.localScale =
								Vector3.Lerp(PM_BG_Group_T.localScale, new Vector3(10, 10, 10), Time.deltaTime * 2 / MenuSpeedFactor);
								if (Story_Mode)
								{
									PM_BG_Mat.SetColor("_Color", new Color(1, 1, 0, (6 - PM_BG_Group_T.localScale.x) / 5));
								}
								else
								{
									PM_BG_Mat.SetColor("_Color", new Color(0, 1, 1, (6 - PM_BG_Group_T.localScale.x) / 5));
								}
								
								if (PM_BG_Group_T.localScale.x > 5.9f)
								{
									PM_BG_Group_T.localScale = new Vector3(6, 6, 6);
									if (Story_Mode)
									{
										PM_BG_Mat.SetColor("_Color", new Color(1, 1, 0, 0));
									}
									else
									{
										PM_BG_Mat.SetColor("_Color", new Color(0, 1, 1, 0));
									}
									PM_T.localPosition =
									new Vector3(10000, PM_T.localPosition.y, PM_T.localPosition.z);
									// Closing restores the gameplay time scale and clears the
									// click state, so the next opening starts with no held button.
									Time.timeScale = InGameTimeScale;
									GamePaused = false;
									PauseStatus = 0;
									PM_Clicked_Index = -1;
									MouseReleased = true;
								}
							}
						}
					}
				}
			}
		}
		                
		t = null;
		if (Story_Mode)
		{
		    // FTB //Fade to black
			if (Missions_Script.FTB_Status == 2)
			{
				// In the fade state (FTB_Status 2), the glow rays and success title are placed off
				// to the side at y 120 and 320 once. The setup is re-armed only when the rays' x
				// returns to 0.
				if (DM_Buttons_T[8].localPosition.x == 0)
				{
					DM_Buttons_T[9].localPosition =
					new Vector3(-17249.5f, DM_Buttons_T[9].localPosition.y, DM_Buttons_T[9].localPosition.z);
					DM_Buttons_T[8].localPosition =
					new Vector3(-17249.5f, DM_Buttons_T[8].localPosition.y, DM_Buttons_T[8].localPosition.z);
					DM_Buttons_T[9].localPosition =
					new Vector3(DM_Buttons_T[9].localPosition.x, 320, DM_Buttons_T[9].localPosition.z);
					DM_Buttons_T[8].localPosition =
					new Vector3(DM_Buttons_T[8].localPosition.x, 120, DM_Buttons_T[8].localPosition.z);
					moveTime = Time.time;
					Curr_Lerp_ISin_Val = 0;
					print("dont Print");
				}
				// The title and rays ease toward y 74 and 220 as the sine of elapsed seconds
				// rises. The argument is not divided by MenuSpeedFactor here, so the ease runs in
				// game time and stops once the argument passes 1.54.
				if (Curr_Lerp_ISin_Val < 1.54f)
				{
					Curr_Lerp_ISin_Val = (Time.time - moveTime) * 1;
					Curr_Lerp_Val = Mathf.Sin(Curr_Lerp_ISin_Val);
					DM_Buttons_T[9].localPosition =
					new Vector3(DM_Buttons_T[9].localPosition.x, Mathf.Lerp(DM_Buttons_T[9].localPosition.y, 74, Curr_Lerp_Val), DM_Buttons_T[9].localPosition.z);
					DM_Buttons_T[8].localPosition =
					new Vector3(DM_Buttons_T[8].localPosition.x, Mathf.Lerp(DM_Buttons_T[8].localPosition.y, 220, Curr_Lerp_Val), DM_Buttons_T[8].localPosition.z);
				}
			}
			// The two elements return to x 0 in fade state 3 when CheckPostEndingType is true, and
			// in fade state 4 otherwise.
			if (Missions_Script_H.CheckPostEndingType())
			{
				if (Missions_Script.FTB_Status == 3)
				{
					DM_Buttons_T[8].localPosition =
					new Vector3(0, DM_Buttons_T[8].localPosition.y,DM_Buttons_T[8].localPosition.z);
					DM_Buttons_T[9].localPosition =
					new Vector3(0, DM_Buttons_T[9].localPosition.y, DM_Buttons_T[9].localPosition.z);
				}
			}
			else
			{
				if (Missions_Script.FTB_Status == 4)
				{
					DM_Buttons_T[8].localPosition =
					new Vector3(0, DM_Buttons_T[8].localPosition.y, DM_Buttons_T[8].localPosition.z);
					DM_Buttons_T[9].localPosition =
					new Vector3(0,DM_Buttons_T[9].localPosition.y, DM_Buttons_T[9].localPosition.z);
					
				}
			}
			// The rays spin 10 degrees per second while the fade runs. While an end-of-run or
			// tally menu is up, they also spin 10 degrees per real second under the slowed time
			// scale.
			if (Missions_Script.FTB_Status >= 2)
			{
				DM_Buttons_T[8].localEulerAngles =
				new Vector3(DM_Buttons_T[8].localEulerAngles.x,DM_Buttons_T[8].localEulerAngles.y, DM_Buttons_T[8].localEulerAngles.z + Time.deltaTime * 10);
				
			}
			if (DeathStatus > 0 || TrophyStatus > 0)
			{
				DM_Buttons_T[8].localEulerAngles =
				new Vector3(DM_Buttons_T[8].localEulerAngles.x,DM_Buttons_T[8].localEulerAngles.y, DM_Buttons_T[8].localEulerAngles.z + Time.deltaTime/MenuSpeedFactor * 10);
			}
			
		}
		if (Story_Mode && PauseStatus != 3)
		{
			HeartTimer();
		}
		if (DeathStatus == 0)
		{
		}
		else
		{
			if (DeathStatus == 1)
			{
				// The analytics bucket uses steps of 1000 below a total of 20000 and steps of 5000
				// above it. For example, 12345 is logged as "under 13000".
				if (LoadedFromMenu)
				{
					if (Game_Controller_Script.Total_Endless_Mileage < 20000)
					{
						FlurryBinding.logEvent("Total Distance under " + GetEventName(Game_Controller_Script.Total_Endless_Mileage, 1000), false);
					}
					else
					{
						FlurryBinding.logEvent("Total Distance under " + GetEventName(Game_Controller_Script.Total_Endless_Mileage, 5000), false);
					}
				}
				DM_GrowComplete = false;
				PauseOrDeathFlag = 1;
				DM_T.localPosition =
				new Vector3(0, DM_T.localPosition.y, DM_T.localPosition.z);
				DM_Elements_T.localPosition =
				new Vector3(0, DM_Elements_T.localPosition.y, DM_Elements_T.localPosition.z);
				DM_Post_Group_T.localPosition =
				new Vector3(DM_Post_Group_T.localPosition.x, 1000, DM_Post_Group_T.localPosition.z);
				((TextMesh)DM_Buttons_T[6].Find("DM_Death_Type_Text").GetComponent(typeof(TextMesh))).text = Failed_Text[((int)Failed_Type)];
				// In story mode with lives left, entries 8 and 9 are kept where the fade code
				// placed them. Every other entry is scattered to its out position.
				i = 0;
				for (; i < DM_Num_Buttons; i++)
				{
					if (Story_Mode && Energy_Main_Script.Lives > 0)
					{
						switch (i)
						{
							case 8:
								break;
							case 9:
								break;
							default:
								DM_Buttons_T[i].localPosition = GetOutPos(DM_Buttons_S[i], DM_Group_Center);
								break;
						}
					}
					else
					{
						DM_Buttons_T[i].localPosition = GetOutPos(DM_Buttons_S[i], DM_Group_Center);
					}
				}
				i = 0;
				for (; i < DM_Clickables.Length; i++)
				{
					DM_Clickables[i].localPosition = GetOutPos(DM_Clickables_S[i], DM_Group_Center);
				}
				// The background normally starts fully opaque. It fades in from 0 only for a run
				// loaded from the menu that completed no objectives and did not come back from the
				// share panel. In the other cases the tally has already faded it in, or the panel
				// was just closed.
				DM_BG_Alpha = 1.1f;
				if (LoadedFromMenu && PostStatus != -1 && Ach_Script.ObjectivesCompletedInThisGame.Length == 0)
				{
					DM_BG_Top_mat.SetColor("_Color", new Color(1, 1, 1, 0));
					DM_BG_Bottom_mat.SetColor("_Color", new Color(1, 1, 1, 0));
					DM_MissionFailed_BG_mat.SetColor("_Color", new Color(1, 1, 1, 0));
					DM_BG_Alpha = 0;
				}
				DeathStatus = 2;
				StartTime = Time.time;
				if (LoadedFromMenu)
				{
					// Objective data is refreshed before DM_Update_Objective reads it.
					Ach_Script_H.Update_Game_Controller_Objectives_Variables();
				}
				DM_Update_Objective();
				if (!DM_Numbers_Set)
				{
					((Score_and_Shaska_Displayer)GameObject.Find("Ball").GetComponent(typeof(Score_and_Shaska_Displayer))).Update_DM_Numbers(0);
					DM_Numbers_Set = true;
				}
			}
			else
			{
				if (DeathStatus == 2)
				{
					if (PostStatus != -1)
					{
						// After a return from the share panel (PostStatus -1), alpha is held at
						// 1.1, so the fade is skipped and only the button grow gates completion.
						DM_BG_Alpha = Mathf.Lerp(DM_BG_Alpha, 1.1f, Time.deltaTime * 3 / MenuSpeedFactor);
					}
					else
					{
						DM_BG_Alpha = 1.1f;
					}
					DM_BG_Top_mat.SetColor("_Color", new Color(1, 1, 1, DM_BG_Alpha));
					DM_BG_Bottom_mat.SetColor("_Color", new Color(1, 1, 1, DM_BG_Alpha));
					DM_MissionFailed_BG_mat.SetColor("_Color", new Color(1, 1, 1, DM_BG_Alpha));
					
					if (DM_GrowComplete == false)
					{
						ShrinkNewButtons(1);
					}
					// When the menu is complete, the shop promo is checked before the review
					// prompt. The else-if means at most one overlay opens per game.
					if (DM_BG_Alpha > 1f && DM_GrowComplete)
					{
						DM_BG_Top_mat.SetColor("_Color", new Color(1, 1, 1, 1));
						DM_BG_Bottom_mat.SetColor("_Color", new Color(1, 1, 1, 1));
						DM_MissionFailed_BG_mat.SetColor("_Color", new Color(1, 1, 1, 1));
						DM_BG_Alpha = 0;
						DM_Elements_T.localPosition =
						new Vector3(0, DM_Elements_T.localPosition.y, DM_Elements_T.localPosition.z);
						StartTime = Time.time;
						// The shop promotion is shown on the third game and on every 13th game; the
						// review prompt, until it is rated or refused, on every 5th game without it.
						if (Game_Controller_Script.Total_Games == 3)
						{
							DisplayShopPromoMenu();
						}
						else
						{
							if (Game_Controller_Script.Total_Games % 13 == 0)
							{
								DisplayShopPromoMenu();
							}
							else if (Game_Controller_Script.ReviewOpen && Game_Controller_Script.Total_Games % 5 == 0)
							{
								DisplayReviewMenu();
							}
						}
						DeathStatus = 3;
					}
				}
				else
				{
					if (DeathStatus == 3)
					{
						GetGyroRot();
						// In story mode, a death that cost a heart leaves HeartsLeft above
						// HeartsUpdate. That case plays the heart-loss animation; any other case
						// goes straight to state 4, resets the run values, saves, and returns from
						// Update for this frame.
						if (Game_Controller_Script.HeartsLeft > Game_Controller_Script.HeartsUpdate && Story_Mode)
						{
							if (HeartMinusStatus < 0)
							{
								HeartMinusStatus = 0;
								print("hearts minus");
							}
						}
						else
						{
							DeathStatus = 4;
							ResetInGameVariables();
							if (LoadedFromMenu)
							{
								Game_Controller_Script_H.SaveData();
							}
							return;
						}
						// The heart fade and the "minus one" label are fetched every frame of this
						// state so that their materials can be recoloured.
						heartFade = DM_Clickables[9].Find("DM_Failed_Heart_fade");
						minusOne = DM_Clickables[9].Find("DM_Failed_one");
						heartFadeMat = heartFade.renderer.material;
						minusOneMat = minusOne.renderer.material;
						if (HeartMinusStatus == 0)
						{
							Curr_Lerp_ISin_Val = 0;
							moveTime = Time.time;
							HeartMinusStatus = 1;
						}
						else
						{
							if (HeartMinusStatus == 1)
							{
								// Heart-loss stage 1 waits until the sine argument passes 1.5,
								// which is 0.5 real seconds at a rate of 3. It then shows both
								// overlays.
								Curr_Lerp_ISin_Val = (Time.time - moveTime) * 3 / MenuSpeedFactor;
								Curr_Lerp_Val = Mathf.Sin(Curr_Lerp_ISin_Val);
								if (Curr_Lerp_ISin_Val > 1.5f)
								{
									HeartMinusStatus = 2;
									Curr_Lerp_ISin_Val = 0;
									moveTime = Time.time;
									minusOne.renderer.enabled = true;
									heartFade.renderer.enabled = true;
								}
							}
							else
							{
								if (HeartMinusStatus == 2)
								{
									// In stage 2 the fade grows toward scale 2 and the label rises
									// from y 13 to 22 while both fade out. Both finish when the
									// argument passes 1.5, which takes 1.5 real seconds.
									Curr_Lerp_ISin_Val = (Time.time - moveTime) * 1 / MenuSpeedFactor;
									Curr_Lerp_Val = Mathf.Sin(Curr_Lerp_ISin_Val);
									heartFade.localScale =
									new Vector3(Mathf.Lerp(heartFade.localScale.x, 2, Curr_Lerp_Val), heartFade.localScale.y, heartFade.localScale.z);
									heartFade.localScale =
									new Vector3(heartFade.localScale.x, heartFade.localScale.x , heartFade.localScale.z );
									heartFadeMat.SetColor("_Color", new Color(255, 255, 255, 1 - Curr_Lerp_Val));
									
									minusOne.localPosition =
									new Vector3(minusOne.localPosition.x, Mathf.Lerp(13, 22, Curr_Lerp_Val), minusOne.localPosition.z);
									minusOneMat.SetColor("_Color", new Color(255, 255, 255, 1 - Curr_Lerp_Val));
									if (Curr_Lerp_ISin_Val > 1.5f)
									{
										HeartMinusStatus = -1;
										Curr_Lerp_ISin_Val = 0;
										moveTime = Time.time;
										minusOne.renderer.enabled = false;
										heartFade.renderer.enabled = false;
										// When the animation ends, the displayed count is set to
										// the stored value and saved, and the menu becomes
										// interactive.
										Game_Controller_Script.HeartsLeft = Game_Controller_Script.HeartsUpdate;
										UpdateHeartsText();
										DeathStatus = 4;
										ResetInGameVariables();
										if (LoadedFromMenu)
										{
											Game_Controller_Script_H.SaveData();
										}
									}
								}
							}
						}
					}
					else
					{
						if (DeathStatus == 4)
						{
							Get_DM_Clicks();
							GetGyroRot();
						}
						else
						{
							if (DeathStatus == 5)
							{
								DM_Elements_T.localPosition =
								new Vector3(10000, DM_Elements_T.localPosition.y, DM_Elements_T.localPosition.z);
								Time.timeScale = MenuSpeedFactor;
								// Death state 5 is set by the share buttons. It hides the
								// end-of-run elements and hands control to the share panel machine
								// through PostStatus 1.
								PostStatus = 1;
								DeathStatus = 0;
							}
						}
					}
				}
			}
		}
		if (TrophyStatus == 0)
		{
		}
		else
		{
			// Tally state 1 builds the end-of-run menu much like death state 1, but always starts
			// the background at zero alpha. It also clones one achievement row per objective.
			if (TrophyStatus == 1)
			{
				DM_GrowComplete = false;
				PauseOrDeathFlag = 1;
				DM_T.localPosition =
				new Vector3(0, DM_T.localPosition.y, DM_T.localPosition.z);
				DM_Elements_T.localPosition =
				new Vector3(0, DM_Elements_T.localPosition.y, DM_Elements_T.localPosition.z);
				DM_Post_Group_T.localPosition =
				new Vector3(DM_Post_Group_T.localPosition.x, 1000, DM_Post_Group_T.localPosition.z);
				if (LoadedFromMenu)
				{
					Ach_Num = Ach_Script.ObjectivesCompletedInThisGame.Length;
				}
				else
				{
					Ach_Num = 2;
				}
				i = 0;
				// In story mode entries 8 and 9 stay put. In endless mode only entry 10 (the
				// game-over title) is left in place.
				for (; i < DM_Num_Buttons; i++)
				{
					if (Story_Mode)
					{
						switch (i)
						{
							case 8:
								break;
							case 9:
								break;
							default:
								DM_Buttons_T[i].localPosition = GetOutPos(DM_Buttons_S[i], DM_Group_Center);
								break;
						}
					}
					else
					{
						if (i != 10)
						{
							DM_Buttons_T[i].localPosition = GetOutPos(DM_Buttons_S[i], DM_Group_Center);
						}
					}
				}
				i = 0;
				for (; i < DM_Clickables.Length; i++)
				{
					DM_Clickables[i].localPosition = GetOutPos(DM_Clickables_S[i], DM_Group_Center);
				}
				DM_BG_Top_mat.SetColor("_Color", new Color(1, 1, 1, 0));
				DM_BG_Bottom_mat.SetColor("_Color", new Color(1, 1, 1, 0));
				DM_MissionFailed_BG_mat.SetColor("_Color", new Color(1, 1, 1, 0));
				DM_BG_Alpha = 0;
				Transform objective;
				// Rows are cloned from the template and stacked 23 units apart in y: rows 0, 1 and
				// 2 at y 0, 23 and 46. From the fourth row on, each clone starts 300 units to the
				// left, and state 4 brings it in when it scrolls into view. The template is
				// destroyed afterwards, so this state runs once per scene.
				objective = DM_Buttons_T[15].FindChild("Ach_Item_Templet");
				Transform item = null;
				float itemY;
				itemY = 0;
				
				i = 0;
				while(i < Ach_Num)
				{
					item = (Transform) UnityEngine.Object.Instantiate(objective, objective.position, Quaternion.identity);
					item.parent = objective.parent;
					item.localScale = objective.localScale;
					item.localRotation = objective.localRotation;
					item.localPosition = objective.localPosition;
					item.localPosition =
					new Vector3(item.localPosition.x, itemY, item.localPosition.z);
					
					if(LoadedFromMenu)
					{
						((TextMesh)item.Find("Heading").GetComponent("TextMesh")).text = Ach_Script_H.Get_Ach_Heading(Ach_Script.ObjectivesCompletedInThisGame[i]);
						((TextMesh)item.Find("Desc").GetComponent("TextMesh")).text = Ach_Script_H.Get_Ach_Desc(Ach_Script.ObjectivesCompletedInThisGame[i]);
					}
					
					if(i >= 3)
					{
						item.localPosition =
							new Vector3(item.localPosition.x-300, item.localPosition.y, item.localPosition.z);
					}
					item.name = ("Ach_Item_" + i);
					itemY+= 23;
					i++;
				}
				// The list group starts 200 units to the right and slides in during state 3.
				DM_Buttons_T[15].localPosition =
				new Vector3(200, DM_Buttons_T[15].localPosition.y, DM_Buttons_T[15].localPosition.z);
				
				UnityEngine.Object.Destroy(objective.gameObject);
				
				StartTime = Time.time;
				TrophyStatus = 2;
			}
			else
			{
				if (TrophyStatus == 2)
				{
					// This has the same fade and grow as death state 2, except that the background
					// always fades in from 0.
					DM_BG_Alpha = Mathf.Lerp(DM_BG_Alpha, 1.1f, Time.deltaTime * 3 /MenuSpeedFactor);
					DM_BG_Top_mat.SetColor("_Color", new Color(1, 1, 1, DM_BG_Alpha));
					DM_BG_Bottom_mat.SetColor("_Color", new Color(1, 1, 1, DM_BG_Alpha));
					DM_MissionFailed_BG_mat.SetColor("_Color", new Color(1, 1, 1, DM_BG_Alpha));
					if (DM_GrowComplete == false)
					{
						ShrinkNewButtons(1);
					}
					if (DM_BG_Alpha > 1f && DM_GrowComplete)
					{
						DM_BG_Top_mat.SetColor("_Color", new Color(1, 1, 1, 1));
						DM_BG_Bottom_mat.SetColor("_Color", new Color(1, 1, 1, 1));
						DM_MissionFailed_BG_mat.SetColor("_Color", new Color(1, 1, 1, 1));
						DM_BG_Alpha = 0;
						DM_Elements_T.localPosition =
						new Vector3(0, DM_Elements_T.localPosition.y, DM_Elements_T.localPosition.z);
						StartTime = Time.time;
						TrophyStatus = 3;
					}
				}
				else
				{
					if (TrophyStatus == 3)
					{
						// The list slides toward x 0 at a real-time rate of 6 and snaps into place
						// once it is within 2 units.
						DM_Buttons_T[15].localPosition =
						new Vector3(Mathf.Lerp(DM_Buttons_T[15].localPosition.x, 0, Time.deltaTime * 6/MenuSpeedFactor), DM_Buttons_T[15].localPosition.y, DM_Buttons_T[15].localPosition.z);
						if (DM_Buttons_T[15].localPosition.x < 2)
						{
							DM_Buttons_T[15].localPosition =
							new Vector3(0, DM_Buttons_T[15].localPosition.y, DM_Buttons_T[15].localPosition.z);
							
							TrophyStatus = 4;
						}
					}
					else
					{
						if (TrophyStatus == 4)
						{
							float lerp;
							lerp = 6;
							
							t = DM_Buttons_T[15].FindChild(("Ach_Item_" + Ach_Item_done));
							// With more than one row, the current row slides right toward x 250.
							// With a single row it never moves, and the checks below pass through
							// their Ach_Num == 1 clauses at once.
							if(Ach_Num > 1)
							{
								t.localPosition =
								new Vector3(Mathf.Lerp(t.localPosition.x, 250, Time.deltaTime * lerp/MenuSpeedFactor), t.localPosition.y, t.localPosition.z);
							}
							
							
							
							Transform Multyobj;
							Multyobj = DM_Buttons_T[15].parent.Find("Multiplyer_Text");
							((TextMesh)Multyobj.GetComponent("TextMesh")).text = ("x" + (Ach_Item_done+2));
							
							
							// Once the row is halfway out (x at least 125), the multiplier label
							// flies toward (15.5, -45, 15). When its z passes 14, the row's coin
							// reward is added to the shown currency, the multiplier text is
							// updated and the label snaps back to (65, 0, 0).
							if(t.localPosition.x >= 125 || Ach_Num == 1)
							{
								
								((TextMesh)Multyobj.GetComponent("TextMesh")).text = ("x" + (PreviousMultiplier + 1));
								Multyobj.localPosition = 
									Vector3.Lerp(Multyobj.localPosition, new Vector3(15.5f, -45, 15), Time.deltaTime * lerp / 2/MenuSpeedFactor);
								Multyobj.localScale = 
									Vector3.Lerp(Multyobj.lossyScale, new Vector3(1, 1, 1), Time.deltaTime * lerp/MenuSpeedFactor);
								
								if(Multyobj.localPosition.z > 14)
								{
									if(LoadedFromMenu)
									{
										// A run from the menu gets the reward of this specific
										// objective. A standalone run adds a flat 150 per row.
										PreviousCurrentCurrency += Ach_Script_H.GetCoinIncrement(Ach_Script.ObjectivesCompletedInThisGame[Ach_Item_done]);										
									}
									else
									{
										PreviousCurrentCurrency+=150;
									}
									
									
									((TextMesh)DM_Buttons_T[0].FindChild("DM_Currency_Text").GetComponent("TextMesh")).text = (PreviousCurrentCurrency + "");
									((TextMesh)DM_Buttons_T[4].FindChild("DM_Multiplier_Text").GetComponent("TextMesh")).text = ((PreviousMultiplier+1) + "");
									Multyobj.localPosition =
									new Vector3(65, 0, 0);
									Multyobj.localScale =
									new Vector3(12, 12, 0);
								}
							}
							
							if(t.localPosition.x > 240 || Ach_Num == 1)
							{
								// While rows remain, the finished row is pushed back to z -100 and
								// the list scrolls up one row (23 units) from the y captured
								// below. The row three places ahead slides in from the left.
								if (Ach_Item_done < Ach_Num - 1)
								{
									t.localPosition =
									new Vector3(t.localPosition.x, t.localPosition.y, -100);
									DM_Buttons_T[15].localPosition =
									new Vector3(DM_Buttons_T[15].localPosition.x, Mathf.Lerp(DM_Buttons_T[15].localPosition.y, Tro_Item_Group_Y - 23, Time.deltaTime * lerp/MenuSpeedFactor), DM_Buttons_T[15].localPosition.z);
									
									if(Ach_Item_done + 3 <= Ach_Num-1)
									{
										t = DM_Buttons_T[15].FindChild(("Ach_Item_" + (Ach_Item_done + 3)));
										t.localPosition =
										new Vector3(Mathf.Lerp(t.localPosition.x, 0, Time.deltaTime * lerp/MenuSpeedFactor), t.localPosition.y, t.localPosition.z);
									}
									((TextMesh)Multyobj.GetComponent("TextMesh")).text = ("x" + (PreviousMultiplier + 1));
									// When the scroll has covered 22 of its 23 units, the next row
									// becomes current and the multiplier grows by one, with a
									// particle burst.
									if (DM_Buttons_T[15].localPosition.y <= Tro_Item_Group_Y - 22)
									{
										
										PreviousMultiplier++;
										Ach_Item_done++;
										
											((ParticleSystem)DM_Buttons_T[4].FindChild("explosion").GetComponent(typeof(ParticleSystem))).playbackSpeed = 100;
											((ParticleSystem)DM_Buttons_T[4].FindChild("explosion").GetComponent(typeof(ParticleSystem))).Play();
										
										
										Multyobj.localPosition =
										new Vector3(65, 0, 0);
										Multyobj.localScale =
										new Vector3(12, 12, 0);
									}
								}
								else
								{
									// For the last row, the label is cleared, the final reward and
									// multiplier are shown, and the currency and multiplier groups
									// get their results-screen rest heights of 50 and 22.
									Multyobj.localPosition =
									new Vector3(65, 0, 0);
									Multyobj.localScale =
									new Vector3(12, 12, 0);
									((TextMesh)Multyobj.GetComponent("TextMesh")).text = (string.Empty);
									
									if(LoadedFromMenu)
									{
										PreviousCurrentCurrency += Ach_Script_H.GetCoinIncrement(Ach_Script.ObjectivesCompletedInThisGame[Ach_Item_done]);
									}
									else
									{
										PreviousCurrentCurrency+=150;
									}
									
									
										((ParticleSystem)DM_Buttons_T[4].FindChild("explosion").GetComponent(typeof(ParticleSystem))).playbackSpeed = 100;
										((ParticleSystem)DM_Buttons_T[4].FindChild("explosion").GetComponent(typeof(ParticleSystem))).Play();
									PreviousMultiplier++;
									
									((TextMesh)DM_Buttons_T[4].FindChild("DM_Multiplier_Text").GetComponent("TextMesh")).text = (PreviousMultiplier + "");
									
									((TextMesh)DM_Buttons_T[0].FindChild("DM_Currency_Text").GetComponent("TextMesh")).text = (PreviousCurrentCurrency + "");
									DM_Buttons_S[0]=
									new Vector3(DM_Buttons_S[0].x, DM_Buttons_S[0].y = 50, DM_Buttons_S[0].z);
									DM_Buttons_S[4]=
									new Vector3(DM_Buttons_S[4].x, DM_Buttons_S[4].y = 22, DM_Buttons_S[4].z);
									StartTime = Time.time;
									TrophyStatus = 5;
								}
							}
							else if (t.localPosition.x > 230 || Ach_Num == 1)
							{
								// This captures the list's y while the row is between 230 and 240.
								// The scroll above then aims one row above this value.
								Tro_Item_Group_Y = DM_Buttons_T[15].localPosition.y;
							}
						}
						else if (TrophyStatus == 5 && Time.time - StartTime >= 2 * MenuSpeedFactor)
						{
							// Tally state 5 runs 2 * MenuSpeedFactor of game time after the tally
							// ends, which is 2 real seconds under the menu time scale. It adds
							// only the tally bonus to the saved currency, saves, aligns the run's
							// units with the shown total and then opens the normal results menu.
							if(LoadedFromMenu)
							{
								Game_Controller_Script.Current_Currency += PreviousCurrentCurrency - Powerups_Main_Script.Currency_Units;
								Game_Controller_Script_H.ResetStatsVariables(2);
								Game_Controller_Script_H.SaveData();
								Powerups_Main_Script.Currency_Units = PreviousCurrentCurrency;
							}
							if (!Story_Mode)
							{
								SetupDeathMenu(1);
							}
							else
							{
								SetupDeathMenu(3);
							}
							TrophyStatus = 0;
						}
					}
				}
			}
		}
		if (PostStatus == 0)
		{
			return;
		}
		// Share state 1 fills the share text with the score and any objectives completed, shows
		// the panel and scatters entries 11 to 16 (the panel parts) for the grow.
		if (PostStatus == 1)
		{
			PostStatus = 2;
			String scr;
			scr = ((TextMesh)GameObject.Find("HUD_Main_Group/DeathMenu/DM_Elements/DM_Score_Group/DM_Score_Text").GetComponent("TextMesh")).text;
			if (LoadedFromMenu)
			{
				if (Ach_Script.ObjectivesCompletedInThisGame.Length >= 1)
				{
					if (Ach_Script.ObjectivesCompletedInThisGame.Length == 1)
					{
						textFieldString = (((("I Scored " + scr) + "\n and unlocked ") + Ach_Script.ObjectivesCompletedInThisGame.Length) + " objective\nin Dream Chaser");
					}
					else
					{
						textFieldString = (((("I Scored " + scr) + "\n and unlocked ") + Ach_Script.ObjectivesCompletedInThisGame.Length) + " objectives\nin Dream Chaser");
					}
				}
				else
				{
					textFieldString = (("I Scored " + scr) + "\nin Dream Chaser");
				}
			}
			else
			{
				textFieldString = (("I Scored " + scr) + "\nin Dream Chaser");
			}
			DM_Post_Text.text = textFieldString;
			PM_GrowComplete = false;
			PauseOrDeathFlag = 2;
			DM_Post_Group_T.localPosition =
			new Vector3(DM_Post_Group_T.localPosition.x, 0, DM_Post_Group_T.localPosition.z);
			// Only entries 11 and up belong to the share panel, which is why the panel grow in
			// ShrinkNewButtons(2) also starts at 11.
			i = 11;
			for (; i < DM_Num_Buttons; i++)
			{
				DM_Buttons_T[i].localPosition = GetOutPos(DM_Buttons_S[i], DM_Group_Center);
			}
			StartTime = Time.time;
			DM_GrowComplete = false;
		}
		else
		{
			if (PostStatus == 2)
			{
				if (DM_GrowComplete == false)
				{
					ShrinkNewButtons(2);
				}
				if (DM_GrowComplete)
				{
					DM_BG_Top_mat.SetColor("_Color", new Color(1, 1, 1, 1));
					DM_BG_Bottom_mat.SetColor("_Color", new Color(1, 1, 1, 1));
					DM_MissionFailed_BG_mat.SetColor("_Color", new Color(1, 1, 1, 1));
					DM_BG_Alpha = 0;
					STM_Flag = false;
					PostStatus = 3;
				}
			}
			else
			{
				if (PostStatus == 3)
				{
					Get_DMPostClicks();
					GetGyroRot();
				}
				else
				{
					// Share state 4 rebuilds the end-of-run menu. PostStatus becomes -1 so that
					// death states 1 and 2 skip the background fade.
					if (PostStatus == 4)
					{
						DeathStatus = 1;
						PostStatus = -1;
					}
				}
			}
		}
	}

	/// <summary>
	/// LateUpdate starts the run once loading is done, keeps the gameplay time scale while
	/// unpaused, opens the end-of-run menu when lives reach zero, and maps the "o" key to pause. It
	/// stops for good once SetupDeathMenu has set GameOver.
	/// </summary>
	public virtual void LateUpdate()
	{
		float musicSpeed;
		// The music change speed is passed as an integer; 5 is the value used.
		musicSpeed = 5f;
		if (GameOver)
		{
			return;
		}
		// The start is triggered by the start text, not by a click. In story mode the run also
		// waits for Starting_Story_Ended.
		if (Game_Controller_Script.Loading_Screen_Status == 0 && GO_Text.text == "click\nto\nstart")
		{
			if (Story_Mode && !(Starting_Story_Ended))
			{
				return;
			}
			GO_Text.text = string.Empty;
			// GamePaused is true from Start, so this flip unpauses the run.
			GamePaused = (!GamePaused);
			Controller_Script_H.SetHeadStarts();
			if (!Story_Mode)
			{
				Transform world;
				world = GameObject.Find("World_Select_Cave").transform;
				// The cave object is destroyed two seconds after the endless run starts. In story
				// mode Start has already removed it.
				UnityEngine.Object.Destroy(world.gameObject, 2);
			}
			if (LoadedFromMenu)
			{
				MusicManager_Script.MusicChange_Speed = (int)(musicSpeed);
			}
			else
			{
				UnityEngine.Object.Instantiate(InGame_Music_Prefab_H, Vector3.zero, default(Quaternion));
			}
		}
		if (GamePaused)
		{
			return;
		}
		Time.timeScale = InGameTimeScale;
		// Story and endless deaths open different menu types: 2 is the story failure menu and 4 is
		// the tally-first endless menu.
		if (Energy_Main_Script.Lives == 0 && okToDie)
		{
			if (!Story_Mode)
			{
				SetupDeathMenu(4);
			}
			else
			{
				SetupDeathMenu(2);
			}
		}
		if (Input.GetKeyDown("o"))
		{
			MakeGamePause();
		}
	}

	/// <summary>
	/// Finds the checkpoint, obstacle and pit-cover groups among the children of the current and
	/// next patches by name substring. It then records the pit collider positions of both obstacle
	/// groups. Both patches must have an obstacles child, and the current patch a pit-covers child,
	/// because those groups are dereferenced below.
	/// </summary>
	public virtual void SetChildGroups()
	{
		int i;
		i = 0;
		// The groups are matched by substring, in the order checkpoints, obstacles, pit covers. If
		// several children match, the last one found wins.
		foreach (Transform t in CurrentPatch.transform)
		{
			if (t.name.Contains("CheckPoints"))
			{
				CPs_Group = t.gameObject;
			}
			else
			{
				if (t.name.Contains("Obstacles"))
				{
					Obstacles_Group = t.gameObject;
				}
				else
				{
					if (t.name.Contains("Pit_Covers"))
					{
						Pit_Covers_Group = t.gameObject;
					}
				}
			}
		}
		foreach (Transform t in NextPatch.transform)
		{
			if (t.name.Contains("CheckPoints"))
			{
				NextCPs_Group = t.gameObject;
				continue;
			}
			if (t.name.Contains("Obstacles"))
			{
				NextObstacles_Group = t.gameObject;
				continue;
			}
		}
		// Each position array is built in two passes over the children: the first counts matches
		// to size the array, the second fills it.
		i = 0;
		foreach (Transform t in NextObstacles_Group.transform)
		{
			if (t.name.Contains("Pit_Collider"))
			{
				++i;
			}
		}
		Next_PC_Positions = new Vector3[0];
		Next_PC_Positions = new Vector3[i];
		i = 0;
		foreach (Transform t in NextObstacles_Group.transform)
		{
			if (t.name.Contains("Pit_Collider"))
			{
				Next_PC_Positions[i] = t.position;
				++i;
			}
		}
		i = 0;
		foreach (Transform t in Obstacles_Group.transform)
		{
			if (t.name.Contains("Pit_Collider"))
			{
				++i;
			}
		}
		PC_Positions = new Vector3[0];
		PC_Positions = new Vector3[i];
		i = 0;
		foreach (Transform t in Obstacles_Group.transform)
		{
			if (t.name.Contains("Pit_Collider"))
			{
				PC_Positions[i] = t.position;
				++i;
			}
		}
		// Pit covers are pushed to z 10000 unless GodMode is set, in which case they sit at z 0.
		if (!GodMode)
		{
			Pit_Covers_Group.transform.localPosition =
			new Vector3(Pit_Covers_Group.transform.localPosition.x, Pit_Covers_Group.transform.localPosition.y, 10000);
		}
		else
		{
			Pit_Covers_Group.transform.localPosition =
			new Vector3(Pit_Covers_Group.transform.localPosition.x, Pit_Covers_Group.transform.localPosition.y, 0);
		}
	}

	/// <summary>
	/// Opens the pause menu through pause state 1 and slows time to MenuSpeedFactor so that the
	/// menu animations run at their real-time rates.
	/// </summary>
	public virtual void MakeGamePause()
	{
		GamePaused = true;
		((Score_and_Shaska_Displayer)GameObject.Find("Ball").GetComponent(typeof(Score_and_Shaska_Displayer))).SetPM_Numbers();
		Time.timeScale = MenuSpeedFactor;
		PauseStatus = 1;
	}

	/// <summary>
	/// Ends play, hides the HUD, seeds the tally totals and then picks which entries each menu type
	/// shows by editing the rest arrays. Type 1 is the endless results, type 2 the story failure,
	/// type 3 the story success and type 4 the entry point that runs the objective tally first.
	/// Type 4 lifts most entries by 10000 for the tally. Types 1 and 3 then subtract 10000 from all
	/// clickables and most buttons, which restores the entries lifted in type 4.
	/// </summary>
	public virtual void SetupDeathMenu(int menuType)
	{
		int i;
		float hudY = 1000f;
		// The in-game HUD is moved to y 1000 so that it leaves the view while the menus show.
		Vector3 hudPos = GameObject.Find("HUD_Main_Group/HUD_Group").transform.localPosition;
		hudPos.y = hudY;
		GameObject.Find("HUD_Main_Group/HUD_Group").transform.localPosition = hudPos;
		GameOver = true;
		Game_Controller_Script.GameOver = true;
		GamePaused = true;
		((Score_and_Shaska_Displayer)GameObject.Find("Ball").GetComponent(typeof(Score_and_Shaska_Displayer))).SetDM_Numbers();
		Time.timeScale = MenuSpeedFactor;
		PreviousCurrentCurrency = Powerups_Main_Script.Currency_Units;
		// The multiplier shown starts one above the number of objectives completed before this
		// game. Each tally row then raises it by one.
		PreviousMultiplier = (Game_Controller_Script.NumObjectiveCompleted+1);
		// Only the tally entry point of a run loaded from the menu reports the level as finished
		// and saves.
		if (LoadedFromMenu && menuType == 4)
		{
			Ach_Script_H.LevelFinished();
			Game_Controller_Script_H.SaveData();	
		}
		CurrentMenuType = menuType;
		if (menuType == 1)
		{
			i = 0;
			i = 0;
			for (; i < DM_Clickables_S.Length; i++)
			{
				DM_Clickables_S[i] =
				new Vector3(DM_Clickables_S[i].x, DM_Clickables_S[i].y = DM_Clickables_S[i].y - 10000, DM_Clickables_S[i].z);
			}
			i = 0;
			// Type 1 restores every rest y except the currency and multiplier groups (0 and 4),
			// the success glow (7), the game-over title (10), the achievement list (15) and the
			// post title (16). It then hides the heart, chapter and next buttons, the failure
			// background and the success elements.
			for (; i < DM_Buttons_S.Length; i++)
			{
				switch (i)
				{
					case 0:
						continue;
					case 4:
						continue;
					case 7:
						continue;
					case 10:
						continue;
					case 15:
						continue;
					case 16:
						continue;
				}
				DM_Buttons_S[i] =
				new Vector3(DM_Buttons_S[i].x, DM_Buttons_S[i].y = DM_Buttons_S[i].y - 10000, DM_Buttons_S[i].z);
			}
			DM_Clickables_S[7] =
			new Vector3(DM_Clickables_S[7].x, DM_Clickables_S[7].y = 10000, DM_Clickables_S[7].z);
			DM_Clickables_S[8] =
			new Vector3(DM_Clickables_S[8].x, DM_Clickables_S[8].y = 10000, DM_Clickables_S[8].z);
			DM_Clickables_S[9] =
			new Vector3(DM_Clickables_S[9].x, DM_Clickables_S[9].y = 10000, DM_Clickables_S[9].z);
			DM_Clickables_S[10] =
			new Vector3(DM_Clickables_S[10].x, DM_Clickables_S[10].y = 10000, DM_Clickables_S[10].z);
			DM_Clickables_S[11] =
			new Vector3(DM_Clickables_S[11].x, DM_Clickables_S[11].y = 10000, DM_Clickables_S[11].z);
			DM_Clickables_S[12] =
			new Vector3(DM_Clickables_S[12].x, DM_Clickables_S[12].y = 10000, DM_Clickables_S[12].z);
			DM_Buttons_S[6] =
			new Vector3(DM_Buttons_S[6].x, DM_Buttons_S[6].y = 10000, DM_Buttons_S[6].z);
			DM_Buttons_S[7] =
			new Vector3(DM_Buttons_S[7].x, DM_Buttons_S[7].y = 10000, DM_Buttons_S[7].z);
			DM_Buttons_S[8] =
			new Vector3(DM_Buttons_S[8].x, DM_Buttons_S[8].y = 10000, DM_Buttons_S[8].z);
			DM_Buttons_S[9] =
			new Vector3(DM_Buttons_S[9].x, DM_Buttons_S[9].y = 10000, DM_Buttons_S[9].z);
			DM_Buttons_S[15] =
			new Vector3(DM_Buttons_S[15].x, DM_Buttons_S[15].y = 10000, DM_Buttons_S[15].z);
			DeathStatus = 1;
		}
		else
		{
			if (menuType == 2)
			{
				// The story failure menu places the new game button at a fixed rest of (0, -10,
				// -30). It hides most other entries and charges one heart by decrementing
				// HeartsUpdate, which death state 3 then animates.
				DM_Clickables_S[0] = new Vector3(0, -10, -30);
				DM_Clickables_S[2] =
				new Vector3(DM_Clickables_S[2].x, DM_Clickables_S[2].y = 10000, DM_Clickables_S[2].z);
				DM_Clickables_S[3] =
				new Vector3(DM_Clickables_S[3].x, DM_Clickables_S[3].y = 10000, DM_Clickables_S[3].z);
				DM_Clickables_S[4] =
				new Vector3(DM_Clickables_S[4].x, DM_Clickables_S[4].y = 10000, DM_Clickables_S[4].z);
				DM_Clickables_S[5] =
				new Vector3(DM_Clickables_S[5].x, DM_Clickables_S[5].y = 10000, DM_Clickables_S[5].z);
				DM_Clickables_S[6] =
				new Vector3(DM_Clickables_S[6].x, DM_Clickables_S[6].y = 10000, DM_Clickables_S[6].z);
				DM_Clickables_S[7] =
				new Vector3(DM_Clickables_S[7].x, DM_Clickables_S[7].y = 10000, DM_Clickables_S[7].z);
				DM_Clickables_S[8] =
				new Vector3(DM_Clickables_S[8].x, DM_Clickables_S[8].y = 10000, DM_Clickables_S[8].z);
				DM_Clickables_S[12] =
				new Vector3(DM_Clickables_S[12].x, DM_Clickables_S[12].y = 10000, DM_Clickables_S[12].z);
				DM_Buttons_S[0] =
				new Vector3(DM_Buttons_S[0].x, DM_Buttons_S[0].y = 10000, DM_Buttons_S[0].z);
				DM_Buttons_S[1] =
				new Vector3(DM_Buttons_S[1].x, DM_Buttons_S[1].y = 10000, DM_Buttons_S[1].z);
				DM_Buttons_S[2] =
				new Vector3(DM_Buttons_S[2].x, DM_Buttons_S[2].y = 10000, DM_Buttons_S[2].z);
				DM_Buttons_S[3] =
				new Vector3(DM_Buttons_S[3].x, DM_Buttons_S[3].y = 10000, DM_Buttons_S[3].z);
				DM_Buttons_S[4] =
				new Vector3(DM_Buttons_S[4].x, DM_Buttons_S[4].y = 10000, DM_Buttons_S[4].z);
				DM_Buttons_S[5] =
				new Vector3(DM_Buttons_S[5].x, DM_Buttons_S[5].y = 10000, DM_Buttons_S[5].z);
				DM_Buttons_S[7] =
				new Vector3(DM_Buttons_S[7].x, DM_Buttons_S[7].y = 10000, DM_Buttons_S[7].z);
				DM_Buttons_S[8] =
				new Vector3(DM_Buttons_S[8].x, DM_Buttons_S[8].y = 10000, DM_Buttons_S[8].z);
				DM_Buttons_S[9] =
				new Vector3(DM_Buttons_S[9].x, DM_Buttons_S[9].y = 10000, DM_Buttons_S[9].z);
				DM_Buttons_S[10] =
				new Vector3(DM_Buttons_S[10].x, DM_Buttons_S[10].y = 10000, DM_Buttons_S[10].z);
				DM_Buttons_S[15] =
				new Vector3(DM_Buttons_S[15].x, DM_Buttons_S[15].y = 10000, DM_Buttons_S[15].z);
				Game_Controller_Script.HeartsUpdate--;
				if (LoadedFromMenu)
				{
					Game_Controller_Script_H.SaveData();
				}
				DeathStatus = 1;
			}
			else
			{
				if (menuType == 3)
				{
					i = 0;
					for (; i < DM_Clickables_S.Length; i++)
					{
						DM_Clickables_S[i] =
						new Vector3(DM_Clickables_S[i].x, DM_Clickables_S[i].y = DM_Clickables_S[i].y - 10000, DM_Clickables_S[i].z);
					}
					i = 0;
					// Type 3 restores the rest y of all buttons except 0, 4, 7, 8, 9, 15 and 16.
					// It then hides the stats, store, social and failure heart entries and swaps
					// the new game button to its Story_Success variant.
					for (; i < DM_Buttons_S.Length; i++)
					{
						switch (i)
						{
							case 0:
								continue;
							case 4:
								continue;
							case 7:
								continue;
							case 8:
								continue;
							case 9:
								continue;
							case 15:
								continue;
							case 16:
								continue;
						}
						DM_Buttons_S[i] =
						new Vector3(DM_Buttons_S[i].x, DM_Buttons_S[i].y = DM_Buttons_S[i].y - 10000, DM_Buttons_S[i].z);
					}
					DM_Clickables_S[2] =
					new Vector3(DM_Clickables_S[2].x, DM_Clickables_S[2].y = 10000, DM_Clickables_S[2].z);
					DM_Clickables_S[3] =
					new Vector3(DM_Clickables_S[3].x, DM_Clickables_S[3].y = 10000, DM_Clickables_S[3].z);
					DM_Clickables_S[4] =
					new Vector3(DM_Clickables_S[4].x, DM_Clickables_S[4].y = 10000, DM_Clickables_S[4].z);
					DM_Clickables_S[5] =
					new Vector3(DM_Clickables_S[5].x, DM_Clickables_S[5].y = 10000, DM_Clickables_S[5].z);
					DM_Clickables_S[6] =
					new Vector3(DM_Clickables_S[6].x, DM_Clickables_S[6].y = 10000, DM_Clickables_S[6].z);
					DM_Clickables_S[9] =
					new Vector3(DM_Clickables_S[9].x, DM_Clickables_S[9].y = 10000, DM_Clickables_S[9].z);
					DM_Clickables_S[10] =
					new Vector3(DM_Clickables_S[10].x, DM_Clickables_S[10].y = 10000, DM_Clickables_S[10].z);
					DM_Clickables_S[11] =
					new Vector3(DM_Clickables_S[11].x, DM_Clickables_S[11].y = 10000, DM_Clickables_S[11].z);
					DM_Buttons_S[6] =
					new Vector3(DM_Buttons_S[6].x, DM_Buttons_S[6].y = 10000, DM_Buttons_S[6].z);
					DM_Buttons_S[10] =
					new Vector3(DM_Buttons_S[10].x, DM_Buttons_S[10].y = 10000, DM_Buttons_S[10].z);
					DM_Buttons_S[15] =
					new Vector3(DM_Buttons_S[15].x, DM_Buttons_S[15].y = 10000, DM_Buttons_S[15].z);
					float storyY = 10000f;
					Vector3 storyPos = DM_Clickables[0].Find("Story").localPosition;
					storyPos.y = storyY;
					DM_Clickables[0].Find("Story").localPosition = storyPos;
					float successY = 0f;
					Vector3 successPos = DM_Clickables[0].Find("Story_Success").localPosition;
					successPos.y = successY;
					DM_Clickables[0].Find("Story_Success").localPosition = successPos;
					DeathStatus = 1;
				}
				else
				{
					if (menuType == 4)
					{
						i = 0;
						// Type 4 lifts every clickable and the stat, title and post entries by
						// 10000 so that only the tally shows. Story mode also lifts the game-over
						// title, while endless lifts the success title and rays.
						for (; i < DM_Clickables_S.Length; i++)
						{
							DM_Clickables_S[i] =
							new Vector3(DM_Clickables_S[i].x, DM_Clickables_S[i].y = DM_Clickables_S[i].y + 10000, DM_Clickables_S[i].z);
						}
						DM_Buttons_S[1] =
						new Vector3(DM_Buttons_S[1].x, DM_Buttons_S[1].y = DM_Buttons_S[1].y + 10000, DM_Buttons_S[1].z);
						DM_Buttons_S[2] =
						new Vector3(DM_Buttons_S[2].x, DM_Buttons_S[2].y = DM_Buttons_S[2].y + 10000, DM_Buttons_S[2].z);
						DM_Buttons_S[3] =
						new Vector3(DM_Buttons_S[3].x, DM_Buttons_S[3].y = DM_Buttons_S[3].y + 10000, DM_Buttons_S[3].z);
						DM_Buttons_S[5] =
						new Vector3(DM_Buttons_S[5].x, DM_Buttons_S[5].y = DM_Buttons_S[5].y + 10000, DM_Buttons_S[5].z);
						DM_Buttons_S[6] =
						new Vector3(DM_Buttons_S[6].x, DM_Buttons_S[6].y = DM_Buttons_S[6].y + 10000, DM_Buttons_S[6].z);
						if (Story_Mode)
						{
							DM_Buttons_S[10] =
							new Vector3(DM_Buttons_S[10].x, DM_Buttons_S[10].y = DM_Buttons_S[10].y + 10000, DM_Buttons_S[10].z);
						}
						else
						{
							DM_Buttons_S[9] =
							new Vector3(DM_Buttons_S[9].x, DM_Buttons_S[9].y = DM_Buttons_S[9].y + 10000, DM_Buttons_S[9].z);
							DM_Buttons_S[8] =
							new Vector3(DM_Buttons_S[8].x, DM_Buttons_S[8].y = DM_Buttons_S[8].y + 10000, DM_Buttons_S[8].z);
						}
						DM_Buttons_S[11] =
						new Vector3(DM_Buttons_S[11].x, DM_Buttons_S[11].y = DM_Buttons_S[11].y + 10000, DM_Buttons_S[11].z);
						DM_Buttons_S[12] =
						new Vector3(DM_Buttons_S[12].x, DM_Buttons_S[12].y = DM_Buttons_S[12].y + 10000, DM_Buttons_S[12].z);
						DM_Buttons_S[13] =
						new Vector3(DM_Buttons_S[13].x, DM_Buttons_S[13].y = DM_Buttons_S[13].y + 10000, DM_Buttons_S[13].z);
						DM_Buttons_S[14] =
						new Vector3(DM_Buttons_S[14].x, DM_Buttons_S[14].y = DM_Buttons_S[14].y + 10000, DM_Buttons_S[14].z);
						// A run from the menu with no completed objectives skips the tally. It
						// sets the currency and multiplier rests directly and recurses into type 1
						// or 3. Otherwise tally state 1 begins on the next Update.
						if (LoadedFromMenu && Ach_Script.ObjectivesCompletedInThisGame.Length == 0)
						{
							print("trophy skip");
							DM_Buttons_S[0]=
							new Vector3(DM_Buttons_S[0].x, DM_Buttons_S[0].y = 50, DM_Buttons_S[0].z);
							DM_Buttons_S[4]=
							new Vector3(DM_Buttons_S[4].x, DM_Buttons_S[4].y = 22, DM_Buttons_S[4].z);					
							if (!Story_Mode)
							{
								SetupDeathMenu(1);
							}
							else
							{
								SetupDeathMenu(3);
							}
						}
						else
						{
							TrophyStatus = 1;
						}
					}
				}
			}
		}
	}

	/// <summary>
	/// Reads pause-menu clicks as press, hold and release. A button fires only when the press began
	/// on it and the release happens inside its box. The highlight follows the held button while
	/// the pointer stays inside and hides when the pointer leaves. Input is ignored while the
	/// hearts or confirmation overlay is open or clicking is disabled.
	/// </summary>
	private void Get_PM_Clicks()
	{
		if (HM_Flag || !(ClickingEnabled) || CM_Flag)
		{
			return;
		}
		Vector3 Screenloc;
		Vector2 ourSize;
		Rect mouserect;
		int i;
		i = 0;
		if (Input.GetMouseButton(0))
		{
			if (PM_Clicked_Index == -1 && MouseReleased)
			{
				i = 0;
				for (; i < PM_Clickables.Length; i++)
				{
					// Each box is centred on the button's screen point, and its size is
					// Screen.height divided by the button's size pair, so the boxes scale with
					// screen height. The first box that contains the pointer wins.
					ourSize = new Vector2(Screen.height / PM_BSizes[i].x, Screen.height / PM_BSizes[i].y);
					Screenloc = HUD_Cam.WorldToScreenPoint(PM_Clickables[i].position);
					mouserect = new Rect(Screenloc.x - (ourSize.x * 0.5f), Screenloc.y - (ourSize.y * 0.5f), ourSize.x, ourSize.y);
					if (mouserect.Contains(Input.mousePosition))
					{
						PM_Clicked_Index = i;
						PM_Click_Visual_T.position = PM_Clickables[i].position;
						break;
					}
				}
				// MouseReleased is cleared even when no button was hit, so a press that misses
				// everything stays inert until the pointer is released.
				MouseReleased = false;
			}
			else
			{
				if (PM_Clicked_Index != -1)
				{
					ourSize = new Vector2(Screen.height / PM_BSizes[PM_Clicked_Index].x, Screen.height / PM_BSizes[PM_Clicked_Index].y);
					Screenloc = HUD_Cam.WorldToScreenPoint(PM_Clickables[PM_Clicked_Index].position);
					mouserect = new Rect(Screenloc.x - (ourSize.x * 0.5f), Screenloc.y - (ourSize.y * 0.5f), ourSize.x, ourSize.y);
					if (mouserect.Contains(Input.mousePosition))
					{
						PM_Click_Visual_T.position = PM_Clickables[PM_Clicked_Index].position;
						PM_Click_Visual_T.localScale =
						new Vector3((80f) / PM_BSizes[PM_Clicked_Index].x, (50f) / PM_BSizes[PM_Clicked_Index].y, (1));
					}
					else
					{
						PM_Click_Visual_T.localPosition =
						new Vector3(10000, PM_Click_Visual_T.localPosition.y, PM_Click_Visual_T.localPosition.z);
					}
				}
			}
		}
		else
		{
			// On release, the held button is re-tested against the pointer before it fires. The
			// state is then always cleared and the highlight hidden.
			if (PM_Clicked_Index != -1)
			{
				ourSize = new Vector2(Screen.height / PM_BSizes[PM_Clicked_Index].x, Screen.height / PM_BSizes[PM_Clicked_Index].y);
				Screenloc = HUD_Cam.WorldToScreenPoint(PM_Clickables[PM_Clicked_Index].position);
				mouserect = new Rect(Screenloc.x - (ourSize.x * 0.5f), Screenloc.y - (ourSize.y * 0.5f), ourSize.x, ourSize.y);
				if (mouserect.Contains(Input.mousePosition))
				{
					PM_ProcessClicks(PM_Clicked_Index);
				}
			}
			MouseReleased = true;
			PM_Clicked_Index = -1;
			PM_Click_Visual_T.localPosition =
			new Vector3(10000, PM_Click_Visual_T.localPosition.y, PM_Click_Visual_T.localPosition.z);
		}
	}

	/// <summary>
	/// This follows the same press, hold and release pattern as Get_PM_Clicks for end-of-run
	/// buttons 0 to 12, sharing the pause menu's highlight transform. It is blocked while the
	/// stats, hearts, review, shop or promo overlay is open.
	/// </summary>
	private void Get_DM_Clicks()
	{
		if (STM_Flag || HM_Flag || RM_Flag || SM_Flag || SPM_Flag || !(ClickingEnabled))
		{
			return;
		}
		Vector3 Screenloc;
		Vector2 ourSize;
		Rect mouserect;
		int i;
		i = 0;
		if (Input.GetMouseButton(0))
		{
			if (DM_Clicked_Index == -1 && MouseReleased)
			{
				i = 0;
				// Only the first 13 clickables are tested here. Indices 13 and 14 belong to the
				// share panel and are read by Get_DMPostClicks.
				for (; i < 13; i++)
				{
					ourSize = new Vector2(Screen.height / DM_BSizes[i].x, Screen.height / DM_BSizes[i].y);
					Screenloc = HUD_Cam.WorldToScreenPoint(DM_Clickables[i].position);
					mouserect = new Rect(Screenloc.x - (ourSize.x * 0.5f), Screenloc.y - (ourSize.y * 0.5f), ourSize.x, ourSize.y);
					if (mouserect.Contains(Input.mousePosition))
					{
						DM_Clicked_Index = i;
						PM_Click_Visual_T.position = DM_Clickables[i].position;
						break;
					}
				}
				MouseReleased = false;
			}
			else
			{
				if (DM_Clicked_Index != -1)
				{
					ourSize = new Vector2(Screen.height / DM_BSizes[DM_Clicked_Index].x, Screen.height / DM_BSizes[DM_Clicked_Index].y);
					Screenloc = HUD_Cam.WorldToScreenPoint(DM_Clickables[DM_Clicked_Index].position);
					mouserect = new Rect(Screenloc.x - (ourSize.x * 0.5f), Screenloc.y - (ourSize.y * 0.5f), ourSize.x, ourSize.y);
					if (mouserect.Contains(Input.mousePosition))
					{
						PM_Click_Visual_T.position = DM_Clickables[DM_Clicked_Index].position;
						PM_Click_Visual_T.localScale =
						new Vector3((80f) / DM_BSizes[DM_Clicked_Index].x, (50f) / DM_BSizes[DM_Clicked_Index].y, (1));
					}
					else
					{
						PM_Click_Visual_T.localPosition =
						new Vector3(10000, PM_Click_Visual_T.localPosition.y, PM_Click_Visual_T.localPosition.z);
					}
				}
			}
		}
		else
		{
			if (DM_Clicked_Index != -1)
			{
				ourSize = new Vector2(Screen.height / DM_BSizes[DM_Clicked_Index].x, Screen.height / DM_BSizes[DM_Clicked_Index].y);
				Screenloc = HUD_Cam.WorldToScreenPoint(DM_Clickables[DM_Clicked_Index].position);
				mouserect = new Rect(Screenloc.x - (ourSize.x * 0.5f), Screenloc.y - (ourSize.y * 0.5f), ourSize.x, ourSize.y);
				if (mouserect.Contains(Input.mousePosition))
				{
					DM_ProcessClicks(DM_Clicked_Index);
				}
			}
			MouseReleased = true;
			DM_Clicked_Index = -1;
			PM_Click_Visual_T.localPosition =
			new Vector3(10000, PM_Click_Visual_T.localPosition.y, PM_Click_Visual_T.localPosition.z);
		}
	}

	/// <summary>
	/// Index 0 (resume) starts the close by setting pause state 4. New game (1) and exit (2) open
	/// the confirmation overlay with the index as its exit type. ClickingEnabled ends true
	/// whichever button was pressed; the overlay holds off further clicks through CM_Flag.
	/// </summary>
	private void PM_ProcessClicks(int buttonIndex)
	{
		SM_Script_H.PlaySound(Sounds_List.Tap);
		if (buttonIndex == 0)
		{
			PauseStatus = 4;
		}
		else
		{
			if (buttonIndex == 1 || buttonIndex == 2)
			{
				ClickingEnabled = false;
				ConfirmationMenu_Script.Exit_Type = buttonIndex;
				DisplayConfirmationMenu();
				Missions_Script.Display_DGs = false;
			}
		}
		ClickingEnabled = true;
	}

	/// <summary>
	/// Acts on an end-of-run button index. Scene-changing actions restore a time scale of 1 and
	/// disable clicking. With the controller present they request the change through its
	/// LoadGameLevel or LoadGameMenu fields; otherwise they load the scene directly.
	/// </summary>
	public virtual void DM_ProcessClicks(int buttonIndex)
	{
		SM_Script_H.PlaySound(Sounds_List.Tap);
		if (buttonIndex == 0)
		{
			Missions_Script.Display_DGs = false;
			// In story mode with no hearts left, retry opens the hearts overlay instead of
			// restarting.
			if (Game_Controller_Script.HeartsLeft <= 0 && Story_Mode)
			{
				DisplayHeartsMenu(2);
			}
			else
			{
				ClickingEnabled = false;
				InGameTimeScale = 1f;
				Time.timeScale = InGameTimeScale;
				if (LoadedFromMenu)
				{
					// The controller is asked for level index loadedLevel - 1 rather than the
					// scene being reloaded here.
					Game_Controller_Script.LoadGameLevel = UnityEngine.Application.loadedLevel - 1;
				}
				else
				{
					once = false;
					UnityEngine.Application.LoadLevel(UnityEngine.Application.loadedLevelName);
					FlurryBinding.logEvent("Retry clicked", false);
				}
			}
		}
		else
		{
			if (buttonIndex == 1)
			{
				Missions_Script.Display_DGs = true;
				ClickingEnabled = false;
				InGameTimeScale = 1f;
				Time.timeScale = InGameTimeScale;
				if (LoadedFromMenu)
				{
					Game_Controller_Script.LoadGameMenu = 1;
				}
				else
				{
					UnityEngine.Application.LoadLevel(1);
				}
			}
			else
			{
				if (buttonIndex == 2)
				{
					if (LoadedFromMenu)
					{
						DisplayStatsMenu();
					}
				}
				else
				{
					if (buttonIndex == 3)
					{
						print("STORE CLICKED");
                        FlurryBinding.logEvent("Store opened from death menu", false);
						if (LoadedFromMenu)
						{
							InGameTimeScale = 1f;
							Time.timeScale = InGameTimeScale;
							DisplayShopMenu();
						}
						else
						{
							InGameTimeScale = 1f;
							Time.timeScale = InGameTimeScale;
							UnityEngine.Application.LoadLevel(1);
						}
					}
					else
					{
						// The two share buttons set the share title's texture offset to y 0 or
						// 0.5, choosing which half of its texture shows. They then record the
						// choice in post and move to death state 5.
						if (buttonIndex == 4)
						{
							UnityEngine.Debug.Log("TWITTER CLICKED");
							float offsetY;
							Vector2 offset;
							offsetY = 0f;
							offset = ((Material)DM_Buttons_T[16].renderer.material).mainTextureOffset;
							offset.y = offsetY;
							((Material)DM_Buttons_T[16].renderer.material).mainTextureOffset = offset;
							DeathStatus = 5;
							post = 0;
						}
						else
						{
							if (buttonIndex == 5) //fb
							{
								float offsetY;
								Vector2 offset;
								offsetY = 0.5f;
								offset = ((Material)DM_Buttons_T[16].renderer.material).mainTextureOffset;
								offset.y = offsetY;
								((Material)DM_Buttons_T[16].renderer.material).mainTextureOffset = offset;
								UnityEngine.Debug.Log("Facebook CLICKED");
								DeathStatus = 5;
								post = 1;
							}
							else
							{
								if (buttonIndex == 6)
								{
									print("GameCenter CLICKED");
								}
								else
								{
									// Any of the four heart widgets opens the hearts overlay. The
									// early return skips nothing further, since this is the last
									// action of the chain.
									if (buttonIndex == 7 || buttonIndex == 8 || buttonIndex == 9 || buttonIndex == 10)
									{
										DisplayHeartsMenu(2);
										return;
									}
									else
									{
										if (buttonIndex == 11)
										{
											Missions_Script.Display_DGs = true;
											ClickingEnabled = false;
											print("CHAPTERS CLICKED");
											InGameTimeScale = 1f;
											Time.timeScale = InGameTimeScale;
											if (LoadedFromMenu)
											{
												Game_Controller_Script.LoadGameMenu = 1;
											}
											else
											{
												UnityEngine.Application.LoadLevel(1);
											}
										}
										else
										{
											if (buttonIndex == 12)
											{
												Missions_Script.Display_DGs = true;
												ClickingEnabled = false;
												InGameTimeScale = 1f;
												Time.timeScale = InGameTimeScale;
												// "Next" advances the mission. Moving past 13 wraps
												// to mission 1 of world 2, and in world 2 it leaves
												// for the menu instead. For example, world 1 mission
												// 13 becomes world 2 mission 1, and LoadGameLevel is
												// set to 2.
												Missions_Script.CurrentMission_CW++;
												if (Missions_Script.CurrentMission_CW == 14)
												{
													Missions_Script.CurrentMission_CW = 1;
													if (Missions_Script.Curr_World == 1)
													{
														Missions_Script.Curr_World = 2;
													}
													else
													{
														if (Missions_Script.Curr_World == 2)
														{
															if (LoadedFromMenu)
															{
																Game_Controller_Script.LoadGameMenu = 1;
															}
															else
															{
																UnityEngine.Application.LoadLevel(1);
															}
															return;
														}
													}
												}
												if (LoadedFromMenu)
												{
													Game_Controller_Script.LoadGameLevel = Missions_Script.Curr_World;
												}
												else
												{
													once = false;
													UnityEngine.Application.LoadLevel(UnityEngine.Application.loadedLevelName);
													FlurryBinding.logEvent("Retry clicked", false);
												}
											}
										}
									}
								}
							}
						}
					}
				}
			}
		}
	}

	/// <summary>
	/// Tilts the active menu group toward the pointer or the device tilt. It lerps from the last
	/// applied rotation at a real-time rate, so the menu follows smoothly under the slowed time
	/// scale.
	/// </summary>
	private void GetGyroRot()
	{
		float rotZ;
		rotZ = 0f;
		float rotX;
		rotX = 0f;
		float mult;
		mult = 1f;
		// Landscape-left flips the sign of the accelerometer's y axis so that tilting feels the
		// same in both landscape orientations.
		if (Screen.orientation == ScreenOrientation.LandscapeLeft)
		{
			mult = -1f;
		}
		else
		{
			mult = 1f;
		}
		if (MouseBasedControls)
		{
			// With the mouse, each axis maps the pointer's offset from screen centre to the range
			// -1 to 1. The accelerometer is scaled by 5 instead.
			rotZ = ((Input.mousePosition.x - Screen.width / 2f) / (Screen.width / 2f));
			rotX = ((Input.mousePosition.y - Screen.height / 2f) / (Screen.height / 2f));
		}
		else
		{
			rotZ = ((mult) * Input.acceleration.y * 5f);
			rotX = (Input.acceleration.x * 5f);
		}
		// rotZ is scaled by 2.5 and clamped to ±1.5; rotX is clamped to ±0.2. For example, the
		// pointer at the right edge gives rotZ = 1 × 2.5 = 2.5, which clamps to 1.5. With factor 2
		// on the pause menu, that becomes a y angle of -3 degrees.
		rotZ *= 2.5f;
		rotX = Mathf.Clamp(rotX, -0.2f, 0.2f);
		rotZ = Mathf.Clamp(rotZ, -1.5f, 1.5f);
		if (PauseOrDeathFlag == 0)
		{
			PM_Cam_Group_T.localEulerAngles =
			Vector3.Lerp(Cam_Group_Previous_Rot, new Vector3(rotX * 1, -rotZ * 2, 0), Time.deltaTime * 2 / MenuSpeedFactor);
			Cam_Group_Previous_Rot = PM_Cam_Group_T.localEulerAngles;
		}
		else
		{
			if (PauseOrDeathFlag == 1)
			{
				// While the review, stats or promo overlay is open, the end-of-run group tilts
				// half as far sideways. The share panel uses a factor of 5, so it tilts the most.
				if (RM_Flag || STM_Flag || SPM_Flag)
				{
					DM_Cam_Group_T.localEulerAngles =
					Vector3.Lerp(Cam_Group_Previous_Rot, new Vector3(rotX * 1, -rotZ * 1, 0), Time.deltaTime * 1.5f / MenuSpeedFactor);
				}
				else
				{
					DM_Cam_Group_T.localEulerAngles =
					Vector3.Lerp(Cam_Group_Previous_Rot, new Vector3(rotX * 1, -rotZ * 2, 0), Time.deltaTime * 1.5f / MenuSpeedFactor);
				}
				Cam_Group_Previous_Rot = DM_Cam_Group_T.localEulerAngles;
			}
			else
			{
				DM_Post_Group_T.localEulerAngles =
				Vector3.Lerp(Cam_Group_Previous_Rot, new Vector3(rotX * 1, -rotZ * 5, 0), Time.deltaTime * 2 / MenuSpeedFactor);
				Cam_Group_Previous_Rot = DM_Post_Group_T.localEulerAngles;
			}
		}
		// localEulerAngles reports angles from 0 to 360, so a small negative tilt comes back as
		// about 357. Wrapping x and y into ±180 keeps the next lerp on the short path.
		if (Cam_Group_Previous_Rot.x > 180f)
		{
			Cam_Group_Previous_Rot.x = Cam_Group_Previous_Rot.x - 360f;
		}
		if (Cam_Group_Previous_Rot.y > 180f)
		{
			Cam_Group_Previous_Rot.y = Cam_Group_Previous_Rot.y - 360f;
		}
	}

	/// <summary>
	/// Stores the lives count in orb slot 3 and, when the controller exists, mirrors it into the
	/// controller's copy.
	/// </summary>
	public virtual void UpdateLives(int currentLives)
	{
		CurrentOrbLevels[3] = currentLives;
		if (LoadedFromMenu)
		{
			Game_Controller_Script.CurrentOrbLevels[3] = CurrentOrbLevels[3];
		}
	}

	/// <summary>
	/// Moves one menu's entries from their out positions to their rests along a sine ease. It sets
	/// the matching grow-complete flag when the ease ends. The argument is (Time.time - StartTime)
	/// × 3 / MenuSpeedFactor, so the callers must set StartTime when they scatter the entries. Mode
	/// 0 is the pause menu, 1 the end-of-run menu and 2 the share panel entries 11 to 16.
	/// </summary>
	private void ShrinkNewButtons(int pauseordeathmenu)
	{
		int i;
		i = 0;
		Curr_Lerp_ISin_Val = (Time.time - StartTime) *M_Move_Speed/MenuSpeedFactor;
		Curr_Lerp_Val = Mathf.Sin(Curr_Lerp_ISin_Val);
		if (pauseordeathmenu == 0)
		{
			i = 0;
			for (; i < PM_Num_Buttons; i++)
			{
				PM_Buttons_T[i].localPosition = Vector3.Lerp(GetOutPos(PM_Buttons_S[i], PM_Group_Center), PM_Buttons_S[i], Curr_Lerp_Val);
			}
			// Once the argument passes 1.56 (just under a quarter turn, where the sine is about
			// 1), every entry is snapped exactly to its rest, so the ease's small remaining gap
			// does not persist.
			if (Curr_Lerp_ISin_Val > 1.56f)
			{
				PM_GrowComplete = true;
				i = 0;
				for (; i < PM_Num_Buttons; i++)
				{
					PM_Buttons_T[i].localPosition = PM_Buttons_S[i];
				}
			}
		}
		else
		{
			if (pauseordeathmenu == 1)
			{
				if(once)
				{
					once = false;
				}
				i = 0;
				for (; i < DM_Num_Buttons; i++)
				{
					// Entries 8 and 9 are not eased, because the story fade positions them. They
					// are still snapped to their rests when the grow completes.
					switch (i)
					{
						case 8:
							continue;
						case 9:
							continue;
					}
					DM_Buttons_T[i].localPosition = Vector3.Lerp(GetOutPos(DM_Buttons_S[i], DM_Group_Center), DM_Buttons_S[i], Curr_Lerp_Val);
				}
				i = 0;
				for (; i < DM_Clickables.Length; i++)
				{
					DM_Clickables[i].localPosition = Vector3.Lerp(GetOutPos(DM_Clickables_S[i], DM_Group_Center), DM_Clickables_S[i], Curr_Lerp_Val);
				}
				if (Curr_Lerp_ISin_Val > 1.56f)
				{
					DM_GrowComplete = true;
					i = 0;
					for (; i < DM_Num_Buttons; i++)
					{
						DM_Buttons_T[i].localPosition = DM_Buttons_S[i];
					}
					i = 0;
					for (; i < DM_Clickables.Length; i++)
					{
						DM_Clickables[i].localPosition = DM_Clickables_S[i];
					}
				}
			}
			else
			{
				if (pauseordeathmenu == 2)
				{
					i = 11;
					for (; i < DM_Num_Buttons; i++)
					{
						DM_Buttons_T[i].localPosition = Vector3.Lerp(GetOutPos(DM_Buttons_S[i], DM_Group_Center), DM_Buttons_S[i], Curr_Lerp_Val);
					}
					if (Curr_Lerp_ISin_Val > 1.56f)
					{
						DM_GrowComplete = true;
						i = 11;
						for (; i < DM_Num_Buttons; i++)
						{
							DM_Buttons_T[i].localPosition = DM_Buttons_S[i];
						}
					}
				}
			}
		}
	}

	/// <summary>
	/// Returns a point 300 units beyond inputV along the direction from groupC to inputV, used as
	/// the start of the grow animation. For example, with inputV (0, 50, 0) and groupC at the
	/// origin, the result is (0, 350, 0). When inputV equals groupC, normalized yields a zero
	/// vector and inputV is returned unchanged.
	/// </summary>
	private Vector3 GetOutPos(Vector3 inputV, Vector3 groupC)
	{
		float dist;
		dist = 300f;
		return (inputV + (inputV - groupC).normalized * dist);
	}

	/// <summary>
	/// The stats menu is created on first use under the tilting end-of-run group. Later calls
	/// reactivate the same object. STM_Flag blocks end-of-run clicks while it is shown.
	/// </summary>
	private void DisplayStatsMenu()
	{
		STM_Flag = true;
		if (!(STM_Instantiated_Flag))
		{
			Stats_Menu_H = (GameObject)UnityEngine.Object.Instantiate(Stats_Menu);
			Stats_Menu_H.transform.parent = DM_Cam_Group_T;
			Stats_Menu_H.transform.localPosition =
			new Vector3(0, -1.5f, (-43));
			Stats_Menu_H.transform.localEulerAngles =
			new Vector3(0, (0), (0));
			Stats_Menu_H.transform.localScale =
			new Vector3((15), (15), (5));
			Stats_Menu_H.transform.Find("STM_Title_Group").localPosition =
			new Vector3((0), (1.55f), (-5));
			STM_Instantiated_Flag = true;
		}
		else
		{
			Stats_Menu_H.SetActiveRecursively(true);
		}
	}

	/// <summary>
	/// A new promo instance is created under the end-of-run group on each call, placed at y 1000.
	/// SPM_Flag blocks end-of-run clicks.
	/// </summary>
	private void DisplayShopPromoMenu()
	{
		SPM_Flag = true;
		GameObject SPM;
		SPM = (GameObject)UnityEngine.Object.Instantiate(ShopPromo_Menu);
		SPM.transform.parent = DM_Cam_Group_T;
		SPM.transform.localPosition =
		new Vector3(0, 1000, (-52));
		SPM.transform.localEulerAngles =
		new Vector3(0, 0, 0);
		SPM.transform.localScale =
		new Vector3(13f, 13f, 9f);
	}

	private void DisplayReviewMenu()
	{
		RM_Flag = true;
		Review_Menu_H = (GameObject)UnityEngine.Object.Instantiate(Review_Menu);
		Review_Menu_H.transform.parent = DM_Cam_Group_T;
		Review_Menu_H.transform.localPosition =
		new Vector3(0, 0, (-52));
		Review_Menu_H.transform.localEulerAngles =
		new Vector3(0, 0, 0);
		Review_Menu_H.transform.localScale =
		new Vector3(13f, 13f, 9f);
	}

	/// <summary>
	/// The hearts overlay is parented to the pause group for menu 1 or the end-of-run group for
	/// menu 2, then placed and scaled in local space. HM_Flag blocks clicks in all three click
	/// readers.
	/// </summary>
	private void DisplayHeartsMenu(int whichMenu)
	{
		HM_Flag = true;
		Hearts_Menu_H = (GameObject)UnityEngine.Object.Instantiate(Hearts_Menu);
		if (whichMenu == 1)
		{
			Hearts_Menu_H.transform.parent = PM_Cam_Group_T;
		}
		else
		{
			if (whichMenu == 2)
			{
				Hearts_Menu_H.transform.parent = DM_Cam_Group_T;
			}
		}
		Hearts_Menu_H.transform.localPosition =
		new Vector3(0, -1.5f, (-43));
		Hearts_Menu_H.transform.localEulerAngles =
		new Vector3(0, 0, 0);
		Hearts_Menu_H.transform.localScale =
		new Vector3(15, 15, 5);
		Hearts_Menu_H.transform.Find("HM_Back_Button").localPosition =
		new Vector3(-1.7f, -1.9f, -3.5f);
	}

	/// <summary>
	/// Both the main camera and the HUD camera are disabled before the shop and its grid are
	/// created, so only the shop's own view renders.
	/// </summary>
	public virtual void DisplayShopMenu()
	{
		SM_Flag = true;
		Camera.main.camera.enabled = false;
		HUD_Cam.enabled = false;
		Transform ShopMenu;
		ShopMenu = ((GameObject)UnityEngine.Object.Instantiate(Shop_Menu)).transform;
		Transform GridTableP_T;
		GridTableP_T = ((GameObject)UnityEngine.Object.Instantiate(Shop_Prefab)).transform;
		GridTableP_T.parent = ShopMenu;
		GridTableP_T.localPosition = Vector3.zero;
	}

	/// <summary>
	/// The confirmation overlay is attached to the HUD camera 10 units in front of it. CM_Flag
	/// blocks pause-menu clicks.
	/// </summary>
	private void DisplayConfirmationMenu()
	{
		CM_Flag = true;
		Transform CM_T;
		CM_T = ((GameObject)UnityEngine.Object.Instantiate(Confirmation_Menu)).transform;
		CM_T.transform.parent = HUD_Cam.transform;
		CM_T.transform.localPosition =
		new Vector3(0, 0, 10);
		CM_T.transform.localEulerAngles =
		new Vector3(0, 0, 0);
	}

	/// <summary>
	/// Fills the pause menu's objective panel from the achievement script. Story objectives are
	/// looked up at an offset of 200. Nothing happens without the controller.
	/// </summary>
	private void PM_Update_Objective()
	{
		if (LoadedFromMenu == false)
		{
			return;
		}
		Ach_Script_H.SetCurrentObjectiveAtRuntime();
		if (!Story_Mode)
		{
			((TextMesh)PM_Buttons_T[8].Find("Heading").GetComponent(typeof(TextMesh))).text = Ach_Script_H.Get_Ach_Heading(Ach_Script.CurrentObjectiveAtRuntime);
			((TextMesh)PM_Buttons_T[8].Find("Desc").GetComponent(typeof(TextMesh))).text = Ach_Script_H.Get_Ach_Desc(Ach_Script.CurrentObjectiveAtRuntime);
		}
		else
		{
			((TextMesh)PM_Buttons_T[8].Find("Heading").GetComponent(typeof(TextMesh))).text = Ach_Script_H.Get_Ach_Heading(Game_Controller_Script.Story_Current_Objective + 200);
			((TextMesh)PM_Buttons_T[8].Find("Desc").GetComponent(typeof(TextMesh))).text = Ach_Script_H.Get_Ach_Desc(Game_Controller_Script.Story_Current_Objective + 200);
		}
		// An empty heading hides the panel by setting its rest y to 1000. The rest is not restored
		// in this class, so the panel stays hidden for the rest of the scene.
		if (((TextMesh)PM_Buttons_T[8].Find("Heading").GetComponent(typeof(TextMesh))).text == (string.Empty))
		{
			PM_Buttons_S[8]=
			new Vector3(PM_Buttons_S[8].x, PM_Buttons_S[8].y = 1000, PM_Buttons_S[8].z);
		}
	}

	private void DM_Update_Objective()
	{
		if (LoadedFromMenu == false)
		{
			return;
		}
		if (!Story_Mode)
		{
			((TextMesh)DM_Buttons_T[3].Find("Heading").GetComponent(typeof(TextMesh))).text = Ach_Script_H.Get_Ach_Heading(Game_Controller_Script.Current_Objective);
			((TextMesh)DM_Buttons_T[3].Find("Desc").GetComponent(typeof(TextMesh))).text = Ach_Script_H.Get_Ach_Desc(Game_Controller_Script.Current_Objective);
		}
		else
		{
			((TextMesh)DM_Buttons_T[3].Find("Heading").GetComponent(typeof(TextMesh))).text = Ach_Script_H.Get_Ach_Heading(Game_Controller_Script.Story_Current_Objective + 200);
			((TextMesh)DM_Buttons_T[3].Find("Desc").GetComponent(typeof(TextMesh))).text = Ach_Script_H.Get_Ach_Desc(Game_Controller_Script.Story_Current_Objective + 200);
		}
		// With an empty heading, both the objective group (3) and its title (5) are parked at y
		// 1000 in their rests.
		if (((TextMesh)DM_Buttons_T[3].Find("Heading").GetComponent(typeof(TextMesh))).text == (string.Empty))
		{
			DM_Buttons_S[3]=
			new Vector3(DM_Buttons_S[3].x, DM_Buttons_S[3].y = 1000, DM_Buttons_S[3].z);
			DM_Buttons_S[5]=
			new Vector3(DM_Buttons_S[5].x, DM_Buttons_S[5].y = 1000, DM_Buttons_S[5].z);
		}
	}

	/// <summary>
	/// This follows the same press, hold and release pattern as the other click readers for share
	/// panel entries 13 and 14. It is blocked while the stats or hearts overlay is open.
	/// </summary>
	private void Get_DMPostClicks()
	{
		if (STM_Flag || HM_Flag)
		{
			return;
		}
		Vector3 Screenloc;
		Vector2 ourSize;
		Rect mouserect;
		int i;
		i = 0;
		if (Input.GetMouseButton(0))
		{
			if (DM_Clicked_Post_Index == -1 && MouseReleased)
			{
				i = 13;
				for (; i < 15; i++)
				{
					ourSize = new Vector2(Screen.height / DM_BSizes[i].x, Screen.height / DM_BSizes[i].y);
					Screenloc = HUD_Cam.WorldToScreenPoint(DM_Clickables[i].position);
					mouserect = new Rect(Screenloc.x - (ourSize.x * 0.5f), Screenloc.y - (ourSize.y * 0.5f), ourSize.x, ourSize.y);
					if (mouserect.Contains(Input.mousePosition))
					{
						DM_Clicked_Post_Index = i;
						PM_Click_Visual_T.position = DM_Clickables[i].position;
						break;
					}
				}
				MouseReleased = false;
			}
			else
			{
				if (DM_Clicked_Post_Index != -1)
				{
					ourSize = new Vector2(Screen.height / DM_BSizes[DM_Clicked_Post_Index].x, Screen.height / DM_BSizes[DM_Clicked_Post_Index].y);
					Screenloc = HUD_Cam.WorldToScreenPoint(DM_Clickables[DM_Clicked_Post_Index].position);
					mouserect = new Rect(Screenloc.x - (ourSize.x * 0.5f), Screenloc.y - (ourSize.y * 0.5f), ourSize.x, ourSize.y);
					if (mouserect.Contains(Input.mousePosition))
					{
						PM_Click_Visual_T.position = DM_Clickables[DM_Clicked_Post_Index].position;
						PM_Click_Visual_T.localScale =
						new Vector3((80f) / DM_BSizes[DM_Clicked_Post_Index].x, (50f) / DM_BSizes[DM_Clicked_Post_Index].y, (1));
					}
					else
					{
						PM_Click_Visual_T.localPosition =
						new Vector3(10000, PM_Click_Visual_T.localPosition.y, PM_Click_Visual_T.localPosition.z);
					}
				}
			}
		}
		else
		{
			if (DM_Clicked_Post_Index != -1)
			{
				ourSize = new Vector2(Screen.height / DM_BSizes[DM_Clicked_Post_Index].x, Screen.height / DM_BSizes[DM_Clicked_Post_Index].y);
				Screenloc = HUD_Cam.WorldToScreenPoint(DM_Clickables[DM_Clicked_Post_Index].position);
				mouserect = new Rect(Screenloc.x - (ourSize.x * 0.5f), Screenloc.y - (ourSize.y * 0.5f), ourSize.x, ourSize.y);
				if (mouserect.Contains(Input.mousePosition))
				{
					DM_ProcessPostClicks(DM_Clicked_Post_Index);
				}
			}
			MouseReleased = true;
			DM_Clicked_Post_Index = -1;
			PM_Click_Visual_T.localPosition =
			new Vector3(10000, PM_Click_Visual_T.localPosition.y, PM_Click_Visual_T.localPosition.z);
		}
	}

	/// <summary>
	/// This only plays the tap sound; the index does not change the outcome.
	/// </summary>
	private void DM_ProcessPostClicks(int buttonIndex)
	{
		SM_Script_H.PlaySound(Sounds_List.Tap);
	}
	
	
	/// <summary>
	/// Writes the same HeartsLeft value to all three heart counters and saves when the controller
	/// exists.
	/// </summary>
	public virtual void UpdateHeartsText()
	{
		PM_HeartsLeft_TM.text = (string.Empty + Game_Controller_Script.HeartsLeft);
		DM_HeartsLeft_1_TM.text = (string.Empty + Game_Controller_Script.HeartsLeft);
		DM_HeartsLeft_2_TM.text = (string.Empty + Game_Controller_Script.HeartsLeft);
		if (LoadedFromMenu)
		{
			Game_Controller_Script_H.SaveData();
		}
	}

	/// <summary>
	/// Refills story hearts from the wall clock while a menu is visible. It counts whole charge
	/// intervals since the last charge, adds TimeReward for each interval, caps the total at
	/// HeartsTimerStartLimit and moves the charge time forward so any partial interval carries
	/// over. It then starts the refill animation if the stored count has risen above the shown
	/// count.
	/// </summary>
	public virtual void HeartTimer()
	{
		int lastCharge;
		lastCharge = Game_Controller_Script.HeartCharge;
		int nowSeconds;
		nowSeconds = Game_Controller_Script.instance.ToSeconds(DateTime.Now);
		int chargeTime;
		chargeTime = Game_Controller_Script.HeartsChargeTime;
		float reward;
		reward = 0;
		// A charge time of 0 turns the timer off. Checking it first also keeps the divisions and
		// remainders below from running with a zero divisor.
		if (chargeTime != 0)
		{
			if (Game_Controller_Script.HeartsLeft < Game_Controller_Script.HeartsTimerStartLimit)
			{
				if (DeathStatus >= 4 || PauseStatus == 3)
				{
					if (nowSeconds - lastCharge >= chargeTime)
					{
						// (nowSeconds - lastCharge) / chargeTime is integer division, so only
						// whole intervals count. For example, with a charge time of 10 and 25
						// seconds elapsed, that gives 2 intervals, and the new charge time becomes
						// nowSeconds - 5, keeping the 5 leftover seconds.
						reward = Game_Controller_Script.TimeReward * ((nowSeconds - lastCharge) / chargeTime);
						Game_Controller_Script.HeartsUpdate += ((int)reward);
						if (Game_Controller_Script.HeartsUpdate > Game_Controller_Script.HeartsTimerStartLimit)
						{
							Game_Controller_Script.HeartsUpdate = Game_Controller_Script.HeartsTimerStartLimit;
						}
						Game_Controller_Script.HeartCharge =
						(nowSeconds - ((nowSeconds - lastCharge) % chargeTime));
						if (LoadedFromMenu)
						{
							Game_Controller_Script_H.SaveData();
						}
						HeartStatus = 0;
					}
				}
			}
			else
			{
				// While hearts are at or above the limit, the charge time keeps pace with the
				// clock, so no time is banked toward a refill.
				Game_Controller_Script.HeartCharge =
				(nowSeconds - ((nowSeconds - lastCharge) % chargeTime));
			}
		}
		// Refills animate only when the end-of-run menu is interactive or the pause menu is open,
		// matching the states in which the timer above grants hearts.
		if (Game_Controller_Script.HeartsUpdate > Game_Controller_Script.HeartsLeft && HeartStatus == -1)
		{
			if (DeathStatus >= 4 || PauseStatus == 3)
			{
				HeartStatus = 0;
			}
		}
		if (HeartStatus != -1 && Story_Mode)
		{
			updateHearts();
		}
	}

	/// <summary>
	/// Plays the heart refill on the pause heart and the two end-of-run hearts. The hearts swell
	/// toward a scale of 1.3, run sprite frames 35 to 64 and shrink back to 1. The shown count is
	/// then updated to the stored count.
	/// </summary>
	private void updateHearts()
	{
		Transform t1;
		t1 = PM_Buttons_T[9].Find("PM_Heart");
		Transform t2;
		t2 = DM_Clickables[9].Find("DM_Failed_Heart");
		Transform t3;
		t3 = DM_Clickables[7].Find("PM_Heart");
		if (HeartStatus == 0)
		{
			Curr_Lerp_ISin_Val = 0;
			moveTime = Time.time;
			HeartStatus = 1;
		}
		else
		{
			if (HeartStatus == 1)
			{
				// The swell lasts until the argument passes 1.3, which is 0.65 real seconds at a
				// rate of 2. Each heart's y scale is set equal to its x scale, so the swell is
				// uniform.
				Curr_Lerp_ISin_Val = (Time.time - moveTime) * 2 / MenuSpeedFactor;
				Curr_Lerp_Val = Mathf.Sin(Curr_Lerp_ISin_Val);
				t1.localScale =
				new Vector3(Mathf.Lerp(t1.localScale.x, 1.3f, Curr_Lerp_Val), t1.localScale.y, t1.localScale.z);
				t1.localScale =
				new Vector3(t1.localScale.x, t1.localScale.x , t1.localScale.z );
				t2.localScale =
				new Vector3(Mathf.Lerp(t2.localScale.x, 1.3f, Curr_Lerp_Val), t2.localScale.y, t2.localScale.z);
				t2.localScale =
				new Vector3(t2.localScale.x, t2.localScale.x , t2.localScale.z );
				t3.localScale =
				new Vector3(Mathf.Lerp(t3.localScale.x, 1.3f, Curr_Lerp_Val), t3.localScale.y, t3.localScale.z);
				t3.localScale =
				new Vector3(t3.localScale.x, t3.localScale.x , t3.localScale.z );
				if (Curr_Lerp_ISin_Val > 1.3f)
				{
					HeartStatus = 2;
					Curr_Lerp_ISin_Val = 0;
					moveTime = Time.time;
				}
			}
			else
			{
				if (HeartStatus == 2)
				{
					// Frames advance 14 per real second, so the 29 frames from 35 to 64 take about
					// 2 seconds. heartFrame is reset to 35 so the next refill starts from the same
					// frame.
					SetFrameInSpriteSheet(8, 8, (int)(heartFrame), Heart_mat);
					heartFrame += Time.deltaTime * 14/MenuSpeedFactor;
					if (heartFrame >= 64)
					{
						heartFrame = 35;
						SetFrameInSpriteSheet(8, 8, 64, Heart_mat);
						Curr_Lerp_ISin_Val = 0;
						moveTime = Time.time;
						HeartStatus = 3;
					}
				}
				else
				{
					if (HeartStatus == 3)
					{
						// The shrink back to scale 1 ends when the argument passes 1.54, which is
						// about 0.77 real seconds.
						Curr_Lerp_ISin_Val = (Time.time - moveTime) * 2 / MenuSpeedFactor;
						Curr_Lerp_Val = Mathf.Sin(Curr_Lerp_ISin_Val);
						t1.localScale =
						new Vector3(Mathf.Lerp(t1.localScale.x, 1, Curr_Lerp_Val), t1.localScale.y, t1.localScale.z);
						t1.localScale =
						new Vector3(t1.localScale.x, t1.localScale.x , t1.localScale.z );
						t2.localScale =
						new Vector3(Mathf.Lerp(t2.localScale.x, 1, Curr_Lerp_Val), t2.localScale.y, t2.localScale.z);
						t2.localScale =
						new Vector3(t2.localScale.x, t2.localScale.x , t2.localScale.z );
						t3.localScale =
						new Vector3(Mathf.Lerp(t3.localScale.x, 1, Curr_Lerp_Val), t3.localScale.y, t3.localScale.z);
						t3.localScale =
						new Vector3(t3.localScale.x, t3.localScale.x , t3.localScale.z );
						if (Curr_Lerp_ISin_Val > 1.54f)
						{
							HeartStatus = -1;
							Curr_Lerp_ISin_Val = 0;
							moveTime = Time.time;
							Game_Controller_Script.HeartsLeft = Game_Controller_Script.HeartsUpdate;
							UpdateHeartsText();
						}
					}
				}
			}
		}
	}

	/// <summary>
	/// Points a material at one cell of a grid sprite sheet. Frame numbers start at 1 and are
	/// counted left to right, starting from the top row.
	/// </summary>
	private void SetFrameInSpriteSheet(int numberOfFramesX, int numberOfFramesY, int FrameNumber, Material Input_Mat)
	{
		float xrange;
		xrange = 1f / numberOfFramesX;
		float yrange;
		yrange = 1f / numberOfFramesY;
		float offsetX;
		// For frame 35 on an 8×8 sheet, the x offset is (34 % 8) × 0.125 = 0.25 and the row is 34
		// / 8 = 4. That gives 4 × 0.125 + 0.125 = 0.625, so the y offset is 1 - 0.625 = 0.375.
		// Frame 64 lands at an x offset of 0.875 and a y offset of 0.
		offsetX = ((FrameNumber - 1) % (numberOfFramesX)) * xrange;
		float offsetY;
		offsetY = ((Mathf.Floor(((FrameNumber - 1) / numberOfFramesX))) * yrange) + yrange;
		Input_Mat.mainTextureScale = new Vector2(xrange, yrange);
		Input_Mat.mainTextureOffset =
		new Vector2(offsetX, Input_Mat.mainTextureOffset.y);
		Input_Mat.mainTextureOffset =
		new Vector2(Input_Mat.mainTextureOffset.x, (1 - offsetY));
	}

	/// <summary>
	/// Rounds val down to a multiple of group and adds one more group, giving the bucket's upper
	/// bound. For example, 12345 with group 1000 gives "13000", and an exact 12000 also gives
	/// "13000". A group of 0 returns val unchanged.
	/// </summary>
	private string GetEventName(int val, int group)
	{
		if (group == 0)
		{
			return (val + string.Empty);
		}
		else
		{
			return (((int)(val / group)) * group + group) + string.Empty;
		}
	}

	/// <summary>
	/// Zeros the run's currency, visual mileage and score. It runs at Start and again when the
	/// end-of-run menu becomes interactive, which is after the tally has committed its currency.
	/// </summary>
	private void ResetInGameVariables()
	{
		Powerups_Main_Script.Currency_Units = 0;
		Score_and_Shaska_Displayer.Current_Visual_Mileage = 0;
		Level_Score = 0;
	}

	/// <summary>
	/// The group is created under the in-game HUD at a fixed local spot and unit scale, so it moves
	/// away with the HUD when SetupDeathMenu raises it.
	/// </summary>
	private void Instantiate_DreamMaker_Group_H()
	{
		Transform HUD_DreamMaker_Group;
		HUD_DreamMaker_Group = ((GameObject)UnityEngine.Object.Instantiate(HUD_DreamMaker_Group_H)).transform;
		HUD_DreamMaker_Group.parent = GameObject.Find("HUD_Main_Group/HUD_Group").transform;
		HUD_DreamMaker_Group.localPosition =
		new Vector3(100, 71, (5));
		HUD_DreamMaker_Group.localEulerAngles =
		new Vector3(0, (0), (0));
		HUD_DreamMaker_Group.localScale =
		new Vector3(1, (1), (1));
	}

	/// <summary>
	/// With tilt controls, this keeps a near 4:3 screen out of portrait and opens the pause menu
	/// when the app resumes during play.
	/// </summary>
	public virtual void OnApplicationPause(bool pause)
	{
		Debug.Log("Application Paused : " + (pause));
		if (!MouseBasedControls)
		{
			float w;
			w = Screen.width;
			float h;
			h = Screen.height;
			float val1;
			val1 = w / h;
			float val2;
			val2 = h / w;
			print((((("screenwidth = " + w) + " screenheight = ") + h)));
			print((((("ratio1 = " + val1) + " ratio2 = ") + val2)));
			
			// The ratio is checked both ways so that it matches in either orientation. For
			// example, 1024×768 gives 1.333, which is inside the 1.3 to 1.4 window, and the screen
			// is then forced to landscape-right if it is in portrait.
			if (val1 > 1.3f && val1 < 1.4f || val2 > 1.3f && val2 < 1.4f)
			{
				if (Screen.orientation == ScreenOrientation.Portrait)
				{
					Screen.orientation = ScreenOrientation.LandscapeRight;
				}
			}
			// pause is false when the app is coming back, so an unpaused run opens the pause menu
			// on resume.
			if (!GamePaused && !pause)
			{
				MakeGamePause();
			}
		}
	}
}
