/*
 * Moves the player's ball along a path and applies the run's rules. Update reads mouse and
 * keyboard or touch input into DashFlag, JumpFlag and GlideFlag, then updates the orb streak and
 * boost level. FixedUpdate turns those flags into a per-step forward speed, a path position with a
 * sideways offset, a height taken from ground linecasts or from jump physics, and the matching
 * animations. Death, extra-life revival, the Second Wind offer and the boost blast are
 * integer-coded state machines that advance one step per call. Many public static fields are
 * shared with other scripts and are reset in Start. The public methods orb_collected,
 * CollidedWithObstacle, checkpoint, SetHeadStarts and Set_SW_Status are never called within this
 * class. Many objects are hidden by moving them 1000 or more units along one local axis instead of
 * disabling them.
 */
using UnityEngine;

[System.Serializable]
public class Controller_Script : MonoBehaviour
{
	[System.NonSerialized]
	public static float Obs_Dist_Fector = 0.23f;
	[System.NonSerialized]
	public static float CurrentForwardSpeed = 0.5f;
	[System.NonSerialized]
	public static float GodFactor = 1.0f;
	
	private Transform Ball_T;
	private Transform Mesh_T;
	private Transform Rot_T;
	private Transform ball_armor;
	private Transform BFC_T;
	private Transform BNC_T;
	
	/// <summary>
	/// Base running speed in units per second. FixedUpdate raises Current_Walk_Speed by 50 per
	/// second from 100 until it reaches 150, which takes about one second. CollidedWithObstacle
	/// drops it back to 100.
	/// </summary>
	private float Starting_Walk_Speed = 100f;
	[System.NonSerialized]
	public static float Current_Walk_Speed;
	private float Ending_Walk_Speed = 150f;
	/// <summary>
	/// Dash target before boost_increment is added. At boost level 3 the grounded dash aims at (250
	/// + 300) per second.
	/// </summary>
	private float Current_Dash_Speed = 250f;
	private float GlideForwardFactor = 0.9f;
	private float JumpForwardFactor = 0.7f;
	/// <summary>
	/// Launch velocity given by a jump. It is also the bound that SetCurrentHeight clamps vertical
	/// velocity to, in both directions.
	/// </summary>
	private float Jump_Push = 150f;
	[System.NonSerialized]
	public static float CurrentAngle;
	[System.NonSerialized]
	public static bool InAir;
	[System.NonSerialized]
	public static bool BoostNotUsed = true;
	public bool DashFlag;
	private bool JumpFlag;
	private bool InJump;
	[System.NonSerialized]
	public static bool start_boost = true;
	private Animation Character_A;
	private Animation Character_A_wings;
	private Animation Gate_A;
	/// <summary>
	/// Vertical state, used only while InAir. SetCurrentHeight integrates the velocity into
	/// CurrentHeight each fixed step. A jump, or walking off an edge, seeds both values from the
	/// ball's current height.
	/// </summary>
	private float CurrentUpwardVelocity;
	private float CurrentHeight;
	private bool GlideFlag;
	private bool MouseReleased;
	/// <summary>
	/// Ground height under the target position, from the last downward linecast. SetTransform sets
	/// it to -10000 when nothing is hit, so an airborne ball cannot land until ground appears
	/// again.
	/// </summary>
	private float ContactPointY;
	/// <summary>
	/// Lerp rate multiplier for forward speed. SetForwardSpeed sets it to 1 in the air and 2 on the
	/// ground. Its ControlsDisabled branch reuses whichever value was last set.
	/// </summary>
	private float Forward_Accel = 200f;
	private Transform BlobShadowPlane_T;
	private Vector3 CurrentDirection;
	private CheckPoints_Main_Script CheckPoints_Main_Script_H;
	private InGame_Script InGame_Script_H;
	private Ach_Script Ach_Script_H;
	private Missions_Script Missions_Script_H;
	private Pits_Main_Script Pits_Main_Script_H;
	private Game_Controller_Script Game_Controller_Script_H;
	private SoundManager_Script SM_Script_H;
	private Camera_Follow_Script Camera_Follow_Script_H;
	private Powerups_Main_Script Powerups_Main_Script_H;
	private Score_and_Shaska_Displayer Score_and_Shaska_Displayer_H;
	private bool Groundhit;
	private float Hor_Distance;
	[System.NonSerialized]
	public static float CurrentDistanceOnPath;
	[System.NonSerialized]
	public static float CurrentDistance;
	private bool JumpAnimationFirstTime = true;
	private Camera HUD_Cam;
	/// <summary>
	/// Both input branches in Update run only while this is -1, the value Start sets.
	/// </summary>
	private int PU_Clicked_Index = -1;
	private TrailRenderer TR_H;
	private bool MouseJumpReleased = true;
	[System.NonSerialized]
	public static float Current_Mileage;
	/// <summary>
	/// Next mileage at which FixedUpdate raises a notification. It advances in steps of 500.
	/// </summary>
	private int Mileage_Notif_NextNumber = 500;
	private Transform Pause_Button_T;
	private Transform left_Button_T;
	private Transform HUD_Group_T;
	private Transform HUD_HealthBar;
	private bool Playing_Jump_Smash;
	[System.NonSerialized]
	public static bool AboutToCollide;
	private BoxCollider BNC_C;
	[System.NonSerialized]
	public static float PF_ST;
	[System.NonSerialized]
	public static float PF_ST_CurrentForwardSpeed;
	private bool FirstTimeDash = true;
	
	private Transform HUD_Boost_T;
	private Transform HUD_Boost_Rotor_T;
	private Renderer HUD_Boost_Visual_R;
	
	/// <summary>
	/// Displayed angle of the HUD boost rotor. FixedUpdate eases it toward Wanted_HBRT_Rot. That
	/// target grows by 1000 degrees per second while dashing and by one step's worth on each
	/// level-2 orb, and Orb_Collection_Update drops it to 0 when no boost level is held.
	/// </summary>
	private float HBRT_Rot;
	private float Wanted_HBRT_Rot;
	
	private Transform HUD_SecondWind_T;
	/// <summary>
	/// Second Wind dialog state, advanced by Second_Wind_Shashka: 1 set up, 2 countdown, 10 pay and
	/// revive, 11 to 13 stone break, 100 skipped, 1000 finished. It stays at 1000 until
	/// play_coins_splash returns it to 0, and nothing runs while it is 0.
	/// </summary>
	private int Second_Wind_Status = 0;
	private bool Second_Wind_Showing;
	private Transform SW_Activate_T;
	private Transform SW_Skip_T;
	/// <summary>
	/// Seconds the Second Wind offer stays open before it closes by itself.
	/// </summary>
	private float Second_Wind_Bar_Total_Time = 4.5f;
	private float Second_Wind_Time;
	private Transform SW_Bar_Group_T;
	private Transform Nito_Secondlife_Visual_T;
	[System.NonSerialized]
	public static bool BoostUnavailable;
	private Transform[] head_start_B;
	private Transform Story_Healthbars;
	private Transform HUD_Crystal;
	private bool FirstTimeLevel1Boost = true;
	[System.NonSerialized]
	public static bool ControlsDisabled;
	private bool IsRunAnimPlaying;
	[System.NonSerialized]
	public static bool Wings_Enabled;
	[System.NonSerialized]
	public static float Death_Pit_Pos_X;

	public Material Second_Wind_normal_Mat;
	public Material Second_Wind_cracks_Mat;
	
	private bool onceOnDeath = true;
	private bool onceOnStop = true;
	private float timeAfterDeath;
	private float timeAfterStop;
	/// <summary>
	/// Length in seconds of a timed god mode. The value -1 means none is running, and FixedUpdate
	/// then does not call God_Timed.
	/// </summary>
	private float God_OnTime = -1f;
	private float God_StartTime;
	private bool Walking_On_Pit_Cover;
	private RaycastHit hitInfo;
	private bool died;
	private float PitFalling_WaitTime = 100000f;
	
	public TextMesh HBT;
	[System.NonSerialized]
	public static float boost_level;
	/// <summary>
	/// Orb streak thresholds for boost levels 1, 2 and 3, each a cumulative count. Start may
	/// replace them based on the orb level in CurrentOrbLevels[4].
	/// </summary>
	private int streak_count = 0;
	private int level1_streak_count = 14;
	private int level2_streak_count = 28;
	private int level3_streak_count = 42;
	/// <summary>
	/// Extra dash speed per second from the current boost. It is 0 with no level and reaches 500
	/// during a head start.
	/// </summary>
	private float boost_increment;
	[System.NonSerialized]
	public static float run_increment;
	/// <summary>
	/// Time of the last automatic streak step. While below level 1, the streak grows by one every
	/// level1_charge_limit seconds.
	/// </summary>
	private float level1_charge;
	private float level1_charge_limit = 0.33f;
	private bool boost;
	private int Currency_Increment = 1;
	private int jumps_count;
	private int boost_count;
	private int boostlevel1_count;
	private int boostlevel2_count;
	private int boostlevel3_count;
	private int obstacle_collission_count;
	private bool Flurry_once = true;
	public Material Boost_Charge_mat;
	/// <summary>
	/// Multiplier on the lerp rate of the dash target while jumping. Boost levels 1, 2 and 3 set it
	/// to 2, 3 and 4.
	/// </summary>
	private float boost_jump_speed = 2f;
	public Texture2D[] curency_texture;
	public Material curency_mat;
	private bool activate_head_start;
	private float head_start_distance;
	private float boost_frame;
	private Animation Second_Wind_Anim;
	private TextMesh Second_Wind_Banner;
	private TextMesh Second_Wind_Banner_subtext;
	
	/// <summary>
	/// Frame of the landing dust sheet that play_sprite shows, counted from 1. The sheet is 3 by 5,
	/// so it has 15 frames.
	/// </summary>
	private int jump_frame = 1;
	public Transform jump_sprite_G;
	private Renderer jump_sprite_rend;
	public Material jump_sprite_mat;
	private float slow_sprite;
	private bool play_land;
	private bool play_land_once;
	private float jump_location;
	
	public ParticleSystem Fireworks_PS;
	[System.NonSerialized]
	public static bool play_coins;
	private float Bonus_count;
	private float SL_tick;
	private float SL_OTUI_Time;
	
	public Material CP_anim;
	private Transform CP_Anim_T;
	/// <summary>
	/// Floating frame counter for the checkpoint gate strip. It is cast to int when the frame is
	/// shown.
	/// </summary>
	private float CP_anim_frame = 1f;
	private bool CP_Anim_Playing;
	
	[System.NonSerialized]
	public static int SecondLife_Status;
	private float Curr_Lerp_ISin_Val;
	private float Curr_Lerp_Val;
	private float moveTime;
	private float nito_y;
	
	private bool SL_Activated;
	private int Second_Wind_Used;
	private int Req_Heart_Price = 1;
	private bool SW_Activated;
	
	private int SW_Mat_Counter;
	
	public GameObject Current_Hearts_Group;
	
	private Transform blastPlane;
	/// <summary>
	/// BoostBlast state: 0 idle, 1 start, 2 animate, 3 clean up. orb_collected sets 1 on reaching
	/// exactly level 2 or level 3.
	/// </summary>
	private int blast_State;
	private float Lerp_ISin_Val;
	private float Lerp_Val;
	private float blastTime;



	/// <summary>
	/// Static fields keep their values across scene loads, so the ones a run depends on are reset
	/// first. All scene objects are then found by fixed names and paths.
	/// </summary>
	public virtual void Start ()
	{
		InAir = false;
		ControlsDisabled = false;
		BoostNotUsed = true;
		CurrentDistanceOnPath = 2;
		CurrentDistance = 0;
		Current_Mileage = 0;
		CurrentAngle = 0;
		GodFactor = 1f;
		AboutToCollide = false;
		PF_ST = 0;
		PF_ST_CurrentForwardSpeed = 0;
		Death_Pit_Pos_X = 0;
		run_increment = 0;
		play_coins = false;
		SecondLife_Status = 0;
		Second_Wind_Status = 0;
		int i = 0;
		
		FlurryBinding.logEvent("Time played", true);

		SM_Script_H = GameObject.Find("Sound_Manager").GetComponent(typeof(SoundManager_Script)) as SoundManager_Script;
		InGame_Script_H = GameObject.Find("Ball").GetComponent(typeof(InGame_Script)) as InGame_Script;
		
		Ball_T = transform;
		Rot_T = transform.Find("Ball_Rot_T");
		Mesh_T = Rot_T.Find("Ball_Mesh");
		ball_armor = Mesh_T.Find("armor_anim").transform;
		Nito_Secondlife_Visual_T = Mesh_T.Find("Second_life_visual").transform;
		HUD_Boost_T = GameObject.Find("HUD_Main_Group/HUD_Group/HUD_Boost").transform;
		HUD_Boost_Visual_R = HUD_Boost_T.Find("HUD_Boost_Visual").renderer;
		HUD_Boost_Rotor_T = HUD_Boost_T.Find("HUD_Boost_Rotor");
		CP_Anim_T = GameObject.Find("CP_Anim").transform;
		HUD_SecondWind_T = GameObject.Find("HUD_Main_Group/HUD_SecondWind").transform;
		Character_A = GameObject.Find("Ball/Ball_Rot_T/Ball_Mesh/Murphy_01").GetComponent(typeof(Animation)) as Animation;
		Character_A_wings = GameObject.Find("Ball/Ball_Rot_T/Ball_Mesh/wings_anim").GetComponent(typeof(Animation)) as Animation;
		Gate_A = GameObject.Find("CP_Anim/healthcheckpoint").GetComponent(typeof(Animation)) as Animation;
		BlobShadowPlane_T = transform.Find("BlobShadowPlane");
		BFC_T = GameObject.Find("Ball_Far_Collider").transform;
		BNC_T = GameObject.Find("Ball_Near_Collider").transform;
		BNC_C = GameObject.Find("Ball_Near_Collider").GetComponent(typeof(BoxCollider)) as BoxCollider;
		Pits_Main_Script_H = GameObject.Find("Ball").GetComponent(typeof(Pits_Main_Script)) as Pits_Main_Script;
		
		CheckPoints_Main_Script_H = GetComponent(typeof(CheckPoints_Main_Script)) as CheckPoints_Main_Script;
		// The ball starts 2 units along the path, the same value CurrentDistanceOnPath was reset
		// to above.
		Ball_T.position = CheckPoints_Main_Script_H.GetWSPointBasedOnDistance(CurrentDistanceOnPath);
		Current_Walk_Speed = Starting_Walk_Speed;
		HUD_Cam = GameObject.Find("HUD_Camera").camera;
		PU_Clicked_Index = -1;
		
		Powerups_Main_Script_H = GameObject.Find("Ball").GetComponent(typeof(Powerups_Main_Script)) as Powerups_Main_Script;
		
		Character_A.Stop();
		Character_A.Rewind("idle");
		Character_A.Play("idle", PlayMode.StopAll);
		Character_A["idle"].speed = 0.5f;
		
		Camera_Follow_Script_H = Camera.main.gameObject.GetComponent(typeof(Camera_Follow_Script)) as Camera_Follow_Script;
		TR_H = GameObject.Find("Ball_Center").GetComponent(typeof(TrailRenderer)) as TrailRenderer;
		
		Pause_Button_T = GameObject.Find("HUD_Main_Group/HUD_Group/HUD_Pause").transform;
		left_Button_T = GameObject.Find("HUD_Main_Group/HUD_Group/HUD_otui_left").transform;
		
		head_start_B = new Transform[3];
		for (i = 0; i < head_start_B.Length; i++)
			head_start_B[i] = GameObject.Find("HUD_Main_Group/HUD_Group/HUD_Head_Start_Group/HUD_head_start_0" + (i+1)).transform;
		
		// Head start buttons are hidden in story and tutorial modes. The left button's visibility
		// is decided again just below, so only the head start part of this block lasts.
		if (InGame_Script.Story_Mode == true || InGame_Script.Tut_Mode == true)
		{
			for (i = 0; i < head_start_B.Length; i++)
			{
				Vector3 position = head_start_B[i].localPosition;
				position.y = 10000f;
				head_start_B[i].localPosition = position;
			}
			
			left_Button_T.renderer.enabled = false;
		}
		
		// The extra-life button shows only outside tutorial and story modes, and only while
		// OTUI[3] holds stock.
		if (Game_Controller_Script.OTUI[3] > 0 && !InGame_Script.Tut_Mode && !InGame_Script.Story_Mode)
			left_Button_T.renderer.enabled = true;
		else
			left_Button_T.renderer.enabled = false;

		Flurry_once = true;
		
		onceOnDeath = true;
		onceOnStop = true;
		
		InGame_Script.okToDie = false;
		Mesh_T.Find("Murphy_01").animation.Rewind("death");
		ball_armor.animation.Rewind("fall");
		
		slow_sprite = Time.time;
		jump_location = jump_sprite_G.localPosition.z + 1.5f;
		jump_sprite_rend = jump_sprite_G.FindChild("jump").renderer;
		
		Powerups_Main_Script_H = GameObject.Find("Ball").GetComponent(typeof(Powerups_Main_Script)) as Powerups_Main_Script;
		Score_and_Shaska_Displayer_H = GameObject.Find("Ball").GetComponent(typeof(Score_and_Shaska_Displayer)) as Score_and_Shaska_Displayer;
		HUD_Group_T = GameObject.Find("HUD_Main_Group/HUD_Group").transform;
		HUD_HealthBar = GameObject.Find("HUD_Main_Group/HUD_Group/Healthbar").transform;
		
		Character_A_wings.Play("idle");
		
		if (BoostUnavailable == true)
		{
			Vector3 position = HUD_Boost_T.localPosition;
			position.y = 10000f;
			HUD_Boost_T.localPosition = position;
		}
		
		// These two handles are fetched only when the scene was loaded from the menu. Every use of
		// them below is guarded by the same LoadedFromMenu check.
		if (InGame_Script.LoadedFromMenu)
		{
			Ach_Script_H = GameObject.Find("Controller").GetComponent(typeof(Ach_Script)) as Ach_Script;
			Game_Controller_Script_H = GameObject.Find("Controller").GetComponent(typeof(Game_Controller_Script)) as Game_Controller_Script;
		}
		
		Missions_Script_H = GameObject.Find("Ball").GetComponent(typeof(Missions_Script)) as Missions_Script;	
		
		// Levels 1 to 5 in CurrentOrbLevels[4] set a step of 14, 12, 10, 8 or 6 orbs, and the
		// thresholds are one, two and three steps. For example, level 3 gives 10, 20 and 30. Any
		// other value leaves the field defaults of 14, 28 and 42.
		if (InGame_Script.CurrentOrbLevels[4] == 1)
		{
			level1_streak_count = 14;
			level2_streak_count = 14 + level1_streak_count;
			level3_streak_count = 14 + level2_streak_count;
		}
		else if (InGame_Script.CurrentOrbLevels[4] == 2)
		{
			level1_streak_count = 12;
			level2_streak_count = 12 + level1_streak_count;
			level3_streak_count = 12 + level2_streak_count;
		}
		else if (InGame_Script.CurrentOrbLevels[4] == 3)
		{
			level1_streak_count = 10;
			level2_streak_count = 10 + level1_streak_count;
			level3_streak_count = 10 + level2_streak_count;
		}
		else if (InGame_Script.CurrentOrbLevels[4] == 4)
		{
			level1_streak_count = 8;
			level2_streak_count = 8 + level1_streak_count;
			level3_streak_count = 8 + level2_streak_count;
		}
		else if (InGame_Script.CurrentOrbLevels[4] == 5)
		{
			level1_streak_count = 6;
			level2_streak_count = 6 + level1_streak_count;
			level3_streak_count = 6 + level2_streak_count;
		}
		
		// Resets the boost charge meter to frame 1 of its 8 by 8 sheet.
		SetFrameInSpriteSheet_X(8, 8, 1, Boost_Charge_mat);


		Story_Healthbars = GameObject.Find("HUD_Main_Group/HUD_Group/Healthbar/healthbar_story_middlegroup").transform;
		
		// Story mode uses the segmented health bar and destroys the checkpoint gate object;
		// FixedUpdate animates the gate only outside story mode. Other modes destroy the story bar
		// and park the crystal 1000 units up.
		if (InGame_Script.Story_Mode == true)
		{
			GameObject.Find("HUD_Main_Group/HUD_Group/Healthbar/EndlessLifebar_bg").renderer.enabled = false;
			GameObject.Find("HUD_Main_Group/HUD_Group/Healthbar/healthbar_middlegroup/healthbar_middle").renderer.enabled = false;
			
			Vector3 position = GameObject.Find("HUD_Main_Group/HUD_Group/Healthbar/healthbar_headmaingroup").transform.localPosition;
			position.y = 1000f;
			GameObject.Find("HUD_Main_Group/HUD_Group/Healthbar/healthbar_headmaingroup").transform.localPosition = position;
			
			GameObject.Destroy(CP_Anim_T.gameObject);
		}
		else
		{
			GameObject.Find("HUD_Main_Group/HUD_Group/Healthbar/StoryLifebar_bg").renderer.enabled = false;
			GameObject.Destroy(Story_Healthbars.gameObject);
			
			HUD_Crystal = GameObject.Find("HUD_Main_Group/HUD_Group/HUD_Crystal").transform;
			Vector3 position = HUD_Crystal.localPosition;
			position.y = 1000;
			HUD_Crystal.localPosition = position;
		}
		
		blastPlane = Mesh_T.Find("boostblast").transform;
		blastPlane.renderer.enabled = false;
		
		
		// Hidden by moving it 1000 units up. Get_Clicks brings it back to 0 when the extra life is
		// bought.
		Vector3 visualPosition = Nito_Secondlife_Visual_T.localPosition;
		visualPosition.y = 1000;
		Nito_Secondlife_Visual_T.localPosition = visualPosition;
		
		Second_Wind_Anim = HUD_SecondWind_T.Find("Second_Wind").GetComponent("Animation") as Animation;
		
		SW_Activate_T = HUD_SecondWind_T.Find("SW_GroupToDisappear/SW_Activate").transform;
		SW_Skip_T = HUD_SecondWind_T.Find("SW_GroupToDisappear/SW_Skip").transform;
		SW_Bar_Group_T = HUD_SecondWind_T.Find("SW_GroupToDisappear/SW_Bar_Main_Group/SW_Bar_Group").transform;




	}



	/// <summary>
	/// Collection_Update runs first, even while paused, so the end-of-run events are sent as soon
	/// as lives reach 0. Input then becomes flags for FixedUpdate. Orb_Collection_Update runs last,
	/// so its boost rules can overwrite the DashFlag set by input: it forces the dash on during the
	/// start boost and off when no level is held.
	/// </summary>
	public virtual void Update ()
	{
		Collection_Update();
		
		// While paused, input and boost updates are skipped.
		if (InGame_Script.GamePaused == true) return;
		
		Get_Clicks();

		if (InGame_Script.Tut_Mode == true && Tut_Script.Tut_Stage == 15) Tut_Script.BoostOn = DashFlag;


		// While controls are disabled, every input flag is cleared each frame, except that a head
		// start keeps its forced dash. MouseReleased is left true, so the next press counts as a
		// fresh one.
		if (ControlsDisabled == true)
		{
			JumpFlag = false;
			if (activate_head_start == false)	DashFlag = false;
			GlideFlag = false;
			MouseReleased = true;
			MouseJumpReleased = true;
			FirstTimeLevel1Boost = true;
		}
		
		// Fixed keys for mouse mode. X jumps, or glides when in the air with wings. Z dashes like
		// the left mouse button.
		KeyCode jump_key = KeyCode.X;
		KeyCode dash_key = KeyCode.Z;
		
		if (!ControlsDisabled)
		{
			if (InGame_Script.MouseBasedControls && PU_Clicked_Index == -1)
			{
				if (Input.GetMouseButton(0) || Input.GetKey(dash_key))
				{
					if (InAir == false && boost == true && BoostUnavailable == false)
					{
						// If MouseReleased is true, the dash starts and FirstTimeDash is cleared
						// for good. Otherwise the ball dashes only if FirstTimeDash was already
						// cleared.
						if (MouseReleased == true)
						{
							FirstTimeDash = false;
							DashFlag = true;
						}
						else if (FirstTimeDash == false)
						DashFlag = true;
						else
						DashFlag = false;
						
						// Reports one level-1 boost use per press. The flag returns to true when
						// the button is released or controls are disabled.
						if (FirstTimeLevel1Boost == true)
						{
							FirstTimeLevel1Boost = false;
							
								if (InGame_Script.LoadedFromMenu)
									Ach_Script_H.BoostUsed(1);
						}
					}
					
				}
				else if (!Input.GetMouseButton(0) && !Input.GetKey(dash_key))
				{
					DashFlag = false;
					MouseReleased = true;
					FirstTimeLevel1Boost = true;
				}
				
				// Only the key-down frame acts. On the ground it queues a jump for FixedUpdate. In
				// the air with wings it starts a glide, cancels the dash and zeroes upward
				// velocity; GetAccel's gravity of 1 then gives a slow descent from the current
				// height.
				if (Input.GetKeyDown(jump_key))
				{
					if (InAir == false)
					{
						jumps_count ++;
						SM_Script_H.PlaySound(Sounds_List.Jump);
						JumpFlag = true;
						
						if (InGame_Script.Tut_Mode == true && Tut_Script.Tut_Stage == 9) Tut_Script.JumpDone = true;
					}
					else if (Wings_Enabled == true)
					{
						DashFlag = false;

						GlideFlag = true;
						
							if (InGame_Script.LoadedFromMenu)
								Ach_Script_H.Ach_SpecialCase(3);
						
						CurrentUpwardVelocity = 0;
					}
				}
				else if (!Input.GetKey(jump_key))
				{
					// Releasing the jump key ends the glide, so a glide lasts only while X is
					// held.
					JumpFlag = false;
					GlideFlag = false;
				}
			}
			else if (InGame_Script.MouseBasedControls == false && PU_Clicked_Index == -1)
			{
				// Touch mode splits the screen: a touch on the left half dashes and a touch on the
				// right half jumps. boost_count counts left-half touches that end while the ball
				// is on the ground.
				if (Input.touchCount > 0)
				{
					if (InAir == false)
					{
						if (Input.touchCount == 1)
						{
							if (Input.GetTouch(0).position.x < Screen.width / 2f)
							if (Input.GetTouch(0).phase == TouchPhase.Ended)
							boost_count ++;
							
							if (Input.GetTouch(0).position.x < Screen.width / 2f)
							{
								if (boost == true && BoostUnavailable == false)
								{
									if (MouseReleased == true)
									{
										FirstTimeDash = false;
										DashFlag = true;
									}
									else if (FirstTimeDash == false)
									DashFlag = true;
								
									if (FirstTimeLevel1Boost == true)
									{
										FirstTimeLevel1Boost = false;
										
											if (InGame_Script.LoadedFromMenu)
												Ach_Script_H.BoostUsed(1);
									}
								}
							}
							
							// A right-half touch jumps only when no jump is in progress and the
							// tutorial is not holding the mouse. Any other single touch marks the
							// jump touch as released.
							if (Input.GetTouch(0).position.x > Screen.width / 2f && InJump == false && Tut_Script.TutMouseDown == false)
							{
								
								print("JUMPING");
								
								jumps_count ++;
								SM_Script_H.PlaySound(Sounds_List.Jump);
								JumpFlag = true;
								
								if (InGame_Script.Tut_Mode == true && Tut_Script.Tut_Stage == 9) Tut_Script.JumpDone = true;
								
								MouseJumpReleased = false;
							}
							else MouseJumpReleased = true;
							
						}
						else if (Input.touchCount == 2)
						{
							if ( ((Input.GetTouch(0).position.x < Screen.width / 2f) && Input.GetTouch(0).phase == TouchPhase.Ended) || ((Input.GetTouch(1).position.x < Screen.width / 2f) && Input.GetTouch(0).phase == TouchPhase.Ended) )
							boost_count ++;
							
							if ((Input.GetTouch(0).position.x < Screen.width / 2f) || (Input.GetTouch(1).position.x < Screen.width / 2f))
							{
								if (boost == true && BoostUnavailable == false)
								{
									if (MouseReleased == true)
									{
										FirstTimeDash = false;
										DashFlag = true;
									}
									else if (FirstTimeDash == false)
									DashFlag = true;
								
									if (FirstTimeLevel1Boost == true)
									{
										FirstTimeLevel1Boost = false;
										
											if (InGame_Script.LoadedFromMenu)
												Ach_Script_H.BoostUsed(1);
									}
								}
							}
							
							if ((Input.GetTouch(0).position.x > (Screen.width / 2f) && InJump == false && MouseJumpReleased == true) || ((Input.GetTouch(1).position.x > Screen.width / 2f) && InJump == false))
							if (Tut_Script.TutMouseDown == false)
							{
								jumps_count ++;
								SM_Script_H.PlaySound(Sounds_List.Jump);
								JumpFlag = true;
								
								if (InGame_Script.Tut_Mode == true && Tut_Script.Tut_Stage == 9) Tut_Script.JumpDone = true;
								
								MouseJumpReleased = false;
							}
						}
					}
					else if (Input.mousePosition.x > Screen.width / 2f && MouseReleased == true && Wings_Enabled == true)
					{
						// In the air, a right-half touch starts a glide only on the first frame
						// after all touches were lifted, because MouseReleased is set false on
						// every frame with a touch. The glide then lasts until every touch lifts.
						GlideFlag = true;
						
							if (InGame_Script.LoadedFromMenu)
								Ach_Script_H.Ach_SpecialCase(3);
						
						CurrentUpwardVelocity = 0;
					}
					MouseReleased = false;
				}
				else
				{
					JumpFlag = false;
					if (activate_head_start == false)	DashFlag = false;
					GlideFlag = false;
					MouseReleased = true;
					MouseJumpReleased = true;
					FirstTimeLevel1Boost = true;
				}
			}
		}
		
			Orb_Collection_Update();
	}



	/// <summary>
	/// Order matters. Timed god mode and the revival and death state machines run first and may end
	/// the step. SetForwardSpeed runs before SetTransform, so each move uses this step's speed.
	/// Animations and the queued jump are handled only while controls are enabled.
	/// </summary>
	public virtual void FixedUpdate()
	{
		if (InGame_Script.GamePaused == true) return;
		
		if (play_land == true) play_sprite();
		
		if (God_OnTime != -1) God_Timed();
		
		if (InGame_Script.Story_Mode == false)
		{
			play_CP_anim();
			
			if (Second_Wind_Status > 0) Second_Wind_Shashka();
			
			// Times out the bought extra life while more than one life remains.
			if (Energy_Main_Script.Lives > 1) Second_life_update();
			
			// While a revival runs, FixedUpdate stops here, so no speed or movement code overrides
			// the positions that second_life_shashka sets. Only status 10, which is just a timer,
			// lets the step go on.
			if (SecondLife_Status > 0)
			{
				second_life_shashka();
				if (SecondLife_Status != 10) return;
			}
			
			// Fires once per 500 of mileage. Passing 500 flags 500 for the displayer and moves the
			// next mark to 1000.
			if (Current_Mileage > Mileage_Notif_NextNumber)
			{
				 
				Score_and_Shaska_Displayer.Mileage_Notif_Flag = Mileage_Notif_NextNumber;
				Mileage_Notif_NextNumber += 500;
				SM_Script_H.PlaySound(Sounds_List.Mileage);
			}
		}
		
		// Death_Shashka returns true while the death sequence owns the step. While energy is above
		// 0, timeAfterStop tracks the current time, so inside Death_Shashka Time.time -
		// timeAfterStop is the seconds since energy ran out.
		if (Energy_Main_Script.CurrentEnergy <= 0)
		{
			if (Death_Shashka() == true) return;
		}
		else
		timeAfterStop = Time.time;
		
		// Dash effects: camera shake only on the ground, a short trail, and a rotor spin target
		// that grows by 1000 degrees per second.
		if (DashFlag == true)
		{
			if (InAir == true)
			Camera_Follow_Script.Cam_Shake_Boost = false;
			else
			Camera_Follow_Script.Cam_Shake_Boost = true;
			
			TR_H.time = 0.1f;
			BoostNotUsed = false;
			Wanted_HBRT_Rot += 1000f * Time.fixedDeltaTime;
		}
		else
		{
	
			Camera_Follow_Script_H.WantedOrthoSize = 65f;
			Camera_Follow_Script.Cam_Shake_Boost = false;
			TR_H.time = 0f;
		}
		
		// Eases the rotor angle by 2 * fixedDeltaTime of the remaining gap per step, about 4% with
		// a 0.02 s step.
		HBRT_Rot = Mathf.Lerp(HBRT_Rot, Wanted_HBRT_Rot, Time.fixedDeltaTime * 2);
		
			Vector3 angles = HUD_Boost_Rotor_T.localEulerAngles;
			angles.z = HBRT_Rot;
			HUD_Boost_Rotor_T.localEulerAngles = angles;

		
		SetForwardSpeed();
		
		// Story ending, keyed on FTB_Status. When the post-ending check is true, status 2 crawls
		// at 8 units per step, and anything above 2 stops the ball, hides the character and ends
		// the step. When the check is false, status 2 or more stops the ball.
		if (InGame_Script.Story_Mode == true && Missions_Script.FTB_Status > 0)
		{
			if (Missions_Script_H.CheckPostEndingType() == true)
			{
				if (Missions_Script.FTB_Status == 2)
				CurrentForwardSpeed = 8;
				else if (Missions_Script.FTB_Status > 2)
				{
					CurrentForwardSpeed = 0;
					
					Vector3 position = Rot_T.FindChild("Ball_Mesh/Murphy_01").transform.localPosition;
					position.y = 1000;
					Rot_T.FindChild("Ball_Mesh/Murphy_01").transform.localPosition = position;
					
					return;
				}
			}
			else
			{
				if (Missions_Script.FTB_Status >= 2)
				CurrentForwardSpeed = 0;
			}
		}
				
		SetTransform();
		SetShadow();
		
		// With controls disabled the ball still moves and lands, but animations and jumps are left
		// to the death or revival code.
		if (ControlsDisabled == true) return;

		
		if (InAir == false)
		{
			// play_land_once is set only when a jump launches. The first grounded step after a
			// jump therefore plays the landing dust and sound once and folds any open wings.
			if (play_land_once == true)
			{
				play_land = true;
				jump_sprite_rend.enabled = true;
				SM_Script_H.PlaySound(Sounds_List.Land);
				play_land_once = false;
				slow_sprite = Time.time;
				JumpAnimationFirstTime = true;
				
				if (Character_A_wings.IsPlaying("glide_w"))
				{
					Character_A_wings["folding"].speed = 1f;
					Character_A_wings.Play("folding");
					Character_A_wings.PlayQueued("idle");
				}
				
				Playing_Jump_Smash = false;
				IsRunAnimPlaying = false;
			}
			
			
			// Run animation speed follows forward speed, so 3 units per step plays at 0.5. The
			// crossfade into run waits until a run_smash started by a ground collision has
			// finished.
			if (IsRunAnimPlaying == true)
			Character_A["run"].speed = CurrentForwardSpeed / 6;
			else if (!Character_A.IsPlaying("run_smash"))
			{
				IsRunAnimPlaying = true;
				Character_A.CrossFade("run", 0.2f);
			}
		}
		else
		{
			if (GlideFlag == true)
			{
				if (Character_A_wings.IsPlaying("idle"))
				{
					Character_A_wings.Play("opening");
					SM_Script_H.PlaySound(Sounds_List.WingsOpen);
				}
				else if (Character_A_wings.IsPlaying("opening") || Character_A_wings.IsPlaying("folding"))
				Character_A_wings.CrossFade("glide_w", 0.5f);
			}
			else
			{
				if (Character_A_wings.IsPlaying("glide_w"))
				{
					Character_A_wings["folding"].speed = 1f;
					Character_A_wings.Play("folding");
					Character_A_wings.PlayQueued("idle");
				}
				
				// The jump clip plays once per jump, with glide queued after it.
				if (JumpAnimationFirstTime == true && InJump == true)
				{
					Character_A.Rewind("jump");
					JumpAnimationFirstTime = false;
					Character_A.CrossFade("jump", 0.1f);
					Character_A.CrossFadeQueued("glide", 0.1f, QueueMode.CompleteOthers);
				}
				
				if (Character_A.IsPlaying("glide")) 
				Playing_Jump_Smash = false;
			}
			
			// AboutToCollide is cleared right after this block each step, so the smash prep pose
			// holds only while something sets it again every step. Once it stops being set, the
			// character crossfades back to glide.
			if (AboutToCollide == true)
			{
				if (!Character_A.IsPlaying("jump_smash_prep") && !Playing_Jump_Smash && !Character_A.IsPlaying("jump_smash_st") && !Character_A.IsPlaying("jump"))
				{
					Character_A.Stop();
					Character_A.Play("jump_smash_st");
					Character_A.PlayQueued("jump_smash_prep");
				}
			}
			else
			{
				Playing_Jump_Smash = false;
				
				if (Character_A.IsPlaying("jump_smash_prep") || (InJump == false))
				{
					Character_A.CrossFade("glide", 0.3f);
					IsRunAnimPlaying = false;
				}
			}
		}
		
		AboutToCollide = false;
		
		// Uses up the queued jump. The ball leaves the ground with an upward velocity of 150 from
		// its current height, and play_land_once arms the landing effects.
		if (JumpFlag == true)
		{
			Character_A["jump"].speed = 1.2f;
			JumpFlag = false;
			play_land_once = true;
			InJump = true;
			InAir = true;
			CurrentUpwardVelocity = Jump_Push;
			CurrentHeight = Ball_T.position.y;
		}
		
		// Walk speed ramp of 50 per second, capped at Ending_Walk_Speed.
		if (Current_Walk_Speed < Ending_Walk_Speed)
		Current_Walk_Speed += 50f * Time.fixedDeltaTime;
	}



	/// <summary>
	/// Places the blob shadow 0.7 above the contact point and tilts it to the surface normal stored
	/// in hitInfo, then matches its yaw to the path. The far and near collider objects follow the
	/// ball with that same rotation.
	/// </summary>
	private void SetShadow ()
	{
		Vector3 position = BlobShadowPlane_T.position;
		position.y = ContactPointY + 0.7f;
		BlobShadowPlane_T.position = position;
		
		BlobShadowPlane_T.up = hitInfo.normal;
		
		Vector3 angles = BlobShadowPlane_T.localEulerAngles;
		angles.y = Rot_T.localEulerAngles.y;
		BlobShadowPlane_T.localEulerAngles = angles;
		
		BFC_T.position = Ball_T.position;
		BFC_T.localEulerAngles = BlobShadowPlane_T.localEulerAngles;
		BNC_T.position = Ball_T.position;
		BNC_T.localEulerAngles = BlobShadowPlane_T.localEulerAngles;
		
		// The near collider's x length grows with speed, and its center sits at half that length,
		// so the box runs from the ball to speed + 7 along its local x. At 3 units per step it
		// spans 0 to 10.
		Vector3 size = BNC_C.size;
		size.x = CurrentForwardSpeed + 7;
		BNC_C.size = size;

		
		Vector3 center = BNC_C.center;
		center.x = BNC_C.size.x / 2f;
		BNC_C.center = center;

	}



	/// <summary>
	/// Advances the path distance by this step's forward speed, then places the ball. X and z come
	/// from the path midpoint plus the sideways offset. Y comes from the ground below, or from jump
	/// physics when airborne. It also decides when leaving the ground turns into a pit fall.
	/// </summary>
	public virtual void SetTransform()
	{
		float LR_Input = GetLeftRight_Input();
		
		// CurrentAngle, CurrentDir and Current_MidPoint are read from CheckPoints_Main_Script_H
		// after this call.
		CurrentDistanceOnPath = CheckPoints_Main_Script_H.SetNextMidPointandRotation(CurrentDistanceOnPath, CurrentForwardSpeed);
		CurrentDistance = CurrentDistanceOnPath + PatchesRandomizer.PreviousTotalDistance;
		// Mileage is total distance divided by 12, so 1200 units of distance read as 100.
		Current_Mileage = CurrentDistance / 12;
		Missions_Script.CM_Mileage = Current_Mileage;
		CurrentAngle = CheckPoints_Main_Script_H.CurrentAngle;
		
		Vector3 angles = Rot_T.localEulerAngles;
		angles.y = -CurrentAngle;
		Rot_T.localEulerAngles = angles;

		CurrentDirection = CheckPoints_Main_Script_H.CurrentDir;
		
		Vector3 Desired_Horinzontal_Pos = Calculate_Horizontal_Pos(LR_Input);
		
		bool LCisHit = false;
		
		// Linecast from 20 above to 100 below the target, on layer 9 only (mask 512 is 1 << 9).
		// The hit is stored in hitInfo, which SetShadow reads.
		LCisHit = Physics.Linecast(Desired_Horinzontal_Pos + new Vector3(0, 20, 0), Desired_Horinzontal_Pos + new Vector3(0, -100, 0), out hitInfo, 512);
		
		if (LCisHit == true && InGame_Script.PitFallingStart == false)
		{
			ContactPointY = hitInfo.point.y;
			
			if (InGame_Script.GodMode == true)
			{
				if (hitInfo.collider.name == "PitCovers") Walking_On_Pit_Cover = true;
				else Walking_On_Pit_Cover = false;
			}
		}
		else
		{
			// With no ground below, a grounded ball starts falling with zero upward velocity. A
			// pit fall is started only if the ball is not jumping and a second probe, 5 units
			// along z, also finds no ground.
			ContactPointY = -10000f;
			
			if (InAir == false)
			{
				if (InJump == false && ReConfirmPitFalling(Desired_Horinzontal_Pos, LR_Input) == true && InGame_Script.PitFallingStart == false)
					Pits_Main_Script_H.SetPitValues();
				
				InAir = true;
				CurrentUpwardVelocity = 0;
				CurrentHeight = Ball_T.position.y;
			}
		}
		
		// A grounded ball sits 0.6 above the contact point.
		if (InAir == false)
		{
			Vector3 position = Ball_T.position;
			position.y = ContactPointY + 0.6f;
			Ball_T.position = position;

		}
		else
		{
			SetCurrentHeight();
			
			Vector3 position = Ball_T.position;
			position.y = CurrentHeight;
			Ball_T.position = position;

		}
		
		Vector3 positionX = Ball_T.position;
		positionX.x = Desired_Horinzontal_Pos.x;
		Ball_T.position = positionX;


		
		Vector3 positionZ = Ball_T.position;
		positionZ.z = Desired_Horinzontal_Pos.z;
		Ball_T.position = positionZ;


		
		// A ball that drops below y -200 starts a pit fall, unless one is already running.
		if ((Ball_T.position.y < -200f) && InGame_Script.PitFallingStart == false)
		Pits_Main_Script_H.SetPitValues();
	}


	
	/// <summary>
	/// Casts the same vertical probe offset 5 units along world z: +5 when LR_M &gt;= 0, -5
	/// otherwise. Returns true when that probe finds no ground. It writes into the shared hitInfo.
	/// </summary>
	private bool ReConfirmPitFalling (Vector3 Desired_Horinzontal_Pos, float LR_M)
	{
		bool LCisHit = false;
		const int layerMask = 512;
	
		if (LR_M >= 0)
			LCisHit = Physics.Linecast(Desired_Horinzontal_Pos + new Vector3(0, 20, 5), Desired_Horinzontal_Pos + new Vector3(0, -100, 5), out hitInfo, layerMask);
		else
			LCisHit = Physics.Linecast(Desired_Horinzontal_Pos + new Vector3(0, 20, -5), Desired_Horinzontal_Pos + new Vector3(0, -100, -5), out hitInfo, layerMask);
			
		return !LCisHit;
	}
	
	
	
	/// <summary>
	/// Called each fixed step while God_OnTime is not -1. God mode is kept on during the window,
	/// then ended, but not while the ball stands on a pit cover. Standing on a pit cover is tracked
	/// only while GodMode is on.
	/// </summary>
	public virtual void God_Timed ()
	{
		if (Time.time - God_StartTime <= God_OnTime)
		Powerups_Main_Script_H.Activate_God_Mode(true);
		else
		{
			if (!Walking_On_Pit_Cover)
			{
				God_OnTime = -1;
				Powerups_Main_Script_H.Activate_God_Mode(false);
			}
		}
	}
	
	
	
	/// <summary>
	/// Called every fixed step while energy is 0 or less; returns true when FixedUpdate should skip
	/// the rest of the step. Let t be the moment energy ran out. The death clip plays first. Once
	/// it has ended and t + 1.5 s has passed, the character is swapped for the armor and laser.
	/// After t + 1.75 s the armor fall starts. Then a spare life starts revival 1.5 s later, or the
	/// run ends 2.5 s later.
	/// </summary>
	public virtual bool Death_Shashka ()
	{
		ControlsDisabled = true;
		
		// SL_Activated marks the spare life as in use, so Second_life_update does not let it
		// expire during this death.
		if (Energy_Main_Script.Lives > 1) SL_Activated = true;
		
		// Falling into a pit with a spare life skips the death clip and goes straight to revival
		// state 3, which then lifts the ball out through states 5 and 6.
		if (InGame_Script.PitFallingStart == true && Energy_Main_Script.Lives > 1)
		{
			SecondLife_Status = 3;
			Camera_Follow_Script.Death_Cam_Status = 2;
			moveTime = Time.time;

			Vector3 hudPosition = HUD_Group_T.localPosition;
			hudPosition.z = -200;
			HUD_Group_T.localPosition = hudPosition;

			
			Vector3 healthBarPosition = HUD_HealthBar.localPosition;
			healthBarPosition.z = 205;
			HUD_HealthBar.localPosition = healthBarPosition;

		
			Character_A.Play("death");
			Character_A["death"].speed = 5f;
			
			return true;
		}
		
		// A pit fall on the last life ends the run at once, unless the Second Wind offer is open.
		if (InGame_Script.PitFallingStart == true && Second_Wind_Showing == false)
		{
			InGame_Script.okToDie = true;
			Energy_Main_Script.Lives = 0;
		}
		
		if (Character_A.IsPlaying("death") == false && InGame_Script.PitFallingStart == false)
		{
			Character_A["death"].speed = 1f;
			Character_A.Play("death");
			
			Vector3 hudPosition = HUD_Group_T.localPosition;
			hudPosition.z = -200;
			HUD_Group_T.localPosition = hudPosition;

			
			Vector3 healthBarPosition = HUD_HealthBar.localPosition;
			healthBarPosition.z = 205;
			HUD_HealthBar.localPosition = healthBarPosition;

		}


		
		// These are cleared on every call, so no movement state from before death carries into the
		// revival.
		GlideFlag = false;
		run_increment = 0;
		InAir = false;
		DashFlag = false;
		JumpFlag = false;
		InJump = false;
		
		// At 80% of the death clip the run counts as died, which stops the coin splash. On the
		// last life this also opens the Second Wind offer.
		if (Character_A["death"].normalizedTime >= 0.8f)
		{
			died = true;
			if (Second_Wind_Status == 0 && Energy_Main_Script.Lives == 1)
			Second_Wind_Status = 1;
		}
		
		// This branch runs once the clip has ended and 1.75 s have passed since energy ran out.
		// onceOnDeath makes the armor fall start only once; revival state 4 sets it true again.
		if (Character_A["death"].normalizedTime >= 1f && Time.time - timeAfterStop > 1.75f)
		{
			if (onceOnDeath == true)
			{
				timeAfterDeath = Time.time;
				Camera_Follow_Script.Death_Cam_Status = 1;
				
				onceOnDeath = false;
				
				Vector3 laserPosition = Mesh_T.Find("Death_laser").localPosition;
				laserPosition.y = 300;
				Mesh_T.Find("Death_laser").localPosition = laserPosition;

				
				ball_armor.animation.Rewind("fall");
				ball_armor.animation.Play("fall");
				ball_armor.animation["fall"].speed = 1f;
			}
			
			// This check runs 1.5 s after the armor fall starts. A spare life, including one
			// bought through Second Wind, hands over to revival state 1. Otherwise the run ends
			// after 2.5 s, unless the Second Wind offer is still open.
			if (Time.time - timeAfterDeath > 1.5f)
			{
				if (Energy_Main_Script.Lives > 1)
				{
					SecondLife_Status = 1;
					Camera_Follow_Script.Death_Cam_Status = 2;
					moveTime = Time.time;
					
					Vector3 healthBarPosition = HUD_HealthBar.localPosition;
					healthBarPosition.z = 5;
					HUD_HealthBar.localPosition = healthBarPosition;

					print("set hud to 0");
				}
				else if (Second_Wind_Showing == false && Time.time - timeAfterDeath > 2.5f)
				{
					InGame_Script.okToDie = true;
					Energy_Main_Script.Lives = 0;
				}
			}
			
			return true;
		}
		else if (Character_A["death"].normalizedTime >= 1f && onceOnDeath == true)
		{
			// This branch covers the time between the clip ending and 1.75 s after energy ran out.
			float speed = 0.25f;
			
			// At 1.5 s the laser is shown and the character and wings are parked 1000 up, once.
			if (onceOnStop == true && Time.time - timeAfterStop > 1.5f)
			{
				Mesh_T.Find("Death_laser/Death_laser_child").renderer.enabled = true;
				
				Vector3 armorPosition = ball_armor.localPosition;
				armorPosition.y = -1;
				ball_armor.localPosition = armorPosition;

				
				Vector3 murphyPosition = Mesh_T.Find("Murphy_01").transform.localPosition;
				murphyPosition.y = 1000;
				Mesh_T.Find("Murphy_01").transform.localPosition = murphyPosition;

				
				Vector3 wingsPosition = Mesh_T.Find("wings_anim").transform.localPosition;
				wingsPosition.y = 1000;
				Mesh_T.Find("wings_anim").transform.localPosition = wingsPosition;

				
				GlideFlag = false;
				onceOnStop = false;
			}
			else if (onceOnStop == false && Time.time - timeAfterStop < 3)
			{
				// After that and until 3 s, the laser grows toward scale 10 and rises toward y
				// 300. Its rise speeds up with elapsed time.
				Vector3 scaleY = Mesh_T.Find("Death_laser").localScale;
				scaleY.y = Mathf.Lerp(Mesh_T.Find("Death_laser").localScale.y, 10f, Time.fixedDeltaTime * speed);
				Mesh_T.Find("Death_laser").localScale = scaleY;

				
				Vector3 scaleX = Mesh_T.Find("Death_laser").localScale;
				scaleX.x = Mathf.Lerp(Mesh_T.Find("Death_laser").localScale.x, 10f, Time.fixedDeltaTime * speed);
				Mesh_T.Find("Death_laser").localScale = scaleX;

				
				Vector3 position = Mesh_T.Find("Death_laser").localPosition;
				position.y = Mathf.Lerp(Mesh_T.Find("Death_laser").localPosition.y, 300f, Time.fixedDeltaTime * speed * (Time.time - timeAfterStop) * 0.5f);
				Mesh_T.Find("Death_laser").localPosition = position;

			}
			return true;
		}
		else return false;
	}
	
	
	
	/// <summary>
	/// Simple gravity: velocity loses GetAccel per second and is clamped to ±150, then height gains
	/// velocity * dt. A jump at 150 under gravity 300 peaks after 0.5 s, about 37.5 above the
	/// start, and lands about 1 s after launch on flat ground.
	/// </summary>
	private void SetCurrentHeight ()
	{
		CurrentUpwardVelocity -= Time.fixedDeltaTime * GetAccel();
		CurrentUpwardVelocity = Mathf.Clamp(CurrentUpwardVelocity, -Jump_Push, Jump_Push);
		
		// During a pit fall the ball sinks at a fixed 40 per second, and the HUD stays pushed
		// back.
		if (InGame_Script.PitFallingStart == false)
			CurrentHeight += CurrentUpwardVelocity * Time.fixedDeltaTime;
		else
		{
			CurrentHeight -= 40f * Time.fixedDeltaTime;
			
			Vector3 hudPosition = HUD_Group_T.localPosition;
			hudPosition.z = -200;
			HUD_Group_T.localPosition = hudPosition;

			
			Vector3 healthBarPosition = HUD_HealthBar.localPosition;
			healthBarPosition.z = 205;
			HUD_HealthBar.localPosition = healthBarPosition;

		}
		
		// Landing: a height below the contact point snaps to it and clears every air flag. With
		// ContactPointY at -10000 this cannot happen.
		if (CurrentHeight < ContactPointY)
		{
			CurrentHeight = ContactPointY;
			InAir = false;
			InJump = false;
			GlideFlag = false;
		}
	}



	/// <summary>
	/// Rotates a 2D vector counterclockwise by an angle in degrees; 57.3 approximates degrees per
	/// radian. Rotating (1, 0) by 90 gives about (0, 1).
	/// </summary>
	private Vector2 RotateY0Vector2(Vector2 inputVector, float angletoRotate)
	{
		Vector2 outVector = Vector2.zero;

		angletoRotate /= 57.3f;

		outVector.x = Mathf.Cos(angletoRotate) * inputVector.x - Mathf.Sin(angletoRotate) * inputVector.y;
		outVector.y = Mathf.Sin(angletoRotate) * inputVector.x + Mathf.Cos(angletoRotate) * inputVector.y;

		return outVector;
	}



	/// <summary>
	/// Gravity used by SetCurrentHeight: 1 while gliding, 300 otherwise.
	/// </summary>
	private float GetAccel ()
	{
		return GlideFlag == true ? 1f : 300f;
	}

	/// <summary>
	/// Returns sideways input. It is 0 when controls are off or FTB_Status is 2 or more. In mouse
	/// mode it runs from -1 at the left edge to +1 at the right. In tilt mode it is 2.5 times the
	/// accelerometer y, negated in LandscapeLeft, so y = 0.2 gives 0.5 or -0.5. Tilt values are not
	/// clamped.
	/// </summary>
	private float GetLeftRight_Input()
	{
		float return_val = 0;
		
		float reducing_val = 1f;
	
		if (Missions_Script.FTB_Status >= 2 || ControlsDisabled == true)
			return_val = 0;
		else
		{
			if (Screen.orientation == ScreenOrientation.LandscapeLeft)
				reducing_val = -1f;
			else
				reducing_val = 1f;
			
			if (InGame_Script.MouseBasedControls == true)
				return_val = (Input.mousePosition.x - (Screen.width / 2f)) / (Screen.width / 2f);
			else
				return_val = reducing_val * Input.acceleration.y * 2.5f;
		}
			
		return return_val;
	}
	
	
	/// <summary>
	/// Eases CurrentForwardSpeed toward a target in units per step. The lerp factor is
	/// fixedDeltaTime * Forward_Accel, times 2 or boost_jump_speed for dashes. With a 0.02 s step
	/// on the ground, running at 100 + 130 targets 4.6 and closes 4% of the gap per step. A level-3
	/// dash targets (250 + 300) * 0.02 = 11 and closes 8%.
	/// </summary>
	private void SetForwardSpeed()
	{	
		// During a pit fall the ball stops once its x passes Death_Pit_Pos_X; before that it slows
		// on the timed curve set by PF_ST.
		if (InGame_Script.PitFallingStart == true)
		{
			if (transform.position.x > Death_Pit_Pos_X)
			CurrentForwardSpeed = 0;
			else
			CurrentForwardSpeed = Mathf.Lerp(PF_ST_CurrentForwardSpeed, 0.01f, (Time.time - PF_ST) * 3.5f);
		}
		else if (ControlsDisabled == true)
		CurrentForwardSpeed = Mathf.Lerp(CurrentForwardSpeed, 0f, Time.fixedDeltaTime * Forward_Accel * 2);
		else
		{
			if (InAir == true) Forward_Accel = 1f; else Forward_Accel = 2f;
			
			// A dash during a jump uses the jump target with the boost's faster lerp rate. A
			// grounded dash uses dash speed plus boost_increment.
			if (DashFlag == true)
			{
				if (InJump)
				CurrentForwardSpeed = Mathf.Lerp(CurrentForwardSpeed, Current_Walk_Speed * Time.fixedDeltaTime * JumpForwardFactor * GodFactor, Time.fixedDeltaTime * Forward_Accel * boost_jump_speed);
				else
				CurrentForwardSpeed = Mathf.Lerp(CurrentForwardSpeed, (Current_Dash_Speed + boost_increment) * Time.fixedDeltaTime * GodFactor, Time.fixedDeltaTime * Forward_Accel * 2);
			}
			else if (GlideFlag == true)
			CurrentForwardSpeed = Mathf.Lerp(CurrentForwardSpeed, Current_Walk_Speed * Time.fixedDeltaTime * GlideForwardFactor * GodFactor, Time.fixedDeltaTime * Forward_Accel);
			else if (InJump == true)
			CurrentForwardSpeed = Mathf.Lerp(CurrentForwardSpeed, Current_Walk_Speed * Time.fixedDeltaTime * JumpForwardFactor * GodFactor, Time.fixedDeltaTime * Forward_Accel);
			else
			{
				// With energy gone, the running target is 0.
				if (Energy_Main_Script.CurrentEnergy <= 0)
				CurrentForwardSpeed = Mathf.Lerp(CurrentForwardSpeed, 0f, Time.fixedDeltaTime * Forward_Accel);
				else
				CurrentForwardSpeed = Mathf.Lerp(CurrentForwardSpeed, (Current_Walk_Speed + run_increment) * Time.fixedDeltaTime * GodFactor, Time.fixedDeltaTime * Forward_Accel);
			}
		}
	}



	/// <summary>
	/// Turns sideways input into a target position. Rotating the path direction by 90 degrees gives
	/// the sideways axis. The offset eases toward -40 times the input and is clamped to ±20, or ±19
	/// in world 2. Input 0.5 aims at -20. At 4 units per step the ease closes 20% of the gap each
	/// step, and at 20 or more it snaps, because Mathf.Lerp clamps t to 1.
	/// </summary>
	private Vector3 Calculate_Horizontal_Pos(float LR_M)
	{
		Vector2 Hor_Direction = RotateY0Vector2(new Vector2(CurrentDirection.x, CurrentDirection.z), 90.0f);
		Hor_Direction.Normalize();
		
		Hor_Distance = Mathf.Lerp(Hor_Distance, -LR_M * 40f, 0.05f * CurrentForwardSpeed);
		Hor_Distance = Mathf.Clamp(Hor_Distance, -20.0f, 20.0f);
		
		if (InGame_Script_H.Curr_World == 2) Hor_Distance = Mathf.Clamp(Hor_Distance, -19.0f, 19.0f);
		
		Vector2 Desired_Horinzontal_Pos = CheckPoints_Main_Script_H.Current_MidPoint + Hor_Direction * Hor_Distance;
		
		// Tutorial stage 3 records the furthest offset reached on each side.
		if (InGame_Script.Tut_Mode == true && Tut_Script.Tut_Stage == 3)
		{
			if (Hor_Distance > 0)
			{
				if (Hor_Distance > Tut_Script.Max_Right_Tilting) Tut_Script.Max_Right_Tilting = Hor_Distance;
			}
			else
			{
				if (Hor_Distance < Tut_Script.Max_Left_Tilting) Tut_Script.Max_Left_Tilting = Hor_Distance;
			}
		}
		
		// The y here is only the base for the ground linecasts; SetTransform sets the ball's
		// height separately.
		return new Vector3(Desired_Horinzontal_Pos.x, Rot_T.position.y, Desired_Horinzontal_Pos.y);
	}




	/// <summary>
	/// Hit-tests HUD buttons while the mouse button is held and MouseReleased is true. Each button
	/// is projected through the HUD camera, and a rectangle centered on that point is tested
	/// against the mouse.
	/// </summary>
	private void Get_Clicks()
	{
		Vector3 screenPos = new Vector3();
		Vector2 screenSize = new Vector2();
		Rect Buttonrect = new Rect();
		
		if (Input.GetMouseButton(0) && MouseReleased == true)
		{
			// The pause button responds only while the HUD sits at z 0. The death and pit code
			// move the HUD to -200.
			if (HUD_Group_T.localPosition.z == 0)
			{
				screenSize = new Vector3(Screen.width/6, Screen.width/6, 0);			
				screenPos = HUD_Cam.WorldToScreenPoint(Pause_Button_T.position);
				Buttonrect = new Rect(screenPos.x - screenSize.x * 0.5f, screenPos.y - screenSize.y * 0.5f, screenSize.x, screenSize.y);
				
				if (Buttonrect.Contains(Input.mousePosition)) InGame_Script_H.MakeGamePause();
			}
			
			screenPos = HUD_Cam.WorldToScreenPoint(left_Button_T.position);
			Buttonrect = new Rect(screenPos.x - screenSize.x * 0.5f, screenPos.y - screenSize.y * 0.5f, screenSize.x, screenSize.y);
				
			// Buying the extra life sets Lives to 2, spends and saves one OTUI[3] unit, and sets
			// SL_tick, which starts the 30 s window in Second_life_update.
			if (Buttonrect.Contains(Input.mousePosition) && Game_Controller_Script.OTUI[3] > 0 && left_Button_T.renderer.enabled == true)
			{
				Energy_Main_Script.Lives = 2;
				Game_Controller_Script.OTUI[3] = Game_Controller_Script.OTUI[3] - 1;
				
				if (InGame_Script.LoadedFromMenu)
				Game_Controller_Script_H.SaveData();
				
				left_Button_T.renderer.enabled = false;
				
				Vector3 visualPosition = Nito_Secondlife_Visual_T.localPosition;
				visualPosition.y = 0;
				Nito_Secondlife_Visual_T.localPosition = visualPosition;

				
				SL_tick = Time.time;
			}
			
			
			
			
			// While the Second Wind offer is open, the activate and skip buttons set states 10 and
			// 100 for Second_Wind_Shashka.
			if (Second_Wind_Showing == true)
			{
				screenSize = new Vector3(Screen.width/4 , Screen.width/3, 0);			
				screenPos = HUD_Cam.WorldToScreenPoint(SW_Activate_T.position);
				Buttonrect = new Rect(screenPos.x - screenSize.x * 0.5f, screenPos.y - screenSize.y * 0.5f, screenSize.x, screenSize.y);
				
				if (Buttonrect.Contains(Input.mousePosition))
				Second_Wind_Status = 10;
				
				
				screenSize = new Vector3(Screen.width/4 , Screen.width/7, 0);			
				screenPos = HUD_Cam.WorldToScreenPoint(SW_Skip_T.position);
				Buttonrect = new Rect(screenPos.x - screenSize.x * 0.5f, screenPos.y - screenSize.y * 0.5f, screenSize.x, screenSize.y);
				
				if (Buttonrect.Contains(Input.mousePosition))
				Second_Wind_Status = 100;
			}
			
			
			// Head start buttons 0, 1 and 2 each need stock at the same index in OTUI. Using one
			// hides all three, spends one unit and sets a head start of 500, 1000 or 1500 mileage,
			// which Orb_Collection_Update then carries out.
			for (int i = 0; i < head_start_B.Length; i++)
			{
				screenPos = HUD_Cam.WorldToScreenPoint(head_start_B[i].position);
				Buttonrect = new Rect(screenPos.x - screenSize.x * 0.5f, screenPos.y - screenSize.y * 0.5f, screenSize.x, screenSize.y);
				
				if (Buttonrect.Contains(Input.mousePosition) && Game_Controller_Script.OTUI[i] > 0)
				{
					print("Head start " + i);
				
					head_start_B[0].renderer.enabled = false;
					
					Vector3 firstPosition = head_start_B[0].localPosition;
					firstPosition.x = 1000;
					head_start_B[0].localPosition = firstPosition;
					
					head_start_B[1].renderer.enabled = false;
					
					Vector3 secondPosition = head_start_B[1].localPosition;
					secondPosition.x = 1000;
					head_start_B[1].localPosition = secondPosition;
					
					head_start_B[2].renderer.enabled = false;
					
					Vector3 thirdPosition = head_start_B[2].localPosition;
					thirdPosition.x = 1000;
					head_start_B[2].localPosition = thirdPosition;
					
					
					Game_Controller_Script.OTUI[i] = Game_Controller_Script.OTUI[i] - 1;
					
					if (InGame_Script.LoadedFromMenu)
					Game_Controller_Script_H.SaveData();
					
					if (i == 0)
					{
						activate_head_start = true;
						head_start_distance = 500;
							if (InGame_Script.LoadedFromMenu)
							Ach_Script_H.HeadStartUsed(1);
					}
					else if (i == 1)
					{
						activate_head_start = true;
						head_start_distance = 1000;
							if (InGame_Script.LoadedFromMenu)
							Ach_Script_H.HeadStartUsed(2);
					}
					else if (i == 2)
					{
						activate_head_start = true;
						head_start_distance = 1500;
							if (InGame_Script.LoadedFromMenu)
							Ach_Script_H.HeadStartUsed(3);
					}
				}
			}
		}
	}



	/// <summary>
	/// Handles a hit: 0.4 s of timed god mode, walk speed back to 100, a streak reset, and a hit
	/// animation chosen by whether the ball is on the ground.
	/// </summary>
	public virtual void CollidedWithObstacle ()
	{
		print("Collidedwithobstacle");
		
		God_OnTime = 0.4f;
		God_StartTime = Time.time;
		
		obstacle_collission_count ++;
		
		Current_Walk_Speed = Starting_Walk_Speed;
		
		// The streak is reset and the dash ended in every case. Below level 1 the run bonus is
		// also lost. At level 2 or more, boost_increment is zeroed but the boost flag is kept.
		// Between levels 1 and 2, both boost_increment and the boost flag are cleared.
		if (streak_count < level1_streak_count)
		{
			streak_count = 0;
			
			run_increment = 0;
			
			DashFlag = false;
			boost = false;
		}
		else if (streak_count >= level2_streak_count)
		{
			streak_count = 0;
			
			boost_increment = 0;
			
			DashFlag = false;
		}
		else if (streak_count < level2_streak_count)
		{
			streak_count = 0;
			
			boost_increment = 0;

			DashFlag = false;
			boost = false;
		}
		
		// Story health segments switch off below 67, 34 and 5 energy.
		if (InGame_Script.Story_Mode == true)
		{
			if (Energy_Main_Script.CurrentEnergy < 67)
			Story_Healthbars.FindChild("healthbar3").renderer.enabled = false;
			
			if (Energy_Main_Script.CurrentEnergy < 34)
			Story_Healthbars.FindChild("healthbar2").renderer.enabled = false;
			
			if (Energy_Main_Script.CurrentEnergy < 5)
			Story_Healthbars.FindChild("healthbar1").renderer.enabled = false;
		}
		
		// On the ground, run_smash plays, and FixedUpdate holds back the run crossfade until it
		// ends. In the air, jump_smash plays with glide queued after it, and AboutToCollide is set
		// for this step.
		if (InAir == false)
		{
			Character_A.Rewind("run_smash");
			Character_A["run_smash"].speed = 1.5f;
			Character_A.CrossFade("run_smash", 0.1f);
			IsRunAnimPlaying = false;
		}
		else
		{
			Character_A.Stop();
			Character_A.Rewind("jump_smash");
			Character_A["jump_smash"].speed = 0.8f;
			Character_A.Play("jump_smash");
			Character_A.PlayQueued("glide", QueueMode.CompleteOthers);
			Playing_Jump_Smash = true;
			AboutToCollide = true;
		}
		
	}



	/// <summary>
	/// Points a material at one cell of a grid sheet. Frames count from 1, left to right, with rows
	/// from the top. For 8 by 8, frame 10 gives scale 0.125, offset x = (9 % 8) * 0.125 = 0.125,
	/// and row 9 / 8 = 1 by integer division, so offset y = 1 - 0.25 = 0.75. Frame 1 gives offset
	/// (0, 0.875).
	/// </summary>
	private void SetFrameInSpriteSheet_X(int numberOfFramesX, int numberOfFramesY, int FrameNumber, Material Input_Mat)
	{
		float sizeX = 1f / numberOfFramesX;
		float sizeY = 1f / numberOfFramesY;
		
		float posX = ((FrameNumber - 1) % numberOfFramesX) * sizeX;
		float posY = (Mathf.Floor(((FrameNumber - 1) / numberOfFramesX))) * sizeY + sizeY;
		
		Input_Mat.mainTextureScale = new Vector2(sizeX, sizeY);
			
			Vector2 offsetX = Input_Mat.mainTextureOffset;
			offsetX.x = posX;
			Input_Mat.mainTextureOffset = offsetX;

		
			Vector2 offsetY = Input_Mat.mainTextureOffset;
			offsetY.y = 1 - posY;
			Input_Mat.mainTextureOffset = offsetY;

	}
	
	
	
	/// <summary>
	/// When lives reach 0, sends the run's counters once as six analytics events, then zeroes them.
	/// Start re-arms Flurry_once.
	/// </summary>
	public virtual void Collection_Update()
	{
		if (Energy_Main_Script.Lives <= 0 && Flurry_once == true)
		{
			Flurry_once = false;
			
			System.Collections.Generic.Dictionary<string, string> Flurry_dict = new System.Collections.Generic.Dictionary<string, string>();
			Flurry_dict["jumps count"] = jumps_count.ToString();
			
			System.Collections.Generic.Dictionary<string, string> Flurry_dict_2 = new System.Collections.Generic.Dictionary<string, string>();
			Flurry_dict_2["boost count"] = boost_count.ToString();
			
			// Level-1 boosts are not counted directly; they are derived as boost_count minus the
			// level-2 and level-3 counts.
			boostlevel1_count = boost_count - (boostlevel2_count + boostlevel3_count);
			
			System.Collections.Generic.Dictionary<string, string> Flurry_dict_3 = new System.Collections.Generic.Dictionary<string, string>();
			Flurry_dict_3["boostlevel1 count"] = boostlevel1_count.ToString();
			
			System.Collections.Generic.Dictionary<string, string> Flurry_dict_4 = new System.Collections.Generic.Dictionary<string, string>();
			Flurry_dict_4["boostlevel2 count"] = boostlevel2_count.ToString();
			
			System.Collections.Generic.Dictionary<string, string> Flurry_dict_5 = new System.Collections.Generic.Dictionary<string, string>();
			Flurry_dict_5["boostlevel3 count"] = boostlevel3_count.ToString();
			
			System.Collections.Generic.Dictionary<string, string> Flurry_dict_6 = new System.Collections.Generic.Dictionary<string, string>();
			Flurry_dict_6["obstacle collission count"] = obstacle_collission_count.ToString();
			
			FlurryBinding.logEventWithParameters("jumps", Flurry_dict, false);
			FlurryBinding.logEventWithParameters("boost", Flurry_dict_2, false);
			FlurryBinding.logEventWithParameters("boostlevel1", Flurry_dict_3, false);
			FlurryBinding.logEventWithParameters("boostlevel2", Flurry_dict_4, false);
			FlurryBinding.logEventWithParameters("boostlevel3", Flurry_dict_5, false);
			FlurryBinding.logEventWithParameters("obstacle collission", Flurry_dict_6, false);
			
			jumps_count = 0;
			boost_count = 0;
			boostlevel1_count = 0;
			boostlevel2_count = 0;
			boostlevel3_count = 0;
			obstacle_collission_count = 0;
		}
	}
	
	
	
	/// <summary>
	/// Runs every frame after input. During the start boost it holds the ball at level 3 with a
	/// forced dash and full energy, until checkpoint clears start_boost. Otherwise it runs the coin
	/// splash and head start, charges the streak, and then sets boost level, HUD and camera size
	/// from streak_count.
	/// </summary>
	public virtual void Orb_Collection_Update()
	{
		if (start_boost)
		{
			boost_increment = 300;
			HBT.text = string.Empty;
			
			DashFlag = true;
			
			streak_count = level3_streak_count;
			
			Camera_Follow_Script_H.WantedOrthoSize = 100f;
			
			Vector3 position = HUD_Boost_Rotor_T.localPosition;
			position.y = 100f;
			HUD_Boost_Rotor_T.localPosition = position;

			
			Energy_Main_Script.CurrentEnergy = 100f;
		}
		else
		{
			if (play_coins == true && died == false)
			play_coins_splash();
			
			// A head start forces a dash with boost_increment 500 and god mode every frame, until
			// mileage passes head_start_distance.
			if (activate_head_start == true)
			{
				boost_increment = 500;
				DashFlag = true;
				streak_count = level3_streak_count;
				Powerups_Main_Script_H.Activate_God_Mode(true);
				if (Current_Mileage > head_start_distance)
				{
					Powerups_Main_Script_H.Activate_God_Mode(false);
					boost_increment = 0;
					DashFlag = false;
					activate_head_start = false;
				}
			}
			
			// The run bonus fills first, at 500 per second up to 130, which takes about 0.26 s.
			// The streak is held at 0 until it is full.
			if (run_increment < 130)
			{
				run_increment += 500 * Time.deltaTime;
				if (run_increment > 130f) run_increment = 130f;
				streak_count = 0;
				SetFrameInSpriteSheet_X(8, 8, 1, Boost_Charge_mat);
			}
			else
			{
				float streaks = 0, streaks_needed = 0;
				
				if (streak_count == 0)
				SetFrameInSpriteSheet_X(8, 8, 1, Boost_Charge_mat);
				
				if (streak_count < level1_streak_count)
				{
					streaks = streak_count;
					streaks_needed = level1_streak_count;
					
					// Below level 1 the streak climbs by itself every 0.33 s, so with a threshold
					// of 14, level 1 arrives after about 4.6 s even without orbs.
					if (Time.time - level1_charge > level1_charge_limit)
					{
						level1_charge = Time.time;
						streak_count ++;
					}
					
					// Sets the meter frame from the share of level 1 reached: under 10% frame 1,
					// 10 to 33% frame 2, 33 to 66% frame 3, and above 80% the charge animation
					// starts. Exact boundaries and 66 to 80% leave the frame unchanged.
					if (streaks / streaks_needed * 100 < 10)
					SetFrameInSpriteSheet_X(8, 8, 1, Boost_Charge_mat);
					
					if (streaks / streaks_needed * 100 < 33 && streaks / streaks_needed * 100 > 10)
					SetFrameInSpriteSheet_X(8, 8, 2, Boost_Charge_mat);
					else if (streaks / streaks_needed * 100 < 66 && streaks / streaks_needed * 100 > 33)
					SetFrameInSpriteSheet_X(8, 8, 3, Boost_Charge_mat);
					else if (streaks / streaks_needed * 100 < 100 && streaks / streaks_needed * 100 > 80)
					boost_frame = 4;
				}
				else if (streak_count == level2_streak_count)
				boost_frame = 4;
				else if (streak_count == level3_streak_count)
				boost_frame = 4;
			}
			
			
			// Without a dash the streak cannot stay above level 1, so levels 2 and 3 last only
			// while dashing.
			if (DashFlag == false && streak_count > level1_streak_count)
			streak_count = level1_streak_count;
			
			
			// Applies the effects of the streak's level: HUD text, currency texture,
			// boost_increment, jump lerp rate and camera size. Below level 1, everything returns
			// to no boost and the rotor spin target goes to 0.
			if (streak_count >= level3_streak_count)
			{
				if (streak_count == level3_streak_count)
				{
					HBT.text = "3x";
					HUD_Boost_Visual_R.enabled = true;
					
					curency_mat.mainTexture = curency_texture[2];
				}
				boost_level = 3;
				boost_jump_speed = 4;
				boost_increment = 300;
				Camera_Follow_Script_H.WantedOrthoSize = 100f;
			}
			else if (streak_count >= level2_streak_count)
			{
				if (streak_count >= level2_streak_count)
				{
					HBT.text = "2x";
					HUD_Boost_Visual_R.enabled = true;
					
					curency_mat.mainTexture = curency_texture[1];
				}
				boost_level = 2;
				boost_jump_speed = 3;
				boost_increment = 200;
				Camera_Follow_Script_H.WantedOrthoSize = 90f;
			}
			else if (streak_count >= level1_streak_count)
			{
				if (streak_count == level1_streak_count)
				{
					boost_level = 1;
					boost_jump_speed = 2;
					boost_increment = 125;
					
					Vector3 position = HUD_Boost_Rotor_T.localPosition;
					position.y = 0;
					HUD_Boost_Rotor_T.localPosition = position;
					
					boost = true;
					HBT.text = "1x";
					
					curency_mat.mainTexture = curency_texture[0];
				}
				if (DashFlag)
				{
					Camera_Follow_Script_H.WantedOrthoSize = 80f;
					HUD_Boost_Visual_R.enabled = true;
				}
				else
				{
					Camera_Follow_Script_H.WantedOrthoSize = 65f;
					HUD_Boost_Visual_R.enabled = false;
				}
			}
			else
			{
				boost = false;
				DashFlag = false;
				boost_increment = 0;
				HUD_Boost_Visual_R.enabled = false;
				
				Vector3 position = HUD_Boost_Rotor_T.localPosition;
				position.y = 100f;
				HUD_Boost_Rotor_T.localPosition = position;

				
				Wanted_HBRT_Rot = 0;
				
				boost_level = 0;
				Camera_Follow_Script_H.WantedOrthoSize = 65f;
				HBT.text = string.Empty;
				
				curency_mat.mainTexture = curency_texture[0];
			}
			
			
			// A boost_frame of 4 or more means the charge animation is running.
			if (boost_frame >= 4)
			play_boost_charge();
			
			
			if (blast_State != 0) BoostBlast();
		}
	}
	
	
	
	/// <summary>
	/// Plays meter frames 4 to 34 at 30 per second, about one second. It then shows frame 34 and
	/// sets boost_frame to 1, which stops further calls.
	/// </summary>
	private void play_boost_charge ()
	{
		SetFrameInSpriteSheet_X(8, 8, (int)boost_frame, Boost_Charge_mat);
		
		if (boost_frame < 35)
		boost_frame += Time.deltaTime * 30;
		
		if (boost_frame >= 34)
		{
			SetFrameInSpriteSheet_X(8, 8, 34, Boost_Charge_mat);
			boost_frame = 1;
		}
	}
	
	
	
	/// <summary>
	/// Adds an orb to the streak and applies the level it reaches. Reaching exactly level 2 or 3
	/// plays the boost sound and starts the boost blast. Each orb then pays 1, 2 or 3 currency by
	/// level, doubled with DreamMaker, so a level-2 orb under DreamMaker pays 4.
	/// </summary>
	public virtual void orb_collected ()
	{
		streak_count ++;
		
		if (streak_count >= level3_streak_count)
		{
			if (streak_count == level3_streak_count)
			{
				SM_Script_H.PlaySound(Sounds_List.Boost);
				Camera_Follow_Script.Shake_Boost_Speed = 60f;
				boostlevel3_count ++;
				blast_State = 1;
				
					if (InGame_Script.LoadedFromMenu)
						Ach_Script_H.BoostUsed(3);
			}
			
			boost = true;
			boost_increment = 300;
			Camera_Follow_Script_H.WantedOrthoSize = 100f;
			boost_level = 3;
			Currency_Increment = 3;
		}
		else if (streak_count >= level2_streak_count)
		{
			if (streak_count == level2_streak_count)
			{
				SM_Script_H.PlaySound(Sounds_List.Boost);
				Camera_Follow_Script.Shake_Boost_Speed = 60f;
				blast_State = 1;
				
				boostlevel2_count ++;
				
					if (InGame_Script.LoadedFromMenu)
						Ach_Script_H.BoostUsed(2);
			}
			
			boost = true;
			boost_increment = 200;
			
			boost_level = 2;
			Camera_Follow_Script_H.WantedOrthoSize = 90f;
			
			BoostNotUsed = false;
			Wanted_HBRT_Rot += 1000f * Time.fixedDeltaTime;
			Currency_Increment = 2;
		}
		else if (streak_count >= level1_streak_count)
		{
			if (streak_count == level1_streak_count)
			{
				Camera_Follow_Script.Shake_Boost_Speed = 60f;
			}
			
			boost = true;
			boost_increment = 100;
			
			if (DashFlag)
			Camera_Follow_Script_H.WantedOrthoSize = 80f;
			else
			Camera_Follow_Script_H.WantedOrthoSize = 65f;
			
			boost_level = 1;
			Currency_Increment = 1;
		}
		else
		{
			boost = false;
			Camera_Follow_Script_H.WantedOrthoSize = 65f;
			boost_increment = 0;
			DashFlag = false;
			
			HBT.text = string.Empty;
			boost_level = 0;
			Currency_Increment = 1;
		}
		
		if(Game_Controller_Script.DreamMaker_Enabled) Currency_Increment *= 2;
		
		Powerups_Main_Script.Currency_Units = Powerups_Main_Script.Currency_Units + Currency_Increment;
	}
	
	
	
	/// <summary>
	/// Steps the landing dust through the 15 frames of a 3 by 5 sheet, one frame per 0.05 s, so
	/// about 0.75 s in all. Meanwhile the dust slides back by the forward speed. It then hides and
	/// resets.
	/// </summary>
	private void play_sprite()
	{
		if (Time.time - slow_sprite > 0.05f)
		{
			slow_sprite = Time.time;
			
			SetFrameInSpriteSheet_X(3, 5, jump_frame, jump_sprite_mat);
			jump_frame ++;
		}
		
		
	
			Vector3 dustPosition = jump_sprite_G.localPosition;
			dustPosition.z = Mathf.Lerp(jump_sprite_G.localPosition.z, jump_location - CurrentForwardSpeed, CurrentForwardSpeed * 0.01f);
			jump_sprite_G.localPosition = dustPosition;

		
		
		if (jump_frame > 15)
		{
			Vector3 position = jump_sprite_G.localPosition;
			position.z = jump_location;
			jump_sprite_G.localPosition = position;

			
			jump_frame = 1;
			
			jump_sprite_rend.enabled = false;
			play_land = false;
		}
	}
	
	
	
	/// <summary>
	/// Plays fireworks, moves the gate 3000 further along x and starts the coin splash. When the
	/// start boost is still active, no splash starts; instead the start boost ends and the head
	/// start buttons are hidden.
	/// </summary>
	public virtual void checkpoint ()
	{
		play_coins = false;
		
		Fireworks_PS.enableEmission = true;
		Fireworks_PS.Play();
		Fireworks_PS.playbackSpeed = 1.5f;
		
		Vector3 gatePosition = CP_Anim_T.position;
		gatePosition.x = CP_Anim_T.position.x + 3000;
		CP_Anim_T.position = gatePosition;

		
		Gate_A.Play("idle");
		
		CP_Anim_Playing = false;
		
		if (start_boost == false)
		play_coins = true;
		
		if (start_boost)
		{
			boost_increment = 0;
			
			DashFlag = false;
			
			streak_count = 0;
			
			start_boost = false;

			for (int i = 0; i < head_start_B.Length; i++)
			{
				head_start_B[i].renderer.enabled = false;
				
				Vector3 position = head_start_B[i].localPosition;
				position.x = 1000;
				head_start_B[i].localPosition = position;
			}
		}
	}
	
	
	
	/// <summary>
	/// Drains energy at 70 per second into bonus points at 40 per second. Starting from 100, energy
	/// reaches 1 in about 1.4 s, for a bonus near 57. Energy then refills, controls and HUD are
	/// restored, and a finished Second Wind offer can be made again.
	/// </summary>
	private void play_coins_splash()
	{
		Energy_Main_Script.CurrentEnergy -= 70f * Time.deltaTime;
		
		Bonus_count += 40f * Time.deltaTime;
		
		Score_and_Shaska_Displayer_H.AddBonus((int)Bonus_count);
		
		if (Energy_Main_Script.CurrentEnergy <= 1)
		{
			if (died == false)
			{
				if (InAir == false) Character_A.CrossFade("run", 0.5f);
				ControlsDisabled = false;
				Fireworks_PS.enableEmission = false;
				
				Energy_Main_Script.CurrentEnergy = 100f;
				
				Vector3 hudPosition = HUD_Group_T.localPosition;
				hudPosition.z = 0;
				HUD_Group_T.localPosition = hudPosition;

				
				Vector3 healthBarPosition = HUD_HealthBar.localPosition;
				healthBarPosition.z = 5;
				HUD_HealthBar.localPosition = healthBarPosition;

				
				// State 1000 means the offer has ended. Resetting to 0 lets the next last-life
				// death make it again.
				if (Second_Wind_Status == 1000) Second_Wind_Status = 0;
			}
			Bonus_count = 0;
			play_coins = false;
		}
	}
	
	
	
	/// <summary>
	/// The bought extra life lasts 30 s from SL_tick, unless a death has started using it. On
	/// expiry Lives returns to 1, and if stock is left, status 10 starts the 40 s wait before the
	/// button comes back. Until expiry, the life visual spins at 180 degrees per second.
	/// </summary>
	private void Second_life_update()
	{
		if (Time.time - SL_tick >= 30f && SL_Activated == false)
		{
			Energy_Main_Script.Lives = 1;
			
			Vector3 position = Nito_Secondlife_Visual_T.localPosition;
			position.y = 1000;
			Nito_Secondlife_Visual_T.localPosition = position;

			
			SL_OTUI_Time = Time.time;
			if (Game_Controller_Script.OTUI[3] > 0)
			SecondLife_Status = 10;
		}
		else
		{
			Vector3 angles = Nito_Secondlife_Visual_T.localEulerAngles;
			angles.y = Nito_Secondlife_Visual_T.localEulerAngles.y + Time.fixedDeltaTime * 180;
			Nito_Secondlife_Visual_T.localEulerAngles = angles;

		}
	}
	
	
	
	/// <summary>
	/// Shows the head start buttons that have stock and parks the rest at x 1000.
	/// </summary>
	public virtual void SetHeadStarts()
	{
		for (int i = 0; i < head_start_B.Length; i++)
		{
			if (Game_Controller_Script.OTUI[i] > 0)
			{
				head_start_B[i].renderer.enabled = true;
			}
			else
			{
				head_start_B[i].renderer.enabled = false;
				
				Vector3 position = head_start_B[i].localPosition;
				position.x = 1000;
				head_start_B[i].localPosition = position;
			}
		}
	}
	
	
	
	/// <summary>
	/// Within 900 units of the gate on x, the gate strip plays at 12 frames per second, frames 1 to
	/// 8. The build clip starts once the ball is within speed * 80 + 300, for example 620 at 4
	/// units per step.
	/// </summary>
	private void play_CP_anim ()
	{
		if (Rot_T.position.x >= CP_Anim_T.position.x - 900)
		{
			SetFrameInSpriteSheet_X(8, 1, (int)CP_anim_frame, CP_anim);
			
			CP_anim_frame += Time.fixedDeltaTime * 12;
			
			if (CP_anim_frame > 9f)
			CP_anim_frame = 1;
			
			if (CP_Anim_Playing == false)
			if (Rot_T.position.x >= (CP_Anim_T.position.x - CurrentForwardSpeed * 80 - 300))
			{
				CP_Anim_Playing = true;
				Gate_A.CrossFade("CP_build", 0.5f);
			}
		}
	}
	
	
	
	/// <summary>
	/// Advances one state per call. 1 plays the armor fall backwards. 2 shrinks the laser on a sine
	/// ease. 3 restores the character, or after a pit goes to 5. 5 and 6 lift the ball to y 10 and
	/// grant 6 s of god mode. 7 tracks the ground and drops onto it. 8 shrinks the laser again. 9
	/// waits for energy_full. 4 finishes the revival. 10 waits 40 s before reshowing the button.
	/// </summary>
	private void second_life_shashka ()
	{
		float cof = 2;
		
		if ( SecondLife_Status == 1)
		{
			SL_Activated = true;
			ball_armor.animation.Play("fall");
			ball_armor.animation["fall"].speed = -1f;
			
			if (ball_armor.animation["fall"].normalizedTime < 0.01f)
			{
				moveTime = Time.time;
				Curr_Lerp_ISin_Val = 0;
				SecondLife_Status = 2;
			}
		}
		else if (SecondLife_Status == 2)
		{
			
			// Sine ease: t = elapsed * 2, and the state ends past 1.54, just under pi / 2, where
			// sine is about 1. The state therefore takes about 0.77 s.
			Curr_Lerp_ISin_Val = (Time.time - moveTime) * cof;
			Curr_Lerp_Val = Mathf.Sin(Curr_Lerp_ISin_Val);
			
			Vector3 scaleY = Mesh_T.Find("Death_laser").localScale;
			scaleY.y = Mathf.Lerp(15f, 3f, Curr_Lerp_Val);
			Mesh_T.Find("Death_laser").localScale = scaleY;

		
			Vector3 scaleX = Mesh_T.Find("Death_laser").localScale;
			scaleX.x = Mesh_T.Find("Death_laser").localScale.y;
			Mesh_T.Find("Death_laser").localScale = scaleX;

			
			Vector3 position = Mesh_T.Find("Death_laser").localPosition;
			position.y = Mathf.Lerp(Mesh_T.Find("Death_laser").localPosition.y, 4f, Curr_Lerp_Val);
			Mesh_T.Find("Death_laser").localPosition = position;

			
			
			
			if (Curr_Lerp_ISin_Val > 1.54f)
			{
				SecondLife_Status = 3;
				Curr_Lerp_ISin_Val = 0;
				
				Mesh_T.Find("Death_laser").localScale = new Vector3(5, 6, 0);
				Mesh_T.Find("Death_laser/Death_laser_child").renderer.enabled = false;
				
				moveTime = Time.time;
			}
		}
		else if (SecondLife_Status == 3)
		{
			// After a pit the ball must be lifted out first, so the pit fall is cancelled and
			// states 5 to 9 run.
			if (InGame_Script.PitFallingStart == true)
			{
				SecondLife_Status = 5;
				
				InGame_Script.PitFallingStart = false;
			
				moveTime = God_StartTime;
				
				Curr_Lerp_ISin_Val = 0;
				
				Vector3 armorPosition = ball_armor.localPosition;
				armorPosition.y = -1f;
				ball_armor.localPosition = armorPosition;

			}
			else
			{
			
				Vector3 murphyPosition = Mesh_T.Find("Murphy_01").transform.localPosition;
				murphyPosition.y = -1f;
				Mesh_T.Find("Murphy_01").transform.localPosition = murphyPosition;

			
				Vector3 armorPosition = ball_armor.localPosition;
				armorPosition.y = 1000;
				ball_armor.localPosition = armorPosition;
				
				Vector3 wingsPosition = Mesh_T.Find("wings_anim").transform.localPosition;
				wingsPosition.y = 0.8f;
				Mesh_T.Find("wings_anim").transform.localPosition = wingsPosition;

			
				Character_A.CrossFade("run", 0.5f);
				
				SecondLife_Status = 4;
			}
		}
		else if (SecondLife_Status == 4)
		{
			
			// State 4 reports the revival, refills energy, leaves one life and re-arms the death
			// sequence flags. It also restores HUD and controls and clears died, so the coin
			// splash can run again.
			if (InGame_Script.LoadedFromMenu)
			{
				if (SW_Activated == false)	Ach_Script_H.Ach_SpecialCase(2);
				else Ach_Script_H.Ach_SpecialCase(4);
			}
			
			Energy_Main_Script.CurrentEnergy = 100f;
			Energy_Main_Script.Lives = 1;
			
			onceOnDeath = true;
			onceOnStop = true;
			
			Vector3 hudPosition = HUD_Group_T.localPosition;
			hudPosition.z = 0;
			HUD_Group_T.localPosition = hudPosition;

			
			Vector3 healthBarPosition = HUD_HealthBar.localPosition;
			healthBarPosition.z = 5;
			HUD_HealthBar.localPosition = healthBarPosition;

			
			ControlsDisabled = false;
			
			Vector3 visualPosition = Nito_Secondlife_Visual_T.localPosition;
			visualPosition.y = 1000f;
			Nito_Secondlife_Visual_T.localPosition = visualPosition;

			
			
			// A plain extra-life revival restarts the 40 s button timer. A Second Wind revival
			// only clears SW_Activated.
			if (SW_Activated == false) SL_OTUI_Time = Time.time;
			else SW_Activated = false;
			
			SL_Activated = false;
			died = false;
			
		
			if (Game_Controller_Script.OTUI[3] > 0)
			SecondLife_Status = 10;
			else
			SecondLife_Status = 0;
			
		}
		else if (SecondLife_Status == 5)
		{
			SecondLife_Status = 6;
			
			Curr_Lerp_ISin_Val = 0;
			moveTime = Time.time;
			nito_y = Ball_T.position.y;
			
			InGame_Script.PitFallingStart = false;
			
			Vector3 murphyPosition = Mesh_T.Find("Murphy_01").transform.localPosition;
			murphyPosition.y = 1000;
			Mesh_T.Find("Murphy_01").transform.localPosition = murphyPosition;

		}
		else if (SecondLife_Status == 6)
		{
			// Here cof is 1, so the rise to y 10 takes about 1.54 s before the 6 s god mode
			// begins.
			cof = 1;
			
			Curr_Lerp_ISin_Val = (Time.time - moveTime) * cof;
			Curr_Lerp_Val = Mathf.Sin(Curr_Lerp_ISin_Val);
			
			Energy_Main_Script.CurrentEnergy = 100f;
			
			
			Vector3 position = transform.position;
			position.y = Mathf.Lerp(nito_y, 10f, Curr_Lerp_Val);
			transform.position = position;

			
			if (Curr_Lerp_ISin_Val > 1.54f)
			{
				Powerups_Main_Script_H.Activate_God_Mode(true);
				God_OnTime  = 6;
				God_StartTime = Time.time;
				
				Curr_Lerp_ISin_Val = 0;
				moveTime = Time.time;
				nito_y = 10;
				
				Groundhit = false;
				
				SecondLife_Status = 7;
			}
		}
		else if (SecondLife_Status == 7)
		{
			// The descent waits for god mode and a ground hit. Until then, each step probes from
			// 30 above to 200 below the position Calculate_Horizontal_Pos gives for the current
			// input, and stores 0.6 above the hit as ContactPointY.
			if (InGame_Script.GodMode == true && Groundhit == true)
			{
				cof = 1;
				
				Curr_Lerp_ISin_Val = (Time.time - moveTime) * cof;
				Curr_Lerp_Val = Mathf.Sin(Curr_Lerp_ISin_Val);
			
				Energy_Main_Script.CurrentEnergy = 100f;
			
			
				Vector3 position = transform.position;
				position.y = Mathf.Lerp(nito_y, ContactPointY, Curr_Lerp_Val);
				transform.position = position;


			
				if (Curr_Lerp_ISin_Val > 1.54f)
				{
					Curr_Lerp_ISin_Val = 0;
					moveTime = Time.time;
					
					Mesh_T.Find("Death_laser/Death_laser_child").renderer.enabled = true;
					Mesh_T.Find("Death_laser").localScale = new Vector3(15, 15, 0);
					
					Vector3 laserPosition = Mesh_T.Find("Death_laser").localPosition;
					laserPosition.y = 300;
					Mesh_T.Find("Death_laser").localPosition = laserPosition;

					
					streak_count = 0;
					run_increment = 0;
					DashFlag = false;
					boost = false;
					
					SecondLife_Status = 8;
				}
			}
			else
			{
				float LR_Input = 0;
				
				LR_Input = GetLeftRight_Input();
				
				Vector3 Desired_Horinzontal_Pos = Calculate_Horizontal_Pos(LR_Input);
				
				RaycastHit h_info;
				Vector3 end_point = Desired_Horinzontal_Pos + new Vector3(0, -200, 0);
				const int layerMask = 512;
				
				Groundhit = Physics.Linecast(Desired_Horinzontal_Pos + new Vector3(0, 30, 0), end_point, out h_info, layerMask);
				
				if (Groundhit)
					ContactPointY = h_info.point.y + 0.6f;
			}
		}
		else if (SecondLife_Status == 8)
		{
			// cof is back at its default of 2, so this laser shrink takes about 0.77 s. At the end
			// the ball is set on the ground and the character restored.
			Curr_Lerp_ISin_Val = (Time.time - moveTime) * cof;
			Curr_Lerp_Val = Mathf.Sin(Curr_Lerp_ISin_Val);
			
			Vector3 scaleY = Mesh_T.Find("Death_laser").localScale;
			scaleY.y = Mathf.Lerp(15f, 3f, Curr_Lerp_Val);
			Mesh_T.Find("Death_laser").localScale = scaleY;

		
			Vector3 scaleX = Mesh_T.Find("Death_laser").localScale;
			scaleX.x = Mesh_T.Find("Death_laser").localScale.y;
			Mesh_T.Find("Death_laser").localScale = scaleX;

		
			Vector3 position = Mesh_T.Find("Death_laser").localPosition;
			position.y = Mathf.Lerp(Mesh_T.Find("Death_laser").localPosition.y, 4f, Curr_Lerp_Val);
			Mesh_T.Find("Death_laser").localPosition = position;

			
			
			
			if (Curr_Lerp_ISin_Val > 1.54f)
			{
				Vector3 ballPosition = transform.position;
				ballPosition.y = ContactPointY;
				transform.position = ballPosition;

				
				Vector3 murphyPosition = Mesh_T.Find("Murphy_01").transform.localPosition;
				murphyPosition.y = -1f;
				Mesh_T.Find("Murphy_01").transform.localPosition = murphyPosition;

				
				Vector3 armorPosition = ball_armor.localPosition;
				armorPosition.y = 1000;
				ball_armor.localPosition = armorPosition;

				
				Mesh_T.Find("Death_laser").localScale = new Vector3(5, 6, 0);
				Mesh_T.Find("Death_laser/Death_laser_child").renderer.enabled = false;
				
				
				Vector3 laserPosition = Mesh_T.Find("Death_laser").localPosition;
				laserPosition.y = 10;
				Mesh_T.Find("Death_laser").localPosition = laserPosition;

				
				SecondLife_Status = 9;
				
				Character_A.CrossFade("energy_full", 0.5f);
				Character_A.CrossFadeQueued("idle", 0.5f);
			}
		}
		else if (SecondLife_Status == 9)
		{
			// When energy_full ends, running resumes and state 4 finishes the revival.
			if (Character_A.IsPlaying("energy_full") == false)
			{
				Character_A.CrossFade("run", 0.5f);
				SecondLife_Status = 4;
			}
		}
		else if (SecondLife_Status == 10 && Time.time - SL_OTUI_Time >= 40)
		{
			// 40 s after SL_OTUI_Time, the extra-life button reappears if stock remains.
			if (Game_Controller_Script.OTUI[3] > 0)
			left_Button_T.renderer.enabled = true;
			
			SecondLife_Status = 0;
		}
	}
	
	
	
	/// <summary>
	/// Opens the Second Wind offer on the last life, but only when no offer is running or finished.
	/// </summary>
	public virtual void Set_SW_Status()
	{
		if (Second_Wind_Status == 0 && Energy_Main_Script.Lives == 1)
		Second_Wind_Status = 1;
	}
	
	/// <summary>
	/// Uses may not exceed CurrentOrbLevels[3], and the price doubles with each use: 1, 2, then 4
	/// hearts. With 2 uses made and a level of 3, the price is 4 and a fourth use is refused. When
	/// the price is affordable, it is written into the dialog.
	/// </summary>
	private bool CheckPriceForSecondWind()
	{
		print("Second_Wind_Used = " + Second_Wind_Used);
		
		if (Second_Wind_Used + 1 > InGame_Script.CurrentOrbLevels[3]) return false;
		
		Req_Heart_Price = (int)Mathf.Pow(2, Second_Wind_Used);
		
		print("Req_Heart_Price = " + Req_Heart_Price);
		print("Game_Controller_Script.HeartsLeft = " + Game_Controller_Script.HeartsLeft);
		
		if (Game_Controller_Script.HeartsLeft >= Req_Heart_Price)
		{
			(HUD_SecondWind_T.Find("SW_GroupToDisappear/SW_Hearts_Req_Group/SW_Hearts_Req").GetComponent(typeof(TextMesh)) as TextMesh).text = string.Empty + Req_Heart_Price;
			return true;
		}
		else
		return false;
	}
	
	/// <summary>
	/// State 1 resets the dialog and opens it if affordable. State 2 runs the 4.5 s bar. State 10
	/// spends hearts and sets Lives to 2, so Death_Shashka hands over to revival. States 11 to 13
	/// crack and break the stone. Skipping (100) or timing out closes the offer without reviving.
	/// </summary>
	private void Second_Wind_Shashka()
	{
		if (Second_Wind_Status == 1)
		{
			Vector3 animPosition = Second_Wind_Anim.transform.localPosition;
			animPosition.x = 0;
			Second_Wind_Anim.transform.localPosition = animPosition;

			
			Vector3 groupPosition = HUD_SecondWind_T.Find("SW_GroupToDisappear").localPosition;
			groupPosition.y = 0;
			HUD_SecondWind_T.Find("SW_GroupToDisappear").localPosition = groupPosition;

			
			Vector3 savedPosition = HUD_SecondWind_T.Find("SW_Saved_Group").localPosition;
			savedPosition.y = 1000f;
			HUD_SecondWind_T.Find("SW_Saved_Group").localPosition = savedPosition;

			
			Vector3 barScale = SW_Bar_Group_T.localScale;
			barScale.x = 1f;
			SW_Bar_Group_T.localScale = barScale;

				
			Second_Wind_Anim.Rewind("destroy");
			Second_Wind_Anim.Play("idle");
			
			for (int i = 0; i < 12; i++)
			HUD_SecondWind_T.Find("Second_Wind/Object01_Part_" + (i + 1)).renderer.material = Second_Wind_normal_Mat;
			
			
			// If the price is unaffordable or no uses remain, status 1000 closes the offer at
			// once, and Death_Shashka's last-life path then ends the run.
			if (CheckPriceForSecondWind())
			{
				Object.Instantiate(Current_Hearts_Group);
				
				if (Req_Heart_Price == 1)
				{
					(HUD_SecondWind_T.Find("SW_GroupToDisappear/SW_Banner").GetComponent(typeof(TextMesh)) as TextMesh).text = "Feed          heart\n\nto the magic stone\nby clicking on it to revive Nito";
					
					Vector3 bannerPosition = HUD_SecondWind_T.Find("SW_GroupToDisappear/SW_Banner").localPosition;
					bannerPosition.x = 4f;
					HUD_SecondWind_T.Find("SW_GroupToDisappear/SW_Banner").localPosition = bannerPosition;

				}
				else
				{
					(HUD_SecondWind_T.Find("SW_GroupToDisappear/SW_Banner").GetComponent(typeof(TextMesh)) as TextMesh).text = "Feed          hearts\u0010\n\nto the magic stone\nby clicking on it to revive Nito";
					
					Vector3 bannerPosition = HUD_SecondWind_T.Find("SW_GroupToDisappear/SW_Banner").localPosition;
					bannerPosition.x = 5.6f;
					HUD_SecondWind_T.Find("SW_GroupToDisappear/SW_Banner").localPosition = bannerPosition;

				}
				
				Second_Wind_Showing = true;
				
				Vector3 position = HUD_SecondWind_T.localPosition;
				position.y = 0;
				HUD_SecondWind_T.localPosition = position;

				
				Second_Wind_Time = Time.time;
				Second_Wind_Status = 2;
			}
			else
			Second_Wind_Status = 1000;
		}
		else if (Second_Wind_Status == 2)
		{
			Vector3 barScale = SW_Bar_Group_T.localScale;
			// Bar scale runs from 1 down to 0 over 4.5 s; at 2.25 s it is 0.5.
			barScale.x = 1f - (Time.time - Second_Wind_Time) / Second_Wind_Bar_Total_Time;
			SW_Bar_Group_T.localScale = barScale;

			
			if (Time.time - Second_Wind_Time > Second_Wind_Bar_Total_Time)
			{
				Second_Wind_Showing = false;
				
				Vector3 position = HUD_SecondWind_T.localPosition;
				position.y = -500f;
				HUD_SecondWind_T.localPosition = position;

				
				Current_Hearts_Script.DestroyIt = true;
				
				Second_Wind_Status = 1000;
			}
		}
		else if (Second_Wind_Status == 10)
		{
			Energy_Main_Script.Lives = 2;
			
			SW_Activated = true;
			
			SL_tick = Time.time;
			
			Second_Wind_Used ++;
			
			SW_Mat_Counter = 0;
			
			Second_Wind_Time = Time.time;
			
			Vector3 groupPosition = HUD_SecondWind_T.Find("SW_GroupToDisappear").localPosition;
			groupPosition.y = 1000f;
			HUD_SecondWind_T.Find("SW_GroupToDisappear").localPosition = groupPosition;

			
			Vector3 savedPosition = HUD_SecondWind_T.Find("SW_Saved_Group").localPosition;
			savedPosition.y = 0;
			HUD_SecondWind_T.Find("SW_Saved_Group").localPosition = savedPosition;

			
			// Hearts are subtracted, and the result is floored at 0.
			Game_Controller_Script.HeartsUpdate = Game_Controller_Script.HeartsUpdate - Req_Heart_Price;
			
			if (Game_Controller_Script.HeartsUpdate <= 0)
			Game_Controller_Script.HeartsUpdate = 0;
			
			Current_Hearts_Script.ChangeIt = true;
			
			Second_Wind_Status = 11;
		}
		else if (Second_Wind_Status == 11)
		{
			// One crack material is applied per step. When the counter reaches 11, the destroy
			// clip plays at double speed, followed by afterdestroy.
			HUD_SecondWind_T.Find("Second_Wind/Object01_Part_" + (SW_Mat_Counter + 1)).renderer.material = Second_Wind_cracks_Mat;
			SW_Mat_Counter ++;
			
			if (SW_Mat_Counter == 11)
			{
				Second_Wind_Anim.Play("destroy");
				
				Second_Wind_Anim["destroy"].speed = 2f;
				Second_Wind_Anim.PlayQueued("afterdestroy");
				
				Second_Wind_Status = 12;
			}
		}
		else if (Second_Wind_Status == 12)
		{
			// Once afterdestroy starts, the stone is moved off and a 1.5 s hold begins before the
			// dialog closes.
			if (Second_Wind_Anim.IsPlaying("afterdestroy"))
			{
				Vector3 position = Second_Wind_Anim.transform.localPosition;
				position.x = 1000f;
				Second_Wind_Anim.transform.localPosition = position;

				
				Second_Wind_Time = Time.time;
				
				Second_Wind_Status = 13;
			}
		}
		else if (Second_Wind_Status == 13)
		{
			if (Time.time - Second_Wind_Time > 1.5f)
			{
				Second_Wind_Showing = false;
				
				Vector3 position = HUD_SecondWind_T.localPosition;
				position.y = -500f;
				HUD_SecondWind_T.localPosition = position;

				
				Second_Wind_Status = 1000;
			}
		}
		else if (Second_Wind_Status == 100)
		{
			Second_Wind_Showing = false;
			
			Vector3 position = HUD_SecondWind_T.localPosition;
			position.y = -500f;
			HUD_SecondWind_T.localPosition = position;

			
			Current_Hearts_Script.DestroyIt = true;
				
			Second_Wind_Status = 1000;
		}
	}
	
	
	
	/// <summary>
	/// Advances one state per call from Orb_Collection_Update. 1 shows the blast plane and turns
	/// the destroyer power on. 2 grows and moves the plane on a sine ease with t = elapsed * 4,
	/// ending past 1.54, about 0.385 s. 3 hides it, turns the destroyer off and restores the
	/// plane's start pose.
	/// </summary>
	public virtual void BoostBlast()
	{
		float bst_speed = 0.5f;
		
		if (blast_State == 1)
		{
			blastTime = Time.time;
			
			Lerp_ISin_Val = 0;
			blast_State = 2;
			
			Powerups_Main_Script_H.Activate_Destroyer(true);
			
			blastPlane.renderer.enabled = true;
		}
		else if (blast_State == 2)
		{
			Lerp_ISin_Val = (Time.time - blastTime) * 4;
			Lerp_Val = Mathf.Sin(Lerp_ISin_Val);
			
			blastPlane.localPosition = Vector3.Lerp(new Vector3(1.15f, 4.15f, 0), new Vector3(-10.5f, 8.25f, 0), Lerp_Val);
			blastPlane.localScale = Vector3.Lerp(new Vector3(bst_speed, bst_speed, 1), new Vector3(3, 3, 1), Lerp_Val);
			
			
			if (Lerp_ISin_Val > 1.54f)
			blast_State = 3;
		}
		else if (blast_State == 3)
		{
			blastPlane.renderer.enabled = false;
			Powerups_Main_Script_H.Activate_Destroyer(false);
			
			blastPlane.localPosition = new Vector3(1.15f, 4.15f, 0);
			blastPlane.localScale = new Vector3(bst_speed, bst_speed, 1);
			
			blast_State = 0;
		}
	}
}
