/*
 * Runs the story-mode missions of a level. Start reads the current world and mission from the
 * static Curr_World and CurrentMission_CW, loads that mission's mode and numbers from per-world
 * tables, and builds the HUD progress bar, goal markers and collectable objects. FixedUpdate then
 * counts the mission time down and calls CheckForMission, which applies the mode's win and fail
 * rules to the player's mileage and bar positions, and keeps the bar pointers in step. A win goes
 * to MissionComplete either directly or after the timed PEnding sequence, and MissionComplete
 * starts FadeToBlack, which opens the success gate, slides the HUD away and finally calls
 * InGame_Script.SetupDeathMenu(4). Much of the state is public static, which is why Start resets
 * it: static fields are not reset when a scene reloads.
 */
using System;
using UnityEngine;
using Array = UnityScript.Lang.Array;
using Object = UnityEngine.Object;

[Serializable]
public class Missions_Script : MonoBehaviour
{
    /// <summary>
    /// Selects which rule set CheckForMission, SetInitialPointers and PEnding apply. Init copies it
    /// from MissionsModes_W1 or MissionsModes_W2, so it holds one of the values in those tables.
    /// </summary>
    [NonSerialized]
    public static int CurrentMissionMode = 1;

    /// <summary>
    /// World number, 1 or 2. With CurrentMission_CW (1 to 13) it forms the table index (Curr_World
    /// - 1) * 13 + CurrentMission_CW - 1 used throughout, so World 2 mission 3 reads entry 15 of
    /// the 26-entry tables.
    /// </summary>
    [NonSerialized]
    public static int Curr_World = 1;

    [NonSerialized]
    public static int CurrentMission_CW = 3;

    /// <summary>
    /// Step of the end sequence run by FadeToBlack: 0 while the mission runs, 1 while the gate
    /// flash grows, 2 while the HUD slides out, 3 during the flare pulse, and 4 once the end menu
    /// is shown. The countdown and CheckForMission stop as soon as it leaves 0.
    /// </summary>
    [NonSerialized]
    public static int FTB_Status;

    /// <summary>
    /// Set true near a goal and at completion. In modes 3 and 7, CheckForMission sets it back to
    /// false when the player moves away from the goal, unless DontMakeClearRoadFalse is set.
    /// </summary>
    [NonSerialized]
    public static bool Clear_Road;

    /// <summary>
    /// Seconds left, counted down in FixedUpdate and floored at 0. Modes without a limit start at
    /// 100000, far beyond any time in the mission tables. CheckForMission also sets it to 0 in its
    /// failure branches.
    /// </summary>
    [NonSerialized]
    public static float CurrentMissionTime;

    /// <summary>
    /// Mission mileage, in the same units as the distances in the mission tables. Start and Init
    /// reset it to 0, CheckForMission compares it with the table distances, and multiplying it by
    /// 12 converts it to path units.
    /// </summary>
    [NonSerialized]
    public static float CM_Mileage;

    /// <summary>
    /// Index of the next goal in the multi-goal modes and of the next object to place. It only
    /// grows, and the mission ends once it passes the last goal.
    /// </summary>
    [NonSerialized]
    public static int Missions_Objects_Collected;

    /// <summary>
    /// Mileage that maps to the top of the mission bar (bar position 1). SetPointers divides the
    /// current mileage by it, and marker heights are goal mileages divided by it.
    /// </summary>
    [NonSerialized]
    public static int Total_DistanceToBeCovered;

    /// <summary>
    /// Height of the player marker on the bar: 0 at the bottom and 1 at the top in the distance
    /// modes.
    /// </summary>
    [NonSerialized]
    public static float Player_Bar_Pos;

    /// <summary>
    /// Height of the first goal or rival marker. This script sets it only in Start and
    /// SetInitialPointers, so the chase checks compare Player_Bar_Pos against whatever value is
    /// later stored in this public static.
    /// </summary>
    [NonSerialized]
    public static float Goal_Bar_Pos = 1f;

    /// <summary>
    /// When true, Start instantiates DG_Menu_GO over the HUD. When false, Start removes the DG
    /// texts and marks the starting story as ended.
    /// </summary>
    [NonSerialized]
    public static bool Display_DGs = true;

    /// <summary>
    /// Filled by SetDifficultiesAndPatchesType with 26 entries, one per mission, in the same
    /// world-then-mission order as the other tables.
    /// </summary>
    [NonSerialized]
    public static float[] StartingDifficulties;

    [NonSerialized]
    public static int[] Patches_Types;

    /// <summary>
    /// Shown in the HUD counter as collected/total. It goes up by one each time a goal is reached
    /// in modes 2, 3, 5, 6, 7 and 12.
    /// </summary>
    [NonSerialized]
    public static int Crystal_collected;

    /// <summary>
    /// Number of collectable objects set up by SetInitialPointers: one per goal marker, or one
    /// fewer in mode 12, where the first marker is the rival.
    /// </summary>
    [NonSerialized]
    public static int NUM_Collecables;

    /// <summary>
    /// Set by SetMissionFailedType. Once it is set, SetMissionFailedTypeFromOutside ignores any
    /// later reason, so the first recorded reason is kept.
    /// </summary>
    [NonSerialized]
    public static bool FailedTypeAlreadySet;

    /// <summary>
    /// Used for two jobs. While the mission runs, FixedUpdate stores Time.time in it; once PEnding
    /// starts, it is reset to 0 and used as a seconds counter for the ending delays.
    /// </summary>
    private float StartTime;

    private Transform Player_T;

    /// <summary>
    /// Bar markers for the mission's goals, in goal order. Index 0 is the marker that SetPointers
    /// keeps at Goal_Bar_Pos. In mode 10, and in mode 12 when the object type is 11, index 0 is the
    /// rival marker and the goals start at index 1.
    /// </summary>
    private Transform[] Goal_Ts;

    /// <summary>
    /// Last valid index of Goal_Ts; the array is always allocated with this value plus one.
    /// </summary>
    private int Goal_Ts_LenMinusOne;

    private Game_Controller_Script Game_Controller_Script_H;

    private CheckPoints_Main_Script CheckPoints_Main_Script_H;

    private Ach_Script Ach_Script_H;

    private Controller_Script Controller_Script_H;

    private InGame_Script InGame_Script_H;

    private Enemy_Controller_Script Enemy_Controller_Script_H;

    private Powerups_Main_Script Powerups_Main_Script_H;

    private MusicManager_Script MusicManager_Script_H;

    private SoundManager_Script SM_Script_H;

    private TextMesh Timer_Text_GT;

    private Transform Timer_Text_T;

    private AudioSource AC_Sound_AS;

    private Animation Character_A;

    /// <summary>
    /// Numbers for each World 1 mission, one UnityScript Array per mission, which Init reads into
    /// Current_Mission_A. The layout follows the mission's mode: a single goal mileage (modes 1 and
    /// 2); a goal mileage then a time limit in seconds (modes 4, 6 and -1); repeated mileage-time
    /// pairs (modes 5 and 7); a list of goal mileages (mode 3); or enemy start mileage and speed
    /// factor followed by mode-specific values (modes 8 to 14).
    /// </summary>
    private Array[] W1_MissionsAOA;

    private Array[] W2_MissionsAOA;

    /// <summary>
    /// The current mission's row as a plain int array; its layout follows the mode, as described
    /// for W1_MissionsAOA.
    /// </summary>
    private int[] Current_Mission_A;

    /// <summary>
    /// Mode of each World 1 mission, indexed by CurrentMission_CW - 1.
    /// </summary>
    private int[] MissionsModes_W1;

    private int[] MissionsModes_W2;

    /// <summary>
    /// Kind of goal for each mission, 26 entries indexed by the world-mission index. GetIcons turns
    /// it into a bar marker and Init turns it into an enemy prefab for modes above 7. The value 16
    /// also changes where the HUD counter and bar appear.
    /// </summary>
    private int[] ObjectTypes;

    /// <summary>
    /// Object to place at goals, per mission. GetCrystal maps the values 1 to 8 onto
    /// Crystal_list[0] to Crystal_list[7], and 0 means no object.
    /// </summary>
    private int[] SpawnObjectTypes;

    public GameObject SparQ_GO;

    public GameObject Lotch_GO;

    public GameObject Domo_GO;

    public GameObject Idana_GO;

    public GameObject Destroyer_GO;

    private Transform Enemy_T;

    private Transform Ball_T;

    /// <summary>
    /// Prefabs for the collectables, indexed by the SpawnObjectTypes value minus one, so the list
    /// needs at least eight entries.
    /// </summary>
    public Transform[] Crystal_list;

    /// <summary>
    /// Instantiated collectables, one per goal. Each waits out of view until CheckForMission moves
    /// it onto the road with InstantiateByNumber.
    /// </summary>
    private Transform[] Object_Handles;

    /// <summary>
    /// Runs parallel to Object_Handles. An entry is set once its object has been moved onto the
    /// road, so each object is placed only once.
    /// </summary>
    private bool[] ObjectPlaced;

    /// <summary>
    /// Briefing text shown at mission start, one string per mission in world-mission index order.
    /// </summary>
    private string[] Missions_Text;

    private TextMesh MT_TM;

    private float MT_Time;

    /// <summary>
    /// Drives the briefing panel: 1 while waiting to show it, 2 while it is showing, and 0 once it
    /// is finished and destroyed. MT_Time counts the seconds spent in the current state.
    /// </summary>
    private int MT_State;

    public GameObject DG_Menu_GO;

    private TextMesh HUD_Crystal_text;

    private Transform HUD_Crystal;

    /// <summary>
    /// Step of the delayed-win sequence run by PEnding: 0 idle, 1 setup, 2 and 3 waiting, 100 done.
    /// While it is not 0, the countdown and CheckForMission do not run.
    /// </summary>
    private int PEnding_Status;

    private Renderer Timer_Light_Blue_R;

    private Renderer Timer_Light_Red_R;

    /// <summary>
    /// Once set near the final goal of modes 3 and 7, keeps Clear_Road true for the rest of the
    /// mission.
    /// </summary>
    private bool DontMakeClearRoadFalse;

    private Transform gate;

    private Animation gate_anim;

    /// <summary>
    /// Time.time at which the current FadeToBlack step began; the flash and flare curves are
    /// measured from it.
    /// </summary>
    private float success_wait;

    /// <summary>
    /// Input and output of the sine curve FadeToBlack uses for the flash size and the flare
    /// brightness.
    /// </summary>
    private float Curr_Lerp_ISin_Val;

    private float Curr_Lerp_Val;

    /// <summary>
    /// Phase accumulator for the timer-light blink.
    /// </summary>
    private float val;

    /// <summary>
    /// 0 means no warning, 1 means the timer lights are blinking, and 2 means the time went back
    /// above 5 seconds and the blue light must be restored.
    /// </summary>
    private int Time_Warning_State;

    public virtual void Start()
    {
        // These statics keep their values from one run of the scene to the next, so they are reset
        // before anything in this mission reads them.
        Clear_Road = false;
        FTB_Status = 0;
        CurrentMissionMode = 1;
        // 100000 seconds stands for no limit; Init replaces it for the timed modes.
        CurrentMissionTime = 100000f;
        CM_Mileage = 0;
        Missions_Objects_Collected = 0;
        Player_Bar_Pos = 0;
        Goal_Bar_Pos = 1f;
        FailedTypeAlreadySet = false;
        Total_DistanceToBeCovered = 0;
        NUM_Collecables = 0;
        Crystal_collected = 0;
        // Outside story mode, the mission HUD pieces are destroyed and the component removes
        // itself. The return stops Start from looking up objects that have just been destroyed.
        if (!InGame_Script.Story_Mode)
        {
            UnityEngine.Object.Destroy(GameObject.Find("HUD_Main_Group/HUD_Group/Mission_Bar_Group"));
            UnityEngine.Object.Destroy(GameObject.Find("Missions_Text"));
            UnityEngine.Object.Destroy(GameObject.Find("DG_Text_1"));
            UnityEngine.Object.Destroy(GameObject.Find("DG_Text_2"));
            UnityEngine.Object.Destroy(GameObject.Find("DG_Text_3"));
            UnityEngine.Object.Destroy(GameObject.Find("HUD_Main_Group/HUD_Group/Healthbar_Enemy_1"));
            UnityEngine.Object.Destroy(GameObject.Find("HUD_Main_Group/HUD_Group/Healthbar_Enemy_2"));
            UnityEngine.Object.Destroy(GameObject.Find("HUD_Main_Group/HUD_Group/Missions_Text_Group"));
            UnityEngine.Object.Destroy(this);
            return;
        }
        Character_A = GameObject.Find("Ball/Ball_Rot_T/Ball_Mesh/Murphy_01").GetComponent(typeof(Animation)) as Animation;
        HUD_Crystal = GameObject.Find("HUD_Crystal").transform;
        HUD_Crystal_text = HUD_Crystal.GetComponent("TextMesh") as TextMesh;
        // The HUD collection counter starts hidden at y 1000. SetInitialPointers and
        // CheckForMission bring it to y 50 when a mission needs it.
        Vector3 crystalPosition = HUD_Crystal.localPosition;
        crystalPosition.y = 1000;
        HUD_Crystal.localPosition = crystalPosition;
        gate = GameObject.Find("Success_Gate").transform;
        gate_anim = gate.GetComponent(typeof(Animation)) as Animation;
        // The Controller and MusicManager objects are only looked up when the level was loaded
        // from the menu; otherwise these handles stay null.
        if (InGame_Script.LoadedFromMenu)
        {
            Game_Controller_Script_H = GameObject.Find("Controller").GetComponent(typeof(Game_Controller_Script)) as Game_Controller_Script;
            Ach_Script_H = GameObject.Find("Controller").GetComponent(typeof(Ach_Script)) as Ach_Script;
            MusicManager_Script_H = GameObject.Find("MusicManager").GetComponent(typeof(MusicManager_Script)) as MusicManager_Script;
        }
        Controller_Script_H = GameObject.Find("Ball").GetComponent(typeof(Controller_Script)) as Controller_Script;
        CheckPoints_Main_Script_H = GameObject.Find("Ball").GetComponent(typeof(CheckPoints_Main_Script)) as CheckPoints_Main_Script;
        InGame_Script_H = GameObject.Find("Ball").GetComponent(typeof(InGame_Script)) as InGame_Script;
        SM_Script_H = GameObject.Find("Sound_Manager").GetComponent(typeof(SoundManager_Script)) as SoundManager_Script;
        Powerups_Main_Script_H = GameObject.Find("Ball").GetComponent(typeof(Powerups_Main_Script)) as Powerups_Main_Script;
        MT_TM = GameObject.Find("HUD_Main_Group/HUD_Group/Missions_Text_Group/Missions_Text").GetComponent(typeof(TextMesh)) as TextMesh;
        // The briefing panel is parked far off screen until FixedUpdate's MT_State 1 step moves it
        // to y 0.
        Vector3 panelPosition = MT_TM.transform.parent.localPosition;
        panelPosition.y = 10000f;
        MT_TM.transform.parent.localPosition = panelPosition;
        // Indexed by (Curr_World - 1) * 13 + CurrentMission_CW - 1, so entries 0 to 12 belong to
        // World 1 and 13 to 25 to World 2.
        Missions_Text = new string[26];
        Missions_Text[0] = "Lets go for a little run";
        Missions_Text[1] = "Wanna go faster?\nUnlock the boost by finding\nthe Boosting powerup!";
        Missions_Text[2] = "Lets learn how to use the boost.";
        Missions_Text[3] = "You need those dream orbs too.\nLets find the Magnetism Powerup Pieces";
        Missions_Text[4] = "Yes! now lets get some more crystals!";
        Missions_Text[5] = "One nearby crystal is eroding!\nGo get it before it's too late";
        Missions_Text[6] = "There are some more eroding crystals.\nSo lets keep going!";
        Missions_Text[7] = "Go get these crystals which are eroding really fast!";
        Missions_Text[8] = "Lets unlock the destroyer!\nBeat her in a race and she will do your bidding";
        Missions_Text[9] = "Get some more crystal quickly now\nbefore all is lost";
        Missions_Text[10] = "Just some last pieces remain now.\nGo get them!";
        Missions_Text[11] = "Now go find sparQ's cave quickly";
        Missions_Text[12] = "Knock SparQ down by hitting him twice\nat level 3 boost";
        Missions_Text[13] = "Collect the broken pieces of the God Amulet";
        Missions_Text[14] = "Prove yourself to the God Amulet\nby reaching the checkpoint as quickly as possible";
        Missions_Text[15] = "Follow SparQ to Siper's cave,\nbut dont get too close\nor you will be spotted";
        Missions_Text[16] = "Collect these crystals quickly\nbefore they fade away";
        Missions_Text[17] = "Collect these feathers to assemble your wings";
        Missions_Text[18] = "???";
        Missions_Text[19] = "Reach into the deepest part\nof the dark forest quickly\nbefore Lotch goes away";
        Missions_Text[20] = "Collect all 4 of these crystals before Lotch";
        Missions_Text[21] = "Knock Lotch down by hitting him thrice\nat level 3 boost";
        Missions_Text[22] = "Just some last pieces remain now.\nGo get them!";
        Missions_Text[23] = "Now go find the combined spirit's cave quickly";
        Missions_Text[24] = "Hit Domo 3 times at level 3 boost to finish him\nwhile evading his blast attack";
        Missions_Text[25] = "Defeat Idana";
        CurrentMissionMode = 1;
        MissionsModes_W1 = new int[13];
        // Entry k is the mode of World 1 mission k + 1; for example, mission 4 uses mode 3 and
        // mission 12 uses mode -1.
        MissionsModes_W1 = new[] { 1, 2, 1, 3, 3, 6, 7, 7, 8, 7, 7, -1, 13 };
        MissionsModes_W2 = new int[13];
        // World 2 modes. Mission 3 is the only mode 11 mission and mission 8 the only mode 12
        // mission.
        MissionsModes_W2 = new[] { 3, 4, 11, 7, 3, 2, -1, 12, 13, 7, -1, 13, 14 };
        ObjectTypes = new int[26];
        SpawnObjectTypes = new int[26];
        // Index 20 (World 2 mission 8) holds 11, which lets SetInitialPointers attach the rival
        // marker in that mode 12 mission.
        ObjectTypes = new[] {
            1,
            13,
            1,
            12,
            2,
            2,
            2,
            2,
            14,
            2,
            2,
            5,
            5,
            19,
            1,
            9,
            2,
            10,
            16,
            6,
            11,
            6,
            2,
            8,
            8,
            4
        };
        // For example, World 2 mission 3 is index 15 with value 8, so GetCrystal returns
        // Crystal_list[7] for it.
        SpawnObjectTypes = new[] {
            0,
            2,
            3,
            1,
            3,
            3,
            3,
            3,
            0,
            3,
            3,
            7,
            0,
            4,
            0,
            8,
            3,
            5,
            6,
            8,
            3,
            0,
            3,
            8,
            0,
            0
        };
        // The static difficulty and patch tables are refilled on every Start.
        SetDifficultiesAndPatchesType();
        // Each row's length must match its mode's layout. Row 3 (mission 4, mode 3) lists the
        // three goal mileages 650, 950 and 1680; row 6 (mission 7, mode 7) holds three
        // mileage-time pairs.
        W1_MissionsAOA = new Array[13];
        W1_MissionsAOA[0] = new Array[1];
        W1_MissionsAOA[1] = new Array[1];
        W1_MissionsAOA[2] = new Array[1];
        W1_MissionsAOA[3] = new Array[3];
        W1_MissionsAOA[4] = new Array[4];
        W1_MissionsAOA[5] = new Array[2];
        W1_MissionsAOA[6] = new Array[6];
        W1_MissionsAOA[7] = new Array[8];
        W1_MissionsAOA[8] = new Array[2];
        W1_MissionsAOA[9] = new Array[8];
        W1_MissionsAOA[10] = new Array[8];
        W1_MissionsAOA[11] = new Array[2];
        W1_MissionsAOA[12] = new Array[2];
        W1_MissionsAOA[0][0] = 1000;
        W1_MissionsAOA[1][0] = 900;
        W1_MissionsAOA[2][0] = 750;
        W1_MissionsAOA[3][0] = 650;
        W1_MissionsAOA[3][1] = 950;
        W1_MissionsAOA[3][2] = 1680;
        W1_MissionsAOA[4][0] = 350;
        W1_MissionsAOA[4][1] = 650;
        W1_MissionsAOA[4][2] = 1000;
        W1_MissionsAOA[4][3] = 1620;
        W1_MissionsAOA[5][0] = 1400;
        W1_MissionsAOA[5][1] = 63;
        W1_MissionsAOA[6][0] = 450;
        W1_MissionsAOA[6][1] = 22;
        W1_MissionsAOA[6][2] = 970;
        W1_MissionsAOA[6][3] = 23;
        W1_MissionsAOA[6][4] = 1680;
        W1_MissionsAOA[6][5] = 29;
        W1_MissionsAOA[7][0] = 490;
        W1_MissionsAOA[7][1] = 25;
        W1_MissionsAOA[7][2] = 700;
        W1_MissionsAOA[7][3] = 13;
        W1_MissionsAOA[7][4] = 1000;
        W1_MissionsAOA[7][5] = 15;
        W1_MissionsAOA[7][6] = 1670;
        W1_MissionsAOA[7][7] = 30;
        W1_MissionsAOA[8][0] = 25;
        W1_MissionsAOA[8][1] = 3;
        W1_MissionsAOA[9][0] = 460;
        W1_MissionsAOA[9][1] = 24;
        W1_MissionsAOA[9][2] = 900;
        W1_MissionsAOA[9][3] = 19;
        W1_MissionsAOA[9][4] = 1480;
        W1_MissionsAOA[9][5] = 27;
        W1_MissionsAOA[9][6] = 2120;
        W1_MissionsAOA[9][7] = 26;
        W1_MissionsAOA[10][0] = 460;
        W1_MissionsAOA[10][1] = 23;
        W1_MissionsAOA[10][2] = 900;
        W1_MissionsAOA[10][3] = 18;
        W1_MissionsAOA[10][4] = 2120;
        W1_MissionsAOA[10][5] = 50;
        W1_MissionsAOA[10][6] = 2620;
        W1_MissionsAOA[10][7] = 22;
        W1_MissionsAOA[11][0] = 1350;
        W1_MissionsAOA[11][1] = 60;
        W1_MissionsAOA[12][0] = 20;
        W1_MissionsAOA[12][1] = 3;
        // Row 2 (mission 3, mode 11) reads as enemy start 20, speed factor 2, minimum gap of 3
        // tenths of the bar, and total distance 2200. Row 7 (mission 8, mode 12) is enemy start
        // 10, speed 3, then four goal mileages.
        W2_MissionsAOA = new Array[13];
        W2_MissionsAOA[0] = new Array[3];
        W2_MissionsAOA[1] = new Array[2];
        W2_MissionsAOA[2] = new Array[4];
        W2_MissionsAOA[3] = new Array[6];
        W2_MissionsAOA[4] = new Array[3];
        W2_MissionsAOA[5] = new Array[1];
        W2_MissionsAOA[6] = new Array[2];
        W2_MissionsAOA[7] = new Array[6];
        W2_MissionsAOA[8] = new Array[2];
        W2_MissionsAOA[9] = new Array[8];
        W2_MissionsAOA[10] = new Array[2];
        W2_MissionsAOA[11] = new Array[2];
        W2_MissionsAOA[12] = new Array[2];
        W2_MissionsAOA[0][0] = 640;
        W2_MissionsAOA[0][1] = 1230;
        W2_MissionsAOA[0][2] = 1920;
        W2_MissionsAOA[1][0] = 1600;
        W2_MissionsAOA[1][1] = 61;
        W2_MissionsAOA[2][0] = 20;
        W2_MissionsAOA[2][1] = 2;
        W2_MissionsAOA[2][2] = 3;
        W2_MissionsAOA[2][3] = 2200;
        W2_MissionsAOA[3][0] = 650;
        W2_MissionsAOA[3][1] = 30;
        W2_MissionsAOA[3][2] = 1350;
        W2_MissionsAOA[3][3] = 28;
        W2_MissionsAOA[3][4] = 1920;
        W2_MissionsAOA[3][5] = 26;
        W2_MissionsAOA[4][0] = 400;
        W2_MissionsAOA[4][1] = 1350;
        W2_MissionsAOA[4][2] = 1640;
        W2_MissionsAOA[5][0] = 1620;
        W2_MissionsAOA[6][0] = 2400;
        W2_MissionsAOA[6][1] = 100;
        W2_MissionsAOA[7][0] = 10;
        W2_MissionsAOA[7][1] = 3;
        W2_MissionsAOA[7][2] = 1240;
        W2_MissionsAOA[7][3] = 1730;
        W2_MissionsAOA[7][4] = 2100;
        W2_MissionsAOA[7][5] = 2650;
        W2_MissionsAOA[8][0] = 15;
        W2_MissionsAOA[8][1] = 3;
        W2_MissionsAOA[9][0] = 720;
        W2_MissionsAOA[9][1] = 31;
        W2_MissionsAOA[9][2] = 1230;
        W2_MissionsAOA[9][3] = 22;
        W2_MissionsAOA[9][4] = 1850;
        W2_MissionsAOA[9][5] = 29;
        W2_MissionsAOA[9][6] = 2100;
        W2_MissionsAOA[9][7] = 14;
        W2_MissionsAOA[10][0] = 2950;
        W2_MissionsAOA[10][1] = 124;
        W2_MissionsAOA[11][0] = 15;
        W2_MissionsAOA[11][1] = 3;
        W2_MissionsAOA[12][0] = 15;
        W2_MissionsAOA[12][1] = 3;
        AC_Sound_AS = gameObject.GetComponent(typeof(AudioSource)) as AudioSource;
        Player_T = GameObject.Find("HUD_Main_Group/HUD_Group/Mission_Bar_Group/Pointers_Group/Player").transform;
        Timer_Text_GT = GameObject.Find("HUD_Main_Group/HUD_Group/Mission_Bar_Group/Pointers_Group/Timer_Text").GetComponent("TextMesh") as TextMesh;
        Timer_Text_T = GameObject.Find("HUD_Main_Group/HUD_Group/Mission_Bar_Group/Pointers_Group/Timer_Text").transform;
        // Init reads the tables and HUD handles set above, so it has to come after them.
        Init();
        if (Display_DGs)
        {
            // Setting a Transform's parent keeps its world position, so the local position,
            // rotation and scale are reset afterwards to place the menu relative to the HUD.
            Transform storyMenu = 
    ((GameObject)Instantiate(DG_Menu_GO, new Vector3(0, 
    0, 0), Quaternion.identity)).transform;
            storyMenu.parent = 
    GameObject.Find("HUD_Main_Group").transform;
            storyMenu.localPosition = new Vector3(0, 0, -20);
            storyMenu.localEulerAngles = new Vector3(0, 0, 0);
            storyMenu.localScale = new Vector3(1, 1, 1);
        }
        else
        {
            UnityEngine.Object.Destroy(GameObject.Find("DG_Text_1"));
            UnityEngine.Object.Destroy(GameObject.Find("DG_Text_2"));
            UnityEngine.Object.Destroy(GameObject.Find("DG_Text_3"));
            // Without the story menu, the starting story is flagged as ended at once and the
            // game-over text is reused as a start prompt.
            InGame_Script.Starting_Story_Ended = true;
            (GameObject.Find("GameOver_Text")
             .GetComponent(typeof(GUIText)) as GUIText).text = "click\nto\nstart";
        }
        // World 1 missions 1 and 3 run in tutorial mode. Every other mission clears the flag,
        // which is static and would otherwise keep its earlier value.
        if ((CurrentMission_CW == 1 || CurrentMission_CW == 3) && Curr_World == 1)
        {
            InGame_Script.Tut_Mode = true;
        }
        else
        {
            InGame_Script.Tut_Mode = false;
        }
        // Shows only the counter icon whose name matches this mission's bar marker.
        Set_Icon();
        Timer_Light_Blue_R = GameObject.Find(
    "HUD_Main_Group/HUD_Group/Mission_Bar_Group/Pointers_Group/Timer_Text/Timer_Light_Blue").renderer;
        Timer_Light_Red_R = GameObject.Find(
    "HUD_Main_Group/HUD_Group/Mission_Bar_Group/Pointers_Group/Timer_Text/Timer_Light_Red").renderer;
        // The timer lights start in the same state that CurrentMissionTime_warning returns to
        // after a warning.
        Timer_Light_Blue_R.enabled = true;
        Timer_Light_Red_R.enabled = false;
    }

    public virtual void Init()
    {
        StartTime = Time.time;
        // The row read is CurrentMission_CW - 1 of the world's tables, so mission numbers run from
        // 1 to 13.
        if (Curr_World == 1)
        {
            CurrentMissionMode = MissionsModes_W1[CurrentMission_CW - 1];
            // ToBuiltin converts the UnityScript Array into an int array, so later reads are plain
            // integer indexing.
            Current_Mission_A = (int[])W1_MissionsAOA[CurrentMission_CW - 1]
                                         .ToBuiltin(typeof(int));
        }
        else
        {
            if (Curr_World == 2)
            {
                CurrentMissionMode = MissionsModes_W2[CurrentMission_CW - 1];
                Current_Mission_A = (int[])W2_MissionsAOA[CurrentMission_CW - 1]
                                             .ToBuiltin(typeof(int));
            }
        }
        // The timed modes read their limit from the second entry. World 1 mission 6 (mode 6, data
        // 1400 and 63) gets 63 seconds.
        if ((CurrentMissionMode >= 4 && CurrentMissionMode <= 7)
            || CurrentMissionMode == -1)
        {
            CurrentMissionTime = Current_Mission_A[1];
        }
        else
        {
            CurrentMissionTime = 100000f;
        }
        Missions_Objects_Collected = 0;
        CM_Mileage = 0;
        // SetInitialPointers has to run before SetPointers, because it builds Goal_Ts and sets
        // Total_DistanceToBeCovered, both of which SetPointers reads.
        SetInitialPointers();
        SetPointers();
        // Modes above 7 spawn an enemy chosen by the mission's ObjectTypes entry. Any value
        // without its own branch falls back to Domo_GO.
        if (CurrentMissionMode > 7)
        {
            if (ObjectTypes[(Curr_World - 1) * 13 + CurrentMission_CW - 1]
                == 4)
            {
                Enemy_T = ((GameObject)Instantiate(Idana_GO)).transform;
            }
            else
            {
                if (ObjectTypes[(Curr_World - 1) * 13 
            + CurrentMission_CW - 1] == 5)
                {
                    Enemy_T = ((GameObject)Instantiate(SparQ_GO)).transform;
                }
                else
                {
                    if (ObjectTypes[(Curr_World - 1) * 13 
            + CurrentMission_CW - 1] == 6)
                    {
                        Enemy_T = ((GameObject)Instantiate(Lotch_GO)).transform;
                    }
                    else
                    {
                        if (ObjectTypes[(Curr_World - 1) * 13 
            + CurrentMission_CW - 1] == 8)
                        {
                            Enemy_T = ((GameObject)Instantiate(Domo_GO)).transform;
                        }
                        else
                        {
                            if (ObjectTypes[(Curr_World - 1) * 13 
            + CurrentMission_CW - 1] 
                            == 14)
                            {
                                Enemy_T = ((GameObject)Instantiate(Destroyer_GO)).transform;
                            }
                            else
                            {
                                Enemy_T = ((GameObject)Instantiate(Domo_GO)).transform;
                            }
                        }
                    }
                }
            }
            // The mode is published statically to Enemy_Controller_Script. The spawned enemy's
            // controller is kept for the hit handling of modes 13 and 14.
            Enemy_Controller_Script.Mission_Mode = CurrentMissionMode;
            Enemy_Controller_Script_H = Enemy_T.GetComponent(
            typeof(Enemy_Controller_Script)) as Enemy_Controller_Script;
        }

        // Enemy health bars are kept only in modes 13 and 14, which also raise
        // Elements_Generator_Script.MaxDifficulty to 60.
        if (CurrentMissionMode != 13 && CurrentMissionMode != 14)
        {
            UnityEngine.Object.Destroy(GameObject.Find(
            "HUD_Main_Group/HUD_Group/Healthbar_Enemy_1"));
            UnityEngine.Object.Destroy(GameObject.Find(
            "HUD_Main_Group/HUD_Group/Healthbar_Enemy_2"));
        }
        else
        {
            Elements_Generator_Script.MaxDifficulty = 60;
        }

        // Ball_T is used by the mode 13 and 14 distance check and by FadeToBlack to tell when the
        // ball has passed the gate.
        Ball_T = GameObject.Find("Ball").transform;
        MT_Time = 0;
    }

    public virtual void FixedUpdate()
    {
        // Nothing advances while the game is paused, including the briefing panel and the fade
        // sequence.
        if (InGame_Script.GamePaused)
        {
            return;
        }
        if (!InGame_Script.Story_Mode)
        {
            return;
        }
        // The countdown and mission checks run only while the mission is live: not fading out and
        // not inside a PEnding sequence.
        if (FTB_Status == 0 && PEnding_Status == 0)
        {
            CurrentMissionTime -= Time.fixedDeltaTime;
            // Below 5 seconds the warning blink starts. CurrentMissionTime_warning ends it itself
            // if the time is raised again, as modes 5 and 7 do on reaching a goal.
            if (CurrentMissionTime < 5)
            {
                Time_Warning_State = 1;
            }
            if (Time_Warning_State > 0)
            {
                CurrentMissionTime_warning();
            }
            // Flooring at 0 keeps the timer text from showing a negative time.
            if (CurrentMissionTime < 0)
            {
                CurrentMissionTime = 0;
            }
            CheckForMission();
            // This write happens only while PEnding_Status is 0, so it never disturbs the elapsed
            // count that PEnding keeps in the same field.
            StartTime = Time.time;
            // Skipped on the step where CheckForMission has just called MissionComplete and set
            // FTB_Status to 1.
            if (FTB_Status == 0)
            {
                SetPointers();
            }
        }
        // PEnding and FadeToBlack sit outside the check above, so they keep running after the
        // mission ends.
        if (PEnding_Status != 0)
        {
            PEnding();
        }
        FadeToBlack();
        // Briefing panel: state 1 waits 1 second and then shows the text, and state 2 keeps it for
        // 5 seconds and then destroys it. In World 1 missions 1 and 3 the clock runs three times
        // faster, so the waits are about 0.33 and 1.67 seconds.
        if (MT_State == 0)
        {
            return;
        }
        if (MT_State == 1)
        {
            if (Curr_World == 1)
            {
                if (CurrentMission_CW == 1 || CurrentMission_CW == 3)
                {
                    MT_Time += Time.fixedDeltaTime * 3f;
                }
                else
                {
                    MT_Time += Time.fixedDeltaTime;
                }
            }
            else
            {
                MT_Time += Time.fixedDeltaTime;
            }
            if (MT_Time > 1)
            {
                Vector3 panelPosition = MT_TM.transform.parent.localPosition;
                panelPosition.y = 0;
                MT_TM.transform.parent.localPosition = 
panelPosition;
                MT_TM.text = Missions_Text[(Curr_World - 1) * 
                13 + (CurrentMission_CW - 1)];
                // The background height grows with the line count: a text with two line breaks
                // gives 2 / 4 + 1 = 1.5.
                float bgHeight = GetLineBreaks(MT_TM.text) / 
                4f + 1;
                Vector3 bgScale = MT_TM.transform.parent.Find("BG_Group")
                .localScale;
                bgScale.y = bgHeight;
                MT_TM.transform.parent.Find("BG_Group").localScale = 
                bgScale;
                (MT_TM.transform.parent.Find("Missions_Text_Heading")
                 .GetComponent(typeof(TextMesh)) as TextMesh)
                .text = "MISSION " + CurrentMission_CW;
                MT_Time = 0;
                MT_State = 2;
                return;
            }
            return;
        }
        if (MT_State == 2)
        {
            if (Curr_World == 1)
            {
                if (CurrentMission_CW == 1 || CurrentMission_CW == 3)
                {
                    MT_Time += Time.fixedDeltaTime * 3f;
                }
                else
                {
                    MT_Time += Time.fixedDeltaTime;
                }
            }
            else
            {
                MT_Time += Time.fixedDeltaTime;
            }
            if (MT_Time > 5)
            {
                // The panel is destroyed, not hidden, so state 0 must stay final; states 1 and 2
                // both touch the panel's transform.
                MT_TM.text = string.Empty;
                UnityEngine.Object.Destroy
        ((MT_TM.transform.parent).gameObject);
                MT_Time = 0;
                MT_State = 0;
            }
        }
    }

    public virtual void PEnding()
    {
        // Step 1 runs once. It freezes the scene in the way the mode needs and resets StartTime so
        // it can count the delay before MissionComplete.
        if (PEnding_Status == 1)
        {
            // Mode 8 turns controls off and god mode on, stops the enemy, turns off its glow
            // trail, and has the character play a grab and then idle.
            if (CurrentMissionMode == 8)
            {
                Controller_Script.ControlsDisabled = true;
                Powerups_Main_Script_H.Activate_God_Mode(true);
                Enemy_Controller_Script.Enemy_Mode = 0;
                // The TrailRenderer on the enemy's Glow child is disabled only when GetComponent
                // finds one.
                if ((TrailRenderer)Enemy_T.Find("Glow")
                    .GetComponent(typeof(TrailRenderer)) 
            as TrailRenderer)
                {
                    ((TrailRenderer)Enemy_T.Find("Glow")
                     .GetComponent(typeof(TrailRenderer)) as TrailRenderer)
                .enabled = false;
                }
                Character_A.CrossFade("jumpgrab", 0.5f);
                Character_A.CrossFadeQueued("idle", 0.5f);
                StartTime = 0;
                PEnding_Status = 2;
                return;
            }
            if (CurrentMissionMode == 11)
            {
                Controller_Script.ControlsDisabled = true;
                Powerups_Main_Script_H.Activate_God_Mode(true);
                Enemy_Controller_Script.Enemy_Mode = 0;
                Character_A.CrossFade("idle", 1f);
                StartTime = 0;
                PEnding_Status = 2;
                return;
            }
            // Modes 13 and 14 only stop the enemy here; the player keeps control for another 1.5
            // seconds until step 2 takes it away.
            if (CurrentMissionMode == 13 || CurrentMissionMode == 14)
            {
                Enemy_Controller_Script.Enemy_Mode = 0;
                StartTime = 0;
                PEnding_Status = 2;
                return;
            }
            if (CurrentMissionMode == -1)
            {
                Controller_Script.ControlsDisabled = true;
                Powerups_Main_Script_H.Activate_God_Mode(true);
                Character_A.CrossFade("idle", 1f);
                StartTime = 0;
                PEnding_Status = 2;
                return;
            }
        }
        else
        {
            // Step 2 adds fixedDeltaTime to StartTime on each step, so the delays are in game
            // seconds. Mode 8 hides the glow after 0.5 seconds and completes after 1.5, modes 11
            // and -1 complete after 1, and modes 13 and 14 move to step 3 after 1.5.
            if (PEnding_Status == 2)
            {
                if (CurrentMissionMode == 8)
                {
                    StartTime += Time.fixedDeltaTime;
                    if (StartTime > 0.5f)
                    {
                        Enemy_T.Find("Glow").renderer.enabled = false;
                    }
                    if (StartTime > 1.5f)
                    {
                        MissionComplete();
                        // 100 matches no branch, so PEnding does nothing further. The nonzero
                        // value also keeps FixedUpdate's countdown stopped.
                        PEnding_Status = 100;
                        return;
                    }
                    return;
                }
                if (CurrentMissionMode == 11)
                {
                    StartTime += Time.fixedDeltaTime;
                    if (StartTime > 1)
                    {
                        MissionComplete();
                        PEnding_Status = 100;
                        return;
                    }
                    return;
                }
                else
                {
                    if (CurrentMissionMode == 13 
            || CurrentMissionMode == 14)
                    {
                        StartTime += Time.fixedDeltaTime;
                        if (StartTime > 1.5f)
                        {
                            Controller_Script.ControlsDisabled = true;
                            Powerups_Main_Script_H.Activate_God_Mode(true);
                            Character_A.CrossFade("idle", 1f);
                            StartTime = 0;
                            PEnding_Status = 3;
                            return;
                        }
                        return;
                    }
                    if (CurrentMissionMode == -1)
                    {
                        StartTime += Time.fixedDeltaTime;
                        if (StartTime > 1)
                        {
                            MissionComplete();
                            PEnding_Status = 100;
                        }
                    }
                }
            }
            else
            {
                // Step 3 waits another 1.5 seconds, so modes 13 and 14 reach MissionComplete about
                // 3 seconds after the enemy's energy runs out.
                if (PEnding_Status == 3)
                {
                    if (CurrentMissionMode == 13 
            || CurrentMissionMode == 14)
                    {
                        StartTime += Time.fixedDeltaTime;
                        if (StartTime > 1.5f)
                        {
                            MissionComplete();
                            PEnding_Status = 100;
                        }
                    }
                }
            }
        }
    }

    public virtual bool CheckPostEndingType()
    {
        // True for modes 1 to 7 and for mode 12; -1 is excluded by name because it is also at most
        // 7. These missions get a visible gate ahead of the player, and FadeToBlack waits for the
        // ball to pass it.
        return (CurrentMissionMode <= 7 
        || CurrentMissionMode == 12) && CurrentMissionMode != -1;
    }

    public virtual void MissionComplete()
    {
        // The gate is placed 80 mileage ahead for missions that end by running through it.
        // Otherwise it is positioned at the current mileage and then lifted to y 1000, out of
        // view.
        if (CheckPostEndingType())
        {
            InstantiateByNumber(gate, 0, CM_Mileage + 80, 0);
            Clear_Road = true;
            FTB_Status = 1;
        }
        else
        {
            InstantiateByNumber(gate, 0, CM_Mileage, 0);
            Vector3 gatePosition = gate.position;
            gatePosition.y = 1000;
            gate.position = gatePosition;
            Clear_Road = true;
            FTB_Status = 1;
        }
        // Marks the start of the flash curve in FadeToBlack.
        success_wait = Time.time;
        // Unlocks the next mission. The value is the overall 1-based number of the following
        // mission, so finishing World 1 mission 5 gives 0 * 13 + 6 = 6. This check only ever
        // raises the stored value.
        if ((Curr_World - 1) * 13 + (CurrentMission_CW + 1) > 
        Game_Controller_Script.MissionsUnlocked)
        {
            Game_Controller_Script.MissionsUnlocked = 
    (Curr_World - 1) * 13 + (CurrentMission_CW + 1);
        }
        // After the final World 2 mission, the count is set to exactly 27, even if it already
        // stood higher.
        if (Curr_World == 2 && CurrentMission_CW == 13)
        {
            Game_Controller_Script.MissionsUnlocked = 27;
        }
    }

    private void CheckForMission()
    {
        // Locals shared by the mode branches: goalPastPath and goalFraction for the road-clearing
        // test, and barGap for the distance between the player and goal markers.
        float goalPastPath = 0;
        float goalFraction = 0;
        float barGap = 0;
        // Single-goal modes, with one target mileage in Current_Mission_A[0].
        if (CurrentMissionMode == 1 || CurrentMissionMode == 2 
        || CurrentMissionMode == 4 || CurrentMissionMode == 6 
        || CurrentMissionMode == -1)
        {
            // For object type 16, the counter stays hidden until the player is within 40 mileage
            // of the goal.
            if (ObjectTypes[(Curr_World - 1) * 13 + CurrentMission_CW - 1]
                == 16)
            {
                if (CM_Mileage > (Current_Mission_A[0] - 40))
                {
                    Vector3 crystalPosition = HUD_Crystal.localPosition;
                    crystalPosition.y = 50;
                    HUD_Crystal.localPosition = crystalPosition;
                }
            }
            // Reaching the goal mileage wins. Modes 2 and 6 also count it as a collected object,
            // and mode -1 hands off to PEnding instead of completing at once. Either way
            // FixedUpdate stops calling this method, so the branch fires only once.
            if (CM_Mileage > Current_Mission_A[0])
            {
                if (CurrentMissionMode == 2 || CurrentMissionMode == 6)
                {
                    Vector3 crystalPosition = HUD_Crystal.localPosition;
                    crystalPosition.y = 50;
                    HUD_Crystal.localPosition = crystalPosition;
                    Crystal_collected++;
                    HUD_Crystal_text.text = 
    Crystal_collected + "/" + Object_Handles.Length;
                }
                if (CurrentMissionMode == -1)
                {
                    PEnding_Status = 1;
                }
                else
                {
                    MissionComplete();
                }
            }
            // goalPastPath is how far the goal lies past the current path piece, in path units
            // (mileage * 12). When it falls inside the next piece, its fraction of that piece is
            // compared with the checkpoint progress; within 0.15 the road is cleared of obstacles
            // near the goal.
            goalPastPath = Current_Mission_A[0] * 12f 
            - (PatchesRandomizer.PreviousTotalDistance 
            + CheckPoints_Main_Script.Path_Length);
            if (goalPastPath < CheckPoints_Main_Script.NextPath_Length)
            {
                goalFraction = goalPastPath / CheckPoints_Main_Script.NextPath_Length;
                if (Mathf.Abs(CheckPoints_Main_Script.CurrentPercent - goalFraction)
                    < 0.15f)
                {
                    Clear_Road = true;
                }
            }
            // Modes 2, 6 and -1 place their single object. Missions_Objects_Collected stays 0 in
            // these modes, so index 0 is used.
            if (CurrentMissionMode == 2 || CurrentMissionMode == 6 
            || CurrentMissionMode == -1)
            {
                if (!ObjectPlaced[Missions_Objects_Collected])
                {
                    if (CM_Mileage > Current_Mission_A[
                    Missions_Objects_Collected] - 200)
                    {
                        // The object is moved onto the road only when its target is within 200
                        // mileage and the current path already reaches that far. The left side is
                        // the path left after the player, using the mileage-times-12 minus
                        // PreviousTotalDistance conversion; the right side is the distance to the
                        // target in path units. At mileage 500 with a target of 650, the right
                        // side is 150 * 12 = 1800.
                        if (CheckPoints_Main_Script.Path_Length 
            - (CM_Mileage * 12f 
               - PatchesRandomizer.PreviousTotalDistance) 
            > (Current_Mission_A[Missions_Objects_Collected] 
                - CM_Mileage) * 12f)
                        {
                            // Mode -1 places its object 15 mileage past the goal mileage.
                            if (CurrentMissionMode == -1)
                            {
                                InstantiateByNumber
                (Object_Handles[Missions_Objects_Collected], 0, 
                 Current_Mission_A[Missions_Objects_Collected] + 15, 0);
                            }
                            else
                            {
                                InstantiateByNumber
                (Object_Handles[Missions_Objects_Collected], 0, 
                 Current_Mission_A[Missions_Objects_Collected], 0);
                            }
                            ObjectPlaced[Missions_Objects_Collected] = true;
                        }
                    }
                }
            }
            return;
        }
        // Mode 3 is a chain of goals at the mileages listed in Current_Mission_A, reached in
        // order.
        if (CurrentMissionMode == 3)
        {
            // Reaching a goal destroys its bar marker, except for the last one, which stays at the
            // top. With three goals, the third goal makes the counter 3, which exceeds Length - 1
            // = 2 and completes the mission.
            if (CM_Mileage > Current_Mission_A[Missions_Objects_Collected])
            {
                Vector3 crystalPosition = HUD_Crystal.localPosition;
                crystalPosition.y = 50;
                HUD_Crystal.localPosition = crystalPosition;
                Crystal_collected++;
                HUD_Crystal_text.text = 
    Crystal_collected + "/" + Object_Handles.Length;
                if (Missions_Objects_Collected < Current_Mission_A.Length - 1)
                {
                    Object.Destroy
                (Goal_Ts[Missions_Objects_Collected].gameObject);
                }
                Missions_Objects_Collected++;
                if (Missions_Objects_Collected > Current_Mission_A.Length - 1)
                {
                    MissionComplete();
                }
            }
            // After the last goal the counter equals the array length, so this guard keeps the
            // indexing below in range.
            if (Missions_Objects_Collected < Current_Mission_A.Length)
            {
                // Worked example: goal 650 gives 7800 path units. If the previous total plus the
                // current path length is 7000, the goal lies 800 into the next piece. With a next
                // piece of 1600 the fraction is 0.5, so the road clears while CurrentPercent is
                // between 0.35 and 0.65.
                goalPastPath = Current_Mission_A[Missions_Objects_Collected] * 12f 
            - (PatchesRandomizer.PreviousTotalDistance 
               + CheckPoints_Main_Script.Path_Length);
                if (goalPastPath < CheckPoints_Main_Script.NextPath_Length)
                {
                    goalFraction = goalPastPath / CheckPoints_Main_Script.NextPath_Length;
                    if (Mathf.Abs(CheckPoints_Main_Script.CurrentPercent - goalFraction)
                    < 0.15f)
                    {
                        Clear_Road = true;
                        // From the last goal on (counter at least Length - 1), the road stays
                        // clear for the rest of the mission.
                        if (Missions_Objects_Collected > 
                Current_Mission_A.Length - 2)
                        {
                            DontMakeClearRoadFalse = true;
                        }
                    }
                    else
                    {
                        if (!DontMakeClearRoadFalse)
                        {
                            Clear_Road = false;
                        }
                    }
                }
                if (!ObjectPlaced[Missions_Objects_Collected])
                {
                    if (CM_Mileage > Current_Mission_A[
                    Missions_Objects_Collected] - 200)
                    {
                        if (CheckPoints_Main_Script.Path_Length 
            - (CM_Mileage * 12f 
               - PatchesRandomizer.PreviousTotalDistance) 
            > (Current_Mission_A[Missions_Objects_Collected] 
                - CM_Mileage) * 12f)
                        {
                            InstantiateByNumber
            (Object_Handles[Missions_Objects_Collected], 0, 
             Current_Mission_A[Missions_Objects_Collected], 0);
                            ObjectPlaced[Missions_Objects_Collected] = true;
                        }
                    }
                }
            }
            return;
        }
        // In modes 5 and 7, Current_Mission_A holds (mileage, seconds) pairs, so goal k is at
        // index 2k and its time at 2k + 1.
        if (CurrentMissionMode == 5 || CurrentMissionMode == 7)
        {
            if (CM_Mileage > Current_Mission_A[Missions_Objects_Collected * 2])
            {
                Vector3 crystalPosition = HUD_Crystal.localPosition;
                crystalPosition.y = 50;
                HUD_Crystal.localPosition = crystalPosition;
                Crystal_collected++;
                HUD_Crystal_text.text = 
    Crystal_collected + "/" + Object_Handles.Length;
                if (Missions_Objects_Collected < 
                Current_Mission_A.Length / 2 - 1)
                {
                    Object.Destroy
                (Goal_Ts[Missions_Objects_Collected].gameObject);
                }
                Missions_Objects_Collected++;
                // Each goal reached restarts the countdown with the next pair's time and moves the
                // timer text just below that goal's marker. For World 1 mission 7 (450, 22, 970,
                // 23, 1680, 29), reaching 450 sets the time to 23 seconds.
                if (Missions_Objects_Collected < Current_Mission_A.Length / 2)
                {
                    CurrentMissionTime = Current_Mission_A[
                Missions_Objects_Collected * 2 + 1];
                    float timerY = Goal_Ts[Missions_Objects_Collected].localPosition.y 
            - 0.02f;
                    Vector3 timerPosition = Timer_Text_T.localPosition;
                    timerPosition.y = timerY;
                    Timer_Text_T.localPosition = timerPosition;
                }
                else
                {
                    MissionComplete();
                }
            }
            // Only mode 7 clears the road and places objects; mode 5 checks only mileage and time.
            if (CurrentMissionMode == 7 
    && Missions_Objects_Collected < Current_Mission_A.Length / 2)
            {
                goalPastPath = Current_Mission_A[Missions_Objects_Collected * 2] 
        * 12f - (PatchesRandomizer.PreviousTotalDistance 
            + CheckPoints_Main_Script.Path_Length);
                if (goalPastPath < CheckPoints_Main_Script.NextPath_Length)
                {
                    goalFraction = goalPastPath / CheckPoints_Main_Script.NextPath_Length;
                    if (Mathf.Abs(CheckPoints_Main_Script.CurrentPercent - goalFraction)
                    < 0.15f)
                    {
                        Clear_Road = true;
                        if (Missions_Objects_Collected > 
                Current_Mission_A.Length / 2 - 2)
                        {
                            DontMakeClearRoadFalse = true;
                        }
                    }
                    else
                    {
                        if (!DontMakeClearRoadFalse)
                        {
                            Clear_Road = false;
                        }
                    }
                }
                if (!ObjectPlaced[Missions_Objects_Collected])
                {
                    if (CM_Mileage > Current_Mission_A[
                    Missions_Objects_Collected * 2] - 200)
                    {
                        if (CheckPoints_Main_Script.Path_Length 
            - (CM_Mileage * 12f 
               - PatchesRandomizer.PreviousTotalDistance) 
            > (Current_Mission_A[Missions_Objects_Collected * 2] 
                - CM_Mileage) * 12f)
                        {
                            InstantiateByNumber
            (Object_Handles[Missions_Objects_Collected], 0, 
             Current_Mission_A[Missions_Objects_Collected * 2], 0);
                            ObjectPlaced[Missions_Objects_Collected] = true;
                        }
                    }
                }
            }
            return;
        }
        // In mode 8 the player wins by bringing their marker to within 0.01 below the goal marker
        // or past it. A gap wider than the whole bar fails with ChaseFailed and stops the enemy.
        if (CurrentMissionMode == 8)
        {
            barGap = Mathf.Abs(Player_Bar_Pos - Goal_Bar_Pos);
            if (Goal_Bar_Pos - Player_Bar_Pos < 0.01f)
            {
                PEnding_Status = 1;
            }
            else
            {
                if (barGap > 1)
                {
                    SetMissionFailedType(TypesOfFail.ChaseFailed);
                    Enemy_Controller_Script.Enemy_Mode = 0;
                    CurrentMissionTime = 0;
                }
            }
            return;
        }
        // Mode 9 reverses mode 8: the player fails unless their marker stays at least 0.01 above
        // the goal marker, and wins by getting more than a full bar ahead.
        if (CurrentMissionMode == 9)
        {
            barGap = Mathf.Abs(Player_Bar_Pos - Goal_Bar_Pos);
            if (Player_Bar_Pos - Goal_Bar_Pos < 0.01f)
            {
                CurrentMissionTime = 0;
            }
            else
            {
                if (barGap > 1)
                {
                    MissionComplete();
                }
            }
            return;
        }
        // In mode 10, at the finish mileage Current_Mission_A[2], the player wins only if their
        // marker is above the rival's.
        if (CurrentMissionMode == 10)
        {
            if (CM_Mileage > Current_Mission_A[2])
            {
                if (Player_Bar_Pos > Goal_Bar_Pos)
                {
                    MissionComplete();
                }
                else
                {
                    CurrentMissionTime = 0;
                }
            }
            return;
        }
        // Mode 11 succeeds once the mileage passes Total_DistanceToBeCovered. Until then the gap
        // must stay between Current_Mission_A[2] tenths and 1. With World 2 mission 3's value of
        // 3, a gap under 0.3 fails with SpyFailed and a gap over 1 fails with ChaseFailed.
        if (CurrentMissionMode == 11)
        {
            barGap = Mathf.Abs(Player_Bar_Pos - Goal_Bar_Pos);
            if (CM_Mileage > Total_DistanceToBeCovered)
            {
                PEnding_Status = 1;
            }
            else
            {
                if ((barGap < Current_Mission_A[2] / 10f || barGap > 1))
                {
                    CurrentMissionTime = 0;
                    if (barGap > 1)
                    {
                        SetMissionFailedType
                    (TypesOfFail.ChaseFailed);
                    }
                    else
                    {
                        SetMissionFailedType(TypesOfFail.SpyFailed);
                    }
                    Enemy_Controller_Script.Enemy_Mode = 0;
                }
            }
            // A single object is placed once, 20 mileage past the last table value (2220 for World
            // 2 mission 3), after the usual 200-mileage and path-length checks.
            if (ObjectPlaced[Missions_Objects_Collected])
            {
                return;
            }
            if (CM_Mileage <= Current_Mission_A[
            Current_Mission_A.Length - 1] - 200)
            {
                return;
            }
            if (CheckPoints_Main_Script.Path_Length 
     - (CM_Mileage * 12f 
        - PatchesRandomizer.PreviousTotalDistance) <= 
     (Current_Mission_A[
     Current_Mission_A.Length - 1] - CM_Mileage) * 12f)
            {
                return;
            }
            InstantiateByNumber
    (Object_Handles[Missions_Objects_Collected], 0, 
     Current_Mission_A[Current_Mission_A.Length - 1] + 20, 0);
            ObjectPlaced[Missions_Objects_Collected] = true;
            return;
        }
        // In mode 12, Current_Mission_A[0] and [1] set up the enemy, and goal k is at index k + 2.
        if (CurrentMissionMode == 12)
        {
            if (CM_Mileage > Current_Mission_A[Missions_Objects_Collected + 2])
            {
                Vector3 crystalPosition = HUD_Crystal.localPosition;
                crystalPosition.y = 50;
                HUD_Crystal.localPosition = crystalPosition;
                Crystal_collected++;
                HUD_Crystal_text.text = 
    Crystal_collected + "/" + Object_Handles.Length;
                if (Missions_Objects_Collected < 
                Current_Mission_A.Length - 3)
                {
                    Object.Destroy
                (Goal_Ts[Missions_Objects_Collected + 1].gameObject);
                }
                Missions_Objects_Collected++;
                if (Missions_Objects_Collected > Current_Mission_A.Length - 3)
                {
                    MissionComplete();
                }
            }
            else
            {
                // If the rival's marker passes the current goal's bar height first, that goal is
                // lost and the mission fails with lotchWon. With a total of 2650, the first goal
                // at 1240 is lost once Goal_Bar_Pos exceeds about 0.468.
                if (Goal_Bar_Pos > 
                (Current_Mission_A[Missions_Objects_Collected + 2] * 1f) 
                / Total_DistanceToBeCovered)
                {
                    if (Missions_Objects_Collected < 
                Current_Mission_A.Length - 3)
                    {
                        Object.Destroy
                    (Goal_Ts[Missions_Objects_Collected + 1].gameObject);
                    }
                    Missions_Objects_Collected++;
                    CurrentMissionTime = 0;
                    SetMissionFailedType(TypesOfFail.lotchWon);
                }
            }
            // Objects are placed ahead only while goals remain; Length - 2 is the number of goals.
            if (Missions_Objects_Collected < Current_Mission_A.Length - 2 
    && !ObjectPlaced[Missions_Objects_Collected] 
    && CM_Mileage > (Current_Mission_A[Missions_Objects_Collected + 2] - 200) 
    && CheckPoints_Main_Script.Path_Length - (CM_Mileage * 12f 
            - PatchesRandomizer.PreviousTotalDistance) > 
    (Current_Mission_A[Missions_Objects_Collected + 2] - CM_Mileage) * 12f)
            {
                InstantiateByNumber(Object_Handles[
        Missions_Objects_Collected], 0, 
        Current_Mission_A[Missions_Objects_Collected + 2], 0);
                ObjectPlaced[Missions_Objects_Collected] = true;
            }
        }
        else
        {
            // In modes 13 and 14, each fixed step with the enemy closer than 15 units at boost
            // level 3 counts as a hit on the enemy and a collision for the player. Otherwise, a
            // bar gap wider than 1 fails with ChaseFailed.
            if (CurrentMissionMode == 13 || CurrentMissionMode == 14)
            {
                barGap = Mathf.Abs(Player_Bar_Pos - Goal_Bar_Pos);
                if (!((Enemy_T.position 
    - Ball_T.position).magnitude >= 15) && Controller_Script.boost_level == 3)
                {
                    Enemy_Controller_Script_H.EnemyHit();
                    Controller_Script_H.CollidedWithObstacle();
                }
                else
                {
                    if (barGap > 1)
                    {
                        CurrentMissionTime = 0;
                        SetMissionFailedType(
                TypesOfFail.ChaseFailed);
                        Enemy_Controller_Script.Enemy_Mode = 0;
                    }
                }
                // Once Enemy_Energy reaches 0 or below, PEnding runs the roughly 3-second ending.
                if (Enemy_Controller_Script.Enemy_Energy <= 0)
                {
                    PEnding_Status = 1;
                }
            }
        }
    }

    private void FadeToBlack()
    {
        // The gate's Plane child carries the flash renderer and the LensFlare that every step
        // below uses.
        Transform plane = gate.FindChild("Plane").transform;
        if (FTB_Status == 0)
        {
            return;
        }
        // Step 1: the flash grows as sin((now - success_wait) * 2), scaled to 0 to 4. At an
        // argument of 1.54, about 0.77 seconds in and close to the sine's peak, it snaps to 4,
        // plays the gate's open animation and moves on.
        if (FTB_Status == 1)
        {
            // The flash runs only while the gate sits at a non-negative x; until then this step
            // waits.
            if (gate.position.x >= 0)
            {
                plane.renderer.enabled = true;
                Curr_Lerp_ISin_Val = (Time.time - success_wait) * 2;
                Curr_Lerp_Val = Mathf.Sin(Curr_Lerp_ISin_Val);
                Vector3 scale = plane.localScale;
                scale.x = Mathf.Lerp(0, 4f, Curr_Lerp_Val);
                plane.localScale = scale;
                // The y scale copies the x scale so the flash stays square.
                float y = plane.localScale.x;
                scale = plane.localScale;
                scale.y = y;
                plane.localScale = scale;
                if (Curr_Lerp_ISin_Val >= 1.54f)
                {
                    gate_anim.Play("open");
                    gate_anim["open"].speed = 1;
                    scale = plane.localScale;
                    scale.x = 4f;
                    plane.localScale = scale;
                    scale = plane.localScale;
                    scale.y = 4f;
                    plane.localScale = scale;
                    FTB_Status = 2;
                }
            }
        }
        else
        {
            if (FTB_Status == 2)
            {
                // Step 2 slides the HUD group toward z -500, covering 2 * deltaTime of the
                // remaining gap each call (inside FixedUpdate, deltaTime is the fixed step). Gate
                // missions wait for the ball to reach the gate's x while the flare flickers
                // between 1 and 2.5; other missions wait until the HUD passes z -400.
                if (CheckPostEndingType())
                {
                    Transform hudGroup = GameObject
            .Find("HUD_Main_Group/HUD_Group").transform;
                    float z = Mathf.Lerp(
            hudGroup.localPosition.z, -500f, Time.deltaTime * 2);
                    Vector3 hudPosition = hudGroup.localPosition;
                    hudPosition.z = z;
                    hudGroup.localPosition = hudPosition;
                    if (Ball_T.transform.position.x 
            >= gate.transform.position.x)
                    {
                        success_wait = Time.time;
                        FTB_Status = 3;
                    }
                    else
                    {
                        ((LensFlare)plane.GetComponent("LensFlare")).brightness = 
                UnityEngine.Random.Range(1, 2.5f);
                    }
                }
                else
                {
                    Transform hudGroup = GameObject
            .Find("HUD_Main_Group/HUD_Group").transform;
                    float z = Mathf.Lerp(
            hudGroup.localPosition.z, -500, Time.deltaTime * 2);
                    Vector3 hudPosition = hudGroup.localPosition;
                    hudPosition.z = z;
                    hudGroup.localPosition = hudPosition;
                    if (hudGroup.localPosition.z < -400)
                    {
                        success_wait = Time.time;
                        FTB_Status = 3;
                    }
                }
            }
            else
            {
                // Step 3 pulses the flare at sin(t) * 60, with t in seconds since step 2 ended. It
                // stops when the sine passes 0.99 (about 1.43 seconds) or when 4 seconds pass. It
                // then opens menu 4 through InGame_Script and moves to step 4, which no branch
                // handles.
                if (FTB_Status == 3)
                {
                    Curr_Lerp_ISin_Val = (Time.time - success_wait) * 1;
                    Curr_Lerp_Val = Mathf.Sin(Curr_Lerp_ISin_Val);
                    if (Time.time - success_wait >= 4 
        || Curr_Lerp_Val > 0.99f)
                    {
                        // A single Lerp step toward 0, scaled by MenuSpeedFactor; this branch is
                        // not reached again because the status moves to 4.
                        float brightness = Mathf.Lerp(
        ((LensFlare)plane.GetComponent("LensFlare")).brightness, 
        0f, Time.deltaTime * 40 / InGame_Script.MenuSpeedFactor);
                        ((LensFlare)plane.GetComponent("LensFlare")).brightness 
                = brightness;
                        InGame_Script_H.SetupDeathMenu(4);
                        FTB_Status = 4;
                    }
                    else
                    {
                        ((LensFlare)plane.GetComponent("LensFlare"))
                .brightness = Curr_Lerp_Val * 60;
                    }
                }
            }
        }
    }

    private void SetInitialPointers()
    {
        int i = 0;
        Transform lowMarker;
        // The counter is hidden first; only modes with collectables bring it back further down.
        Vector3 localPosition = HUD_Crystal.localPosition;
        localPosition.y = 1000;
        HUD_Crystal.localPosition = 
            localPosition;
        Transform highMarker;
        // Single-goal modes get one marker at the top of the bar, with the goal mileage as the
        // full bar length.
        if (CurrentMissionMode == 1 || CurrentMissionMode == 2 
        || CurrentMissionMode == 4 || CurrentMissionMode == 6 
        || CurrentMissionMode == -1)
        {
            Goal_Ts_LenMinusOne = 0;
            Goal_Ts = new Transform[Goal_Ts_LenMinusOne + 1];
            Goal_Ts[0] = GetIcons();
            if (Goal_Ts[0] != null)
            {
                Vector3 iconPosition = 
                Goal_Ts[0].localPosition;
                iconPosition.y = 1;
                Goal_Ts[0].localPosition = 
                    iconPosition;
            }
            Total_DistanceToBeCovered = Current_Mission_A[0];
            // The timed single-goal modes show the timer text at the top, next to the goal.
            if (CurrentMissionMode == 4 || CurrentMissionMode == 6 
            || CurrentMissionMode == -1)
            {
                Vector3 timerPosition = 
                Timer_Text_T.localPosition;
                timerPosition.y = 1;
                Timer_Text_T.localPosition = 
                    timerPosition;
            }
            // Object type 16 moves the whole mission bar to x 300.
            if (ObjectTypes[(Curr_World - 1) * 13 + CurrentMission_CW - 1]
                == 16)
            {
                Vector3 barPosition = 
                GameObject.Find(
            "HUD_Main_Group/HUD_Group/Mission_Bar_Group").transform.localPosition;
                barPosition.x = 300;
                GameObject.Find(
            "HUD_Main_Group/HUD_Group/Mission_Bar_Group").transform.localPosition = 
                    barPosition;
            }
        }
        else
        {
            // Mode 3 gets one marker per goal. Each is a copy of the marker from GetIcons with the
            // same parent, scale and rotation, placed at goal mileage over last goal mileage. For
            // World 1 mission 4 (650, 950, 1680), the markers sit at about 0.387, 0.565 and 1.
            if (CurrentMissionMode == 3)
            {
                Goal_Ts_LenMinusOne = Current_Mission_A.Length - 1;
                Goal_Ts = new Transform[Goal_Ts_LenMinusOne + 1];
                Goal_Ts[0] = GetIcons();
                Total_DistanceToBeCovered = 
                Current_Mission_A[Goal_Ts_LenMinusOne];
                i = 1;
                for (; i < Goal_Ts_LenMinusOne + 1; i++)
                {
                    Goal_Ts[i] = (Transform)
                Object.Instantiate(Goal_Ts[0], Goal_Ts[0].position, 
                                   Quaternion.identity);
                    Goal_Ts[i].parent = Goal_Ts[0].parent;
                    Goal_Ts[i].localScale = Goal_Ts[0].localScale;
                    Goal_Ts[i].localEulerAngles = 
                Goal_Ts[0].localEulerAngles;
                    float y = Current_Mission_A[i] * 1f 
                / Total_DistanceToBeCovered;
                    Vector3 iconPosition = 
                Goal_Ts[i].localPosition;
                    iconPosition.y = y;
                    Goal_Ts[i].localPosition = 
                        iconPosition;
                }
                float firstY = Current_Mission_A[0] * 1f / Total_DistanceToBeCovered;
                Vector3 firstPosition = 
        Goal_Ts[0].localPosition;
                firstPosition.y = firstY;
                Goal_Ts[0].localPosition = 
                    firstPosition;
            }
            else
            {
                // Modes 5 and 7 use every even index. The bar length is the last mileage, at
                // Length - 2, and the timer text starts just below the first marker.
                if (CurrentMissionMode == 5 || CurrentMissionMode == 7)
                {
                    Goal_Ts_LenMinusOne = Current_Mission_A.Length / 2 - 1;
                    Goal_Ts = new Transform[Goal_Ts_LenMinusOne + 1];
                    Goal_Ts[0] = GetIcons();
                    Total_DistanceToBeCovered = Current_Mission_A[
            Current_Mission_A.Length - 2];
                    i = 1;
                    for (; i < Goal_Ts_LenMinusOne + 1; i++)
                    {
                        Goal_Ts[i] = (Transform)Object.Instantiate(
                Goal_Ts[0], Goal_Ts[0].position, Quaternion.identity);
                        Goal_Ts[i].parent = Goal_Ts[0].parent;
                        Goal_Ts[i].localScale = 
                Goal_Ts[0].localScale;
                        Goal_Ts[i].localEulerAngles = 
                Goal_Ts[0].localEulerAngles;
                        float y = Current_Mission_A[i * 2] * 1f 
                    / Total_DistanceToBeCovered;
                        Vector3 iconPosition = 
                    Goal_Ts[i].localPosition;
                        iconPosition.y = y;
                        Goal_Ts[i].localPosition = 
                            iconPosition;
                    }
                    float firstY = Current_Mission_A[0] * 1f / 
                Total_DistanceToBeCovered;
                    Vector3 firstPosition = 
            Goal_Ts[0].localPosition;
                    firstPosition.y = firstY;
                    Goal_Ts[0].localPosition = 
                        firstPosition;
                    float timerY = Goal_Ts[0].localPosition.y - 0.02f;
                    Vector3 timerPosition = 
            Timer_Text_T.localPosition;
                    timerPosition.y = timerY;
                    Timer_Text_T.localPosition = 
                        timerPosition;
                }
                else
                {
                    // The enemy modes put the goal marker at the top. Current_Mission_A[0] times
                    // 12 is the enemy's starting path distance and [1] is its speed factor, so
                    // World 1 mission 9 (25, 3) starts the enemy at 300 with factor 3. The bar
                    // length stays 0 here, which SetPointers never divides by, since it computes
                    // the player marker only for modes up to 7.
                    if (CurrentMissionMode == 8 
            || CurrentMissionMode == 9 
            || CurrentMissionMode == 10 
            || CurrentMissionMode == 13 
            || CurrentMissionMode == 14)
                    {
                        Goal_Ts_LenMinusOne = 0;
                        if (CurrentMissionMode == 10)
                        {
                            Goal_Ts_LenMinusOne = 1;
                        }
                        Goal_Ts = new Transform[Goal_Ts_LenMinusOne + 1];
                        Goal_Ts[Goal_Ts_LenMinusOne] = 
                GetIcons();
                        Vector3 iconPosition = Goal_Ts[
                Goal_Ts_LenMinusOne].localPosition;
                        iconPosition.y = 1f;
                        Goal_Ts[
                Goal_Ts_LenMinusOne].localPosition = iconPosition;
                        Total_DistanceToBeCovered = 0;
                        // Mode 10 keeps the goal marker at index 1 and puts the rival marker at
                        // index 0, starting at the enemy mileage over the finish mileage
                        // Current_Mission_A[2].
                        if (CurrentMissionMode == 10)
                        {
                            Total_DistanceToBeCovered = Current_Mission_A[2];
                            Goal_Ts[0] = GameObject.Find(
                "HUD_Main_Group/HUD_Group/Mission_Bar_Group/Pointers_Group/Enemy_03"
            )
                    .transform;
                            float y = Current_Mission_A[0] * 1f 
                    / Total_DistanceToBeCovered;
                            Vector3 rivalPosition = 
                    Goal_Ts[0].localPosition;
                            rivalPosition.y = y;
                            Goal_Ts[
                    0].localPosition = rivalPosition;
                        }
                        CheckPoints_Main_Script
                .EnemyCurrentDistanceOnPath = Current_Mission_A[0] * 12f;
                        Enemy_Controller_Script.Enemy_Speed_Factor = 
                Current_Mission_A[1];
                    }
                    else
                    {
                        // Mode 11 also brackets the middle of the bar with two CP markers at 0.5
                        // minus and plus half of Current_Mission_A[2] tenths. With a value of 3
                        // they sit at 0.35 and 0.65, and the bar length is Current_Mission_A[3].
                        if (CurrentMissionMode == 11)
                        {
                            Goal_Ts_LenMinusOne = 0;
                            Goal_Ts = new Transform[Goal_Ts_LenMinusOne + 1];
                            Goal_Ts[0] = GetIcons();
                            Vector3 iconPosition = Goal_Ts[
                    0].localPosition;
                            iconPosition.y = 1f;
                            Goal_Ts[0]
                    .localPosition = iconPosition;
                            Total_DistanceToBeCovered = 
                    Current_Mission_A[3];
                            CheckPoints_Main_Script
                    .EnemyCurrentDistanceOnPath = Current_Mission_A[0] * 12f;
                            Enemy_Controller_Script.Enemy_Speed_Factor = 
                    Current_Mission_A[1];
                            lowMarker = GameObject.Find(
                    "HUD_Main_Group/HUD_Group/Mission_Bar_Group/Pointers_Group/CP")
                .transform;
                            float lowY = 0.5f - 
                Current_Mission_A[2] / 10f / 2f;
                            Vector3 lowPosition = 
                    lowMarker.localPosition;
                            lowPosition.y = lowY;
                            lowMarker.localPosition 
                    = lowPosition;
                            highMarker = (Transform)
                Object.Instantiate(lowMarker, lowMarker.position, 
                                   Quaternion.identity);
                            highMarker.parent = lowMarker.parent;
                            highMarker.localScale = lowMarker.localScale;
                            highMarker.localEulerAngles = 
                lowMarker.localEulerAngles;
                            float highY = 0.5f + 
                Current_Mission_A[2] / 10f / 2f;
                            Vector3 highPosition = 
                    highMarker.localPosition;
                            highPosition.y = highY;
                            highMarker.localPosition = 
                        highPosition;
                        }
                        else
                        {
                            // Mode 12 keeps index 0 for the rival marker and builds the goal
                            // markers from index 1. World 2 mission 8 (10, 3, 1240, 1730, 2100,
                            // 2650) gives a Goal_Ts of length 5, a total of 2650, and goal heights
                            // of about 0.468, 0.653, 0.792 and 1.
                            if (CurrentMissionMode == 12)
                            {
                                Goal_Ts_LenMinusOne = 
                Current_Mission_A.Length - 2;
                                Goal_Ts = new Transform[Goal_Ts_LenMinusOne + 1];
                                Goal_Ts[1] = GetIcons();
                                Total_DistanceToBeCovered = 
                Current_Mission_A[Goal_Ts_LenMinusOne + 1];
                                i = 2;
                                for (; i < Goal_Ts_LenMinusOne + 1; i++)
                                {
                                    Goal_Ts[i] = (Transform)
                    Object.Instantiate(
                    Goal_Ts[1], Goal_Ts[1].position, Quaternion.identity);
                                    Goal_Ts[i].parent = Goal_Ts[1].parent;
                                    Goal_Ts[i].localScale = Goal_Ts[1].localScale;
                                    Goal_Ts[i].localEulerAngles = 
                    Goal_Ts[1].localEulerAngles;
                                    float y = Current_Mission_A[
                        i + 1] * 1f / Total_DistanceToBeCovered;
                                    Vector3 iconPosition = 
                        Goal_Ts[i].localPosition;
                                    iconPosition.y = y;
                                    Goal_Ts[i].localPosition = 
                            iconPosition;
                                }
                                float firstY = Current_Mission_A[2] * 1f 
                    / Total_DistanceToBeCovered;
                                Vector3 firstPosition = Goal_Ts[
                        1].localPosition;
                                firstPosition.y = firstY;
                                Goal_Ts[1]
                        .localPosition = firstPosition;
                                // The rival marker is fetched only for object type 11, which is
                                // World 2 mission 8's type.
                                if (ObjectTypes[(Curr_World - 1) * 13 
                            + CurrentMission_CW - 1] == 11)
                                {
                                    Goal_Ts[0] = GameObject
                            .Find(
                    "HUD_Main_Group/HUD_Group/Mission_Bar_Group/Pointers_Group/Enemy_03"
                )
                                .transform;
                                }
                                Vector3 rivalPosition = 
                    Goal_Ts[0].localPosition;
                                rivalPosition.y = 1;
                                Goal_Ts[0]
                    .localPosition = rivalPosition;
                                CheckPoints_Main_Script
                    .EnemyCurrentDistanceOnPath = Current_Mission_A[0] 
                    * 12f;
                                Enemy_Controller_Script.Enemy_Speed_Factor = 
                    Current_Mission_A[1];
                            }
                        }
                    }
                }
            }
        }
        // Modes with collectables get one object slot per goal marker. Mode 12 gets one fewer,
        // because Goal_Ts[0] is the rival.
        if (CurrentMissionMode == 2 || CurrentMissionMode == 3 
        || CurrentMissionMode == 6 || CurrentMissionMode == 7 
        || CurrentMissionMode == 11 || CurrentMissionMode == 12 
        || CurrentMissionMode == -1)
        {
            if (CurrentMissionMode != 12)
            {
                Object_Handles = new Transform[Goal_Ts.Length];
                NUM_Collecables = Goal_Ts.Length;
                ObjectPlaced = new bool[Goal_Ts.Length];
            }
            else
            {
                if (CurrentMissionMode == 12)
                {
                    NUM_Collecables = Goal_Ts.Length - 1;
                    Object_Handles = new Transform[Goal_Ts.Length - 1];
                    ObjectPlaced = new bool[Goal_Ts.Length - 1];
                }
            }
            i = 0;
            for (; i < ObjectPlaced.Length; i++)
            {
                ObjectPlaced[i] = false;
            }
            // Modes -1 and 11 keep the counter hidden. Object type 16 also hides it, until
            // CheckForMission shows it near the goal.
            if (CurrentMissionMode != -1 && CurrentMissionMode != 11)
            {
                if (ObjectTypes[(Curr_World - 1) * 13 + CurrentMission_CW - 1]
                    != 16)
                {
                    Vector3 crystalPosition = 
                HUD_Crystal.localPosition;
                    crystalPosition.y = 50;
                    HUD_Crystal.localPosition = 
                        crystalPosition;
                }
                else
                {
                    Vector3 crystalPosition = 
                HUD_Crystal.localPosition;
                    crystalPosition.y = 1000;
                    HUD_Crystal.localPosition = 
                        crystalPosition;
                }
                HUD_Crystal_text.text = 
        "0/" + Object_Handles.Length;
            }
            InitializeCrystals();
        }
        // Goal_Bar_Pos starts at the first marker's height, or at 1 when there is no marker.
        // SetPointers writes it back to that marker on every step.
        Player_Bar_Pos = 0;
        if (Goal_Ts[0] != null)
        {
            Goal_Bar_Pos = Goal_Ts[0].localPosition.y;
        }
        else
        {
            Goal_Bar_Pos = 1;
        }
        Vector3 playerPosition = Player_T.localPosition;
        playerPosition.y = Player_Bar_Pos;
        Player_T.localPosition = 
            playerPosition;
    }

    private void InitializeCrystals()
    {
        // GetCrystal returns null for spawn type 0, and the handles then stay null. Each copy
        // starts at y 10000, out of view, until InstantiateByNumber moves it onto the road.
        Transform object_H = GetCrystal();
        if (object_H != null)
        {
            int i = 0;
            for (; i < Object_Handles.Length; i++)
            {
                Object_Handles[i] = ((Transform)
        Object.Instantiate(GetCrystal(), 
                           new Vector3(0, 10000, 0), 
                           default(Quaternion))).transform;
            }
        }
    }

    private void SetPointers()
    {
        // For modes up to 7, including -1, the player marker is the mileage over the bar length,
        // clamped to 0..1; at 840 of 1680 it sits at 0.5. This method does not change
        // Player_Bar_Pos for modes above 7.
        if (CurrentMissionMode <= 7)
        {
            Player_Bar_Pos = Mathf.Clamp(
        Controller_Script.Current_Mileage / Total_DistanceToBeCovered, 0, 1);
            // The timer text is shown only for the timed modes and is blanked once the fade has
            // begun.
            if ((CurrentMissionMode >= 4 && CurrentMissionMode <= 7) 
        || CurrentMissionMode == -1)
            {
                if (FTB_Status == 0)
                {
                    Timer_Text_GT.text = 
        ToStringTime((int)(CurrentMissionTime));
                }
                else
                {
                    Timer_Text_GT.text = string.Empty;
                }
            }
            else
            {
                Timer_Text_GT.text = string.Empty;
            }
        }
        // Goal_Ts[0] is null when GetIcons found no marker for the mission type, and the goal
        // marker update is then skipped.
        if (Goal_Ts[0] != null)
        {
            Vector3 localPosition = Goal_Ts[0].localPosition;
            localPosition.y = Goal_Bar_Pos;
            Goal_Ts[0].localPosition = 
                localPosition;
        }
        Vector3 playerPosition = 
    Player_T.localPosition;
        playerPosition.y = Player_Bar_Pos;
        Player_T.localPosition = 
            playerPosition;
    }

    public virtual void SetEnemyMissionPointers()
    {
        // Copies the current static bar positions onto the player marker and the first goal marker
        // without recomputing either.
        Vector3 localPosition = Player_T.localPosition;
        localPosition.y = Player_Bar_Pos;
        Player_T.localPosition = 
            localPosition;
        Vector3 localPosition2 = 
    Goal_Ts[0].localPosition;
        localPosition2.y = Goal_Bar_Pos;
        Goal_Ts[0].localPosition = 
            localPosition2;
    }

    private void CurrentMissionTime_warning()
    {
        // State 2 restores the blue light once and returns to state 0.
        if (Time_Warning_State != 1)
        {
            if (Time_Warning_State == 2)
            {
                Timer_Light_Blue_R.enabled = true;
                Timer_Light_Red_R.enabled = false;
                Time_Warning_State = 0;
            }
        }
        else
        {
            // val advances by 6 per second and Repeat folds it into 0..2, so blue and red
            // alternate every 1/6 second, one full blink every third of a second.
            val += Time.fixedDeltaTime * 6f;
            if (Mathf.Repeat(val, 2f) < 1)
            {
                Timer_Light_Blue_R.enabled = true;
                Timer_Light_Red_R.enabled = false;
            }
            else
            {
                Timer_Light_Blue_R.enabled = false;
                Timer_Light_Red_R.enabled = true;
            }
            // Blinking continues while the time is 5 or less. If the time has gone back up, state
            // 2 restores the lights on the next call.
            if (CurrentMissionTime <= 5)
            {
                return;
            }
            Time_Warning_State = 2;
        }
    }

    private void Set_Icon()
    {
        Transform notifGroup = GameObject.Find(
    "HUD_Main_Group/HUD_Group/HUD_Collection_Notif_Group").transform;
        // Each child of the counter's Pointers_Group is shown at y 0 if its name matches the bar
        // marker GetIcons picks, and hidden at y 100 otherwise. The notification group's child at
        // the same index is moved the same way, so both groups must keep their children in the
        // same order.
        string name = ((Object)GetIcons()).name;
        int i = 0;
        for (; i < HUD_Crystal.Find("Pointers_Group").GetChildCount(); i++)
        {
            if (((Object)HUD_Crystal.Find("Pointers_Group")
             .GetChild(i))
                .name == name)
            {
                Vector3 localPosition = (
                HUD_Crystal.Find("Pointers_Group")
                 .GetChild(i)
                 .transform)
                .localPosition;
                localPosition.y = 0;
                (
            HUD_Crystal.Find("Pointers_Group")
             .GetChild(i)
             .transform)
            .localPosition = 
                    localPosition;
                Vector3 notifPosition = (
            notifGroup.Find("Pointers_Group").GetChild(i).transform)
                .localPosition;
                notifPosition.y = 0;
                (
            notifGroup.Find("Pointers_Group")
             .GetChild(i)
             .transform)
            .localPosition = 
                    notifPosition;
            }
            else
            {
                Vector3 localPosition = (
            HUD_Crystal.Find("Pointers_Group")
             .GetChild(i)
             .transform)
            .localPosition;
                localPosition.y = 100;
                (
            HUD_Crystal.Find("Pointers_Group")
             .GetChild(i)
             .transform)
            .localPosition = 
                    localPosition;
                Vector3 notifPosition = (
            notifGroup.Find("Pointers_Group").GetChild(i).transform)
                .localPosition;
                notifPosition.y = 100;
                (
            notifGroup.Find("Pointers_Group")
             .GetChild(i)
             .transform)
            .localPosition = 
                    notifPosition;
            }
        }
    }

    private Transform GetCrystal()
    {
        // Maps the mission's SpawnObjectTypes value n, from 1 to 8, onto Crystal_list[n - 1]; 0
        // and any other value give null.
        if (SpawnObjectTypes[(Curr_World - 1) * 13 + CurrentMission_CW - 1]
            != 0)
        {
            if (SpawnObjectTypes[(Curr_World - 1) * 13 + CurrentMission_CW - 1]
                != 1)
            {
                if (SpawnObjectTypes[(Curr_World - 1) * 13 
            + CurrentMission_CW - 1] != 2)
                {
                    if (SpawnObjectTypes[(Curr_World - 1) * 13 
            + CurrentMission_CW - 1] != 3)
                    {
                        if (SpawnObjectTypes[(Curr_World - 1) * 13 
            + CurrentMission_CW - 1] != 4)
                        {
                            if (SpawnObjectTypes[(Curr_World - 1) * 13 
            + CurrentMission_CW - 1] != 5)
                            {
                                if (SpawnObjectTypes[(Curr_World - 1) * 13 
            + CurrentMission_CW - 1] != 6)
                                {
                                    if (SpawnObjectTypes[
            (Curr_World - 1) * 13 + CurrentMission_CW - 1] != 7)
                                    {
                                        if (SpawnObjectTypes[(Curr_World - 1) * 13 
            + CurrentMission_CW - 1] != 8)
                                        {
                                            return null;
                                        }
                                        return Crystal_list[7];
                                    }
                                    else
                                    {
                                            return Crystal_list[6];
                                    }
                                }
                                else
                                {
                                        return Crystal_list[5];
                                }
                            }
                            else
                            {
                                    return Crystal_list[4];
                            }
                        }
                        else
                        {
                                return Crystal_list[3];
                        }
                    }
                    else
                    {
                            return Crystal_list[2];
                    }
                }
                else
                {
                        return Crystal_list[1];
                }
            }
            else
            {
                    return Crystal_list[0];
            }
        }
        else
        {
                return null;
        }
    }

    private Transform GetIcons()
    {
        // Maps the mission's ObjectTypes value to a marker under the mission bar's Pointers_Group.
        // Values 2 and 11 share the GCrystal marker, 5 and 9 share Enemy_02, and values without a
        // branch, 0 included, give null. The returned transform is the scene object itself, so
        // moving or copying it changes the HUD directly.
        if (ObjectTypes[(Curr_World - 1) * 13 + CurrentMission_CW - 1] 
        == 0)
        {
                return null;
        }
        if (ObjectTypes[(Curr_World - 1) * 13 + CurrentMission_CW - 1] 
        == 1)
        {
                return GameObject.Find(
        "HUD_Main_Group/HUD_Group/Mission_Bar_Group/Pointers_Group/CP")
            .transform;
        }
        if (ObjectTypes[(
        Curr_World - 1) * 13 + CurrentMission_CW - 1] == 
        2)
        {
                return GameObject.Find(
        "HUD_Main_Group/HUD_Group/Mission_Bar_Group/Pointers_Group/GCrystal")
            .transform;
        }
        if (ObjectTypes[(
            Curr_World - 1) * 13 + CurrentMission_CW - 1] == 
        3)
        {
                return GameObject.Find(
        "HUD_Main_Group/HUD_Group/Mission_Bar_Group/Pointers_Group/ACrystal")
            .transform;
        }
        if (ObjectTypes[(
        Curr_World - 1) * 13 + CurrentMission_CW - 1] == 
        4)
        {
                return GameObject.Find(
        "HUD_Main_Group/HUD_Group/Mission_Bar_Group/Pointers_Group/Enemy_01")
            .transform;
        }
        if (ObjectTypes[(
        Curr_World - 1) * 13 + CurrentMission_CW - 1] == 
        5)
        {
                return GameObject.Find(
        "HUD_Main_Group/HUD_Group/Mission_Bar_Group/Pointers_Group/Enemy_02")
            .transform;
        }
        if (ObjectTypes[(
        Curr_World - 1) * 13 + CurrentMission_CW - 1] == 
        6)
        {
                return GameObject.Find(
        "HUD_Main_Group/HUD_Group/Mission_Bar_Group/Pointers_Group/Enemy_03")
            .transform;
        }
        if (ObjectTypes[(
        Curr_World - 1) * 13 + CurrentMission_CW - 1] == 
        8)
        {
                return GameObject.Find(
        "HUD_Main_Group/HUD_Group/Mission_Bar_Group/Pointers_Group/Enemy_05")
            .transform;
        }
        if (ObjectTypes[(
        Curr_World - 1) * 13 + CurrentMission_CW - 1] == 
        9)
        {
                return GameObject.Find(
        "HUD_Main_Group/HUD_Group/Mission_Bar_Group/Pointers_Group/Enemy_02")
            .transform;
        }
        if (ObjectTypes[(
        Curr_World - 1) * 13 + CurrentMission_CW - 1] == 
        10)
        {
                return GameObject.Find(
        "HUD_Main_Group/HUD_Group/Mission_Bar_Group/Pointers_Group/Feather")
            .transform;
        }
        if (ObjectTypes[(
        Curr_World - 1) * 13 + CurrentMission_CW - 1] == 
        11)
        {
                return GameObject.Find(
        "HUD_Main_Group/HUD_Group/Mission_Bar_Group/Pointers_Group/GCrystal")
            .transform;
        }
        if (ObjectTypes[(
        Curr_World - 1) * 13 + CurrentMission_CW - 1] == 
        12)
        {
                return GameObject.Find(
        "HUD_Main_Group/HUD_Group/Mission_Bar_Group/Pointers_Group/MagCrystal")
            .transform;
        }
        if (ObjectTypes[(
        Curr_World - 1) * 13 + CurrentMission_CW - 1] == 
        13)
        {
                return GameObject.Find(
        "HUD_Main_Group/HUD_Group/Mission_Bar_Group/Pointers_Group/Boost")
            .transform;
        }
        if (ObjectTypes[(
        Curr_World - 1) * 13 + CurrentMission_CW - 1] == 
        14)
        {
                return GameObject.Find(
        "HUD_Main_Group/HUD_Group/Mission_Bar_Group/Pointers_Group/Destroyer")
            .transform;
        }
        if (ObjectTypes[(
        Curr_World - 1) * 13 + CurrentMission_CW - 1] == 
        16)
        {
                return GameObject.Find(
        "HUD_Main_Group/HUD_Group/Mission_Bar_Group/Pointers_Group/LotchNote")
            .transform;
        }
        if (ObjectTypes[(
        Curr_World - 1) * 13 + CurrentMission_CW - 1] == 
        19)
        {
            return GameObject.Find(
        "HUD_Main_Group/HUD_Group/Mission_Bar_Group/Pointers_Group/God").transform;
        }
        return null;
    }

    private void InstantiateByNumber(Transform object_H, int elementNumber, 
                                     float DistanceOnPath, float PosRandom)
    {
        // Converts a mileage into a distance on the current path: times 12, minus
        // PreviousTotalDistance, plus 50. A mileage of 650 with PreviousTotalDistance 6000 gives
        // 7800 - 6000 + 50 = 1850.
        DistanceOnPath = 
            DistanceOnPath * 12f - PatchesRandomizer.PreviousTotalDistance + 50;
        Vector3 position = 
            CheckPoints_Main_Script_H.GetWSPointBasedOnDistance(
            DistanceOnPath);
        // Has to run before Tut_CurrentAngle and Tut_SideDir are read, because it sets them for
        // this distance.
        CheckPoints_Main_Script_H.SetTutAngleAndDirBasedOnDistance(
            DistanceOnPath);
        float d = -CheckPoints_Main_Script_H.Tut_CurrentAngle;
        Vector3 tut_SideDir = CheckPoints_Main_Script_H.Tut_SideDir;
        // PosRandom shifts the point sideways along the path's side direction; every call in this
        // class passes 0.
        position = position + tut_SideDir * PosRandom;
        bool hitGround = false;
        RaycastHit raycastHit = default(RaycastHit);
        Vector3 rayEnd = new Vector3(0, -100, 0) + position;
        int layerMask = 512;
        // A vertical line from 100 above to 100 below the point, tested against the layers in
        // layerMask, finds the ground. The object is set 15 units above the hit point, or at y 15
        // when nothing is hit.
        hitGround = Physics.Linecast(
            position + new Vector3(0, 100, 0), rayEnd, out raycastHit, 
            layerMask);
        if (!hitGround && object_H.name != "Success_Gate")
        {
            position.y = 15;
        }
        else
        {
            position.y = raycastHit.point.y + 15;
        }
        if (!(object_H != null))
        {
            return;
        }
        // The object is activated along with its children and aligned to the ground normal. Its
        // local rotation is then reset and turned by the negative path angle about its up axis.
        object_H.gameObject.SetActiveRecursively(true);
        object_H.up = raycastHit.normal;
        object_H.position = position;
        object_H.localEulerAngles = new Vector3(0, 0, 0);
        object_H.Rotate(0, d, 0);
    }

    public static void SetDifficultiesAndPatchesType()
    {
        // Static, so the two tables can be filled without an instance. Entries follow the
        // world-mission index, so World 2 mission 1 reads index 13.
        StartingDifficulties = new float[26];
        StartingDifficulties = new[] {
            0F,
            5f,
            10f,
            14f,
            17f,
            12f,
            22f,
            35f,
            36f,
            45f,
            48f,
            55f,
            30f,
            0f,
            5f,
            8f,
            15f,
            20f,
            25f,
            30f,
            32f,
            10f,
            45f,
            40f,
            10f,
            10f
        };
        Patches_Types = new int[26];
        Patches_Types = new[] { 
            1,
            1,
            1,
            1,
            2,
            2,
            2,
            2,
            3,
            3,
            3,
            3,
            3,
            1,
            1,
            1,
            1,
            2,
            2,
            2,
            2,
            3,
            3,
            2,
            3,
            3
        };
    }

    private int GetLineBreaks(string inputString)
    {
        // Counts newline characters by removing them and comparing lengths; a three-line text
        // gives 2.
        string withoutBreaks = inputString.Replace("\n", string.Empty);
        return inputString.Length - withoutBreaks.Length;
    }

    private void SetMissionFailedType(TypesOfFail failedType)
    {
        // Records the reason on InGame_Script and locks out SetMissionFailedTypeFromOutside. Later
        // calls of this method still overwrite the reason.
        InGame_Script.Failed_Type = failedType;
        FailedTypeAlreadySet = true;
    }

    public virtual void SetMissionFailedTypeFromOutside(int failedType)
    {
        // Codes: 1 is a time-out, recorded as eroded in modes 6 and 7 and as timeOut otherwise; 2
        // is normal; 3 is pit. Any other code records nothing.
        if (FailedTypeAlreadySet)
        {
            return;
        }
        if (failedType == 1)
        {
            if (CurrentMissionMode == 4 || CurrentMissionMode == 5)
            {
                SetMissionFailedType(TypesOfFail.timeOut);
            }
            else
            {
                if (CurrentMissionMode == 6 || CurrentMissionMode == 7)
                {
                    SetMissionFailedType(TypesOfFail.eroded);
                }
                else
                {
                    SetMissionFailedType(TypesOfFail.timeOut);
                }
            }
        }
        else
        {
            if (failedType == 2)
            {
                SetMissionFailedType(TypesOfFail.normal);
            }
            else
            {
                if (failedType == 3)
                {
                    SetMissionFailedType(TypesOfFail.pit);
                }
            }
        }
    }

    private string ToStringTime(int sec)
    {
        // Formats whole seconds as minutes:seconds with two-digit seconds: 125 gives 2:05 and 63
        // gives 1:03.
        int minutes = sec / 60;
        int seconds = sec - minutes * 60;
        string secondsText;
        if (seconds >= 10)
        {
            secondsText = string.Empty + seconds;
        }
        else
        {
            secondsText = "0" + seconds;
        }
        return minutes + ":" + secondsText;
    }

    public virtual void Main()
    {
    }

    public Missions_Script()
    {
        // MT_State starts at 1 so the briefing panel sequence begins on the first FixedUpdate.
        MT_State = 1;
    }
}
