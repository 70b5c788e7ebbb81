/*
 * Runs a scripted in-game tutorial as a numbered stage machine, kept in the static Tut_Stage and
 * advanced once per frame by Update. Most stages wait until Controller_Script.CurrentDistance
 * passes a threshold. Some then freeze play by dropping InGameTimeScale to MinimumTimeScale and
 * wait for a click; others check a static flag set outside this class (jump done, collision,
 * boost). A failed task starts the Restart_Stage fade: RestartCurrentTask, then ResetCharacterPos
 * at full black, then a step back one stage. HUD pieces are hidden by moving them to a coordinate
 * of 10000 and shown by moving them back.
 */
using System;
using UnityEngine;

[Serializable]
public class Tut_Script : MonoBehaviour
{
	/// <summary>
	/// Current tutorial step. Stage 1000 and stage 201 match no branch in Update, so they leave the
	/// machine idle. Nothing in this class assigns 200.
	/// </summary>
	[NonSerialized]
	public static int Tut_Stage;
	/// <summary>
	/// Serves two roles. Stages 11 and 17 read true as "place the pooled objects now" and then
	/// clear it. Stage 12 reads true as a collision that fails the task. Start, stage 10, stage 16
	/// and RestartCurrentTask set it back to true.
	/// </summary>
	[NonSerialized]
	public static bool CollidedWithObstacles = true;
	/// <summary>
	/// General stage timer. It drives the hand and arrow oscillations and the timed message stages
	/// 25 to 27 and 100. Stages reset it when they hand over.
	/// </summary>
	private float ST;
	private TextMesh Tut_Text_TM;
	private TextMesh Tut_TTC_Text_TM;
	private Transform Tut_Text_Group_T;
	private Transform Tut_Text_BG_Group_T;
	private Transform TIR;
	private Transform Black_BG_T;
	private Material Black_BG_Mat;
	private Transform E_Arrow_T;
	/// <summary>
	/// Stage 3 passes once the gap between these two values exceeds 30. Both are zeroed on entering
	/// stage 3, so only the tilting done after that point counts.
	/// </summary>
	[NonSerialized]
	public static float Max_Right_Tilting;
	[NonSerialized]
	public static float Max_Left_Tilting;
	/// <summary>
	/// Cleared on entering stage 9; stage 9 passes as soon as it reads true.
	/// </summary>
	[NonSerialized]
	public static bool JumpDone;
	/// <summary>
	/// While true during stage 15, frames are added to BoostTime.
	/// </summary>
	[NonSerialized]
	public static bool BoostOn;
	/// <summary>
	/// Stage 15 needs more than 0.8 of this accumulated boosting time once the distance limit is
	/// reached, or the task restarts.
	/// </summary>
	private float BoostTime;
	private CheckPoints_Main_Script CheckPoints_Main_Script_H;
	private Game_Controller_Script Game_Controller_Script_H;
	private Missions_Script Missions_Script_H;
	private Controller_Script Controller_Script_H;
	public GameObject Disc_PF;
	private Transform[] Disc_Handles;
	public GameObject Coin_PF;
	private Transform[] Coins_Handles;
	/// <summary>
	/// Base path distance for the pooled discs (1000) and coins (800). Stage 12 also uses it to
	/// decide when the player has cleared the discs.
	/// </summary>
	private float Distance_Before_Obstacles;
	/// <summary>
	/// Restart fade phase. 0 means no restart and the stage machine runs. 1 fades the black overlay
	/// in, 2 fades it out, and 3 holds "TRY AGAIN!!!" before stepping the stage back.
	/// </summary>
	private int Restart_Stage;
	/// <summary>
	/// Timer for the current restart phase, reset to 0 at each phase change.
	/// </summary>
	private float RST;
	/// <summary>
	/// Overlay alpha computed each restart frame from RST.
	/// </summary>
	private float BBMA;
	/// <summary>
	/// Subtracted from every respawn distance in ResetCharacterPos. Start and stage 1 set it to 0.
	/// </summary>
	[NonSerialized]
	public static float TotalPathLengths;
	/// <summary>
	/// Time scale used to freeze play behind a prompt. The touch check compares against this same
	/// field with exact equality, which holds because prompts assign this exact value.
	/// </summary>
	private float MinimumTimeScale;
	/// <summary>
	/// True while exactly one touch sits on the right half of the screen during a frozen prompt.
	/// </summary>
	[NonSerialized]
	public static bool TutMouseDown;
	public GameObject Tut_NiceWork_Group_H;
	
	public Tut_Script()
	{
		// 0.0005 makes a frozen prompt run at one two-thousandth of normal speed.
		this.MinimumTimeScale = 0.0005f;
	}
	
	/// <summary>
	/// Resets every static first because static fields keep their values across scene reloads; a
	/// previous run could otherwise leave, say, Tut_Stage at 27.
	/// </summary>
	public virtual void Start()
	{
		Tut_Script.TutMouseDown = false;
		Tut_Script.Tut_Stage = 0;
		Tut_Script.TotalPathLengths = 0f;
		Tut_Script.Max_Right_Tilting = 0f;
		Tut_Script.Max_Left_Tilting = 0f;
		Tut_Script.JumpDone = false;
		Tut_Script.BoostOn = false;
		Tut_Script.CollidedWithObstacles = true;
		// Without tutorial mode, the HUD group is moved away and destroyed and the script is
		// disabled. The early return skips every reference lookup below, and no later Update runs.
		if (InGame_Script.Tut_Mode)
		{
			Tut_Stage = 1;
			if (InGame_Script.Story_Mode)
			{
				((Behaviour)GameObject.Find("HUD_Main_Group/Tut_Group/Tut_Skip_Button").GetComponent(typeof(Tut_Skip_Button))).enabled = false;
				Vector3 skipButtonPos = GameObject.Find("HUD_Main_Group/Tut_Group/Tut_Skip_Button").transform.localPosition;
				skipButtonPos.y = 10000f;
				GameObject.Find("HUD_Main_Group/Tut_Group/Tut_Skip_Button").transform.localPosition = skipButtonPos;
				// In story mode on mission 3 the tutorial starts at stage 100. That stage waits 3
				// seconds and then jumps straight to the boost lesson at stage 14.
				if (Missions_Script.CurrentMission_CW == 3)
				{
					this.ST = 0f;
					Tut_Stage = 100;
				}
			}
		}
		else
		{
			Vector3 tutGroupPos = GameObject.Find("HUD_Main_Group/Tut_Group").transform.localPosition;
			tutGroupPos.x = 10000f;
			GameObject.Find("HUD_Main_Group/Tut_Group").transform.localPosition = tutGroupPos;
			this.enabled = false;
			UnityEngine.Object.Destroy(GameObject.Find("HUD_Main_Group/Tut_Group"));
			return;
		}
		// The skip button starts hidden in both modes. Outside story mode, stage 2 moves it back
		// on-screen at y 60.
		Vector3 hiddenSkipButtonPos = GameObject.Find("HUD_Main_Group/Tut_Group/Tut_Skip_Button").transform.localPosition;
		hiddenSkipButtonPos.y = 10000f;
		GameObject.Find("HUD_Main_Group/Tut_Group/Tut_Skip_Button").transform.localPosition = hiddenSkipButtonPos;
		this.CheckPoints_Main_Script_H = (CheckPoints_Main_Script)GameObject.Find("Ball").GetComponent(typeof(CheckPoints_Main_Script));
		this.Controller_Script_H = (Controller_Script)GameObject.Find("Ball").GetComponent(typeof(Controller_Script));
		if (InGame_Script.LoadedFromMenu)
		{
			this.Game_Controller_Script_H = (Game_Controller_Script)GameObject.Find("Controller").GetComponent(typeof(Game_Controller_Script));
		}
		// Missions_Script_H stays null without that component. It is only dereferenced in
		// story-mode mission-complete branches.
		if ((Missions_Script)GameObject.Find("Ball").GetComponent(typeof(Missions_Script)) != null)
		{
			this.Missions_Script_H = (Missions_Script)GameObject.Find("Ball").GetComponent(typeof(Missions_Script));
		}
		this.Tut_Text_Group_T = GameObject.Find("HUD_Main_Group/Tut_Group/Tut_Text_Group").transform;
		this.Tut_Text_BG_Group_T = this.Tut_Text_Group_T.Find("Tut_Text_BG_Group");
		this.Tut_Text_TM = (TextMesh)this.Tut_Text_Group_T.Find("Tut_Text").GetComponent(typeof(TextMesh));
		this.Tut_TTC_Text_TM = (TextMesh)this.Tut_Text_Group_T.Find("Tut_TTC_Text").GetComponent(typeof(TextMesh));
		// Clears and parks the text group at y 1000 before the first stage shows anything.
		this.Tut_DisplayText(string.Empty, 0f, false);
		this.TIR = GameObject.Find("HUD_Main_Group/Tut_Group/Tut_MouseHand").transform;
		this.Black_BG_T = GameObject.Find("HUD_Main_Group/Tut_Group/Tut_Black_BG").transform;
		this.E_Arrow_T = GameObject.Find("HUD_Main_Group/Tut_Group/Tut_Energy_Arrow").transform;
		this.Black_BG_Mat = this.Black_BG_T.renderer.material;
		Vector3 handPos = this.TIR.localPosition;
		handPos.x = 10000f;
		this.TIR.localPosition = handPos;
		Vector3 leftArrowPos = GameObject.Find("HUD_Main_Group/Tut_Group/Tut_Mouse_Arrow_L").transform.localPosition;
		leftArrowPos.x = 10000f;
		GameObject.Find("HUD_Main_Group/Tut_Group/Tut_Mouse_Arrow_L").transform.localPosition = leftArrowPos;
		Vector3 rightArrowPos = GameObject.Find("HUD_Main_Group/Tut_Group/Tut_Mouse_Arrow_R").transform.localPosition;
		rightArrowPos.x = 10000f;
		GameObject.Find("HUD_Main_Group/Tut_Group/Tut_Mouse_Arrow_R").transform.localPosition = rightArrowPos;
		Vector3 blackBgPos = this.Black_BG_T.localPosition;
		blackBgPos.x = 10000f;
		this.Black_BG_T.localPosition = blackBgPos;
		Vector3 energyArrowPos = this.E_Arrow_T.localPosition;
		energyArrowPos.x = 10000f;
		this.E_Arrow_T.localPosition = energyArrowPos;
		// Every tutorial prop above has been parked off-screen, so revealing the group itself
		// shows nothing yet.
		Vector3 shownTutGroupPos = GameObject.Find("HUD_Main_Group/Tut_Group").transform.localPosition;
		shownTutGroupPos.x = 0f;
		GameObject.Find("HUD_Main_Group/Tut_Group").transform.localPosition = shownTutGroupPos;
		// Pools three disc and forty coin instances at the origin. Stages 11 and 17 place them on
		// the path, and stages 12 and 21 destroy them.
		this.Disc_Handles = new Transform[3];
		int i = 0;
		for (; i < this.Disc_Handles.Length; i++)
		{
			this.Disc_Handles[i] = ((GameObject)UnityEngine.Object.Instantiate(this.Disc_PF, new Vector3(0f, 0f, 0f), default(Quaternion))).transform;
		}
		this.Coins_Handles = new Transform[40];
		int j = 0;
		for (; j < 40; j++)
		{
			this.Coins_Handles[j] = ((GameObject)UnityEngine.Object.Instantiate(this.Coin_PF, new Vector3(0f, 0f, 0f), default(Quaternion))).transform;
		}
	}
	
	public virtual void Update()
	{
		if (!InGame_Script.GamePaused)
		{
			// The flag rises only for a single touch right of centre while a prompt is frozen. Any
			// touch count other than one clears it; a single left-half touch leaves it unchanged.
			if (Input.touchCount == 1)
			{
				if (!(Input.GetTouch(0).position.x <= Screen.width / 2f) && InGame_Script.InGameTimeScale == this.MinimumTimeScale)
				{
					Tut_Script.TutMouseDown = true;
				}
			}
			else
			{
				Tut_Script.TutMouseDown = false;
			}
			// While a restart fade runs, the stage machine below is skipped entirely, so no stage
			// can advance mid-fade.
			if (this.Restart_Stage > 0)
			{
				if (this.Restart_Stage == 1)
				{
					// Alpha follows sin(RST) with RST growing 5 per second. It reaches full black
					// once RST passes pi/2, after about 0.31 seconds.
					this.RST += Time.deltaTime * 5f;
					this.BBMA = Mathf.Sin(this.RST);
					this.Black_BG_Mat.SetColor("_Color", new Color(0f, 0f, 0f, this.BBMA));
					if (this.RST > (float)Math.PI / 2f)
					{
						this.Restart_Stage = 2;
						this.RST = 0f;
						// The character is moved while the screen is fully black, so the jump back
						// along the path is hidden.
						this.ResetCharacterPos();
						this.Black_BG_Mat.SetColor("_Color", new Color(0f, 0f, 0f, 1f));
					}
				}
				else if (this.Restart_Stage == 2)
				{
					this.RST += Time.deltaTime * 5f;
					// Mirror of phase 1: alpha goes from 1 down to 0 over about 0.31 seconds, then
					// the overlay is parked and the retry message shown.
					this.BBMA = 1f - Mathf.Sin(this.RST);
					this.Black_BG_Mat.SetColor("_Color", new Color(0f, 0f, 0f, this.BBMA));
					if (this.RST > (float)Math.PI / 2f)
					{
						this.Restart_Stage = 3;
						this.RST = 0f;
						this.Black_BG_Mat.SetColor("_Color", new Color(0f, 0f, 0f, 0f));
						Vector3 blackBgPos = this.Black_BG_T.localPosition;
						blackBgPos.x = 10000f;
						this.Black_BG_T.localPosition = blackBgPos;
						this.Tut_DisplayText("TRY AGAIN!!!", 20f, false);
					}
				}
				else if (this.Restart_Stage == 3)
				{
					// Phase 3 holds the message for 1.2 seconds of unscaled time.
					this.RST += Time.deltaTime;
					if (this.RST > 1.2f)
					{
						this.Restart_Stage = 0;
						this.RST = 0f;
						this.ST = 0f;
						this.Tut_DisplayText(string.Empty, 0f, false);
						// Stepping back one stage replays that task's setup. For example, a failed
						// stage 12 returns to 11 with CollidedWithObstacles true, so the discs are
						// placed again and the prompt repeats. Stage 200 is left as it is.
						if (Tut_Stage != 200)
						{
							Tut_Stage--;
						}
					}
				}
			}
			else
			{
				// Loop index for the coin pool in stages 17 and 21.
				int coinIndex = 0;
				if (Tut_Stage == 1)
				{
					Tut_Script.TotalPathLengths = 0f;
					if (!InGame_Script.Story_Mode)
					{
						this.Tut_DisplayText("Welcome Nito\nI will guide you how to traverse\nthrough this realm", 60f, false);
					}
					else
					{
						this.Tut_DisplayText(string.Empty, 0f, false);
					}
					// Passing 500 distance ends the welcome and shows the strafe hint: the hand at
					// centre and the mouse arrows at plus or minus 60.
					if (!(Controller_Script.CurrentDistance <= 500))
					{
						Tut_Stage = 2;
						this.Tut_DisplayText(string.Empty, 0f, false);
						if (!InGame_Script.Story_Mode)
						{
							Vector3 skipButtonPos = GameObject.Find("HUD_Main_Group/Tut_Group/Tut_Skip_Button").transform.localPosition;
							skipButtonPos.y = 60f;
							GameObject.Find("HUD_Main_Group/Tut_Group/Tut_Skip_Button").transform.localPosition = skipButtonPos;
						}
						Vector3 handPos = this.TIR.localPosition;
						handPos.x = 0f;
						this.TIR.localPosition = handPos;
						Vector3 leftArrowPos = GameObject.Find("HUD_Main_Group/Tut_Group/Tut_Mouse_Arrow_L").transform.localPosition;
						leftArrowPos.x = -60f;
						GameObject.Find("HUD_Main_Group/Tut_Group/Tut_Mouse_Arrow_L").transform.localPosition = leftArrowPos;
						Vector3 rightArrowPos = GameObject.Find("HUD_Main_Group/Tut_Group/Tut_Mouse_Arrow_R").transform.localPosition;
						rightArrowPos.x = 60f;
						GameObject.Find("HUD_Main_Group/Tut_Group/Tut_Mouse_Arrow_R").transform.localPosition = rightArrowPos;
						this.ST = 0f;
					}
				}
				else if (Tut_Stage == 2)
				{
					if (!(Controller_Script.CurrentDistance <= 500))
					{
						// With InGameTimeScale at 1 this adds plain deltaTime. At the 0.0005
						// minimum, each frame's deltaTime counts 2000 times over.
						this.ST += Time.deltaTime / InGame_Script.InGameTimeScale;
						InGame_Script.InGameTimeScale = this.MinimumTimeScale;
						this.Tut_DisplayText("Move the mouse left/right to Strafe on the path", 0f, true);
						Vector3 leftArrowPos = GameObject.Find("HUD_Main_Group/Tut_Group/Tut_Mouse_Arrow_L").transform.localPosition;
						leftArrowPos.x = -60f;
						GameObject.Find("HUD_Main_Group/Tut_Group/Tut_Mouse_Arrow_L").transform.localPosition = leftArrowPos;
						Vector3 rightArrowPos = GameObject.Find("HUD_Main_Group/Tut_Group/Tut_Mouse_Arrow_R").transform.localPosition;
						rightArrowPos.x = 60f;
						GameObject.Find("HUD_Main_Group/Tut_Group/Tut_Mouse_Arrow_R").transform.localPosition = rightArrowPos;
						Vector3 handPos = this.TIR.localPosition;
						// Swings the hand between -20 and +20 along x, one cycle per 2pi/3, about
						// 2.09 units of ST.
						handPos.x = 20f * Mathf.Sin(this.ST * 3f);
						this.TIR.localPosition = handPos;
						// A left click unfreezes play and starts stage 3 with both tilt extremes
						// reset.
						if (Input.GetMouseButtonDown(0))
						{
							InGame_Script.InGameTimeScale = 1f;
							this.Tut_DisplayText(string.Empty, 0f, false);
							Tut_Stage = 3;
							Tut_Script.Max_Right_Tilting = 0f;
							Tut_Script.Max_Left_Tilting = 0f;
							InGame_Script.InGameTimeScale = 1f;
						}
					}
				}
				else if (Tut_Stage == 3)
				{
					this.ST += Time.deltaTime / InGame_Script.InGameTimeScale;
					Vector3 handPos = this.TIR.localPosition;
					handPos.x = 20f * Mathf.Sin(this.ST * 3f);
					this.TIR.localPosition = handPos;
					// Success takes a gap above 30 between the right and left tilt maxima. Without
					// it, passing 2000 distance restarts the task, and the respawn sends the
					// player back to stage 2.
					if (!(Mathf.Abs(Tut_Script.Max_Right_Tilting - Tut_Script.Max_Left_Tilting) <= 30f))
					{
						Vector3 hiddenHandPos = this.TIR.localPosition;
						hiddenHandPos.x = 10000f;
						this.TIR.localPosition = hiddenHandPos;
						Vector3 leftArrowPos = GameObject.Find("HUD_Main_Group/Tut_Group/Tut_Mouse_Arrow_L").transform.localPosition;
						leftArrowPos.x = 10000f;
						GameObject.Find("HUD_Main_Group/Tut_Group/Tut_Mouse_Arrow_L").transform.localPosition = leftArrowPos;
						Vector3 rightArrowPos = GameObject.Find("HUD_Main_Group/Tut_Group/Tut_Mouse_Arrow_R").transform.localPosition;
						rightArrowPos.x = 10000f;
						GameObject.Find("HUD_Main_Group/Tut_Group/Tut_Mouse_Arrow_R").transform.localPosition = rightArrowPos;
						this.Instantiate_Tut_NiceWork_Group_H();
						Tut_Stage = 4;
					}
					else if (!(Controller_Script.CurrentDistance <= 2000))
					{
						// Failure at stage 3: ResetCharacterPos later moves the player to 20 on
						// the path.
						this.RestartCurrentTask();
					}
				}
				else if (Tut_Stage == 4)
				{
					if (!(Controller_Script.CurrentDistance <= 2000))
					{
						Tut_Stage = 5;
						// Stage 5 restarts ST so the energy arrow's bobbing begins from its
						// centre.
						this.ST = 0f;
					}
				}
				else if (Tut_Stage == 5)
				{
					this.ST += Time.deltaTime / InGame_Script.InGameTimeScale;
					Vector3 energyArrowPos = this.E_Arrow_T.localPosition;
					// The x offset +5·sin and y offset -5·sin move the arrow back and forth along
					// a diagonal around (50, 65).
					energyArrowPos.x = 50f + Mathf.Sin(this.ST * 7f) * 5f;
					this.E_Arrow_T.localPosition = energyArrowPos;
					energyArrowPos = this.E_Arrow_T.localPosition;
					energyArrowPos.y = 65f + Mathf.Sin(this.ST * 7f) * -5f;
					this.E_Arrow_T.localPosition = energyArrowPos;
					InGame_Script.InGameTimeScale = this.MinimumTimeScale;
					if (!InGame_Script.Story_Mode)
					{
						this.Tut_DisplayText("Remember to reach the checkpoints\nbefore the energy bar on top depletes.\nIt decreases with time and\nalso with each collisions", 45f, true);
					}
					else
					{
						this.Tut_DisplayText("Your armor can only take 3 hits,\nAfter that it's energy is depleted.", 40f, true);
					}
					// Stage 6 keeps the same message without "Click To Continue" until 3000
					// distance, then hides the arrow and restores its y to 65.
					if (Input.GetMouseButtonDown(0))
					{
						Tut_Stage = 6;
						InGame_Script.InGameTimeScale = 1f;
					}
				}
				else if (Tut_Stage == 6)
				{
					if (!InGame_Script.Story_Mode)
					{
						this.Tut_DisplayText("Remember to reach the checkpoints\nbefore the energy bar on top depletes.\nIt decreases with time and\nalso with each collisions", 45f, false);
					}
					else
					{
						this.Tut_DisplayText("Your armor can only take 3 hits,\nAfter that it's energy is depleted.", 40f, false);
					}
					this.ST += Time.deltaTime / InGame_Script.InGameTimeScale;
					Vector3 energyArrowPos = this.E_Arrow_T.localPosition;
					energyArrowPos.x = 50f + Mathf.Sin(this.ST * 7f) * 5f;
					this.E_Arrow_T.localPosition = energyArrowPos;
					energyArrowPos = this.E_Arrow_T.localPosition;
					energyArrowPos.y = 65f + Mathf.Sin(this.ST * 7f) * -5f;
					this.E_Arrow_T.localPosition = energyArrowPos;
					if (!(Controller_Script.CurrentDistance <= 3000))
					{
						energyArrowPos = this.E_Arrow_T.localPosition;
						energyArrowPos.x = 10000f;
						this.E_Arrow_T.localPosition = energyArrowPos;
						energyArrowPos = this.E_Arrow_T.localPosition;
						energyArrowPos.y = 65f;
						this.E_Arrow_T.localPosition = energyArrowPos;
						this.Tut_DisplayText(string.Empty, 0f, false);
						Tut_Stage = 7;
					}
				}
				else if (Tut_Stage == 7)
				{
					if (!(Controller_Script.CurrentDistance <= 3700))
					{
						Tut_Stage = 8;
						this.ST = 0f;
					}
				}
				else if (Tut_Stage == 8)
				{
					// Freezes play for the jump hint. On WebBuild the text leaves out the right
					// mouse button option.
					if (!(Controller_Script.CurrentDistance <= 3700))
					{
						InGame_Script.InGameTimeScale = this.MinimumTimeScale;
						if (InGame_Script.WebBuild)
						{
							this.Tut_DisplayText("Use 'X\x0010' key to jump", 35f, true);
						}
						else
						{
							this.Tut_DisplayText("Use 'X\x0010' key or right mouse button to jump", 35f, true);
						}
						if (Input.GetMouseButtonDown(0))
						{
							InGame_Script.InGameTimeScale = 1f;
							this.Tut_DisplayText(string.Empty, 0f, false);
							Tut_Stage = 9;
							Tut_Script.JumpDone = false;
						}
					}
				}
				else if (Tut_Stage == 9)
				{
					// A jump before 5000 distance passes. Otherwise the task restarts at path
					// distance 3100 and replays the stage 8 prompt.
					if (Tut_Script.JumpDone)
					{
						this.Instantiate_Tut_NiceWork_Group_H();
						Tut_Stage = 10;
					}
					else if (!(Controller_Script.CurrentDistance <= 5000))
					{
						this.RestartCurrentTask();
					}
				}
				else if (Tut_Stage == 10)
				{
					if (!(Controller_Script.CurrentDistance <= 6300))
					{
						Tut_Stage = 11;
						this.ST = 0f;
						// Setting the flag here makes stage 11 place the discs on its first frame.
						Tut_Script.CollidedWithObstacles = true;
					}
				}
				else if (Tut_Stage == 11)
				{
					if (Tut_Script.CollidedWithObstacles)
					{
						// Places the discs at path distances 1000, 1300 and 1600 with side offsets
						// 0, -12 and +12, so clearing them needs strafing or jumping.
						this.Distance_Before_Obstacles = 1000f;
						this.InstantiateByNumber(this.Disc_Handles[0], 0, this.Distance_Before_Obstacles, 0f);
						this.InstantiateByNumber(this.Disc_Handles[1], 0, this.Distance_Before_Obstacles + 300f, -12f);
						this.InstantiateByNumber(this.Disc_Handles[2], 0, this.Distance_Before_Obstacles + 600f, 12f);
						Tut_Script.CollidedWithObstacles = false;
					}
					if (!(Controller_Script.CurrentDistance <= 6300))
					{
						InGame_Script.InGameTimeScale = this.MinimumTimeScale;
						this.Tut_DisplayText("Dodge the Obstacles by Strafing or Jumping", 25f, true);
						if (Input.GetMouseButtonDown(0))
						{
							InGame_Script.InGameTimeScale = 1f;
							this.Tut_DisplayText(string.Empty, 0f, false);
							Tut_Stage = 12;
						}
					}
				}
				else if (Tut_Stage == 12)
				{
					if (Tut_Script.CollidedWithObstacles)
					{
						this.RestartCurrentTask();
					}
					else if (!(Controller_Script.CurrentDistanceOnPath <= this.Distance_Before_Obstacles + 650f))
					{
						// Passing 1650 on the path (1000 + 650, just beyond the last disc at 1600)
						// without a collision completes the task, and the discs are destroyed.
						Tut_Stage = 13;
						UnityEngine.Object.Destroy(this.Disc_Handles[0].gameObject);
						UnityEngine.Object.Destroy(this.Disc_Handles[1].gameObject);
						UnityEngine.Object.Destroy(this.Disc_Handles[2].gameObject);
					}
				}
				else if (Tut_Stage == 13)
				{
					// In story mode, only mission 1 ends here, at 10000 distance. Other story
					// missions stay in stage 13.
					if (InGame_Script.Story_Mode)
					{
						if (Missions_Script.CurrentMission_CW == 1)
						{
							if (!(Controller_Script.CurrentDistance <= 10000))
							{
								this.Missions_Script_H.MissionComplete();
								Tut_Stage = 1000;
							}
						}
					}
					else if (!(Controller_Script.CurrentDistance <= 8100))
					{
						Tut_Stage = 14;
						this.ST = 0f;
					}
				}
				else if (Tut_Stage == 14)
				{
					// The story-mode threshold of 700 exists because stage 100 enters here with
					// the character far earlier on the path.
					if (Controller_Script.CurrentDistance > 8100 || (InGame_Script.Story_Mode && !(Controller_Script.CurrentDistance <= 700)))
					{
						this.ST += Time.deltaTime / InGame_Script.InGameTimeScale;
						// Turns the arrow 135 degrees and bobs it around (-50, -20), along the
						// diagonal opposite stage 5's.
						this.E_Arrow_T.localEulerAngles = new Vector3(0f, 0f, 135f);
						Vector3 energyArrowPos = this.E_Arrow_T.localPosition;
						energyArrowPos.x = -50f + Mathf.Sin(this.ST * 7f) * 5f;
						this.E_Arrow_T.localPosition = energyArrowPos;
						energyArrowPos = this.E_Arrow_T.localPosition;
						energyArrowPos.y = -20f + Mathf.Sin(this.ST * 7f) * 5f;
						this.E_Arrow_T.localPosition = energyArrowPos;
						InGame_Script.InGameTimeScale = this.MinimumTimeScale;
						this.Tut_DisplayText("When the boost icon is active, click\nand hold the 'Z' key or left mouse button to boost", 40f, true);
						if (Input.GetMouseButtonDown(0))
						{
							InGame_Script.InGameTimeScale = 1f;
							this.Tut_DisplayText(string.Empty, 0f, false);
							this.BoostTime = 0f;
							Tut_Stage = 15;
						}
					}
				}
				else if (Tut_Stage == 15)
				{
					this.ST += Time.deltaTime / InGame_Script.InGameTimeScale;
					if (Tut_Script.BoostOn)
					{
						// Only boosting frames add time, with the same scale compensation as ST.
						this.BoostTime += Time.deltaTime / InGame_Script.InGameTimeScale;
					}
					Vector3 energyArrowPos = this.E_Arrow_T.localPosition;
					energyArrowPos.x = -50f + Mathf.Sin(this.ST * 7f) * 5f;
					this.E_Arrow_T.localPosition = energyArrowPos;
					energyArrowPos = this.E_Arrow_T.localPosition;
					energyArrowPos.y = -20f + Mathf.Sin(this.ST * 7f) * 5f;
					this.E_Arrow_T.localPosition = energyArrowPos;
					if (Controller_Script.CurrentDistance > 8800 || (InGame_Script.Story_Mode && !(Controller_Script.CurrentDistance <= 2000)))
					{
						// For example, boosting for 1.0 at the distance limit passes, while 0.5
						// sends the player back to stage 14 for another try.
						if (!(this.BoostTime <= 0.8f))
						{
							this.Instantiate_Tut_NiceWork_Group_H();
							Tut_Stage = 16;
							this.Tut_DisplayText(string.Empty, 0f, false);
							energyArrowPos = this.E_Arrow_T.localPosition;
							energyArrowPos.x = 10000f;
							this.E_Arrow_T.localPosition = energyArrowPos;
							this.ST = 0f;
						}
						else
						{
							this.RestartCurrentTask();
						}
					}
				}
				else if (Tut_Stage == 16)
				{
					if (Controller_Script.CurrentDistance > 9300 || (InGame_Script.Story_Mode && !(Controller_Script.CurrentDistance <= 3200)))
					{
						Tut_Stage = 17;
						Tut_Script.CollidedWithObstacles = true;
					}
				}
				else if (Tut_Stage == 17)
				{
					if (Tut_Script.CollidedWithObstacles)
					{
						// Coins are placed at 800 + group offset + index·35, with the global
						// index. Group one covers 800 to 1115 at side 0, group two 1350 to 1665 at
						// +12, group three 1900 to 2215 at -12, and group four 2450 to 2765 at 0.
						this.Distance_Before_Obstacles = 800f;
						coinIndex = 0;
						for (; coinIndex < 10; coinIndex++)
						{
							this.InstantiateByNumber(this.Coins_Handles[coinIndex], 8, this.Distance_Before_Obstacles + coinIndex * 35f, 0f);
						}
						coinIndex = 10;
						for (; coinIndex < 20; coinIndex++)
						{
							this.InstantiateByNumber(this.Coins_Handles[coinIndex], 8, this.Distance_Before_Obstacles + 200f + coinIndex * 35f, 12f);
						}
						coinIndex = 20;
						for (; coinIndex < 30; coinIndex++)
						{
							this.InstantiateByNumber(this.Coins_Handles[coinIndex], 8, this.Distance_Before_Obstacles + 400f + coinIndex * 35f, -12f);
						}
						coinIndex = 30;
						for (; coinIndex < 40; coinIndex++)
						{
							this.InstantiateByNumber(this.Coins_Handles[coinIndex], 8, this.Distance_Before_Obstacles + 600f + coinIndex * 35f, 0f);
						}
						Tut_Script.CollidedWithObstacles = false;
					}
					// This prompt has no distance gate, so it freezes play on the first frame of
					// stage 17.
					InGame_Script.InGameTimeScale = this.MinimumTimeScale;
					this.Tut_DisplayText("Collect Dreams while boosting\nto increase boost levels.\nTry going to the maximum Level 3 boost", 30f, true);
					if (Input.GetMouseButtonDown(0))
					{
						InGame_Script.InGameTimeScale = 1f;
						this.Tut_DisplayText(string.Empty, 0f, false);
						Tut_Stage = 18;
					}
				}
				else if (Tut_Stage == 18)
				{
					// Reaching boost level 3 passes. Passing 11800 distance, or 5500 in story
					// mode, restarts the task, which respawns the coins through stage 17.
					if (Controller_Script.boost_level == 3)
					{
						this.Tut_DisplayText(string.Empty, 0f, false);
						this.Instantiate_Tut_NiceWork_Group_H();
						Tut_Stage = 19;
						// From here on, later patch creation is asked to drop tutorial content.
						PatchesRandomizer.DisableTutorialOnNextCreation = true;
						if (Game_Controller_Script.OTUI[3] > 0 && !InGame_Script.Story_Mode)
						{
							GameObject.Find("HUD_Main_Group/HUD_Group/HUD_otui_left").renderer.enabled = true;
						}
					}
					else if (!(Controller_Script.CurrentDistance <= 11800) || (InGame_Script.Story_Mode && !(Controller_Script.CurrentDistance <= 5500)))
					{
						this.RestartCurrentTask();
					}
				}
				else if (Tut_Stage == 19)
				{
					// In story mode, only mission 3 continues to the dream-value tip, at 5300
					// distance.
					if (InGame_Script.Story_Mode)
					{
						if (Missions_Script.CurrentMission_CW == 3 && !(Controller_Script.CurrentDistance <= 5300))
						{
							Tut_Stage = 20;
						}
					}
					else if (!(Controller_Script.CurrentDistance <= 12150))
					{
						Tut_Stage = 20;
					}
				}
				else if (Tut_Stage == 20)
				{
					// The frozen tip waits for a click; stage 21 then keeps the text up without
					// the continue line.
					InGame_Script.InGameTimeScale = this.MinimumTimeScale;
					this.Tut_DisplayText("Dreams give you Double or Triple value in return,\non Boost Level 2 or 3 respectively.", 40f, true);
					if (Input.GetMouseButtonDown(0))
					{
						InGame_Script.InGameTimeScale = 1f;
						Tut_Stage = 21;
					}
				}
				else if (Tut_Stage == 21)
				{
					this.Tut_DisplayText("Dreams give you Double or Triple value in return,\non Boost Level 2 or 3 respectively.", 40f, false);
					// The finish hides and disables the skip button and destroys all forty coins.
					// Story mode then completes the mission and idles at stage 1000.
					if (Controller_Script.CurrentDistance > 12800 || (InGame_Script.Story_Mode && !(Controller_Script.CurrentDistance <= 6500)))
					{
						((Behaviour)GameObject.Find("HUD_Main_Group/Tut_Group/Tut_Skip_Button").GetComponent(typeof(Tut_Skip_Button))).enabled = false;
						Vector3 skipButtonPos = GameObject.Find("HUD_Main_Group/Tut_Group/Tut_Skip_Button").transform.localPosition;
						skipButtonPos.y = 10000f;
						GameObject.Find("HUD_Main_Group/Tut_Group/Tut_Skip_Button").transform.localPosition = skipButtonPos;
						this.Tut_DisplayText(string.Empty, 0f, false);
						coinIndex = 0;
						for (; coinIndex < 40; coinIndex++)
						{
							UnityEngine.Object.Destroy(this.Coins_Handles[coinIndex].gameObject);
						}
						if (InGame_Script.Story_Mode)
						{
							this.Missions_Script_H.MissionComplete();
							Tut_Stage = 1000;
						}
						else
						{
							Tut_Stage = 25;
						}
					}
				}
				else if (Tut_Stage == 25)
				{
					// Stages 25 to 27 use unscaled deltaTime, since play runs at normal speed: a 1
					// second pause, 4 seconds of congratulations, then the closing message.
					this.ST += Time.deltaTime;
					if (!(this.ST <= 1f))
					{
						Tut_Stage = 26;
						this.Tut_DisplayText("CONGRATULATIONS!!!\nYou have succesfully completed the Tutorial.", 25f, false);
						this.ST = 0f;
					}
				}
				else if (Tut_Stage == 26)
				{
					this.ST += Time.deltaTime;
					if (!(this.ST <= 4f))
					{
						Tut_Stage = 27;
						this.Tut_DisplayText("Good Luck Nito!!!\nCollect as many dreams as possible\nbefore the Nights go dark.\nNow you are on your own!!!", 40f, false);
						this.ST = 0f;
					}
				}
				else if (Tut_Stage == 27)
				{
					this.ST += Time.deltaTime;
					// Tutorial mode is switched off 2.5 seconds into the closing message, while
					// the text stays up until 5 seconds.
					if (!(this.ST <= 2.5f))
					{
						InGame_Script.Tut_Mode = false;
					}
					if (!(this.ST <= 5f))
					{
						Tut_Stage = 28;
						this.Tut_DisplayText(string.Empty, 0f, false);
						this.ST = 0f;
						Vector3 tutGroupPos = GameObject.Find("HUD_Main_Group/Tut_Group").transform.localPosition;
						tutGroupPos.x = 10000f;
						GameObject.Find("HUD_Main_Group/Tut_Group").transform.localPosition = tutGroupPos;
						this.enabled = false;
						UnityEngine.Object.Destroy(GameObject.Find("HUD_Main_Group/Tut_Group"));
						Tut_Script.TutMouseDown = false;
						// Copies orb level slot 4 from the controller's array into the in-game
						// array as the tutorial HUD is torn down.
						InGame_Script.CurrentOrbLevels[4] = Game_Controller_Script.CurrentOrbLevels[4];
					}
				}
				else if (Tut_Stage == 100)
				{
					// Story mission 3 entry: a 3 second pause before the boost lesson.
					this.ST += Time.deltaTime;
					if (!(this.ST <= 3f))
					{
						Tut_Stage = 14;
						this.Tut_DisplayText(string.Empty, 0f, false);
						this.ST = 0f;
					}
				}
				else if (Tut_Stage == 200)
				{
					// The skip screen freezes play and parks the hand, both mouse arrows and the
					// energy arrow.
					InGame_Script.InGameTimeScale = this.MinimumTimeScale;
					this.Tut_DisplayText("Tutorial Skipped\n\nWe suggest you go through the tutorial\nif you are playing it for the first time.\nYou can always enable the tutorial from\nthe options screen in the main menu.", 60f, true);
					Vector3 handPos = this.TIR.localPosition;
					handPos.x = 10000f;
					this.TIR.localPosition = handPos;
					Vector3 leftArrowPos = GameObject.Find("HUD_Main_Group/Tut_Group/Tut_Mouse_Arrow_L").transform.localPosition;
					leftArrowPos.x = 10000f;
					GameObject.Find("HUD_Main_Group/Tut_Group/Tut_Mouse_Arrow_L").transform.localPosition = leftArrowPos;
					Vector3 rightArrowPos = GameObject.Find("HUD_Main_Group/Tut_Group/Tut_Mouse_Arrow_R").transform.localPosition;
					rightArrowPos.x = 10000f;
					GameObject.Find("HUD_Main_Group/Tut_Group/Tut_Mouse_Arrow_R").transform.localPosition = rightArrowPos;
					Vector3 energyArrowPos = this.E_Arrow_T.localPosition;
					energyArrowPos.x = 10000f;
					this.E_Arrow_T.localPosition = energyArrowPos;
					// On click the tutorial ends at once. Energy returns to 100, the overlay is
					// made transparent, the run animation resumes, and the HUD group is destroyed.
					// The script is disabled and left on stage 201, which no branch handles.
					if (Input.GetMouseButtonDown(0))
					{
						InGame_Script.InGameTimeScale = 1f;
						PatchesRandomizer.DisableTutorialOnNextCreation = true;
						if (Game_Controller_Script.OTUI[3] > 0 && !InGame_Script.Story_Mode)
						{
							GameObject.Find("HUD_Main_Group/HUD_Group/HUD_otui_left").renderer.enabled = true;
						}
						InGame_Script.Tut_Mode = false;
						this.Tut_DisplayText(string.Empty, 0f, false);
						this.Restart_Stage = 0;
						this.RST = 0f;
						this.ST = 0f;
						Vector3 blackBgPos = this.Black_BG_T.localPosition;
						blackBgPos.x = 0f;
						this.Black_BG_T.localPosition = blackBgPos;
						this.Black_BG_Mat.SetColor("_Color", new Color(0f, 0f, 0f, 0f));
						this.RST = 0f;
						Energy_Main_Script.CurrentEnergy = 100f;
						CollidedWithObstacles = true;
						((Animation)GameObject.Find("Ball/Ball_Rot_T/Ball_Mesh/Murphy_01").GetComponent(typeof(Animation))).CrossFade("run", 0.2f);
						Vector3 tutGroupPos = GameObject.Find("HUD_Main_Group/Tut_Group").transform.localPosition;
						tutGroupPos.x = 10000f;
						GameObject.Find("HUD_Main_Group/Tut_Group").transform.localPosition = tutGroupPos;
						this.enabled = false;
						UnityEngine.Object.Destroy(GameObject.Find("HUD_Main_Group/Tut_Group"));
						Tut_Script.TutMouseDown = false;
						InGame_Script.CurrentOrbLevels[4] = Game_Controller_Script.CurrentOrbLevels[4];
						Tut_Stage = 201;
					}
				}
			}
		}
	}
	
	/// <summary>
	/// Positions a pooled object on the ground at a path distance, shifted sideways. Element 0 sets
	/// it up as a disc and 8 as a coin; any other number moves nothing.
	/// </summary>
	private void InstantiateByNumber(Transform object_H, int elementNumber, float DistanceOnPath, float PosRandom)
	{
		Transform placed = null;
		// Fetches the point on the path, then has CheckPoints compute the angle and side direction
		// there. Tut_CurrentAngle and Tut_SideDir are read only after that call.
		Vector3 spawnPoint = this.CheckPoints_Main_Script_H.GetWSPointBasedOnDistance(DistanceOnPath);
		this.CheckPoints_Main_Script_H.SetTutAngleAndDirBasedOnDistance(DistanceOnPath);
		float pathAngle = -this.CheckPoints_Main_Script_H.Tut_CurrentAngle;
		Vector3 sideDir = this.CheckPoints_Main_Script_H.Tut_SideDir;
		// Side offset in world units along the path's side direction. For example, -12 puts the
		// second disc on the opposite side from the third.
		spawnPoint += sideDir * PosRandom;
		bool hitGround = false;
		RaycastHit hit = default(RaycastHit);
		// Casts a line from 100 above the point to 100 below it, against layerMask only, to find
		// the ground under the path.
		Vector3 end = new Vector3(0f, -100f, 0f) + spawnPoint;
		int layerMask = 512;
		hitGround = Physics.Linecast(spawnPoint + new Vector3(0f, 100f, 0f), end, out hit, layerMask);
		// With no ground hit, the object is not placed or initialised and keeps its previous
		// position.
		if (!hitGround)
		{
			return;
		}
		// Sits the object 0.3 above the hit point.
		spawnPoint.y = hit.point.y + 0.3f;
		if (elementNumber == 0)
		{
			placed = object_H;
			placed.gameObject.SetActiveRecursively(true);
			placed.up = hit.normal;
			placed.position = spawnPoint;
			// The final orientation comes from the zeroed local angles plus a yaw of pathAngle,
			// the negated path angle.
			placed.localEulerAngles = new Vector3(0f, 0f, 0f);
			placed.Rotate(0f, pathAngle, 0f);
			((Disc_Script)placed.Find("Disc_Center").GetComponent(typeof(Disc_Script))).Init();
		}
		else if (elementNumber == 8)
		{
			placed = object_H;
			placed.gameObject.SetActiveRecursively(true);
			placed.up = hit.normal;
			placed.position = spawnPoint;
			placed.localEulerAngles = new Vector3(0f, 0f, 0f);
			placed.Rotate(0f, pathAngle, 0f);
			((Powerup_Script)placed.GetComponent(typeof(Powerup_Script))).Init();
		}
	}
	
	/// <summary>
	/// Sets up the fail-and-retry sequence that Update drives through Restart_Stage. It refills
	/// energy to 100 and unfreezes time, and sets CollidedWithObstacles so the stage being returned
	/// to places its objects again.
	/// </summary>
	private void RestartCurrentTask()
	{
		this.Tut_DisplayText(string.Empty, 0f, false);
		this.Restart_Stage = 1;
		Vector3 blackBgPos = this.Black_BG_T.localPosition;
		blackBgPos.x = 0f;
		this.Black_BG_T.localPosition = blackBgPos;
		// Moves the overlay on-screen fully transparent, so phase 1 fades it in from 0.
		this.Black_BG_Mat.SetColor("_Color", new Color(0f, 0f, 0f, 0f));
		this.RST = 0f;
		Energy_Main_Script.CurrentEnergy = 100f;
		InGame_Script.InGameTimeScale = 1f;
		this.ST = 0f;
		Vector3 energyArrowPos = this.E_Arrow_T.localPosition;
		energyArrowPos.x = 10000f;
		this.E_Arrow_T.localPosition = energyArrowPos;
		CollidedWithObstacles = true;
		// Stage 3 hides the strafe hint; the replayed stage 2 shows it again.
		if (Tut_Stage == 3)
		{
			Vector3 handPos = this.TIR.localPosition;
			handPos.x = 10000f;
			this.TIR.localPosition = handPos;
			Vector3 leftArrowPos = GameObject.Find("HUD_Main_Group/Tut_Group/Tut_Mouse_Arrow_L").transform.localPosition;
			leftArrowPos.x = 10000f;
			GameObject.Find("HUD_Main_Group/Tut_Group/Tut_Mouse_Arrow_L").transform.localPosition = leftArrowPos;
			Vector3 rightArrowPos = GameObject.Find("HUD_Main_Group/Tut_Group/Tut_Mouse_Arrow_R").transform.localPosition;
			rightArrowPos.x = 10000f;
			GameObject.Find("HUD_Main_Group/Tut_Group/Tut_Mouse_Arrow_R").transform.localPosition = rightArrowPos;
		}
		else if (Tut_Stage == 15)
		{
			// A failed boost task also zeroes Currency_Units.
			Powerups_Main_Script.Currency_Units = 0;
		}
		((Animation)GameObject.Find("Ball/Ball_Rot_T/Ball_Mesh/Murphy_01").GetComponent(typeof(Animation))).CrossFade("run", 0.2f);
	}
	
	/// <summary>
	/// Called at full black during a restart. It sets the path distance for each stage that can
	/// fail: 3, 9, 12, 15 and 18. Each target is reduced by TotalPathLengths; with that at 0, a
	/// failed stage 9 sends the player to 3100.
	/// </summary>
	private void ResetCharacterPos()
	{
		if (Tut_Stage == 3)
		{
			Controller_Script.CurrentDistanceOnPath = 20f - Tut_Script.TotalPathLengths;
		}
		else if (Tut_Stage == 9)
		{
			Controller_Script.CurrentDistanceOnPath = 3100 - Tut_Script.TotalPathLengths;
		}
		else if (Tut_Stage == 12)
		{
			Controller_Script.CurrentDistanceOnPath = 6200f - Tut_Script.TotalPathLengths;
		}
		else if (Tut_Stage == 15)
		{
			// Story mission 3 starts at stage 100, near the path's beginning, so its respawn
			// points are earlier: 50 instead of 7500, and 3050 instead of 9150.
			if (InGame_Script.Story_Mode && Missions_Script.CurrentMission_CW == 3)
			{
				Controller_Script.CurrentDistanceOnPath = 50f - Tut_Script.TotalPathLengths;
			}
			else
			{
				Controller_Script.CurrentDistanceOnPath = 7500f - Tut_Script.TotalPathLengths;
			}
		}
		else if (Tut_Stage == 18)
		{
			if (InGame_Script.Story_Mode && Missions_Script.CurrentMission_CW == 3)
			{
				Controller_Script.CurrentDistanceOnPath = 3050f - Tut_Script.TotalPathLengths;
			}
			else
			{
				Controller_Script.CurrentDistanceOnPath = 9150f - Tut_Script.TotalPathLengths;
			}
		}
	}
	
	/// <summary>
	/// An empty string hides the panel by clearing both texts and moving the group to y 1000.
	/// Otherwise the background height is sized to the line count, the group is placed at
	/// textPosition, and TTCEnable adds "Click To Continue" beneath.
	/// </summary>
	private void Tut_DisplayText(string inputString, float textPosition, bool TTCEnable)
	{
		if (inputString == string.Empty)
		{
			this.Tut_Text_TM.text = inputString;
			this.Tut_TTC_Text_TM.text = string.Empty;
			Vector3 groupPos = this.Tut_Text_Group_T.localPosition;
			groupPos.y = 1000f;
			this.Tut_Text_Group_T.localPosition = groupPos;
		}
		else
		{
			Vector3 bgScale = this.Tut_Text_BG_Group_T.localScale;
			// Height is 0.7 plus a quarter per line break. For example, the energy message with 3
			// breaks gives 0.75 + 0.7 = 1.45.
			bgScale.y = this.GetLineBreaks(inputString) / 4f + 0.7f;
			this.Tut_Text_BG_Group_T.localScale = bgScale;
			Vector3 textGroupPos = this.Tut_Text_Group_T.localPosition;
			textGroupPos.y = textPosition;
			this.Tut_Text_Group_T.localPosition = textGroupPos;
			this.Tut_Text_TM.text = inputString;
			if (TTCEnable)
			{
				Vector3 continuePos = this.Tut_TTC_Text_TM.transform.localPosition;
				continuePos.y = -30f - (this.Tut_Text_BG_Group_T.localScale.y - 0.7f) * 40f;
				this.Tut_TTC_Text_TM.transform.localPosition = continuePos;
				this.Tut_TTC_Text_TM.text = "Click To Continue";
			}
			else
			{
				this.Tut_TTC_Text_TM.text = string.Empty;
			}
		}
	}
	
	/// <summary>
	/// Counts "\n" characters as the length lost when they are removed. A "\r" is not counted.
	/// </summary>
	private int GetLineBreaks(string inputString)
	{
		string input = inputString.Replace("\n", string.Empty);
		return inputString.Length - input.Length;
	}
	
	/// <summary>
	/// Spawns a fresh "nice work" prefab each time a task passes; this class never destroys it.
	/// </summary>
	private void Instantiate_Tut_NiceWork_Group_H()
	{
		Transform niceWork = ((GameObject)UnityEngine.Object.Instantiate(this.Tut_NiceWork_Group_H)).transform;
		// Parenting first makes the position, rotation and scale below relative to the tutorial
		// group, and the group's destruction takes the clone with it.
		niceWork.parent = GameObject.Find("HUD_Main_Group/Tut_Group").transform;
		niceWork.localPosition = new Vector3(0f, 70f, 10f);
		niceWork.localEulerAngles = new Vector3(0f, 0f, 0f);
		niceWork.localScale = new Vector3(1f, 1f, 1f);
	}
}
