/*
 * Runs the game's front-end menus: a main menu with objectives, options, credits, info and
 * full-version overlay panels, plus a shop, a zone (world) select screen and a chapter select
 * list. All of these are 3D scene objects with invisible IMGUI buttons laid over them. Start looks
 * up every menu's transforms and records their rest positions. It also builds the chapter rows
 * from a template and adjusts the layout for the device and screen aspect. Update runs a state
 * machine held in the static MenuStatus: 0 is idle and runs the current menu's update; 1 starts a
 * camera move; 2 slides the current buttons outward; 3 waits until CamMoveFinished is called; 4
 * slides the next menu's buttons in and then returns to 0. Buttons only ask for a change by
 * setting NextMenu and MenuStatus = 1. Hearts, unlock progress and settings live in static fields
 * of Game_Controller_Script and are saved through the instance found in Start.
 */
using System;
using UnityEngine;

[System.Serializable]
public class Menu_UI_Script : MonoBehaviour
{
    // User Inputs
    public Texture2D Transparent_Tex;

    /// <summary>
    /// Built in Start with only its active state taken from ButtonsGUIStyleState. It is the style
    /// for ordinary tap buttons.
    /// </summary>
    private GUIStyle ButtonsGUIStyle;
    /// <summary>
    /// Assigned in the inspector. It supplies the pressed look of ButtonsGUIStyle.
    /// </summary>
    public GUIStyleState ButtonsGUIStyleState;
    
    /// <summary>
    /// A default GUIStyle with nothing changed. It is used for the RepeatButton scroll areas and
    /// for the chapter screen's world picker buttons.
    /// </summary>
    private GUIStyle ButtonsGUIStyle2;

    // Couple Scripts Used for Controlling Various Game Objects
    private Game_Controller_Script Game_Controller_Script_H;
    /// <summary>
    /// Start looks these handles up by object name. CameraMove_Setup is the only call this class
    /// makes on the camera script.
    /// </summary>
    private Menu_Camera_Script Menu_Camera_Script_H;
    /// <summary>
    /// Used to hide the achievement popup when leaving the main menu and to set up the objectives
    /// panel.
    /// </summary>
    private Ach_Script Ach_Script_H;
    /// <summary>
    /// Used for the paid-game bonus and to refresh shop tab counts when the main menu is shown
    /// again.
    /// </summary>
    private Shop_Script Shop_Script_H;

    // Global Variables (can be accessed by other scripts)
    [System.NonSerialized]
    public static int MenuStatus;
    [System.NonSerialized]
    public static int CurrentMenu;
    [System.NonSerialized]
    public static int NextMenu;

    // Global Constant Variables
    private Transform[] Menus_Group_T;
    /// <summary>
    /// Element count of each menu. The shrink, grow and init loops use it as the length of that
    /// menu's _T and _S arrays, so it must match the array sizes set in Start.
    /// </summary>
    private int[] Menu_Buttons_Num;


    // Start Game Menu
    private Vector3 SGM_Group_Center;
    /// <summary>
    /// Holds only the loading element of the start group.
    /// </summary>
    private Transform[] SGM_Buttons_T;
    /// <summary>
    /// Rest positions captured in Start. Shrink and grow animations interpolate between these and
    /// their pushed-out points.
    /// </summary>
    private Vector3[] SGM_Buttons_S;     // Pointing the position of each button

    // Main Menu
    private Vector3 MM_Group_Center;
    /// <summary>
    /// Indices 0 to 6 are the tappable main buttons, 7 the objectives panel, 8 the title group, 9
    /// the heart group, 10 the hearts text, and 11 to 14 the options, credits, info and
    /// full-version panels. All fifteen slide together during transitions.
    /// </summary>
    private Transform[] MM_Buttons_T;
    /// <summary>
    /// Rest positions. Device and aspect code in Start and SetScreenResolution rewrites some x and
    /// y values after capture.
    /// </summary>
    private Vector3[] MM_Buttons_S;     // Pointing the position of each button

    /// <summary>
    /// Children of the objectives panel (MM_Buttons_T[7]). Each provides the world position and
    /// scale for one hit area.
    /// </summary>
    private Transform MM_OM_Back_B_T;
    private Transform MM_OM_GC_T;
    private Transform MM_OM_Scroller_T;

    private Transform MM_OM_Endless_B_T;
    private Transform MM_OM_Story_B_T;
    private Transform MM_OM_Lifetime_B_T;

    /// <summary>
    /// The three objective list groups. Exactly one sits at local y 0 and the others are pushed to
    /// y 10000, chosen by MM_OL_Selected.
    /// </summary>
    private Transform MM_OM_Obj_S_Group_T;
    private Transform MM_OM_Obj_A_Group_T;
    private Transform MM_OM_Obj_M_Group_T;

    /// <summary>
    /// Scroll container for the objective lists. Its local y is the scroll offset driven by
    /// Wanted_MOOG.
    /// </summary>
    private Transform MM_OM_OG_T;

    /// <summary>
    /// Text mesh of MM_Buttons_T[10]. It shows HeartsLeft, and the heart animation updates it once
    /// the new value is reached.
    /// </summary>
    private TextMesh MM_HeartsLeft_TM;

    /// <summary>
    /// Checkbox objects whose material is swapped between the two entries of MM_OPM_CB_OnOff_mat.
    /// </summary>
    private Transform MM_OPM_Sound_B_T;
    private Transform MM_OPM_Music_B_T;
    private Transform MM_OPM_Tut_B_T;

    private Transform MM_OPM_Credits_B_T;
    private Transform MM_OPM_Info_B_T;

    private Transform MM_OPM_Back_B_T;

    /// <summary>
    /// Credits panel pieces. The credits text group scrolls on local y using the same drag state as
    /// the objectives list.
    /// </summary>
    private Transform MM_CR_Scroller_T;
    private Transform MM_CR_Back_B_T;
    private Transform MM_CR_Text_G_T;

    private Transform MM_IN_Back_B_T;

    /// <summary>
    /// Info panel buttons. Each opens an external document with Application.OpenURL.
    /// </summary>
    private Transform MM_IN_EULA_B_T;
    private Transform MM_IN_PP_B_T;
    private Transform MM_IN_TOS_B_T;


    /// <summary>
    /// Index 0 is the off look and index 1 the on look, chosen with `flag ? 1 : 0` from the
    /// matching Game_Controller_Script setting.
    /// </summary>
    public Material[] MM_OPM_CB_OnOff_mat;
    /// <summary>
    /// Overlay flags. MainMenu_GUI tests them in a fixed order (objectives, stats, options, full
    /// version, credits, info), so only the first true one gets buttons. The normal main buttons
    /// are drawn only when all of them are false.
    /// </summary>
    public bool MM_OPM_Flag = false;
    /// <summary>
    /// Selected objectives tab: 1 uses the S group and AchUnlockArray_S, 2 uses the M group and
    /// AchUnlockArray_M, 3 uses the A group and AchUnlockArray_A. It also picks the scroll clamp
    /// range.
    /// </summary>
    private int MM_OL_Selected = 1;

    public bool MM_OL_Flag = false;
    public bool MM_Credits_Flag = false;
    public bool MM_Info_Flag = false;
    public bool MM_GFV_Flag = false;

    // Shop Menu
    private Vector3 SM_Group_Center;
    /// <summary>
    /// Twelve shop elements that slide as one menu. Tab 5 is raised to y 100 before its rest
    /// position is recorded.
    /// </summary>
    private Transform[] SM_Buttons_T;
    private Vector3[] SM_Buttons_S;     // Pointing the position of each button
    /// <summary>
    /// AudioSource on this object. play_tap_sound plays it only when sound is enabled.
    /// </summary>
    private AudioSource Button_Tap_Sound_AS;

    // Animations
    private Animation Character_A;

    // Zone Select Menu
    private Vector3 ZSM_Group_Center;
    /// <summary>
    /// Indices 0 and 1 are the left and right arrows, 2 the select area, 3 back, 4 the world title
    /// group and 5 the hint text.
    /// </summary>
    private Transform[] ZSM_Buttons_T;
    private Vector3[] ZSM_Buttons_S;     // Pointing the position of each button

    // Chaper Select Menu
    private Vector3 CS_Group_Center;
    /// <summary>
    /// Thirteen chapter screen elements. 0 is back, 3 the OK button inside selection panel 7, 5 and
    /// 6 the two world panels, 10 their container, and 12 the progress group.
    /// </summary>
    private Transform[] CS_Buttons_T;
    private Vector3[] CS_Buttons_S;     // Pointing the position of each button
    /// <summary>
    /// Number of chapter rows built in Start. Mission_List_Title, Mission_List_Decs and the
    /// iconIndex table each hold this many entries and are read by row index.
    /// </summary>
    private int CS_NumChapters = 26;
    // private instantiated chapter gameobjects;
    private Transform CS_Chapters_Group_T;
    /// <summary>
    /// Generated row transforms. World 1 uses indices 0 to 12 and world 2 uses 13 to 25.
    /// </summary>
    private Transform[] CS_Chapters_T;
    private Transform CS_Scroll_Ref_T;
    private Material CS_BG_mat;

    // Menu moving related variables
    private string[] Mission_List_Title;
    private string[] Mission_List_Decs;
    /// <summary>
    /// Sine-easing input: elapsed time multiplied by a speed. Animations run Sin of it as the lerp
    /// factor and stop once it passes about 1.54 to 1.56, just under pi/2 (1.5708), where the sine
    /// is close to 1.
    /// </summary>
    private float Curr_Lerp_ISin_Val;
    private float Curr_Lerp_Val;
    /// <summary>
    /// Starts at 2 and GrowNewButtons sets it to 8 after the first completed transition. The 1.54
    /// end point is therefore reached after about 0.77 s for the first intro and about 0.19 s
    /// afterwards.
    /// </summary>
    private float M_Move_Speed = 2f;
    /// <summary>
    /// Time the current eased animation began. Update keeps resetting it while the loading screen
    /// is up.
    /// </summary>
    private float StartTime;

    // Custom "List View" related variables;
    private float Curr_Item_Sel_float = 1;

    /// <summary>
    /// Drag state of the chapter list: 0 idle, 1 when the scroll RepeatButton is pressed, 2 while
    /// GetCISF_Val tracks the drag.
    /// </summary>
    private int Scrolling_Flag = 0;

    /// <summary>
    /// Mouse y and list position at drag start. Later frames measure from these.
    /// </summary>
    private float Scroll_St_M_Pos;
    private float Scroll_St_CISF;
    /// <summary>
    /// Target row. It is rounded and clamped to 1..11 while dragging, and the list eases toward it
    /// on release.
    /// </summary>
    private float Wanted_CISF = 3;
    /// <summary>
    /// Previous frame's target, used to compute Scroll_Curr_Velocity.
    /// </summary>
    private float Scroll_Prev_CISF;
    private float Scroll_Curr_Velocity;
    private int Sign_Scroll_Curr_Velocity = 1;

    // Custom scroll related variables for Custom "List View" in Objectives Menu
    private int MM_OM_Scroller_Flag = 0;

    /// <summary>
    /// Drag start mouse y and start offset of whichever panel is being scrolled.
    /// </summary>
    private float Scroll_St_MOOG_M_Pos;
    private float Scroll_St_MOOG;
    /// <summary>
    /// Scroll target for the objectives group and the credits text. It is clamped per panel while
    /// dragging.
    /// </summary>
    private float Wanted_MOOG;
    /// <summary>
    /// Previous frame's target, used for the fling velocity.
    /// </summary>
    private float Scroll_Prev_MOOG;
    private float MOOG_Scroll_Curr_Velocity;


    // Stats Menu Related Variables
    public GameObject Stats_Menu;
    /// <summary>
    /// True after the first instantiation, so later opens reuse Stats_Menu_H.
    /// </summary>
    private bool STM_Instantiated_Flag = false;
    /// <summary>
    /// Public. While true, MainMenu_GUI draws no buttons and setShopFreeTags stays idle.
    /// </summary>
    public bool MM_STM_Flag = false;
    private GameObject Stats_Menu_H;

    /// <summary>
    /// Prefab instantiated on each tap of the heart group.
    /// </summary>
    public GameObject Hearts_Menu;
    /// <summary>
    /// Public. While true, MainMenu_GUI returns before drawing the main buttons.
    /// </summary>
    public bool MM_HM_Flag = false;
    public bool MM_RM_Flag = false;

    public GameObject PaidGamePopup_Menu;
    /// <summary>
    /// While true, OnGUI returns at once, so no menu responds until it is cleared.
    /// </summary>
    public bool PGP_Flag = false;

    /// <summary>
    /// Target x of the world strip. Each world is 124.2 units apart, so world n sits at -(n - 1) *
    /// 124.2.
    /// </summary>
    private float ZSM_WorldSelectFloatVal;
    /// <summary>
    /// Strip of world visuals that ZoneSelect_Update slides toward ZSM_WorldSelectFloatVal.
    /// </summary>
    private Transform ZSM_Visual_World_Group_T;
    /// <summary>
    /// One title per world, found as ZSM_World_Title_1 to ZSM_World_Title_N.
    /// </summary>
    private Transform[] ZSM_World_Titles;
    private TextMesh ZSM_Text_TM;

    /// <summary>
    /// Time of the last idle variation. Update plays a new one 15 s after it.
    /// </summary>
    public float idle_time = 0;

    [System.NonSerialized]
    public static int ZSM_CurrentWorld = 1;

    [System.NonSerialized]
    public static bool ClickingEnabled = true;
    /// <summary>
    /// Set by CamMoveActualFinished. Zone select re-enables clicking only once this is true and the
    /// strip is close to its target.
    /// </summary>
    private Boolean ZSM_World_Screen_Scrolling_Once = false;

    private MusicManager_Script MusicManager_Script_H;

    [System.NonSerialized]
    public static bool GC_msg_enabled;

    /// <summary>
    /// Positions and scales captured by setInitialButtonPos before the aspect offsets are applied.
    /// SetScreenResolution always offsets from these, so repeated calls do not add up.
    /// </summary>
    private Vector3[] itemsPosInit;
    private Vector3[] itemsScaleInit;

    // Heart animation
    public Material Heart_mat;
    /// <summary>
    /// Current sprite-sheet frame of the heart. It counts from 35 up to 63 during the refill
    /// animation, and frame 64 is the resting image.
    /// </summary>
    private float heartFrame = 35;
    private float moveTime;
    /// <summary>
    /// Heart refill animation stage: -1 idle, 0 start, 1 grow, 2 play frames, 3 shrink and commit.
    /// </summary>
    private int HeartStatus = -1;

    /// <summary>
    /// World picker slide: 0 none, 1 slide the container to x 17, 2 slide it back to x 0.
    /// </summary>
    private int CS_move_bg;

    // Chapter list touch handling
    private bool LS_FirstTimeMouseDown;
    private Vector3 LS_StartMousePosition;
    private float LS_StartAngle;
    private bool LS_Dragged;
    private float WantedRotationAngle;
    private bool LS_JustStarted;
    /// <summary>
    /// Bounds applied to WantedRotationAngle while dragging.
    /// </summary>
    private float Upper_storebonds = 5;
    private float Lower_storebonds;

    // Chapter list selection
    private int CS_Selected = -1;
    /// <summary>
    /// Row selected before the current one. CS_DeSelect_item closes its gap first.
    /// </summary>
    private int CS_privious_Selected = -1;
    /// <summary>
    /// False while the selection animation runs.
    /// </summary>
    private bool list_set = true;
    /// <summary>
    /// False while the previous row's deselect animation runs. A new tap is accepted only when both
    /// this and list_set are true.
    /// </summary>
    private bool list_reset = true;
    /// <summary>
    /// Row spacing. It matches the 12-unit step used to lay out rows in Start and the 12 in the
    /// scroll formula.
    /// </summary>
    private int CS_item_gap = 12;
    /// <summary>
    /// Target y for the row below the selection: that row's y minus CS_item_gap / 2. Integer
    /// division gives 6, opening half a row of space.
    /// </summary>
    private float move_to;
    /// <summary>
    /// Lerp rate for row and icon movement, in units of Time.deltaTime.
    /// </summary>
    private int CS_Speed = 16;
    /// <summary>
    /// Fade angle in degrees, advancing 400 per second. Its cosine, alpha_value, falls from 1 to 0
    /// within about 0.225 s.
    /// </summary>
    private float alpha_angle;
    private float alpha_value;
    /// <summary>
    /// True while the world picker is in use and its buttons are drawn. False while a world's
    /// chapter list is showing or the picker is sliding.
    /// </summary>
    private bool world_select = true;
    /// <summary>
    /// Index 0 is used when the selected row is unlocked and index 1 when it is locked.
    /// </summary>
    public Texture2D[] CS_Play_Button_tex;
    /// <summary>
    /// Row range of the current world: [0, 13) or [13, 26).
    /// </summary>
    private int SC_List_start;
    private int SC_List_end = 26;
    /// <summary>
    /// Chapter list animation: 0 none, 1 slide the list out and return to the picker, 2 slide the
    /// chosen world's list in.
    /// </summary>
    private int change_status;

    public void Start()
    {
        // Static values keep their state across scene loads, so the shared gates are reset here.
        ClickingEnabled = true;

        // Game Status
        MenuStatus = 4;
        CurrentMenu = 1;
        NextMenu = 1;

        // Looked up by name. The later idle and play_animation calls assume the object and its
        // Animation exist.
        Character_A = GameObject.Find("Murphy_01").GetComponent(typeof(Animation)) as Animation;
        idle_time = Time.time;

        // Zone select default
        ZSM_CurrentWorld = 1;

        // Row i shows entry i. The first thirteen belong to world 1 and the rest to world 2,
        // matching the `% 13` and `/ 13` math used when a mission starts.
        Mission_List_Title = new string[] { "1.1 The Night Starts",
                                            "1.2 Hyper Speed",
                                            "1.3 First Hunt",
                                            "1.4 Magnetic",
                                            "1.5 Moon Run",
                                            "1.6 Erosion",
                                            "1.7 Rally",
                                            "1.8 Rally II",
                                            "1.9 The Destroyer",
                                            "1.10 It Gets Easier",
                                            "1.11 Final Pieces",
                                            "1.12 Find SparQ",
                                            "1.13 Battle",
                                            "2.1 The God Amulet I",
                                            "2.2 The God Amulet II",
                                            "2.3 Siper's Hideout",
                                            "2.4 Running An Errand",
                                            "2.5 Earning The Wings",
                                            "2.6 Clueless",
                                            "2.7 Going To Lotch",
                                            "2.8 The Gamble",
                                            "2.9 Run Like Hell",
                                            "2.10 Last Run",
                                            "2.11 All Is Lost",
                                            "2.12 DOMO",
                                            "2.13 Deception"};
        
        
        // One entry per chapter. Entry i is written to the selection panel's Text when row i is
        // selected.
        Mission_List_Decs = new string[] { "",
                                          "",
                                          "",
                                          "",
                                          "",
                                          "",
                                          "",
                                          "",
                                          "",
                                          "",
                                          "",
                                          "",
                                          "",
                                          "",
                                          "",
                                          "",
                                          "",
                                          "",
                                          "",
                                          "",
                                          "",
                                          "",
                                          "",
                                          "",
                                          "",
                                          ""};
        // GUI Buttons Defaults
        ButtonsGUIStyle = new GUIStyle();
        // Only the pressed state is customised. The normal state draws nothing beyond the
        // transparent texture.
        ButtonsGUIStyle.active = ButtonsGUIStyleState;
        ButtonsGUIStyle2 = new GUIStyle();

        // Scripts assigned
        Game_Controller_Script_H = GameObject.Find("Controller").GetComponent(typeof(Game_Controller_Script)) as Game_Controller_Script;
        Menu_Camera_Script_H = GameObject.Find("Camera_Group").GetComponent(typeof(Menu_Camera_Script)) as Menu_Camera_Script;
        Ach_Script_H = GameObject.Find("Controller").GetComponent(typeof(Ach_Script)) as Ach_Script;
        Shop_Script_H = GameObject.Find("ShopMenu").GetComponent(typeof(Shop_Script)) as Shop_Script;
        Button_Tap_Sound_AS = (gameObject.GetComponent(typeof(AudioSource))) as AudioSource;

        MusicManager_Script_H = (GameObject.Find("MusicManager").GetComponent(typeof(MusicManager_Script))) as MusicManager_Script;

        // item Set up or intialization
        Menus_Group_T = new Transform[5];
        Menu_Buttons_Num = new int[5];

        // Start Game Menu
        Menus_Group_T[0] = GameObject.Find("StartGameMenu").transform;
        Menu_Buttons_Num[0] = 1;

        SGM_Buttons_T = new Transform[1];
        SGM_Buttons_S = new Vector3[1];

        SGM_Buttons_T[0] = Menus_Group_T[0].Find("SGM_Loading");
        for (int i = 0; i < Menu_Buttons_Num[0]; i++)
        {
            SGM_Buttons_S[i] = SGM_Buttons_T[i].localPosition;
        }
        // Group centers come from a marker child, so moving that marker changes the direction
        // elements fly out.
        SGM_Group_Center = Menus_Group_T[0].Find("SGM_GroupCenter").localPosition;

        // Main Menu
        Menus_Group_T[1] = GameObject.Find("MainMenu").transform;
        // Forces the main menu root to world y 0 whatever its scene placement.
        Menus_Group_T[1].transform.position = new Vector3(Menus_Group_T[1].transform.position.x, 0, Menus_Group_T[1].transform.position.z);
        // Fifteen main menu elements, looked up by name below, all moved by the shrink and grow
        // loops.
        Menu_Buttons_Num[1] = 15;

        MM_Buttons_T = new Transform[15];
        MM_Buttons_S = new Vector3[15];

        MM_Buttons_T[0] = Menus_Group_T[1].Find("MM_Endless");
        MM_Buttons_T[1] = Menus_Group_T[1].Find("MM_Shop");
        MM_Buttons_T[2] = Menus_Group_T[1].Find("MM_GC");   // Game Center
        MM_Buttons_T[3] = Menus_Group_T[1].Find("MM_Story");
        MM_Buttons_T[4] = Menus_Group_T[1].Find("MM_Objectives");
        MM_Buttons_T[5] = Menus_Group_T[1].Find("MM_Stats");
        MM_Buttons_T[6] = Menus_Group_T[1].Find("MM_Options");
        // Objectives Sub Menu
        MM_Buttons_T[7] = Menus_Group_T[1].Find("MM_Objectives_Menu");
        MM_Buttons_T[8] = Menus_Group_T[1].Find("MM_DR_Title_Group");
        MM_Buttons_T[9] = Menus_Group_T[1].Find("MM_Heart_Group");
        MM_Buttons_T[10] = Menus_Group_T[1].Find("MM_HeartsLeft");


        // Options Sub Menu
        MM_Buttons_T[11] = Menus_Group_T[1].Find("MM_Options_Menu");
        // Credits Sub Menu
        MM_Buttons_T[12] = Menus_Group_T[1].Find("MM_Credits_Menu");
        // Info Sub Menu
        MM_Buttons_T[13] = Menus_Group_T[1].Find("MM_Info_Menu");
        // Get Full Version Sub Menu
        MM_Buttons_T[14] = Menus_Group_T[1].Find("MM_GFV_Menu");

        // Captures rest positions here, before the device and aspect code below changes some of
        // them.
        for (int i = 0; i < Menu_Buttons_Num[1]; i++)
            MM_Buttons_S[i] = MM_Buttons_T[i].localPosition;

        MM_Group_Center = Menus_Group_T[1].Find("MM_GroupCenter").localPosition;

        // Objectives Sub Menu Children
        MM_OM_Back_B_T = MM_Buttons_T[7].Find("MM_OM_Back_Button");
        MM_OM_GC_T = MM_Buttons_T[7].Find("MM_OM_GC");

        MM_OM_Endless_B_T = MM_Buttons_T[7].Find("MM_OM_Endless_Button");
        MM_OM_Story_B_T = MM_Buttons_T[7].Find("MM_OM_Story_Button");
        MM_OM_Lifetime_B_T = MM_Buttons_T[7].Find("MM_OM_Lifetime_Button");
        MM_OM_Scroller_T = MM_Buttons_T[7].Find("MM_OM_Scroller");

        MM_OM_OG_T = MM_Buttons_T[7].Find("MM_OM_Obj_Group");

        // The three objective list groups inside the scroll container. DisplayObjectivesListMenu
        // and the tab buttons show one and push the others to y 10000.
        MM_OM_Obj_S_Group_T = MM_OM_OG_T.Find("MM_OM_Obj_S_Group");
        MM_OM_Obj_A_Group_T = MM_OM_OG_T.Find("MM_OM_Obj_A_Group");
        MM_OM_Obj_M_Group_T = MM_OM_OG_T.Find("MM_OM_Obj_M_Group");

        // Visual objects poped out
        // Sub-panels are hidden by moving them to x 10000. Opening one sets its x to 5.
        Vector3 objectivesPosition = MM_Buttons_T[7].localPosition;
        objectivesPosition.x = 10000;

        MM_Buttons_T[7].localPosition = objectivesPosition;

        // Text mesh that shows HeartsLeft.
        MM_HeartsLeft_TM = ((MM_Buttons_T[10]).GetComponent(typeof(TextMesh))) as TextMesh;




        // Options Sub Menu Children
        MM_OPM_Sound_B_T = MM_Buttons_T[11].Find("MM_OPM_Sound_Group/MM_OPM_Sound_CB");
        MM_OPM_Music_B_T = MM_Buttons_T[11].Find("MM_OPM_Music_Group/MM_OPM_Music_CB");
        MM_OPM_Tut_B_T = MM_Buttons_T[11].Find("MM_OPM_Tut_Group/MM_OPM_Tut_CB");
        MM_OPM_Credits_B_T = MM_Buttons_T[11].Find("MM_OPM_Credits_Button");
        MM_OPM_Info_B_T = MM_Buttons_T[11].Find("MM_OPM_Info_Button");
        MM_OPM_Back_B_T = MM_Buttons_T[11].Find("MM_OPM_Back_Button");

        // Credits Sub Menu Children
        MM_CR_Scroller_T = MM_Buttons_T[12].Find("MM_CR_Scroller");
        MM_CR_Back_B_T = MM_Buttons_T[12].Find("MM_CR_Back_Button");
        MM_CR_Text_G_T = MM_Buttons_T[12].Find("MM_CR_Text_Group");

        // Info Sub Menu Children
        MM_IN_EULA_B_T = MM_Buttons_T[13].Find("MM_IN_Eula_Button");
        MM_IN_PP_B_T = MM_Buttons_T[13].Find("MM_IN_Privacy_Button");
        MM_IN_TOS_B_T = MM_Buttons_T[13].Find("MM_IN_TOS_Button");
        MM_IN_Back_B_T = MM_Buttons_T[13].Find("MM_IN_Back_Button");

        // Shop Menu
        Menus_Group_T[2] = GameObject.Find("ShopMenu").transform;
        Menu_Buttons_Num[2] = 12;

        SM_Buttons_T = new Transform[Menu_Buttons_Num[2]];
        SM_Buttons_S = new Vector3[Menu_Buttons_Num[2]];

        SM_Buttons_T[0] = Menus_Group_T[2].Find("SM_Back");
        SM_Buttons_T[1] = Menus_Group_T[2].Find("SM_Back_bg");
        SM_Buttons_T[2] = Menus_Group_T[2].Find("SM_Bl_Grad_Top");
        SM_Buttons_T[3] = Menus_Group_T[2].Find("SM_Item_Main_Group");
        SM_Buttons_T[4] = Menus_Group_T[2].Find("Tab_Group/SM_Tab_1");
        SM_Buttons_T[5] = Menus_Group_T[2].Find("Tab_Group/SM_Tab_2");
        SM_Buttons_T[6] = Menus_Group_T[2].Find("Tab_Group/SM_Tab_3");
        SM_Buttons_T[7] = Menus_Group_T[2].Find("Tab_Group/SM_Tab_4");
        SM_Buttons_T[8] = Menus_Group_T[2].Find("Tab_Group/SM_Tab_sel");
        // New Tabs
        SM_Buttons_T[9] = Menus_Group_T[2].Find("Tab_Group/SM_Tab_5");
        SM_Buttons_T[10] = Menus_Group_T[2].Find("Tab_Group/SM_Tab_6");
        SM_Buttons_T[11] = Menus_Group_T[2].Find("SM_Bl_Grad_Left");

        // Tab 5 is lifted to y 100 before its rest position is recorded, so it stays up there
        // whenever the shop slides in.
        Vector3 tabPosition = SM_Buttons_T[9].localPosition;
        tabPosition.y = 100f;
        SM_Buttons_T[9].localPosition = tabPosition;
        for (int i = 0; i < Menu_Buttons_Num[2]; i++)
            SM_Buttons_S[i] = SM_Buttons_T[i].localPosition;
        SM_Group_Center = Menus_Group_T[2].Find("SM_GroupCenter").localPosition;

        // Zone Select Menu
        Menus_Group_T[3] = GameObject.Find("ZoneSelectMenu").transform;
        // Six zone select elements, indexed as in ZSM_Buttons_T.
        Menu_Buttons_Num[3] = 6;

        ZSM_Buttons_T = new Transform[6];
        ZSM_Buttons_S = new Vector3[6];

        ZSM_Buttons_T[0] = Menus_Group_T[3].Find("ZSM_Left_Button");
        ZSM_Buttons_T[1] = Menus_Group_T[3].Find("ZSM_Right_Button");
        ZSM_Buttons_T[2] = Menus_Group_T[3].Find("ZSM_SelectLevel_Button");
        ZSM_Buttons_T[3] = Menus_Group_T[3].Find("ZSM_Back_Button");
        ZSM_Buttons_T[4] = Menus_Group_T[3].Find("ZSM_World_Title_Group");
        ZSM_Buttons_T[5] = Menus_Group_T[3].Find("ZSM_Text");

        for (int i = 0; i < Menu_Buttons_Num[3]; i++)
            ZSM_Buttons_S[i] = ZSM_Buttons_T[i].localPosition;
        ZSM_Group_Center = Menus_Group_T[3].Find("ZSM_GroupCenter").localPosition;

        // Found by path from the scene root, outside the zone select group.
        ZSM_Visual_World_Group_T = GameObject.Find("ZSM_WSS_Group/ZSM_Visual_World_Group").transform;
        // Sized to NumWorlds. A world count larger than the number of title children leaves null
        // entries, which the title loops would then access.
        ZSM_World_Titles = new Transform[Game_Controller_Script.NumWorlds];
        for (int i = 0; i < ZSM_World_Titles.Length; i++)
            ZSM_World_Titles[i] = ZSM_Buttons_T[4].Find("ZSM_World_Title_" + (i + 1));

        // Hint text that the GUI code switches between a select prompt, a locked notice and empty.
        ZSM_Text_TM = ((ZSM_Buttons_T[5]).GetComponent(typeof(TextMesh))) as TextMesh;


        // Chapter Select Menu
        Menus_Group_T[4] = GameObject.Find("ChapterSelectMenu").transform;
        // Forces the chapter menu root to local y 0.
        Menus_Group_T[4].localPosition = new Vector3(Menus_Group_T[4].localPosition.x, 0, Menus_Group_T[4].localPosition.z);
        Menu_Buttons_Num[4] = 13;

        CS_Buttons_T = new Transform[Menu_Buttons_Num[4]];
        CS_Buttons_S = new Vector3[Menu_Buttons_Num[4]];

        CS_Buttons_T[0] = Menus_Group_T[4].Find("CS_Back");
        CS_Buttons_T[1] = Menus_Group_T[4].Find("CS_Bl_Grad_Top");
        CS_Buttons_T[2] = Menus_Group_T[4].Find("CS_Chapters_Main_Group");
        // The OK button sits inside the selection panel (index 7), so it moves with that panel.
        CS_Buttons_T[3] = Menus_Group_T[4].Find("CS_Chapters_Main_Group/CS_Chapters_Group/item_Selection/CS_OK");
        CS_Buttons_T[4] = Menus_Group_T[4].Find("CS_Title");
        CS_Buttons_T[5] = Menus_Group_T[4].Find("CS_Worlds/CS_World_1");
        CS_Buttons_T[6] = Menus_Group_T[4].Find("CS_Worlds/CS_World_2");
        CS_Buttons_T[7] = Menus_Group_T[4].Find("CS_Chapters_Main_Group/CS_Chapters_Group/item_Selection");
        CS_Buttons_T[8] = Menus_Group_T[4].Find("CS_Bl_Grad_Down");
        CS_Buttons_T[9] = Menus_Group_T[4].Find("CS_Bl_Grad_left");
        CS_Buttons_T[10] = Menus_Group_T[4].Find("CS_Worlds");
        CS_Buttons_T[11] = Menus_Group_T[4].Find("CS_Scroll_Ref");
        CS_Buttons_T[12] = Menus_Group_T[4].Find("CS_Progress_Group");

        // Template row that is cloned once per chapter and then destroyed.
        Transform chapter_item_templet_T = Menus_Group_T[4].Find("CS_Chapters_Main_Group/CS_Chapters_Group/-item_details_templet");
        
        for (int i = 0; i < Menu_Buttons_Num[4]; i++)
            CS_Buttons_S[i] = CS_Buttons_T[i].localPosition;

        
        // The selection panel is parked at y 1000 after its rest position is recorded. It stays
        // hidden until a row is chosen.
        Vector3 selectionPosition = CS_Buttons_T[7].localPosition;
        selectionPosition.y = 1000;
        CS_Buttons_T[7].localPosition = selectionPosition;
        CS_Group_Center = Menus_Group_T[4].Find("CS_GroupCenter").localPosition;

        CS_Chapters_Group_T = CS_Buttons_T[2].Find("CS_Chapters_Group");
        // dynami object instatiation 
        Transform go = null;
        // The first row takes the template's y and each next row is 12 lower. For example, a
        // template at y 0 gives rows at 0, -12, -24 and so on.
        float prev_Height = chapter_item_templet_T.localPosition.y;
        CS_Chapters_T = new Transform[CS_NumChapters];
        // For each chapter, which Type_k child (1 to 10) stays. The other nine are destroyed. It
        // needs one entry per chapter.
        int[] iconIndex = {8, 7, 8, 3, 3, 1,4, 4, 5, 4, 4, 1, 2, 3, 1, 10, 4, 3, 8, 1, 6, 2, 4, 1, 2, 2 };
        for (int i = 0; i < CS_NumChapters; i++)
        {
            // Cloned in world space first, then re-parented and given the template's local values,
            // so each row matches the template within the same parent.
            go = (Transform)Instantiate(chapter_item_templet_T, chapter_item_templet_T.transform.position, Quaternion.identity);
            go.name = "CS_Chapter_" + (i + 1);
            go.parent = chapter_item_templet_T.parent;
            go.localScale = chapter_item_templet_T.localScale;
            go.localRotation = chapter_item_templet_T.localRotation;
            go.localPosition = chapter_item_templet_T.localPosition;

            Vector3 rowPosition = go.localPosition;
            rowPosition.y = prev_Height;
            go.localPosition = rowPosition;
            (go.Find("Title").GetComponent("TextMesh") as TextMesh).text = Mission_List_Title[i];
            prev_Height = prev_Height - 12;
            CS_Chapters_T[i] = go.gameObject.transform;

            // Rows below MissionsUnlocked show Status_1 and the others show Status_3.
            if (i < Game_Controller_Script.MissionsUnlocked)
            {
                CS_Chapters_T[i].Find("Status/Status_1").renderer.enabled = true;
                CS_Chapters_T[i].Find("Status/Status_2").renderer.enabled = false;
                CS_Chapters_T[i].Find("Status/Status_3").renderer.enabled = false;
            }
            else
            {
                CS_Chapters_T[i].Find("Status/Status_1").renderer.enabled = false;
                CS_Chapters_T[i].Find("Status/Status_2").renderer.enabled = false;
                CS_Chapters_T[i].Find("Status/Status_3").renderer.enabled = true;
            }
            
            int index = iconIndex[i];

            // Shows the chosen icon and destroys the other nine Type children. Only one Type child
            // remains per row, so later code moves the "Type" parent rather than single icons.
            CS_Chapters_T[i].Find("Type/Type_" + index).renderer.enabled = true;
            for (int k = 1; k <= 10; k++)
                if (k != index)
                    Destroy(CS_Chapters_T[i].Find("Type/Type_" + k).gameObject);
        }

        // Marks the row at MissionsUnlocked - 1 with Status_2. For example, MissionsUnlocked 5
        // gives rows 0 to 3 Status_1, row 4 Status_2 and rows 5 to 25 Status_3. At 27 the marker
        // is skipped.
        if (Game_Controller_Script.MissionsUnlocked < 27)
        {
            CS_Chapters_T[Game_Controller_Script.MissionsUnlocked - 1].Find("Status/Status_1").renderer.enabled = false;
            CS_Chapters_T[Game_Controller_Script.MissionsUnlocked - 1].Find("Status/Status_2").renderer.enabled = true;
            CS_Chapters_T[Game_Controller_Script.MissionsUnlocked - 1].Find("Status/Status_3").renderer.enabled = false;
        }

        // The template is destroyed, so only generated rows remain under the chapter group.
        Destroy(chapter_item_templet_T.gameObject);
        // Fills the progress text only when the count fits world 1. CS_Select_World rewrites it
        // for whichever world is picked.
        if (Game_Controller_Script.MissionsUnlocked <= 13)
            (CS_Buttons_T[12].Find("Progress").GetComponent(typeof(TextMesh)) as TextMesh).text = Game_Controller_Script.MissionsUnlocked + "";

        CS_Scroll_Ref_T = Menus_Group_T[4].Find("CS_Scroll_Ref");
        CS_BG_mat = Menus_Group_T[4].Find("CS_BG").renderer.material;

        // Only the main menu and shop groups stay active. CamMoveFinished reactivates a group when
        // it becomes NextMenu.
        Menus_Group_T[0].gameObject.SetActiveRecursively(false);
        Menus_Group_T[3].gameObject.SetActiveRecursively(false);
        Menus_Group_T[4].gameObject.SetActiveRecursively(false);

        // iPad layout tweaks. They run before setInitialButtonPos, so they become part of the
        // captured base values.
        if (Game_Controller_Script.Ipad)
        {
            MM_OPM_Back_B_T.localPosition = new Vector3(MM_OPM_Back_B_T.localPosition.x + 0.5f, MM_OPM_Back_B_T.localPosition.y, MM_OPM_Back_B_T.localPosition.z);
            // A z of -1 on the container's rest position works as a marker. CS_Change_update
            // animates the container depth only when it finds this value.
            CS_Buttons_S[1].y = 4.55f;
            CS_Buttons_S[8].y = -0.5f;
            CS_Buttons_S[10].z = -1;
            Menus_Group_T[2].Find("SM_Back_bg").localScale = new Vector3(Menus_Group_T[2].Find("SM_Back_bg").localScale.x, 0.17f, Menus_Group_T[2].Find("SM_Back_bg").localScale.z);
            SM_Buttons_S[0].y = -0.5f;
            MM_Buttons_S[6].y = 6.5f;
            MM_Buttons_T[6].localPosition = new Vector3(MM_Buttons_T[6].localPosition.x, 6.5f, MM_Buttons_T[6].localPosition.z);
            MM_Buttons_T[7].Find("MM_OM_Progress_Group").localPosition = new Vector3(2.8f, MM_Buttons_T[7].Find("MM_OM_Progress_Group").localPosition.y, MM_Buttons_T[7].Find("MM_OM_Progress_Group").localPosition.z);
        }

        // Fixed shifts for one device size. They are captured into itemsPosInit, and
        // SetScreenResolution then adds its aspect offset on top.
        if (Game_Controller_Script.IPhone5)
        {
            CS_Buttons_S[2].x += 1;
            CS_Buttons_S[12].x -= 1;
            
            MM_Buttons_S[0].x -= 1;
            MM_Buttons_S[1].x -= 1;
            MM_Buttons_S[2].x += 1;
            MM_Buttons_S[3].x += 1;
            MM_Buttons_S[4].x += 1;
            MM_Buttons_S[5].x -= 1;
            MM_Buttons_S[9].x += 1;
            MM_Buttons_S[10].x += 1;

            CS_Buttons_T[10].Find("CS_World_1/next_button_visual").localPosition = new Vector3(4.2f, CS_Buttons_T[10].Find("CS_World_1/next_button_visual").localPosition.y, CS_Buttons_T[10].Find("CS_World_1/next_button_visual").localPosition.z);
            CS_Buttons_T[10].Find("CS_World_2/next_button_visual").localPosition = new Vector3(-4.2f, CS_Buttons_T[10].Find("CS_World_2/next_button_visual").localPosition.y, CS_Buttons_T[10].Find("CS_World_2/next_button_visual").localPosition.z);
            
            MM_Buttons_T[7].Find("MM_OM_Progress_Group").localPosition = new Vector3(3.6f, MM_Buttons_T[7].Find("MM_OM_Progress_Group").localPosition.y, MM_Buttons_T[7].Find("MM_OM_Progress_Group").localPosition.z);
        }

        // Shows the heart's resting frame, cell 64 of an 8 by 8 sheet.
        SetFrameInSpriteSheet(8, 8, 64, Heart_mat);

        // Compared with the first '|'-separated field of the stored "Store" preference. On every
        // Start where they match, 10 is added to HeartsUpdate and saved.
        string Store = "1.0";
        string old = "";
        // Loads saved data before any heart or preference value is read.
        Game_Controller_Script_H.GetData();
        if (PlayerPrefs.HasKey("Store"))
        {
            // Decrypt Base64-decodes the stored text. A value that is not valid Base64 makes
            // Convert.FromBase64String throw a FormatException here.
            string decStr = Decrypt(PlayerPrefs.GetString("Store"));
            string[] decStrArr = decStr.Split('|');
            old = decStrArr[0];

            Debug.Log(" More Hearts Added old= " + old + " new= " + Store);

            if (old == Store)
            {
                Game_Controller_Script.HeartsUpdate += 10;
                Game_Controller_Script_H.SaveData();
            }
        }

        // The heart timer runs only while hearts are below the refill limit. HeartTimer applies
        // the same comparison every frame.
        if (Game_Controller_Script.HeartsLeft < Game_Controller_Script.HeartsTimerStartLimit)
            Game_Controller_Script.HeartsTimerOn = true;
        else
            Game_Controller_Script.HeartsTimerOn = false;

        // At or under 999 the hearts count is shown. Above that, the heart group and its text are
        // raised by 1000 in both world position and rest position, so later slides keep them
        // off-screen.
        if (Game_Controller_Script.HeartsUpdate <= 999)
            this.MM_HeartsLeft_TM.text = "" + Game_Controller_Script.HeartsLeft;
        else
        {
            float tempA = this.MM_Buttons_T[10].position.y + 1000;
            Vector3 moveMent2 = this.MM_Buttons_T[10].position;
            moveMent2.y = tempA;

            this.MM_Buttons_T[10].position = moveMent2;
            MM_Buttons_S[10].y = MM_Buttons_S[10].y + 1000;

            tempA = this.MM_Buttons_T[9].position.y + 1000;
            moveMent2 = this.MM_Buttons_T[9].position;
            moveMent2.y = tempA;

            this.MM_Buttons_T[9].position = moveMent2;
            MM_Buttons_S[9].y = MM_Buttons_S[9].y + 1000;
        }

        // Objectives
        (MM_Buttons_T[4].Find("MM_Objectives_Progress_Text_Group/MM_O_P_Text_1").GetComponent(typeof(TextMesh)) as TextMesh).text = "" + Game_Controller_Script.NumObjectiveCompleted;

        // Shop
        (MM_Buttons_T[1].Find("MM_Shop_CC_Text_Group/MM_Shop_CC_Text").GetComponent(typeof(TextMesh)) as TextMesh).text = "" + Game_Controller_Script.Current_Currency;
        // The order matters. setInitialButtonPos must capture the base values before
        // SetScreenResolution offsets from them, and updateCount comes last to fill the shop
        // counter.
        setInitialButtonPos();
        SetScreenResolution();
        updateCount();
    }

    /// <summary>
    /// Refreshes the per-category counts through the controller, sums the five, and writes the
    /// total to the shop counter with at least two digits. For example, 7 shows as "07" and 12 as
    /// "12". The counter object is found by name on each call.
    /// </summary>
    public virtual void updateCount()
    {
        Game_Controller_Script_H.update_counter();

        int item_total = Game_Controller_Script.powerup_count + Game_Controller_Script.Utility_count + Game_Controller_Script.WorldUnlock_count + Game_Controller_Script.Costumes_count + Game_Controller_Script.Hearts_count;

        if (item_total < 10)
            (GameObject.Find("Shop_Counter_Text_3").GetComponent(typeof(TextMesh)) as TextMesh).text = "0" + item_total;
        else
            (GameObject.Find("Shop_Counter_Text_3").GetComponent(typeof(TextMesh)) as TextMesh).text = "" + item_total;
    }

    /// <summary>
    /// Captures the base values that SetScreenResolution offsets from. The index layout of both
    /// arrays is shared with that method, so new entries must keep the same slots.
    /// </summary>
    public virtual void setInitialButtonPos()
    {
        itemsPosInit = new Vector3[20];
        itemsScaleInit = new Vector3[6];

        // Slots 0 and 1 hold the chapter list and progress group, and slots 2 to 9 hold the main
        // menu items that shift sideways.
        itemsPosInit[0] = CS_Buttons_S[2];
        itemsPosInit[1] = CS_Buttons_S[12];
        
        itemsPosInit[2] = MM_Buttons_S[0];
        itemsPosInit[3] = MM_Buttons_S[1];
        itemsPosInit[4] = MM_Buttons_S[2];
        itemsPosInit[5] = MM_Buttons_S[3];
        itemsPosInit[6] = MM_Buttons_S[4];
        itemsPosInit[7] = MM_Buttons_S[5];
        itemsPosInit[8] = MM_Buttons_S[9];
        itemsPosInit[9] = MM_Buttons_S[10];

        // Slots 10 and 11 hold the two next-button visuals, and slots 12 to 17 hold the objectives
        // panel children.
        itemsPosInit[10] = CS_Buttons_T[10].Find("CS_World_1/next_button_visual").localPosition;
        itemsPosInit[11] = CS_Buttons_T[10].Find("CS_World_2/next_button_visual").localPosition;

        itemsPosInit[12] = MM_Buttons_T[7].Find("MM_OM_Progress_Group").localPosition;

        itemsPosInit[13] = MM_Buttons_T[7].Find("MM_OM_Back_Button").localPosition;
        itemsPosInit[14] = MM_Buttons_T[7].Find("MM_OM_Endless_Button").localPosition;
        itemsPosInit[15] = MM_Buttons_T[7].Find("MM_OM_Lifetime_Button").localPosition;
        itemsPosInit[16] = MM_Buttons_T[7].Find("MM_OM_Story_Button").localPosition;
        itemsPosInit[17] = MM_Buttons_T[7].Find("MM_OM_Obj_Group").localPosition;

        itemsPosInit[18] = ZSM_Buttons_S[3];

        itemsPosInit[19] = Menus_Group_T[2].localPosition;

        // Scale slots 0 to 3 are the objectives tab buttons and list group, slot 4 the shop root
        // and slot 5 the full-version panel.
        itemsScaleInit[0] = MM_Buttons_T[7].Find("MM_OM_Endless_Button").localScale;
        itemsScaleInit[1] = MM_Buttons_T[7].Find("MM_OM_Lifetime_Button").localScale;
        itemsScaleInit[2] = MM_Buttons_T[7].Find("MM_OM_Story_Button").localScale;
        itemsScaleInit[3] = MM_Buttons_T[7].Find("MM_OM_Obj_Group").localScale;
        itemsScaleInit[4] = Menus_Group_T[2].localScale;

        itemsScaleInit[5] = Menus_Group_T[1].Find("MM_GFV_Menu").localScale;
    }

    /// <summary>
    /// Shifts elements sideways in proportion to how far the aspect ratio is from 3:2. Left-side
    /// items move by -resolution and right-side items by +resolution, always from the captured base
    /// values.
    /// </summary>
    public virtual void SetScreenResolution()
    {
        float screenWidth = Screen.width;
        float screenHeight = Screen.height;
        // resolution = (width / height / 1.5 - 1) * 4. For 1136x640 this is (1.775 / 1.5 - 1) * 4
        // ≈ 0.73. For 1024x768 it is ≈ -0.44, and at exactly 3:2 it is 0.
        float resolution = (((screenWidth / screenHeight) / 1.5f));
        resolution -= 1;
        resolution *= 4;

        // Only the rest positions are changed here. The main and chapter items take these x values
        // the next time they slide in.
        CS_Buttons_S[2].x = itemsPosInit[0].x + resolution;
        CS_Buttons_S[12].x = itemsPosInit[1].x - resolution;
        
        MM_Buttons_S[0].x = itemsPosInit[2].x - resolution;
        MM_Buttons_S[1].x = itemsPosInit[3].x - resolution;
        MM_Buttons_S[2].x = itemsPosInit[4].x + resolution;
        MM_Buttons_S[3].x = itemsPosInit[5].x + resolution;
        MM_Buttons_S[4].x = itemsPosInit[6].x + resolution;
        MM_Buttons_S[5].x = itemsPosInit[7].x - resolution;
        MM_Buttons_S[9].x = itemsPosInit[8].x + resolution;
        MM_Buttons_S[10].x = itemsPosInit[9].x + resolution;

        // Objects that do not slide are repositioned directly. The next-button visuals move toward
        // the screen edges on wider screens.
        float tempB = itemsPosInit[10].x + resolution * 1;
        Vector3 tempC = CS_Buttons_T[10].Find("CS_World_1/next_button_visual").localPosition;
        tempC.x = tempB;
        CS_Buttons_T[10].Find("CS_World_1/next_button_visual").localPosition = tempC;

        tempB = itemsPosInit[11].x - resolution * 1;
        tempC = CS_Buttons_T[10].Find("CS_World_2/next_button_visual").localPosition;
        tempC.x = tempB;
        CS_Buttons_T[10].Find("CS_World_2/next_button_visual").localPosition = tempC;

        // The progress group moves by three quarters of the offset. For example, 0.73 becomes
        // 0.55.
        tempB = itemsPosInit[12].x + (resolution - resolution / 4);
        tempC = MM_Buttons_T[7].Find("MM_OM_Progress_Group").localPosition;
        tempC.x = tempB;
        MM_Buttons_T[7].Find("MM_OM_Progress_Group").localPosition = tempC;

        tempB = itemsPosInit[13].x - resolution * 1;
        tempC = MM_Buttons_T[7].Find("MM_OM_Back_Button").localPosition;
        tempC.x = tempB;
        MM_Buttons_T[7].Find("MM_OM_Back_Button").localPosition = tempC;

        tempB = itemsPosInit[18].x - resolution * 1;
        tempC = Menus_Group_T[3].Find("ZSM_Back_Button").localPosition;
        tempC.x = tempB;
        Menus_Group_T[3].Find("ZSM_Back_Button").localPosition = tempC;

        // At aspect 1.43 or wider the tab buttons and list keep their captured scale. Narrower
        // screens instead shift them and grow their x and y scale by small fractions of the
        // negative offset.
        if (screenWidth / screenHeight >= 1.43f)
        {
            MM_Buttons_T[7].Find("MM_OM_Endless_Button").localScale = itemsScaleInit[0];
            MM_Buttons_T[7].Find("MM_OM_Lifetime_Button").localScale = itemsScaleInit[1];
            MM_Buttons_T[7].Find("MM_OM_Story_Button").localScale = itemsScaleInit[2];
            MM_Buttons_T[7].Find("MM_OM_Obj_Group").localScale = itemsScaleInit[3];
        }
        else
        {
            // On a 4:3 screen (resolution ≈ -0.44) the tab buttons move 0.22 to the right and
            // their x scale shrinks by 0.044.
            tempB = itemsPosInit[14].x - resolution / 2;
            tempC = MM_Buttons_T[7].Find("MM_OM_Endless_Button").localPosition;
            tempC.x = tempB;
            MM_Buttons_T[7].Find("MM_OM_Endless_Button").localPosition = tempC;

            tempB = itemsPosInit[15].x - resolution / 2;
            tempC = MM_Buttons_T[7].Find("MM_OM_Lifetime_Button").localPosition;
            tempC.x = tempB;
            MM_Buttons_T[7].Find("MM_OM_Lifetime_Button").localPosition = tempC;

            tempB = itemsPosInit[16].x - resolution / 2;
            tempC = MM_Buttons_T[7].Find("MM_OM_Story_Button").localPosition;
            tempC.x = tempB;
            MM_Buttons_T[7].Find("MM_OM_Story_Button").localPosition = tempC;

            tempB = itemsPosInit[17].x + resolution / 5;
            tempC = MM_Buttons_T[7].Find("MM_OM_Obj_Group").localPosition;
            tempC.x = tempB;
            MM_Buttons_T[7].Find("MM_OM_Obj_Group").localPosition = tempC;

            tempB = itemsScaleInit[0].x + resolution / 10;
            tempC = MM_Buttons_T[7].Find("MM_OM_Endless_Button").localScale;
            tempC.x = tempB;
            MM_Buttons_T[7].Find("MM_OM_Endless_Button").localScale = tempC;

            tempB = itemsScaleInit[0].y + resolution / 40;
            tempC = MM_Buttons_T[7].Find("MM_OM_Endless_Button").localScale;
            tempC.y = tempB;
            MM_Buttons_T[7].Find("MM_OM_Endless_Button").localScale = tempC;

            tempB = itemsScaleInit[1].x + resolution / 10;
            tempC = MM_Buttons_T[7].Find("MM_OM_Lifetime_Button").localScale;
            tempC.x = tempB;
            MM_Buttons_T[7].Find("MM_OM_Lifetime_Button").localScale = tempC;

            tempB = itemsScaleInit[1].y + resolution / 40;
            tempC = MM_Buttons_T[7].Find("MM_OM_Lifetime_Button").localScale;
            tempC.y = tempB;
            MM_Buttons_T[7].Find("MM_OM_Lifetime_Button").localScale = tempC;

            tempB = itemsScaleInit[2].x + resolution / 10;
            tempC = MM_Buttons_T[7].Find("MM_OM_Story_Button").localScale;
            tempC.x = tempB;
            MM_Buttons_T[7].Find("MM_OM_Story_Button").localScale = tempC;

            tempB = itemsScaleInit[2].y + resolution / 40;
            tempC = MM_Buttons_T[7].Find("MM_OM_Story_Button").localScale;
            tempC.y = tempB;
            MM_Buttons_T[7].Find("MM_OM_Story_Button").localScale = tempC;

            tempB = itemsScaleInit[3].x + resolution / 4;
            tempC = MM_Buttons_T[7].Find("MM_OM_Obj_Group").localScale;
            tempC.x = tempB;
            MM_Buttons_T[7].Find("MM_OM_Obj_Group").localScale = tempC;

            tempB = itemsScaleInit[3].y + resolution / 4;
            tempC = MM_Buttons_T[7].Find("MM_OM_Obj_Group").localScale;
            tempC.y = tempB;
            MM_Buttons_T[7].Find("MM_OM_Obj_Group").localScale = tempC;
        }
        // Below 3:2 the full-version panel's x scale changes by a quarter of the offset, and its y
        // scale is then set equal to its x scale, keeping it square.
        if (screenWidth / screenHeight < 1.5f)
        {
            tempB = itemsScaleInit[5].x + resolution / 4;
            tempC = Menus_Group_T[1].Find("MM_GFV_Menu").localScale;
            tempC.x = tempB;
            Menus_Group_T[1].Find("MM_GFV_Menu").localScale = tempC;

            tempB = Menus_Group_T[1].Find("MM_GFV_Menu").localScale.x;
            tempC = Menus_Group_T[1].Find("MM_GFV_Menu").localScale;
            tempC.y = tempB;
            Menus_Group_T[1].Find("MM_GFV_Menu").localScale = tempC;
        }

        // Keeps the tab highlight lined up with the Endless tab, which is the default selection,
        // after that button moved.
        float posX = MM_Buttons_T[7].Find("MM_OM_Endless_Button").localPosition.x;
        Vector3 posY = MM_Buttons_T[7].Find("MM_OM_Selected_Button_BG").localPosition;
        posY.x = posX;
        MM_Buttons_T[7].Find("MM_OM_Selected_Button_BG").localPosition = posY;
    }

    /// <summary>
    /// Runs the menu state machine, the heart refill timer and animation, and the character's idle
    /// variations. GUI drawing is left to OnGUI.
    /// </summary>
    public virtual void Update()
    {
        // While the loading screen status is anything but 0 or 10, nothing runs and StartTime
        // keeps being reset. A pending slide therefore starts from zero once loading ends.
        if (Game_Controller_Script.Loading_Screen_Status != 0 && Game_Controller_Script.Loading_Screen_Status != 10)
        {
            StartTime = Time.time;
            return;
        }

        HeartTimer();
        // Checked every frame. setShopFreeTags fires only once, because it sets armorBonusGiven.
        if (Game_Controller_Script.PaidGame) setShopFreeTags();

        if (MenuStatus == 0)
        {
            if (CurrentMenu == 1)
            {
                MainMenu_Update();

                // A difference between HeartsLeft and HeartsUpdate either hides the counter, when
                // above 999, or starts the refill animation. The HeartStatus < 0 test stops a
                // running animation from restarting.
                if (Game_Controller_Script.HeartsLeft != Game_Controller_Script.HeartsUpdate)
                {
                    if (Game_Controller_Script.HeartsUpdate > 999)
                    {
                        float tempA = this.MM_Buttons_T[10].position.y + 1000;
                        Vector3 moveMent = this.MM_Buttons_T[10].position;
                        moveMent.y = tempA;

                        this.MM_Buttons_T[10].position = moveMent;
                        MM_Buttons_S[10].y = MM_Buttons_S[10].y + 1000;

                        tempA = this.MM_Buttons_T[9].position.y + 1000;
                        moveMent = this.MM_Buttons_T[9].position;
                        moveMent.y = tempA;

                        this.MM_Buttons_T[9].position = moveMent;
                        MM_Buttons_S[9].y = MM_Buttons_S[9].y + 1000;
                        // Syncing the two values stops this branch from raising the counter by
                        // another 1000 on the next frame.
                        Game_Controller_Script.HeartsLeft = Game_Controller_Script.HeartsUpdate;
                    }
                    else if (HeartStatus < 0)
                        HeartStatus = 0;
                }
            }
            else if (CurrentMenu == 3)
                ZoneSelect_Update();
            else if (CurrentMenu == 4)
                ChaptersSelect_Update();
        }
        else if (MenuStatus == 1)
        {
            // Lasts a single frame: it stamps the start time, moves to the shrink state, starts
            // the camera toward NextMenu and blocks clicks.
            StartTime = Time.time;
            MenuStatus = 2;
            Menu_Camera_Script_H.CameraMove_Setup(NextMenu);
            ClickingEnabled = false;
        }
        else if (MenuStatus == 2)
            ShrinkCurrentButtons();
        else if (MenuStatus == 3)
        {
        }
        else if (MenuStatus == 4)
        {
            GrowNewButtons();
        }

        // Every 15 s outside zone select a random idle variant plays, but only if the plain idle
        // is playing. The timer resets either way.
        if ((Time.time - idle_time) >= 15 && CurrentMenu != 3)
        {
            // random int generation
            UnityEngine.Random.seed = (int)Time.time;
            int i = (int)((UnityEngine.Random.value * 10) % 3); // generates an integer between 0 and 2

            if (Character_A.IsPlaying("idle"))
            {
                // Cross-fades to idle1, idle2 or idle3, where idle1 plays at 0.75 speed and the
                // others at 0.5, then queues the plain idle again.
                Character_A.CrossFade("idle" + (i + 1), 0.5f);
                if (i == 0)
                    Character_A["idle" + (i + 1)].speed = 0.75f;
                else
                    Character_A["idle" + (i + 1)].speed = 0.5f;

                Character_A.CrossFadeQueued("idle", 0.5f);
                Character_A["idle"].speed = 0.5f;
            }
            idle_time = Time.time;
        }

        // Runs the refill animation whenever a stage is active, whatever menu is showing.
        if (HeartStatus != -1)
            updateHearts();
    }

    /// <summary>
    /// Plays the heart refill in stages over several frames, started by Update setting HeartStatus
    /// to 0. The target count is read from HeartsUpdate and committed to HeartsLeft and saved only
    /// at the end.
    /// </summary>
    private void updateHearts()
    {
        int wanted = Game_Controller_Script.HeartsUpdate;
        Transform heartTransform = this.MM_Buttons_T[9].Find("MM_Heart");

        if (HeartStatus == 0)
        {
            // Stage 0 lasts a single frame and stamps the start time.
            Curr_Lerp_ISin_Val = 0;
            moveTime = Time.time;
            HeartStatus = 1;
        }
        else if (HeartStatus == 1)
        {
            // Stage 1: the argument grows at 2 per second. Scale lerps from its current value
            // toward 1.3 by sin(arg), and the stage ends after about 0.65 s when the argument
            // passes 1.3.
            Curr_Lerp_ISin_Val = (Time.time - moveTime) * 2;
            Curr_Lerp_Val = Mathf.Sin(Curr_Lerp_ISin_Val);
            
            float tempA = Mathf.Lerp(heartTransform.localScale.x, 1.3f, Curr_Lerp_Val);
            Vector3 tempC = heartTransform.localScale;
            tempC.x = tempA;
            heartTransform.localScale = tempC;

            // The y scale copies the x scale so the heart grows evenly.
            tempA = heartTransform.localScale.x;
            tempC = heartTransform.localScale;
            tempC.y = tempA;
            heartTransform.localScale = tempC;

            if ((Curr_Lerp_ISin_Val) > 1.3f)
            {
                HeartStatus = 2;
                Curr_Lerp_ISin_Val = 0;
                moveTime = Time.time;
            }
        }
        else if (HeartStatus == 2)
        {
            // Stage 2: frames advance at 14 per second from 35 to 63, so 28 frames take about 2 s.
            // The text switches to the new count when they finish.
            SetFrameInSpriteSheet(8, 8, (int)heartFrame, Heart_mat);
            heartFrame += Time.deltaTime * 14;

            if ((heartFrame) >= 63)
            {
                this.MM_HeartsLeft_TM.text = "" + wanted;
                heartFrame = 35;
                SetFrameInSpriteSheet(8, 8, (int)heartFrame, Heart_mat);

                Curr_Lerp_ISin_Val = 0;
                moveTime = Time.time;
                HeartStatus = 3;
            }

        }
        else if (HeartStatus == 3)
        {
            // Stage 3: scale eases back to 1 and the resting frame 64 is shown. After about 0.77 s
            // (argument past 1.54) HeartsLeft takes the target and data is saved.
            Curr_Lerp_ISin_Val = (Time.time - moveTime) * 2;
            Curr_Lerp_Val = Mathf.Sin(Curr_Lerp_ISin_Val);
            float tempA = Mathf.Lerp(heartTransform.localScale.x, 1f, Curr_Lerp_Val);
            Vector3 tempC = heartTransform.localScale;
            tempC.x = tempA;
            heartTransform.localScale = tempC;

            tempA = heartTransform.localScale.x;
            tempC = heartTransform.localScale;
            tempC.y = tempA;
            heartTransform.localScale = tempC;

            SetFrameInSpriteSheet(8, 8, 64, Heart_mat);

            if ((Curr_Lerp_ISin_Val) > 1.54f)
            {
                HeartStatus = -1;
                Curr_Lerp_ISin_Val = 0;
                moveTime = Time.time;
                Game_Controller_Script.HeartsLeft = wanted;
                Game_Controller_Script_H.SaveData();
            }
        }

        // Writes back the value read at the top of this call.
        Game_Controller_Script.HeartsUpdate = wanted;
    }
    /// <summary>
    /// Draws invisible hit areas for the menu that is showing. It stays silent unless loading is
    /// fully done, the state machine is idle, clicking is enabled, and neither a message nor the
    /// paid-game popup is open.
    /// </summary>
    public virtual void OnGUI()
    {
        // Stricter than Update: loading status 10 lets Update run but blocks all clicks here.
        if (Game_Controller_Script.Loading_Screen_Status != 0)
            return;

        if (MenuStatus != 0 || ClickingEnabled == false || GC_msg_enabled == true || PGP_Flag == true)
            return;

        if (CurrentMenu == 1)
        {
            MainMenu_GUI();
        }
        else if (CurrentMenu == 3)
        {
            ZoneSelectMenu_GUI();
        }
        else if (CurrentMenu == 4)
        {
            ChaptersSelectMenu_GUI();
        }
    }
    
    /// <summary>
    /// Each hit area follows the same recipe. WhatSize turns the object's scale and camera distance
    /// into pixels, and WorldToScreenPoint gives its pixel center. That center's y is flipped,
    /// because screen points start at the bottom-left and GUI rects at the top-left, and the rect
    /// is centered on it.
    /// </summary>
    public virtual void MainMenu_GUI()
    {
        Vector3 ChargeBarPosition = new Vector3();
        Vector2 ChargeBarSize = new Vector2();

        if(MM_OL_Flag == true)
        {

            //---------------
            ChargeBarSize = WhatSize(MM_OM_Endless_B_T);
            ChargeBarPosition = Camera.main.WorldToScreenPoint(MM_OM_Endless_B_T.position);
            ChargeBarPosition.y = Screen.height - ChargeBarPosition.y;

            // `MM_OL_Selected != 1` is tested first, so the selected tab's button is not drawn at
            // all and cannot be tapped again.
            if (MM_OL_Selected != 1 && GUI.Button(new Rect(ChargeBarPosition.x - ChargeBarSize.x * 0.5f, ChargeBarPosition.y - ChargeBarSize.y * 0.5f, ChargeBarSize.x, ChargeBarSize.y), Transparent_Tex, ButtonsGUIStyle))
            {
                play_tap_sound();
                
                MM_OL_Selected = 1;
                // Must follow the assignment, because the progress text is chosen from
                // MM_OL_Selected.
                UpdateAchProgressInfo();
                // Resets both the scroll target and the current offset, so a new tab opens at its
                // top.
                Wanted_MOOG = 0;
                // added cause might have scrolled
                float tempA = 0;
                Vector3 tempC = MM_OM_OG_T.localPosition;
                tempC.y = tempA;
                MM_OM_OG_T.localPosition = tempC;

                // resetting old tab's position
                tempA = 0;
                // Tab 1 shows the S group and hides A and M by moving them to y 10000.
                tempC = MM_OM_Obj_S_Group_T.localPosition;
                tempC.y = tempA;
                MM_OM_Obj_S_Group_T.localPosition = tempC;

                tempA = 10000;
                tempC = MM_OM_Obj_A_Group_T.localPosition;
                tempC.y = tempA;
                MM_OM_Obj_A_Group_T.localPosition = tempC;

                tempA = 10000;
                tempC = MM_OM_Obj_M_Group_T.localPosition;
                tempC.y = tempA;
                MM_OM_Obj_M_Group_T.localPosition = tempC;

                // resetting ohter visual
                MM_Buttons_T[7].Find("MM_OM_Selected_Button_BG").localPosition = MM_OM_Endless_B_T.localPosition;
                tempA = -2.5f;
                tempC = MM_Buttons_T[7].Find("MM_OM_Selected_Button_BG").localPosition;
                tempC.z = tempA;
                MM_Buttons_T[7].Find("MM_OM_Selected_Button_BG").localPosition = tempC;

                Game_Controller_Script_H.SaveData();
            }

            //---------------
            ChargeBarSize = WhatSize(MM_OM_Story_B_T);
            ChargeBarPosition = Camera.main.WorldToScreenPoint(MM_OM_Story_B_T.position);
            ChargeBarPosition.y = Screen.height - ChargeBarPosition.y;

            if (MM_OL_Selected != 2 && GUI.Button(new Rect(ChargeBarPosition.x - ChargeBarSize.x * 0.5f, ChargeBarPosition.y - ChargeBarSize.y * 0.5f, ChargeBarSize.x, ChargeBarSize.y), Transparent_Tex, ButtonsGUIStyle))
            {
                play_tap_sound();

                MM_OL_Selected = 2;
                UpdateAchProgressInfo();
                Wanted_MOOG = 0;
                // added cause might have scrolled
                float tempA = 0;
                Vector3 tempC = MM_OM_OG_T.localPosition;
                tempC.y = tempA;
                MM_OM_OG_T.localPosition = tempC;

                // resetting old tab's position
                tempA = 10000;
                // Tab 2 shows the M group and hides S and A.
                tempC = MM_OM_Obj_S_Group_T.localPosition;
                tempC.y = tempA;
                MM_OM_Obj_S_Group_T.localPosition = tempC;

                tempA = 10000;
                tempC = MM_OM_Obj_A_Group_T.localPosition;
                tempC.y = tempA;
                MM_OM_Obj_A_Group_T.localPosition = tempC;

                tempA = 0;
                tempC = MM_OM_Obj_M_Group_T.localPosition;
                tempC.y = tempA;
                MM_OM_Obj_M_Group_T.localPosition = tempC;

                // resetting ohter visual
                MM_Buttons_T[7].Find("MM_OM_Selected_Button_BG").localPosition = MM_OM_Story_B_T.localPosition;
                tempA = -2.5f;
                tempC = MM_Buttons_T[7].Find("MM_OM_Selected_Button_BG").localPosition;
                tempC.z = tempA;
                MM_Buttons_T[7].Find("MM_OM_Selected_Button_BG").localPosition = tempC;

                Game_Controller_Script_H.SaveData();
            }

            //---------------
            ChargeBarSize = WhatSize(MM_OM_Lifetime_B_T);
            ChargeBarPosition = Camera.main.WorldToScreenPoint(MM_OM_Lifetime_B_T.position);
            ChargeBarPosition.y = Screen.height - ChargeBarPosition.y;

            if (MM_OL_Selected != 3 && GUI.Button(new Rect(ChargeBarPosition.x - ChargeBarSize.x * 0.5f, ChargeBarPosition.y - ChargeBarSize.y * 0.5f, ChargeBarSize.x, ChargeBarSize.y), Transparent_Tex, ButtonsGUIStyle))
            {
                play_tap_sound();

                MM_OL_Selected = 3;
                UpdateAchProgressInfo();
                Wanted_MOOG = 0;
                // added cause might have scrolled
                float tempA = 0;
                Vector3 tempD = MM_OM_OG_T.localPosition;
                tempD.y = tempA;
                MM_OM_OG_T.localPosition = tempD;

                // resetting old tab's position
                tempA = 10000;
                // Tab 3 shows the A group and hides S and M.
                tempD = MM_OM_Obj_S_Group_T.localPosition;
                tempD.y = tempA;
                MM_OM_Obj_S_Group_T.localPosition = tempD;

                tempA = 0;
                tempD = MM_OM_Obj_A_Group_T.localPosition;
                tempD.y = tempA;
                MM_OM_Obj_A_Group_T.localPosition = tempD;

                tempA = 10000;
                tempD = MM_OM_Obj_M_Group_T.localPosition;
                tempD.y = tempA;
                MM_OM_Obj_M_Group_T.localPosition = tempD;

                // resetting ohter visual
                MM_Buttons_T[7].Find("MM_OM_Selected_Button_BG").localPosition = MM_OM_Lifetime_B_T.localPosition;

                tempA = -2.5f;
                tempD = MM_Buttons_T[7].Find("MM_OM_Selected_Button_BG").localPosition;
                tempD.z = tempA;
                MM_Buttons_T[7].Find("MM_OM_Selected_Button_BG").localPosition = tempD;
            }

            //---------------
            ChargeBarSize = WhatSize(MM_OM_GC_T);
            ChargeBarPosition = Camera.main.WorldToScreenPoint(MM_OM_GC_T.position);
            ChargeBarPosition.y = Screen.height - ChargeBarPosition.y;

            // The MM_OM_GC area only plays the tap sound and prints a log line.
            if (GUI.Button(new Rect(ChargeBarPosition.x - ChargeBarSize.x * 0.5f, ChargeBarPosition.y - ChargeBarSize.y * 0.5f, ChargeBarSize.x, ChargeBarSize.y), Transparent_Tex, ButtonsGUIStyle))
            {
                play_tap_sound();

                print("GameCenter");
            }

            //---------------
            ChargeBarSize = WhatSize(MM_OM_Back_B_T);
            ChargeBarPosition = Camera.main.WorldToScreenPoint(MM_OM_Back_B_T.position);
            ChargeBarPosition.y = Screen.height - ChargeBarPosition.y;

            // Closes the panel by moving it back to x 10000 and resets the scroll. MM_OL_Selected
            // is kept and overwritten the next time the panel opens.
            if (GUI.Button(new Rect(ChargeBarPosition.x - ChargeBarSize.x * 0.5f, ChargeBarPosition.y - ChargeBarSize.y * 0.5f, ChargeBarSize.x, ChargeBarSize.y), Transparent_Tex, ButtonsGUIStyle))
            {
                play_tap_sound();

                MM_OL_Flag = false;

                float tempA = 10000;
                Vector3 tempC = MM_Buttons_T[7].localPosition;
                tempC.x = tempA;
                MM_Buttons_T[7].localPosition = tempC;

                Wanted_MOOG = 0;

                tempA = 0;
                tempC = MM_OM_OG_T.localPosition;
                tempC.y = tempA;
                MM_OM_OG_T.localPosition = tempC;
            }

            //---------------
            ChargeBarSize = WhatSize(MM_OM_Scroller_T);
            ChargeBarPosition = Camera.main.WorldToScreenPoint(MM_OM_Scroller_T.position);
            ChargeBarPosition.y = Screen.height - ChargeBarPosition.y;

            // RepeatButton returns true on every GUI event while held. The flag moves only from 0
            // to 1, so MainMenu_Update records the drag start once.
            if (GUI.RepeatButton(new Rect(ChargeBarPosition.x - ChargeBarSize.x * 0.5f, ChargeBarPosition.y - ChargeBarSize.y * 0.5f, ChargeBarSize.x, ChargeBarSize.y), Transparent_Tex, ButtonsGUIStyle2) && MM_OM_Scroller_Flag == 0)
                MM_OM_Scroller_Flag = 1;
        }
        else if(MM_STM_Flag == true)
        {
        }
        else if (MM_OPM_Flag == true)
        {

            //---------------
            ChargeBarSize = WhatSize(MM_OPM_Sound_B_T);
            ChargeBarPosition = Camera.main.WorldToScreenPoint(MM_OPM_Sound_B_T.position);
            ChargeBarPosition.y = Screen.height - ChargeBarPosition.y;

            // Each checkbox flips its static setting, swaps to the matching material and saves at
            // once.
            if (GUI.Button(new Rect(ChargeBarPosition.x - ChargeBarSize.x * 0.5f, ChargeBarPosition.y - ChargeBarSize.y * 0.5f, ChargeBarSize.x, ChargeBarSize.y), Transparent_Tex, ButtonsGUIStyle))
            {
                play_tap_sound();

                Game_Controller_Script.SoundEnabled = !Game_Controller_Script.SoundEnabled;
                MM_OPM_Sound_B_T.renderer.material = MM_OPM_CB_OnOff_mat[(Game_Controller_Script.SoundEnabled ? 1 : 0)];
                
                Game_Controller_Script_H.SaveData();
            }

            //---------------
            ChargeBarSize = WhatSize(MM_OPM_Music_B_T);
            ChargeBarPosition = Camera.main.WorldToScreenPoint(MM_OPM_Music_B_T.position);
            ChargeBarPosition.y = Screen.height - ChargeBarPosition.y;

            if (GUI.Button(new Rect(ChargeBarPosition.x - ChargeBarSize.x * 0.5f, ChargeBarPosition.y - ChargeBarSize.y * 0.5f, ChargeBarSize.x, ChargeBarSize.y), Transparent_Tex, ButtonsGUIStyle))
            {
                play_tap_sound();

                Game_Controller_Script.MusicEnabled = !Game_Controller_Script.MusicEnabled;
                MM_OPM_Music_B_T.renderer.material = MM_OPM_CB_OnOff_mat[(Game_Controller_Script.MusicEnabled ? 1 : 0)];

                
                Game_Controller_Script_H.SaveData();
            }

            //---------------
            ChargeBarSize = WhatSize(MM_OPM_Tut_B_T);
            ChargeBarPosition = Camera.main.WorldToScreenPoint(MM_OPM_Tut_B_T.position);
            ChargeBarPosition.y = Screen.height - ChargeBarPosition.y;

            if (GUI.Button(new Rect(ChargeBarPosition.x - ChargeBarSize.x * 0.5f, ChargeBarPosition.y - ChargeBarSize.y * 0.5f, ChargeBarSize.x, ChargeBarSize.y), Transparent_Tex, ButtonsGUIStyle))
            {
                play_tap_sound();

                Game_Controller_Script.Tut_Mode = !Game_Controller_Script.Tut_Mode;
                MM_OPM_Tut_B_T.renderer.material = MM_OPM_CB_OnOff_mat[(Game_Controller_Script.Tut_Mode ? 1 : 0)];
                Game_Controller_Script_H.SaveData();
            }

            //---------------
            ChargeBarSize = WhatSize(MM_OPM_Credits_B_T);
            ChargeBarPosition = Camera.main.WorldToScreenPoint(MM_OPM_Credits_B_T.position);
            ChargeBarPosition.y = Screen.height - ChargeBarPosition.y;

            // Credits replace options. The options panel goes to x 10000 and the credits panel
            // comes to x 5. The credits text and scroll target start at 0.
            if (GUI.Button(new Rect(ChargeBarPosition.x - ChargeBarSize.x * 0.5f, ChargeBarPosition.y - ChargeBarSize.y * 0.5f, ChargeBarSize.x, ChargeBarSize.y), Transparent_Tex, ButtonsGUIStyle))
            {
                play_tap_sound();

                MM_Credits_Flag = true;
                MM_OPM_Flag = false;

                float tempA = 0;
                Vector3 tempC = MM_CR_Text_G_T.localPosition;
                tempC.y = tempA;
                MM_CR_Text_G_T.localPosition = tempC;
                Wanted_MOOG = 0;

                tempA = 10000;
                tempC = MM_Buttons_T[11].localPosition;
                tempC.x = tempA;
                MM_Buttons_T[11].localPosition = tempC;

                tempA = 5;
                tempC = MM_Buttons_T[12].localPosition;
                tempC.x = tempA;
                MM_Buttons_T[12].localPosition = tempC;
            }

            //---------------
            ChargeBarSize = WhatSize(MM_OPM_Info_B_T);
            ChargeBarPosition = Camera.main.WorldToScreenPoint(MM_OPM_Info_B_T.position);
            ChargeBarPosition.y = Screen.height - ChargeBarPosition.y;

            // Info replaces options in the same way as credits.
            if (GUI.Button(new Rect(ChargeBarPosition.x - ChargeBarSize.x * 0.5f, ChargeBarPosition.y - ChargeBarSize.y * 0.5f, ChargeBarSize.x, ChargeBarSize.y), Transparent_Tex, ButtonsGUIStyle))
            {
                play_tap_sound();

                MM_Info_Flag = true;
                MM_OPM_Flag = false;

                float tempA = 10000;
                Vector3 tempC = MM_Buttons_T[11].localPosition;
                tempC.x = tempA;
                MM_Buttons_T[11].localPosition = tempC;

                tempA = 5;
                tempC = MM_Buttons_T[13].localPosition;
                tempC.x = tempA;
                MM_Buttons_T[13].localPosition = tempC;
            }

            //---------------
            ChargeBarSize = WhatSize(MM_OPM_Back_B_T);
            ChargeBarPosition = Camera.main.WorldToScreenPoint(MM_OPM_Back_B_T.position);
            ChargeBarPosition.y = Screen.height - ChargeBarPosition.y;

            // Closes options only. Settings were already saved on each toggle.
            if (GUI.Button(new Rect(ChargeBarPosition.x - ChargeBarSize.x * 0.5f, ChargeBarPosition.y - ChargeBarSize.y * 0.5f, ChargeBarSize.x, ChargeBarSize.y), Transparent_Tex, ButtonsGUIStyle))
            {
                play_tap_sound();

                MM_OPM_Flag = false;

                float tempA = 10000;
                Vector3 tempC = MM_Buttons_T[11].localPosition;
                tempC.x = tempA;
                MM_Buttons_T[11].localPosition = tempC;
            }
        }
        //--------------------------
        else if (MM_GFV_Flag == true)
        {
            // The full-version panel has two areas. OK hides the panel and opens an external page,
            // and back only hides it.
            ChargeBarSize = WhatSize(MM_Buttons_T[14].Find("MM_GFV_Ok_Button"));
            ChargeBarPosition = Camera.main.WorldToScreenPoint(MM_Buttons_T[14].Find("MM_GFV_Ok_Button").position);
            ChargeBarPosition.y = Screen.height - ChargeBarPosition.y;

            if (GUI.Button(new Rect(ChargeBarPosition.x - ChargeBarSize.x * 0.5f, ChargeBarPosition.y - ChargeBarSize.y * 0.5f, ChargeBarSize.x, ChargeBarSize.y), Transparent_Tex, ButtonsGUIStyle))
            {
                play_tap_sound();

                MM_GFV_Flag = false;

                float tempA = 10000;
                Vector3 tempC = MM_Buttons_T[14].localPosition;
                tempC.x = tempA;
                MM_Buttons_T[14].localPosition = tempC;


                // The panel is hidden before the app hands the address to the system.
                Application.OpenURL("https://itunes.apple.com/app/dream-chaser/idAPP_ID?mt=8");
            }

            ChargeBarSize = WhatSize(MM_Buttons_T[14].Find("MM_GFV_Back_Button"));
            ChargeBarPosition = Camera.main.WorldToScreenPoint(MM_Buttons_T[14].Find("MM_GFV_Back_Button").position);
            ChargeBarPosition.y = Screen.height - ChargeBarPosition.y;

            if (GUI.Button(new Rect(ChargeBarPosition.x - ChargeBarSize.x * 0.5f, ChargeBarPosition.y - ChargeBarSize.y * 0.5f, ChargeBarSize.x, ChargeBarSize.y), Transparent_Tex, ButtonsGUIStyle))
            {
                play_tap_sound();

                MM_GFV_Flag = false;
                float tempA = 10000;
                Vector3 tempC = MM_Buttons_T[14].localPosition;
                tempC.x = tempA;
                MM_Buttons_T[14].localPosition = tempC;
            }
        }
        else if (MM_Credits_Flag == true)
        {
            ChargeBarSize = WhatSize(MM_CR_Back_B_T);
            ChargeBarPosition = Camera.main.WorldToScreenPoint(MM_CR_Back_B_T.position);
            ChargeBarPosition.y = Screen.height - ChargeBarPosition.y;

            // Returns from credits to options by swapping the two panels' x between 5 and 10000.
            if (GUI.Button(new Rect(ChargeBarPosition.x - ChargeBarSize.x * 0.5f, ChargeBarPosition.y - ChargeBarSize.y * 0.5f, ChargeBarSize.x, ChargeBarSize.y), Transparent_Tex, ButtonsGUIStyle))
            {
                play_tap_sound();

                MM_Credits_Flag = false;

                MM_OPM_Flag = true;

                float tempA = 5;
                Vector3 tempB = MM_Buttons_T[11].localPosition;
                tempB.x = tempA;
                MM_Buttons_T[11].localPosition = tempB;

                tempA = 10000;
                tempB = MM_Buttons_T[12].localPosition;
                tempB.x = tempA;
                MM_Buttons_T[12].localPosition = tempB;
            }

            ChargeBarSize = WhatSize(MM_CR_Scroller_T);
            ChargeBarPosition = Camera.main.WorldToScreenPoint(MM_CR_Scroller_T.position);
            ChargeBarPosition.y = Screen.height - ChargeBarPosition.y;

            // Uses the same flag as the objectives scroller. MainMenu_Update reads the start
            // offset from the credits text when MM_Credits_Flag is set.
            if (GUI.RepeatButton(new Rect(ChargeBarPosition.x - ChargeBarSize.x * 0.5f, ChargeBarPosition.y - ChargeBarSize.y * 0.5f, ChargeBarSize.x, ChargeBarSize.y), Transparent_Tex, ButtonsGUIStyle2) && MM_OM_Scroller_Flag == 0)
                MM_OM_Scroller_Flag = 1;
        }
        else if (MM_Info_Flag == true)
        {

            // ---------------- EULA
            ChargeBarSize = WhatSize(MM_IN_EULA_B_T);
            ChargeBarPosition = Camera.main.WorldToScreenPoint(MM_IN_EULA_B_T.position);
            ChargeBarPosition.y = Screen.height - ChargeBarPosition.y;

            // Each of the three document areas only opens its page. The panel stays open.
            if (GUI.Button(new Rect(ChargeBarPosition.x - ChargeBarSize.x * 0.5f, ChargeBarPosition.y - ChargeBarSize.y * 0.5f, ChargeBarSize.x, ChargeBarSize.y), Transparent_Tex, ButtonsGUIStyle))
            {
                play_tap_sound();
                Application.OpenURL("http://legal.example/mobileeula/US/en/OTHER/");
            }

            // ---------------- Privacy Policy
            ChargeBarSize = WhatSize(MM_IN_PP_B_T);
            ChargeBarPosition = Camera.main.WorldToScreenPoint(MM_IN_PP_B_T.position);
            ChargeBarPosition.y = Screen.height - ChargeBarPosition.y;

            if (GUI.Button(new Rect(ChargeBarPosition.x - ChargeBarSize.x * 0.5f, ChargeBarPosition.y - ChargeBarSize.y * 0.5f, ChargeBarSize.x, ChargeBarSize.y), Transparent_Tex, ButtonsGUIStyle))
            {
                play_tap_sound();
                Application.OpenURL("http://studio.example/docs/privacypolicy.pdf");
            }

            // ---------------- TOS
            ChargeBarSize = WhatSize(MM_IN_TOS_B_T);
            ChargeBarPosition = Camera.main.WorldToScreenPoint(MM_IN_TOS_B_T.position);
            ChargeBarPosition.y = Screen.height - ChargeBarPosition.y;

            if (GUI.Button(new Rect(ChargeBarPosition.x - ChargeBarSize.x * 0.5f, ChargeBarPosition.y - ChargeBarSize.y * 0.5f, ChargeBarSize.x, ChargeBarSize.y), Transparent_Tex, ButtonsGUIStyle))
            {
                play_tap_sound();
                Application.OpenURL("http://studio.example/docs/TOS.pdf");
            }

            // ----------------
            ChargeBarSize = WhatSize(MM_IN_Back_B_T);
            ChargeBarPosition = Camera.main.WorldToScreenPoint(MM_IN_Back_B_T.position);
            ChargeBarPosition.y = Screen.height - ChargeBarPosition.y;

            // Returns to options, mirroring the credits back button.
            if (GUI.Button(new Rect(ChargeBarPosition.x - ChargeBarSize.x * 0.5f, ChargeBarPosition.y - ChargeBarSize.y * 0.5f, ChargeBarSize.x, ChargeBarSize.y), Transparent_Tex, ButtonsGUIStyle))
            {
                play_tap_sound();

                MM_Info_Flag = false;
                MM_OPM_Flag = true;

                float tempA = 5;
                Vector3 tempB = MM_Buttons_T[11].localPosition;
                tempB.x = tempA;
                MM_Buttons_T[11].localPosition = tempB;

                tempA = 10000;
                tempB = MM_Buttons_T[13].localPosition;
                tempB.x = tempA;
                MM_Buttons_T[13].localPosition = tempB;
            }
        }
        else
        {
            // With the hearts overlay open, none of the main buttons below are drawn.
            if (MM_HM_Flag == true)
            {
                return;
            }
            ChargeBarSize = WhatSize(MM_Buttons_T[0]);
            ChargeBarPosition = Camera.main.WorldToScreenPoint(MM_Buttons_T[0].position);
            ChargeBarPosition.y = Screen.height - ChargeBarPosition.y;
            {
                // Starts the move to zone select. The air particle emitter is stopped and
                // ZSM_World_Screen_Scrolling_Once is cleared, so zone select clicks wait for the
                // camera to report again. The achievement popup is hidden and an analytics event
                // is logged.
                if (GUI.Button(new Rect(ChargeBarPosition.x - ChargeBarSize.x * 0.5f, ChargeBarPosition.y - ChargeBarSize.y * 0.5f, ChargeBarSize.x, ChargeBarSize.y), Transparent_Tex, ButtonsGUIStyle))
                {
                    ((GameObject.Find("Air_Particles").GetComponent(typeof(ParticleEmitter))) as ParticleEmitter).minEmission = 0;
                    ((GameObject.Find("Air_Particles").GetComponent(typeof(ParticleEmitter))) as ParticleEmitter).maxEmission = 0;
                    ZSM_World_Screen_Scrolling_Once = false;
                    play_tap_sound();
                    NextMenu = 3;
                    MenuStatus = 1;
                    Ach_Script_H.HideAchievement();
                    FlurryBinding.logEvent("Zone Select Opened", false);
                }
            }

            ChargeBarSize = WhatSize(MM_Buttons_T[3]);
            ChargeBarPosition = Camera.main.WorldToScreenPoint(MM_Buttons_T[3].position);
            ChargeBarPosition.y = Screen.height - ChargeBarPosition.y;
            {
                // This button (MM_Story) opens the full-version panel in place. No menu transition
                // is requested.
                if (GUI.Button(new Rect(ChargeBarPosition.x - ChargeBarSize.x * 0.5f, ChargeBarPosition.y - ChargeBarSize.y * 0.5f, ChargeBarSize.x, ChargeBarSize.y), Transparent_Tex, ButtonsGUIStyle))
                {
                    play_tap_sound();
                    MM_GFV_Flag = true;
                    float tempA = 5;
                    Vector3 tempC = MM_Buttons_T[14].localPosition;
                    tempC.x = tempA;
                    MM_Buttons_T[14].localPosition = tempC;
                }
            }

            ChargeBarSize = WhatSize(MM_Buttons_T[1]);
            ChargeBarPosition = Camera.main.WorldToScreenPoint(MM_Buttons_T[1].position);
            ChargeBarPosition.y = Screen.height - ChargeBarPosition.y;
            {
                // Requests the shop (menu 2) and resets Ach_Script.ShopStareTime before the move.
                if (GUI.Button(new Rect(ChargeBarPosition.x - ChargeBarSize.x * 0.5f, ChargeBarPosition.y - ChargeBarSize.y * 0.5f, ChargeBarSize.x, ChargeBarSize.y), Transparent_Tex, ButtonsGUIStyle))
                {
                    play_tap_sound();
                    FlurryBinding.logEvent("Shop opened", false);
                    Ach_Script.ShopStareTime = 0;
                    NextMenu = 2;
                    MenuStatus = 1;
                }
            }

            ChargeBarSize = WhatSize(MM_Buttons_T[2]);
            ChargeBarPosition = Camera.main.WorldToScreenPoint(MM_Buttons_T[2].position);
            ChargeBarPosition.y = Screen.height - ChargeBarPosition.y;
            {
                // The MM_GC button only plays the tap sound and prints a log line.
                if (GUI.Button(new Rect(ChargeBarPosition.x - ChargeBarSize.x * 0.5f, ChargeBarPosition.y - ChargeBarSize.y * 0.5f, ChargeBarSize.x, ChargeBarSize.y), Transparent_Tex, ButtonsGUIStyle))
                {
                    play_tap_sound();

                    print("GameCenter");
                }
            }

            ChargeBarSize = WhatSize(MM_Buttons_T[6]);
            ChargeBarPosition = Camera.main.WorldToScreenPoint(MM_Buttons_T[6].position);
            ChargeBarPosition.y = Screen.height - ChargeBarPosition.y;
            {
                // Sets the checkbox materials from the current settings before showing the options
                // panel at x 5.
                if (GUI.Button(new Rect(ChargeBarPosition.x - ChargeBarSize.x * 0.5f, ChargeBarPosition.y - ChargeBarSize.y * 0.5f, ChargeBarSize.x, ChargeBarSize.y), Transparent_Tex, ButtonsGUIStyle))
                {
                    play_tap_sound();

                    MM_OPM_Flag = true;
                    MM_OPM_Sound_B_T.renderer.material = MM_OPM_CB_OnOff_mat[(Game_Controller_Script.SoundEnabled ? 1 : 0)];
                    MM_OPM_Music_B_T.renderer.material = MM_OPM_CB_OnOff_mat[(Game_Controller_Script.MusicEnabled ? 1 : 0)];
                    MM_OPM_Tut_B_T.renderer.material = MM_OPM_CB_OnOff_mat[(Game_Controller_Script.Tut_Mode ? 1 : 0)];

                    float tempA = 5;
                    Vector3 tempC = MM_Buttons_T[11].localPosition;
                    tempC.x = tempA;
                    MM_Buttons_T[11].localPosition = tempC;
                }
            }

            ChargeBarSize = WhatSize(MM_Buttons_T[5]);
            ChargeBarPosition = Camera.main.WorldToScreenPoint(MM_Buttons_T[5].position);
            ChargeBarPosition.y = Screen.height - ChargeBarPosition.y;
            {
                if (GUI.Button(new Rect(ChargeBarPosition.x - ChargeBarSize.x * 0.5f, ChargeBarPosition.y - ChargeBarSize.y * 0.5f, ChargeBarSize.x, ChargeBarSize.y), Transparent_Tex, ButtonsGUIStyle))
                {
                    play_tap_sound();
                    FlurryBinding.logEvent("Stats open", false);
                    // Opens the stats menu, which sets MM_STM_Flag and so hides all main buttons.
                    DisplayStatsMenu();
                }
            }

            ChargeBarSize = WhatSize(MM_Buttons_T[4]);
            ChargeBarPosition = Camera.main.WorldToScreenPoint(MM_Buttons_T[4].position);
            ChargeBarPosition.y = Screen.height - ChargeBarPosition.y;
            {
                if (GUI.Button(new Rect(ChargeBarPosition.x - ChargeBarSize.x * 0.5f, ChargeBarPosition.y - ChargeBarSize.y * 0.5f, ChargeBarSize.x, ChargeBarSize.y), Transparent_Tex, ButtonsGUIStyle))
                {
                    play_tap_sound();
                    FlurryBinding.logEvent("Objective viewed ", false);
                    DisplayObjectivesListMenu();
                }
            }

            ChargeBarSize = WhatSize(MM_Buttons_T[9]);
            ChargeBarPosition = Camera.main.WorldToScreenPoint(MM_Buttons_T[9].position);
            ChargeBarPosition.y = Screen.height - ChargeBarPosition.y;
            {
                if (GUI.Button(new Rect(ChargeBarPosition.x - ChargeBarSize.x * 0.5f, ChargeBarPosition.y - ChargeBarSize.y * 0.5f, ChargeBarSize.x, ChargeBarSize.y), Transparent_Tex, ButtonsGUIStyle))
                {
                    play_tap_sound();
                    FlurryBinding.logEvent("Hearts open", false);
                    // A new Hearts_Menu instance is created on each tap. MM_HM_Flag then hides the
                    // main buttons.
                    Instantiate(Hearts_Menu);
                    MM_HM_Flag = true;
                }
            }
        }
    }


    /// <summary>
    /// Draws the zone select hit areas. Arrows appear only when a neighboring world exists, the
    /// select area starts an endless run in an unlocked world, and back returns to the main menu.
    /// </summary>
    public virtual void ZoneSelectMenu_GUI()
    {
        Vector3 ChargeBarPosition = new Vector3();
        Vector2 ChargeBarSize = new Vector2();

        //! ZSM_Left_Button
        if (ZSM_CurrentWorld > 1)
        {
            ChargeBarSize = WhatSize(ZSM_Buttons_T[0]);
            ChargeBarPosition = Camera.main.WorldToScreenPoint(ZSM_Buttons_T[0].position);
            ChargeBarPosition.y = Screen.height - ChargeBarPosition.y;

            if (GUI.Button(new Rect(ChargeBarPosition.x - ChargeBarSize.x * 0.5f, ChargeBarPosition.y - ChargeBarSize.y * 0.5f, ChargeBarSize.x, ChargeBarSize.y), Transparent_Tex, ButtonsGUIStyle))
            {
                play_tap_sound();
                // ZSM_LR_B_Clicked clears ClickingEnabled, so no further taps register until the
                // strip settles.
                ZSM_LR_B_Clicked(-1);
            }
        }

        //! ZSM_Right_Button
        if (ZSM_CurrentWorld < Game_Controller_Script.NumWorlds)
        {
            ChargeBarSize = WhatSize(ZSM_Buttons_T[1]);
            ChargeBarPosition = Camera.main.WorldToScreenPoint(ZSM_Buttons_T[1].position);
            ChargeBarPosition.y = Screen.height - ChargeBarPosition.y;

            if (GUI.Button(new Rect(ChargeBarPosition.x - ChargeBarSize.x * 0.5f, ChargeBarPosition.y - ChargeBarSize.y * 0.5f, ChargeBarSize.x, ChargeBarSize.y), Transparent_Tex, ButtonsGUIStyle))
            {
                play_tap_sound();
                ZSM_LR_B_Clicked(+1);
            }
        }

        //! ZSM_SelectLevel_Button
        ChargeBarSize = WhatSize(ZSM_Buttons_T[2]);
        ChargeBarPosition = Camera.main.WorldToScreenPoint(ZSM_Buttons_T[2].position);
        ChargeBarPosition.y = Screen.height - ChargeBarPosition.y;

        // World 1 is always playable. World n of 2 or more checks worldUnlockList[n - 2], so world
        // 3 reads index 1.
        if (ZSM_CurrentWorld == 1)
        {
            // The hint text is rewritten on every GUI event, so it always matches the current
            // world.
            ZSM_Text_TM.text = "click\nto\nselect";
            if (GUI.Button(new Rect(ChargeBarPosition.x - ChargeBarSize.x * 0.5f, ChargeBarPosition.y - ChargeBarSize.y * 0.5f, ChargeBarSize.x, ChargeBarSize.y), Transparent_Tex, ButtonsGUIStyle))
            {
                ((GameObject.Find("Air_Particles").GetComponent(typeof(ParticleEmitter))) as ParticleEmitter).minEmission = 0;
                ((GameObject.Find("Air_Particles").GetComponent(typeof(ParticleEmitter))) as ParticleEmitter).maxEmission = 0;
                // Snaps the strip to its target so the run starts from a settled position.
                // NextMenu 0 makes CamMoveFinished set LoadGameLevel to this world.
                float tempA = ZSM_WorldSelectFloatVal;
                Vector3 tempC = ZSM_Visual_World_Group_T.localPosition;
                tempC.x = tempA;
                ZSM_Visual_World_Group_T.localPosition = tempC;

                ZSM_Text_TM.text = "";
                play_tap_sound();
                FlurryBinding.logEvent("Endless Started", false);
                // Load The Game (Game Level #1)
                NextMenu = 0;
                MenuStatus = 1;
            }
        }
        else
        {
            if (Game_Controller_Script.worldUnlockList[ZSM_CurrentWorld - 2])
            {
                ZSM_Text_TM.text = "click\nto\nselect";
                if (GUI.Button(new Rect(ChargeBarPosition.x - ChargeBarSize.x * 0.5f, ChargeBarPosition.y - ChargeBarSize.y * 0.5f, ChargeBarSize.x, ChargeBarSize.y), Transparent_Tex, ButtonsGUIStyle))
                {
                    ((GameObject.Find("Air_Particles").GetComponent(typeof(ParticleEmitter))) as ParticleEmitter).minEmission = 0;
                    ((GameObject.Find("Air_Particles").GetComponent(typeof(ParticleEmitter))) as ParticleEmitter).maxEmission = 0;
                    float tempA = ZSM_WorldSelectFloatVal;
                    Vector3 tempC = ZSM_Visual_World_Group_T.localPosition;
                    tempC.x = tempA;
                    ZSM_Visual_World_Group_T.localPosition = tempC;

                    ZSM_Text_TM.text = "";
                    play_tap_sound();
                    FlurryBinding.logEvent("Endless Started", false);
                    NextMenu = 0;
                    MenuStatus = 1;
                }
            }
            else
                ZSM_Text_TM.text = "world\nlocked";
        }

        //! ZSM_Back_Button
        ChargeBarSize = WhatSize(ZSM_Buttons_T[3]);
        ChargeBarPosition = Camera.main.WorldToScreenPoint(ZSM_Buttons_T[3].position);
        ChargeBarPosition.y = Screen.height - ChargeBarPosition.y;

        // Restores the air particle emission range (1 to 50) that the start and select buttons set
        // to zero.
        if (GUI.Button(new Rect(ChargeBarPosition.x - ChargeBarSize.x * 0.5f, ChargeBarPosition.y - ChargeBarSize.y * 0.5f, ChargeBarSize.x, ChargeBarSize.y), Transparent_Tex, ButtonsGUIStyle))
        {
            ((GameObject.Find("Air_Particles").GetComponent(typeof(ParticleEmitter))) as ParticleEmitter).minEmission = 1;
            ((GameObject.Find("Air_Particles").GetComponent(typeof(ParticleEmitter))) as ParticleEmitter).maxEmission = 50;
            ZSM_Text_TM.text = "";
            play_tap_sound();
            NextMenu = 1;
            MenuStatus = 1;
        }
    }

    /// <summary>
    /// Draws the chapter screen's hit areas. Back either leaves the menu or returns from a chapter
    /// list to the world picker, OK starts the selected mission, and a RepeatButton marks the
    /// scroll area. While the picker is active, each world panel and its next button are drawn as
    /// well.
    /// </summary>
    public virtual void ChaptersSelectMenu_GUI()
    {
        Vector3 ChargeBarPosition = new Vector3();
        Vector2 ChargeBarSize = new Vector2();

        ChargeBarSize = WhatSize(CS_Buttons_T[0]);
        ChargeBarPosition = Camera.main.WorldToScreenPoint(CS_Buttons_T[0].position);
        ChargeBarPosition.y = Screen.height - ChargeBarPosition.y;

        if (GUI.Button(new Rect(ChargeBarPosition.x - ChargeBarSize.x * 0.5f, ChargeBarPosition.y - ChargeBarSize.y * 0.5f, ChargeBarSize.x, ChargeBarSize.y), Transparent_Tex, ButtonsGUIStyle))
        {
            play_tap_sound();

            // From the world picker, back leaves for the main menu. From a chapter list, it only
            // starts the slide back to the picker (change_status 1).
            if (world_select)
            {
                NextMenu = 1;
                MenuStatus = 1;
                change_status = 0;
            }
            else
            {
                change_status = 1;
                StartTime = Time.time;
            }
        }

        // OK is offered only when the selected row is below MissionsUnlocked.
        if (CS_Selected < Game_Controller_Script.MissionsUnlocked)
        {
            ChargeBarSize = WhatSize(CS_Buttons_T[3]);
            ChargeBarPosition = Camera.main.WorldToScreenPoint(CS_Buttons_T[3].position);
            ChargeBarPosition.y = Screen.height - ChargeBarPosition.y;

            if (GUI.Button(new Rect(ChargeBarPosition.x - ChargeBarSize.x * 0.5f, ChargeBarPosition.y - ChargeBarSize.y * 0.5f, ChargeBarSize.x, ChargeBarSize.y), Transparent_Tex, ButtonsGUIStyle))
            {
                ((GameObject.Find("Air_Particles").GetComponent(typeof(ParticleEmitter))) as ParticleEmitter).minEmission = 0;
                ((GameObject.Find("Air_Particles").GetComponent(typeof(ParticleEmitter))) as ParticleEmitter).maxEmission = 0;
                play_tap_sound();
                Game_Controller_Script.Story_Mode = true;
                // Row index maps to world and mission. For example, row 15 gives CurrentMission_CW
                // = 15 % 13 + 1 = 3 and LoadGameLevel = 15 / 13 + 1 = 2. Only these static fields
                // are set; no menu transition is requested here.
                Missions_Script.CurrentMission_CW = (CS_Selected % 13) + 1;
                Missions_Script.Display_DGs = true;
                Game_Controller_Script.LoadGameLevel = (CS_Selected / 13) + 1;
                FlurryBinding.logEvent("Mission Started", false);
            }
        }

        ChargeBarSize = WhatSize(CS_Scroll_Ref_T);
        ChargeBarPosition = Camera.main.WorldToScreenPoint(CS_Scroll_Ref_T.position);
        ChargeBarPosition.y = Screen.height - ChargeBarPosition.y;

        // Marks the start of a chapter list drag. GetCISF_Val takes the flag from 1 to 2.
        if (GUI.RepeatButton(new Rect(ChargeBarPosition.x - ChargeBarSize.x * 0.5f, ChargeBarPosition.y - ChargeBarSize.y * 0.5f, ChargeBarSize.x, ChargeBarSize.y), Transparent_Tex, ButtonsGUIStyle2) && Scrolling_Flag == 0)
            Scrolling_Flag = 1;

        if (world_select)
        {
            ChargeBarSize = WhatSize(CS_Buttons_T[5].Find("CS_next_button"));
            ChargeBarPosition = Camera.main.WorldToScreenPoint(CS_Buttons_T[5].Find("CS_next_button").position);
            ChargeBarPosition.y = Screen.height - ChargeBarPosition.y;

            // The next buttons slide the world container: world 1's to x 17 and world 2's back to
            // x 0. world_select goes false so no picker buttons are drawn until CS_move finishes.
            if (GUI.Button(new Rect(ChargeBarPosition.x - ChargeBarSize.x * 0.5f, ChargeBarPosition.y - ChargeBarSize.y * 0.5f, ChargeBarSize.x, ChargeBarSize.y), Transparent_Tex, ButtonsGUIStyle2))
            {
                play_tap_sound();
                CS_move_bg = 1;
                StartTime = Time.time;
                Curr_Lerp_ISin_Val = 0;
                world_select = false;
            }

            ChargeBarSize = WhatSize(CS_Buttons_T[6].Find("CS_next_button"));
            ChargeBarPosition = Camera.main.WorldToScreenPoint(CS_Buttons_T[6].Find("CS_next_button").position);
            ChargeBarPosition.y = Screen.height - ChargeBarPosition.y;

            if (GUI.Button(new Rect(ChargeBarPosition.x - ChargeBarSize.x * 0.5f, ChargeBarPosition.y - ChargeBarSize.y * 0.5f, ChargeBarSize.x, ChargeBarSize.y), Transparent_Tex, ButtonsGUIStyle2))
            {
                play_tap_sound();
                CS_move_bg = 2;
                StartTime = Time.time;
                Curr_Lerp_ISin_Val = 0;
                world_select = false;
            }

            ChargeBarSize = WhatSize(CS_Buttons_T[5]);
            ChargeBarPosition = Camera.main.WorldToScreenPoint(CS_Buttons_T[5].position);
            ChargeBarPosition.y = Screen.height - ChargeBarPosition.y;

            if (GUI.Button(new Rect(ChargeBarPosition.x - ChargeBarSize.x * 0.5f, ChargeBarPosition.y - ChargeBarSize.y * 0.5f, ChargeBarSize.x, ChargeBarSize.y), Transparent_Tex, ButtonsGUIStyle2))
            {
                play_tap_sound();
                // Lays out world 1's rows and starts the list slide-in. The scroll target goes
                // back to the first row.
                CS_Select_World(1);
                Wanted_CISF = 1;
                
            }

            ChargeBarSize = WhatSize(CS_Buttons_T[6]);
            ChargeBarPosition = Camera.main.WorldToScreenPoint(CS_Buttons_T[6].position);
            ChargeBarPosition.y = Screen.height - ChargeBarPosition.y;

            if (GUI.Button(new Rect(ChargeBarPosition.x - ChargeBarSize.x * 0.5f, ChargeBarPosition.y - ChargeBarSize.y * 0.5f, ChargeBarSize.x, ChargeBarSize.y), Transparent_Tex, ButtonsGUIStyle2))
            {
                play_tap_sound();
                CS_Select_World(2);
                Wanted_CISF = 1;
                
            }
        }


    }

    /// <summary>
    /// Slides the world container toward x 17 or x 0. The argument is elapsed * M_Move_Speed / 2,
    /// which is 4 per second at speed 8, so the slide ends after about 0.39 s.
    /// </summary>
    private void CS_move()
    {
        Curr_Lerp_ISin_Val = (Time.time - StartTime) * M_Move_Speed/2;
        Curr_Lerp_Val = Mathf.Sin(Curr_Lerp_ISin_Val);

        if (CS_move_bg == 1)
        {
            // Lerps from the current position each frame, so motion slows as it nears the target.
            // The snap at the end removes any leftover gap.
            CS_Buttons_T[10].localPosition = Vector3.Lerp(CS_Buttons_T[10].localPosition, new Vector3(17, CS_Buttons_T[10].localPosition.y, CS_Buttons_T[10].localPosition.z), Curr_Lerp_Val);
            if ((Curr_Lerp_ISin_Val) > 1.54f)
            {
                CS_Buttons_T[10].localPosition = new Vector3(17, CS_Buttons_T[10].localPosition.y, CS_Buttons_T[10].localPosition.z);
                world_select = true;
                CS_move_bg = 0;
                
            }
        }
        else if (CS_move_bg == 2)
        {
            CS_Buttons_T[10].localPosition = Vector3.Lerp(CS_Buttons_T[10].localPosition, new Vector3(0, CS_Buttons_T[10].localPosition.y, CS_Buttons_T[10].localPosition.z), Curr_Lerp_Val);
            if ((Curr_Lerp_ISin_Val) > 1.54f)
            {
                CS_Buttons_T[10].localPosition = new Vector3(0, CS_Buttons_T[10].localPosition.y, CS_Buttons_T[10].localPosition.z);
                world_select = true;
                CS_move_bg = 0;
            }
        }
    }

    /// <summary>
    /// Handles the vertical drag of the objectives lists and the credits text. While the button is
    /// held, the content follows the finger with a fling extrapolation. After release it eases
    /// toward the target, and credits also scroll slowly on their own.
    /// </summary>
    private void MainMenu_Update()
    {
        Vector3 mouse_pos = new Vector3();

        if (Input.GetMouseButton(0))        //if Mouse Button is held down
        {
            //Objectives Scrolling
            if (MM_OM_Scroller_Flag == 1)
            {
                MM_OM_Scroller_Flag = 2;
                mouse_pos = Input.mousePosition;
                Scroll_St_MOOG_M_Pos = mouse_pos.y;
                // Takes the start offset from the panel being scrolled. Both transforms are then
                // moved toward the same target.
                if (MM_Credits_Flag == true)
                    Scroll_St_MOOG = MM_CR_Text_G_T.localPosition.y;
                else Scroll_St_MOOG = MM_OM_OG_T.localPosition.y;
            }
            else if (MM_OM_Scroller_Flag == 2)
            {
                mouse_pos = Input.mousePosition;
                float currMPos = mouse_pos.y;
                // Moving the full screen height moves the content 5.25 units. On a 640 px screen,
                // dragging up 128 px adds 1.05 to the start offset.
                Wanted_MOOG = Scroll_St_MOOG - ((Scroll_St_MOOG_M_Pos - currMPos) * 5.25f) / Screen.height;

                float tempA = Mathf.Lerp(MM_OM_OG_T.localPosition.y, Wanted_MOOG, Time.deltaTime * 25f);
                Vector3 tempC = MM_OM_OG_T.localPosition;
                tempC.y = tempA;
                MM_OM_OG_T.localPosition = tempC;

                tempA = Mathf.Lerp(MM_CR_Text_G_T.localPosition.y, Wanted_MOOG, Time.deltaTime * 25f);
                tempC = MM_CR_Text_G_T.localPosition;
                tempC.y = tempA;
                MM_CR_Text_G_T.localPosition = tempC;

                // The per-frame change, multiplied by 50, pushes the target ahead. On the next
                // held frame the target is recomputed from the mouse, so this push lasts only into
                // the release branch and gives the list momentum.
                MOOG_Scroll_Curr_Velocity = Wanted_MOOG - Scroll_Prev_MOOG;
                Scroll_Prev_MOOG = Wanted_MOOG;
                Wanted_MOOG = Wanted_MOOG + MOOG_Scroll_Curr_Velocity * 50f;

                // Scroll ranges: credits 0 to 20, tab 1 0 to 24, tab 2 0 to 17.5, tab 3 0 to 8.75.
                if (MM_Credits_Flag == true)
                    Wanted_MOOG = Mathf.Clamp(Wanted_MOOG, 0f, 20f);
                else if (MM_OL_Selected == 1)
                    Wanted_MOOG = Mathf.Clamp(Wanted_MOOG, 0f, 24f);
                else if (MM_OL_Selected == 2)
                    Wanted_MOOG = Mathf.Clamp(Wanted_MOOG, 0f, 17.5f);
                else if (MM_OL_Selected == 3)
                    Wanted_MOOG = Mathf.Clamp(Wanted_MOOG, 0f, 8.75f);

            
            }
        }
        else //if Mouse Button is Released
        {
            //Objectives Scrolling
            float tempA = Mathf.Lerp(MM_OM_OG_T.localPosition.y, Wanted_MOOG, Time.deltaTime * 3f);
            Vector3 tempC = MM_OM_OG_T.localPosition;
            tempC.y = tempA;
            MM_OM_OG_T.localPosition = tempC;
            // Releasing clears the flag, so the next RepeatButton press starts a fresh drag.
            MM_OM_Scroller_Flag = 0;

            if (MM_Credits_Flag == true)
            {
                // Credits drift by 0.5 units per second while untouched, stopping at 20.
                Wanted_MOOG += 0.5f * Time.deltaTime;
                Wanted_MOOG = Mathf.Clamp(Wanted_MOOG, 0f, 20f);
                tempA = Mathf.Lerp(MM_CR_Text_G_T.localPosition.y, Wanted_MOOG, Time.deltaTime * 3f);
                tempC = MM_CR_Text_G_T.localPosition;
                tempC.y = tempA;
                MM_CR_Text_G_T.localPosition = tempC;
            }
        }
    }

    /// <summary>
    /// Eases the world strip and the arrows toward their targets each idle frame. It also pulses
    /// the arrows, raises the titles of worlds that are off-center, and re-enables clicking once
    /// the strip has settled.
    /// </summary>
    private void ZoneSelect_Update()
    {
        int i = 0;
        float tempA = Mathf.Lerp(ZSM_Visual_World_Group_T.localPosition.x, ZSM_WorldSelectFloatVal, Time.deltaTime * 10);
        Vector3 tempC = ZSM_Visual_World_Group_T.localPosition;
        tempC.x = tempA;
        ZSM_Visual_World_Group_T.localPosition = tempC;

        // Arrow rest x values are changed by ZSM_Init and ZSM_LR_B_Clicked. An unusable arrow
        // slides 7 units outward instead of disappearing.
        tempA = Mathf.Lerp(ZSM_Buttons_T[0].localPosition.x, ZSM_Buttons_S[0].x, Time.deltaTime * 10);
        tempC = ZSM_Buttons_T[0].localPosition;
        tempC.x = tempA;
        ZSM_Buttons_T[0].localPosition = tempC;

        tempA = Mathf.Lerp(ZSM_Buttons_T[1].localPosition.x, ZSM_Buttons_S[1].x, Time.deltaTime * 10);
        tempC = ZSM_Buttons_T[1].localPosition;
        tempC.x = tempA;
        ZSM_Buttons_T[1].localPosition = tempC;

        // The arrow scale pulses between 0.5 and 0.7.
        float t = Mathf.Abs(Mathf.Sin(Time.time * 4) * 0.2f) + 0.5f;
        ZSM_Buttons_T[0].localScale = new Vector3(t, t, t);
        ZSM_Buttons_T[1].localScale = new Vector3(t, t, t);

        for (i = 0; i < ZSM_World_Titles.Length; i++)
        {
            // A title drops to y 0 only near its own world. Lerp clamps the factor at 1, so from
            // 62.1 units away (half a world) the title sits at y 20. With the strip at -124.2,
            // title 1 is at y 0 and title 0 at y 20.
            tempA = Mathf.Lerp(0, 20, Mathf.Abs(124.2f * i + ZSM_Visual_World_Group_T.localPosition.x) / 62.1f);
            tempC = ZSM_World_Titles[i].localPosition;
            tempC.y = tempA;
            ZSM_World_Titles[i].localPosition = tempC;
        }
        // Clicks come back only when the strip is within 2 units of its target and the camera has
        // reported arrival through CamMoveActualFinished.
        if (Mathf.Abs(ZSM_Visual_World_Group_T.localPosition.x - ZSM_WorldSelectFloatVal) < 2 && (ZSM_World_Screen_Scrolling_Once == true))
            ClickingEnabled = true;
    }

    /// <summary>
    /// Turns a vertical drag over the chapter list into a scroll position in rows. The target is
    /// rounded to whole rows and clamped, and the list eases toward it after release.
    /// </summary>
    private void GetCISF_Val()
    {
        Vector3 mouse_pos = new Vector3();

        if (Input.GetMouseButton(0))        //if Mouse Button is held down
        {
            if (Scrolling_Flag == 1)
            {
                Scrolling_Flag = 2;
                mouse_pos = Input.mousePosition;
                Scroll_St_M_Pos = mouse_pos.y;
                Scroll_St_CISF = Curr_Item_Sel_float;
            }
            else if (Scrolling_Flag == 2)
            {
                mouse_pos = Input.mousePosition;
                float currMPos = mouse_pos.y;
                // Moving the full screen height scrolls 6 rows. On a 640 px screen, dragging up
                // 320 px moves the target 3 rows further.
                Wanted_CISF = Scroll_St_CISF - ((Scroll_St_M_Pos - currMPos) * 6f) / Screen.height;
                Curr_Item_Sel_float = Mathf.Lerp(Curr_Item_Sel_float, Wanted_CISF, Time.deltaTime * 15f);
                Scroll_Curr_Velocity = Wanted_CISF - Scroll_Prev_CISF;
                Scroll_Prev_CISF = Wanted_CISF;
                // Snaps to a whole row and keeps the range 1 to 11. The chapter group's y
                // therefore stays between 40 and 160.
                Wanted_CISF = Mathf.RoundToInt(Wanted_CISF);
                Wanted_CISF = Mathf.Clamp(Wanted_CISF, 1, 10 + 1);
            }
        }
        else //if Mouse Button is Released
        {
            Curr_Item_Sel_float = Mathf.Lerp(Curr_Item_Sel_float, Wanted_CISF, Time.deltaTime * 3f);
            Scrolling_Flag = 0;
        }
    }

    /// <summary>
    /// Per-frame logic for the chapter screen. It applies the scroll position and runs any world
    /// picker slide, then tells taps from drags and selects the tapped row. It also advances the
    /// list change and selection animations.
    /// </summary>
    private void ChaptersSelect_Update()
    {
        int i = 0;
        Vector3 mouse_pos = new Vector3();
        Vector3 tmp = new Vector3();

        GetCISF_Val();

        if(CS_move_bg != 0)
            CS_move();

        // Places the chapter group from the scroll position. For example, 2.5 rows gives y 40 +
        // 1.5 * 12 = 58.
        CS_Chapters_Group_T.localPosition = new Vector3(CS_Chapters_Group_T.localPosition.x, 40.0f + (Curr_Item_Sel_float - 1) * 12.0f, CS_Chapters_Group_T.localPosition.z);

        if (Input.GetMouseButton(0))        //if Mouse Button is held down
        {
            // A held press is ignored until it is released.
            if(LS_JustStarted == true)
                return;

            //if First time to press
            if (!LS_FirstTimeMouseDown)
            {
                LS_StartAngle = 0.0f;

                mouse_pos = Input.mousePosition;
                LS_StartMousePosition = mouse_pos;
                LS_StartMousePosition.z = 0.0f;
                LS_Dragged = false;
            }
            else
            {
                mouse_pos = Input.mousePosition;
                tmp = mouse_pos;
                tmp.z = 0.0f;
                // Moving more than 16 px vertically marks the press as a drag, and a drag never
                // selects a row on release.
                if (Mathf.Abs(LS_StartMousePosition.y - tmp.y) > 16)
                {
                    LS_Dragged = true;

                    WantedRotationAngle = LS_StartAngle - (LS_StartMousePosition.y - tmp.y) * 0.02f;
                    WantedRotationAngle = Mathf.Clamp(WantedRotationAngle, Upper_storebonds-1, Lower_storebonds+3);
                }
            }

            // LS_FirstTimeMouseDown is set only for presses away from the left sixteenth and
            // bottom eighth of the screen, because mouse coordinates start at the bottom-left.
            // Presses inside that area never count as taps.
            if (Input.mousePosition.x > Screen.width / 16 && Input.mousePosition.y > Screen.height / 8)
                LS_FirstTimeMouseDown = true;
        }
        else // if mouse is not down though!!
        {
            if (LS_JustStarted == true)
            {
                LS_JustStarted = false;
                return;
            }

            if (LS_Dragged == false && LS_FirstTimeMouseDown == true)
            {

                RaycastHit itemHit = new RaycastHit();
                // The hit collider's world y is compared exactly with each row's world y, which
                // matches when a row's own collider was hit.
                if (Physics.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition), out itemHit, 100.0f))
                    mouse_pos = itemHit.collider.transform.position;
                tmp = mouse_pos;
                tmp.z = 0.0f;

                for (i = 0; i < CS_NumChapters; i++)
                {
                    if (CS_Chapters_T[i].position.y == tmp.y)
                    {
                        // A new selection is accepted only when no select or deselect animation is
                        // running. Otherwise the tap is dropped.
                        if (list_set == true && list_reset == true)
                        {
                            CS_privious_Selected = CS_Selected;
                            CS_Selected = i;
                            // Sets the target for the row below: its y minus 6, opening a half-row
                            // gap under the selection.
                            if (i < CS_NumChapters - 1)
                                move_to = CS_Chapters_T[CS_Selected + 1].localPosition.y - CS_item_gap / 2;
                            list_set = false;
                            list_reset = false;
                            alpha_angle = 0;
                        }

                        LS_JustStarted = false;
                        LS_FirstTimeMouseDown = false;
                    }
                }
            }
            LS_FirstTimeMouseDown = false;
            LS_JustStarted = false;

        }
        // Runs the list slide out or in started by the back button or CS_Select_World.
        if (change_status != 0)
            CS_Change_update();

        // Advances the selection animation each frame until CS_Select_item sets list_set back to
        // true.
        if (CS_Selected != -1 && !list_set)
            CS_Select_item();

    }

    /// <summary>
    /// Animates one frame of selecting a row. If an earlier selection still needs closing, it
    /// defers to CS_DeSelect_item. Otherwise it moves the panel to the row, sets the OK texture,
    /// opens the gap, fades in the panel and shrinks the row's icons.
    /// </summary>
    private void CS_Select_item()
    {
        int i = 0;

        // A pending deselect runs first. The selection animation continues only after
        // CS_DeSelect_item sets list_reset.
        if (!list_reset && CS_privious_Selected != -1)
        {
            CS_DeSelect_item();
            return;
        }

        if (CS_Selected < Game_Controller_Script.MissionsUnlocked)
            CS_Buttons_T[7].Find("CS_OK/Button").renderer.material.mainTexture = CS_Play_Button_tex[0];
        else
            CS_Buttons_T[7].Find("CS_OK/Button").renderer.material.mainTexture = CS_Play_Button_tex[1];

        // Rows other than the last of the current world have a row below, which is pushed down to
        // open the gap.
        if (CS_Selected < SC_List_end - 1)
        {
            if (CS_privious_Selected != CS_Selected)
            {
                // Ends once the row below is within 0.2 of move_to and the fade angle has passed
                // 90 degrees. The check comes before this frame's lerp.
                if (CS_Chapters_T[CS_Selected + 1].localPosition.y - move_to < 0.2f && alpha_angle > 90)
                {
                    list_set = true;
                    list_reset = true;
                    float tempA = move_to;
                    Vector3 tempB = CS_Chapters_T[CS_Selected + 1].localPosition;
                    tempB.y = tempA;
                    CS_Chapters_T[CS_Selected + 1].localPosition = tempB;
                }

                float tempA1 = CS_Chapters_T[CS_Selected].localPosition.y;
                Vector3 tempB1 = CS_Buttons_T[7].localPosition;
                tempB1.y = tempA1;
                CS_Buttons_T[7].localPosition = tempB1;

                (CS_Buttons_T[7].Find("Text").GetComponent("TextMesh") as TextMesh).text = Mission_List_Decs[CS_Selected];

                // Only the next row is lerped. The loop below rebuilds every later row at 12-unit
                // spacing from it, so the whole tail moves together.
                tempA1 = Mathf.Lerp(CS_Chapters_T[CS_Selected + 1].localPosition.y, move_to, Time.deltaTime * CS_Speed);
                tempB1 = CS_Chapters_T[CS_Selected + 1].localPosition;
                tempB1.y = tempA1;
                CS_Chapters_T[CS_Selected + 1].localPosition = tempB1;

                alpha_angle += Time.deltaTime * 400;
                alpha_value = Mathf.Cos((Mathf.PI / 180f) * alpha_angle);

                // While cos is positive, the panel background's color and alpha rise from 0 to 1
                // and the row's own background is transparent.
                if (alpha_value > 0)
                {
                    CS_Buttons_T[7].Find("BG").transform.renderer.material.SetColor("_Color", new Color(1 - alpha_value, 1 - alpha_value, 1 - alpha_value, 1 - alpha_value));
                    CS_Chapters_T[CS_Selected].Find("BG").transform.renderer.material.SetColor("_Color", new Color(0, 0, 0, 0));
                }
                
                // The selected look moves Status to (26, 1.8) at scale 0.3 and Type to x 4.
                tempA1 = Mathf.Lerp(CS_Chapters_T[CS_Selected].Find("Status").transform.localPosition.x, 26, Time.deltaTime * CS_Speed);
                tempB1 = CS_Chapters_T[CS_Selected].Find("Status").transform.localPosition;
                tempB1.x = tempA1;
                CS_Chapters_T[CS_Selected].Find("Status").transform.localPosition = tempB1;

                tempA1 = Mathf.Lerp(CS_Chapters_T[CS_Selected].Find("Status").transform.localPosition.y, 1.8f, Time.deltaTime * CS_Speed);
                tempB1 = CS_Chapters_T[CS_Selected].Find("Status").transform.localPosition;
                tempB1.y = tempA1;
                CS_Chapters_T[CS_Selected].Find("Status").transform.localPosition = tempB1;

                tempA1 = Mathf.Lerp(CS_Chapters_T[CS_Selected].Find("Status").transform.localScale.x, 0.3f, Time.deltaTime * CS_Speed);
                tempB1 = CS_Chapters_T[CS_Selected].Find("Status").transform.localScale;
                tempB1.x = tempA1;
                CS_Chapters_T[CS_Selected].Find("Status").transform.localScale = tempB1;

                tempA1 = CS_Chapters_T[CS_Selected].Find("Status").transform.localScale.x;
                tempB1 = CS_Chapters_T[CS_Selected].Find("Status").transform.localScale;
                tempB1.y = tempA1;
                CS_Chapters_T[CS_Selected].Find("Status").transform.localScale = tempB1;

                tempA1 = Mathf.Lerp(CS_Chapters_T[CS_Selected].Find("Type").transform.localPosition.x, 4, Time.deltaTime * CS_Speed);
                tempB1 = CS_Chapters_T[CS_Selected].Find("Type").transform.localPosition;
                tempB1.x = tempA1;
                CS_Chapters_T[CS_Selected].Find("Type").transform.localPosition = tempB1;

                for (i = CS_Selected + 2; i < SC_List_end; i++)
                {
                    tempA1 = CS_Chapters_T[i - 1].localPosition.y - CS_item_gap;
                    tempB1 = CS_Chapters_T[i].localPosition;
                    tempB1.y = tempA1;
                    CS_Chapters_T[i].localPosition = tempB1;
                }
            }
            else
            {
                // Tapping the already selected row lands here once its gap is closed. The
                // selection clears and the panel is parked at y 1000.
                CS_Selected = -1;
                CS_privious_Selected = -1;
                list_set = true;
                list_reset = true;
                int tempA1 = 1000;
                Vector3 tempB1 = CS_Buttons_T[7].localPosition;
                tempB1.y = tempA1;
                CS_Buttons_T[7].localPosition = tempB1;
            }
        }
        else
        {
            // The last row of the world has no row below, so only the panel and the row's icons
            // animate.
            if (CS_privious_Selected != CS_Selected)
            {
                float tempA1 = CS_Chapters_T[CS_Selected].localPosition.y;
                Vector3 tempB1 = CS_Buttons_T[7].localPosition;
                tempB1.y = tempA1;
                CS_Buttons_T[7].localPosition = tempB1;

                (CS_Buttons_T[7].Find("Text").GetComponent("TextMesh") as TextMesh).text = Mission_List_Decs[CS_Selected];

                tempA1 = Mathf.Lerp(CS_Chapters_T[CS_Selected].Find("Status").transform.localPosition.x, 26, Time.deltaTime * CS_Speed);
                tempB1 = CS_Chapters_T[CS_Selected].Find("Status").transform.localPosition;
                tempB1.x = tempA1;
                CS_Chapters_T[CS_Selected].Find("Status").transform.localPosition = tempB1;

                tempA1 = Mathf.Lerp(CS_Chapters_T[CS_Selected].Find("Status").transform.localPosition.y, 1.8f, Time.deltaTime * CS_Speed);
                tempB1 = CS_Chapters_T[CS_Selected].Find("Status").transform.localPosition;
                tempB1.y = tempA1;
                CS_Chapters_T[CS_Selected].Find("Status").transform.localPosition = tempB1;

                tempA1 = Mathf.Lerp(CS_Chapters_T[CS_Selected].Find("Status").transform.localScale.x, 0.3f, Time.deltaTime * CS_Speed);
                tempB1 = CS_Chapters_T[CS_Selected].Find("Status").transform.localScale;
                tempB1.x = tempA1;
                CS_Chapters_T[CS_Selected].Find("Status").transform.localScale = tempB1;

                tempA1 = CS_Chapters_T[CS_Selected].Find("Status").transform.localScale.x;
                tempB1 = CS_Chapters_T[CS_Selected].Find("Status").transform.localScale;
                tempB1.y = tempA1;
                CS_Chapters_T[CS_Selected].Find("Status").transform.localScale = tempB1;

                tempA1 = Mathf.Lerp(CS_Chapters_T[CS_Selected].Find("Type").transform.localPosition.x, 4, Time.deltaTime * CS_Speed);
                tempB1 = CS_Chapters_T[CS_Selected].Find("Type").transform.localPosition;
                tempB1.x = tempA1;
                CS_Chapters_T[CS_Selected].Find("Type").transform.localPosition = tempB1;

                alpha_angle += Time.deltaTime * 400;
                alpha_value = Mathf.Cos((Mathf.PI / 180f) * alpha_angle);

                if (alpha_value > 0)
                {
                    CS_Buttons_T[7].Find("BG").transform.renderer.material.SetColor("_Color", new Color(1 - alpha_value, 1 - alpha_value, 1 - alpha_value, 1 - alpha_value));
                    CS_Chapters_T[CS_Selected].Find("BG").transform.renderer.material.SetColor("_Color", new Color(0, 0, 0, 0));
                }

                // Ends once Type is within 1 unit of its target and the fade passed 90 degrees,
                // snapping all icon values to their final layout.
                if (CS_Chapters_T[CS_Selected].Find("Type").transform.localPosition.x <= 5 && alpha_angle > 90)
                {
                    int tempA = 4;
                    Vector3 tempB = CS_Chapters_T[CS_Selected].Find("Type").transform.localPosition;
                    tempB.x = tempA;
                    CS_Chapters_T[CS_Selected].Find("Type").transform.localPosition = tempB;

                    tempA = 26;
                    tempB = CS_Chapters_T[CS_Selected].Find("Status").transform.localPosition;
                    tempB.x = tempA;
                    CS_Chapters_T[CS_Selected].Find("Status").transform.localPosition = tempB;

                    float tempA2 = 1.8f;
                    Vector3 tempB2 = CS_Chapters_T[CS_Selected].Find("Status").transform.localPosition;
                    tempB2.y = tempA2;
                    CS_Chapters_T[CS_Selected].Find("Status").transform.localPosition = tempB2;

                    CS_Chapters_T[CS_Selected].Find("Status").transform.localScale = new Vector3(0.3f, 0.3f, 1);

                    list_set = true;
                    list_reset = true;
                    alpha_angle = 0;
                }
            }
            else
            {
                CS_Selected = -1;
                CS_privious_Selected = -1;
                list_set = true;
                list_reset = true;
                int tempA1 = 1000;
                Vector3 tempB1 = CS_Buttons_T[7].localPosition;
                tempB1.y = tempA1;
                CS_Buttons_T[7].localPosition = tempB1;
            }
        }
    }

    /// <summary>
    /// Animates one frame of closing the previous selection. The panel is parked, the row below
    /// moves back up, the row's background returns and its icons regain the unselected layout.
    /// list_reset goes true when this is done.
    /// </summary>
    private void CS_DeSelect_item()
    {
        int i = 0;

        int tempA = 1000;
        Vector3 tempB = CS_Buttons_T[7].localPosition;
        tempB.y = tempA;
        CS_Buttons_T[7].localPosition = tempB;

        tempA = 0;
        // Each frame puts the first row of the current world back at y 0, which the rest of the
        // list is laid out from.
        tempB = CS_Chapters_T[SC_List_start].localPosition;
        tempB.y = tempA;
        CS_Chapters_T[SC_List_start].localPosition = tempB;



        //last itme = SC_List_end
        if (CS_privious_Selected == SC_List_end - 1 || CS_privious_Selected == 25)
        {
            alpha_angle += Time.deltaTime * 400;
            alpha_value = Mathf.Cos((Mathf.PI / 180f) * alpha_angle);

            CS_Chapters_T[CS_privious_Selected].Find("BG").transform.renderer.material.SetColor("_Color", new Color(255, 255, 255, 1 - alpha_value));

            float tempA1 = Mathf.Lerp(CS_Chapters_T[CS_privious_Selected].Find("Status").transform.localPosition.x, 24, Time.deltaTime * CS_Speed);
            Vector3 tempB1 = CS_Chapters_T[CS_privious_Selected].Find("Status").transform.localPosition;
            tempB1.x = tempA1;
            CS_Chapters_T[CS_privious_Selected].Find("Status").transform.localPosition = tempB1;

            tempA1 = Mathf.Lerp(CS_Chapters_T[CS_privious_Selected].Find("Status").transform.localPosition.y, 0, Time.deltaTime * CS_Speed);
            tempB1 = CS_Chapters_T[CS_privious_Selected].Find("Status").transform.localPosition;
            tempB1.y = tempA1;
            CS_Chapters_T[CS_privious_Selected].Find("Status").transform.localPosition = tempB1;

            tempA1 = Mathf.Lerp(CS_Chapters_T[CS_privious_Selected].Find("Status").transform.localScale.x, 0.6f, Time.deltaTime * CS_Speed);
            tempB1 = CS_Chapters_T[CS_privious_Selected].Find("Status").transform.localScale;
            tempB1.x = tempA1;
            CS_Chapters_T[CS_privious_Selected].Find("Status").transform.localScale = tempB1;

            tempA1 = CS_Chapters_T[CS_privious_Selected].Find("Status").transform.localScale.x;
            tempB1 = CS_Chapters_T[CS_privious_Selected].Find("Status").transform.localScale;
            tempB1.y = tempA1;
            CS_Chapters_T[CS_privious_Selected].Find("Status").transform.localScale = tempB1;

            tempA1 = Mathf.Lerp(CS_Chapters_T[CS_privious_Selected].Find("Type").transform.localPosition.x, 16, Time.deltaTime * CS_Speed);
            tempB1 = CS_Chapters_T[CS_privious_Selected].Find("Type").transform.localPosition;
            tempB1.x = tempA1;
            CS_Chapters_T[CS_privious_Selected].Find("Type").transform.localPosition = tempB1;

            // Ends when Type is past x 15 and the fade angle passed 90 degrees (cos negative). The
            // unselected values are then snapped exactly.
            if (CS_Chapters_T[CS_privious_Selected].Find("Type").transform.localPosition.x >= 15 && alpha_value < 0)
            {
                tempA = 16;
                tempB = CS_Chapters_T[CS_privious_Selected].Find("Type").transform.localPosition;
                tempB.x = tempA;
                CS_Chapters_T[CS_privious_Selected].Find("Type").transform.localPosition = tempB;

                tempA = 24;
                tempB = CS_Chapters_T[CS_privious_Selected].Find("Status").transform.localPosition;
                tempB.x = tempA;
                CS_Chapters_T[CS_privious_Selected].Find("Status").transform.localPosition = tempB;

                tempA = 0;
                tempB = CS_Chapters_T[CS_privious_Selected].Find("Status").transform.localPosition;
                tempB.y = tempA;
                CS_Chapters_T[CS_privious_Selected].Find("Status").transform.localPosition = tempB;

                CS_Chapters_T[CS_privious_Selected].Find("Status").transform.localScale = new Vector3(0.6f, 0.6f, 1);

                CS_Chapters_T[CS_privious_Selected].Find("BG").transform.renderer.material.SetColor("_Color", new Color(255f, 255f, 255f, 1f));

                list_reset = true;
            }
        }
        else
        {
            // Done once the row below is back within 0.2 of the normal 12-unit spacing. The new
            // selection's panel position, OK texture and move_to are then set, ready for
            // CS_Select_item.
            if (CS_Chapters_T[CS_privious_Selected].localPosition.y - CS_Chapters_T[CS_privious_Selected + 1].localPosition.y < 12.2f)
            {
                list_reset = true;
                alpha_angle = 0;
                if (CS_privious_Selected != CS_Selected)
                {
                    float tempA1 = CS_Chapters_T[CS_Selected].localPosition.y;
                    Vector3 tempB1 = CS_Buttons_T[7].localPosition;
                    tempB1.y = tempA1;
                    CS_Buttons_T[7].localPosition = tempB1;

                    if (CS_Selected < Game_Controller_Script.MissionsUnlocked)
                        CS_Buttons_T[7].Find("CS_OK/Button").renderer.material.mainTexture = CS_Play_Button_tex[0];
                    else
                        CS_Buttons_T[7].Find("CS_OK/Button").renderer.material.mainTexture = CS_Play_Button_tex[1];
                }
                // move_to is recomputed from the new selection's next row now that the old gap has
                // closed.
                if (CS_Selected < SC_List_end - 1)
                    move_to = CS_Chapters_T[CS_Selected + 1].localPosition.y - CS_item_gap / 2;

                CS_Buttons_T[7].Find("BG").transform.renderer.material.SetColor("_Color", new Color(255, 255, 255, 0));
                float gapY = CS_Chapters_T[CS_privious_Selected].localPosition.y - CS_item_gap;
                Vector3 TempB = CS_Chapters_T[CS_privious_Selected + 1].localPosition;
                TempB.y = gapY;
                CS_Chapters_T[CS_privious_Selected + 1].localPosition = TempB;
            }
            else
            {
                // Pulls the row below back toward the previous row's y minus 12, and the loop
                // after it re-chains the later rows.
                float tempA1 = Mathf.Lerp(CS_Chapters_T[CS_privious_Selected + 1].localPosition.y, CS_Chapters_T[CS_privious_Selected].localPosition.y - CS_item_gap, Time.deltaTime * CS_Speed);
                Vector3 tempB1 = CS_Chapters_T[CS_privious_Selected + 1].localPosition;
                tempB1.y = tempA1;
                CS_Chapters_T[CS_privious_Selected + 1].localPosition = tempB1;

                alpha_angle += Time.deltaTime * 400;
                alpha_value = Mathf.Cos((Mathf.PI / 180f) * alpha_angle);

                if (alpha_value > 0)
                    CS_Chapters_T[CS_privious_Selected].Find("BG").transform.renderer.material.SetColor("_Color", new Color(255, 255, 255, 1 - alpha_value));


                // The unselected look moves Status to (24, 0) at scale 0.6 and Type to x 16.
                tempA1 = Mathf.Lerp(CS_Chapters_T[CS_privious_Selected].Find("Status").transform.localPosition.x, 24, Time.deltaTime * CS_Speed);
                tempB1 = CS_Chapters_T[CS_privious_Selected].Find("Status").transform.localPosition;
                tempB1.x = tempA1;
                CS_Chapters_T[CS_privious_Selected].Find("Status").transform.localPosition = tempB1;

                tempA1 = Mathf.Lerp(CS_Chapters_T[CS_privious_Selected].Find("Status").transform.localPosition.y, 0, Time.deltaTime * CS_Speed);
                tempB1 = CS_Chapters_T[CS_privious_Selected].Find("Status").transform.localPosition;
                tempB1.y = tempA1;
                CS_Chapters_T[CS_privious_Selected].Find("Status").transform.localPosition = tempB1;

                tempA1 = Mathf.Lerp(CS_Chapters_T[CS_privious_Selected].Find("Status").transform.localScale.x, 0.6f, Time.deltaTime * CS_Speed);
                tempB1 = CS_Chapters_T[CS_privious_Selected].Find("Status").transform.localScale;
                tempB1.x = tempA1;
                CS_Chapters_T[CS_privious_Selected].Find("Status").transform.localScale = tempB1;

                tempA1 = CS_Chapters_T[CS_privious_Selected].Find("Status").transform.localScale.x;
                tempB1 = CS_Chapters_T[CS_privious_Selected].Find("Status").transform.localScale;
                tempB1.y = tempA1;
                CS_Chapters_T[CS_privious_Selected].Find("Status").transform.localScale = tempB1;

                tempA1 = Mathf.Lerp(CS_Chapters_T[CS_privious_Selected].Find("Type").transform.localPosition.x, 16, Time.deltaTime * CS_Speed);
                tempB1 = CS_Chapters_T[CS_privious_Selected].Find("Type").transform.localPosition;
                tempB1.x = tempA1;
                CS_Chapters_T[CS_privious_Selected].Find("Type").transform.localPosition = tempB1;

                
                for (i = CS_privious_Selected + 2; i < SC_List_end; i++)
                {
                    tempA1 = CS_Chapters_T[i - 1].localPosition.y - CS_item_gap;
                    tempB1 = CS_Chapters_T[i].localPosition;
                    tempB1.y = tempA1;
                    CS_Chapters_T[i].localPosition = tempB1;
                }
            }
        }
    }

    /// <summary>
    /// Returns every row to the unselected layout and re-chains rows 1 to 25 at 12-unit spacing
    /// from row 0's current y. It also parks the selection panel and puts the world container at y
    /// 0.
    /// </summary>
    private void CS_reset()
    {
        CS_Buttons_T[7].Find("BG").transform.renderer.material.SetColor("_Color", new Color(255f, 255f, 255f, 0f));

        int i=0;

        int tempA = 1000;
        Vector3 tempB = CS_Buttons_T[7].localPosition;
        tempB.y = tempA;
        CS_Buttons_T[7].localPosition = tempB;

        tempA = 16;
        tempB = CS_Chapters_T[0].Find("Type").transform.localPosition;
        tempB.x = tempA;
        CS_Chapters_T[0].Find("Type").transform.localPosition = tempB;

        tempA = 24;
        tempB = CS_Chapters_T[0].Find("Status").transform.localPosition;
        tempB.x = tempA;
        CS_Chapters_T[0].Find("Status").transform.localPosition = tempB;

        tempA = 0;
        tempB = CS_Chapters_T[0].Find("Status").transform.localPosition;
        tempB.y = tempA;
        CS_Chapters_T[0].Find("Status").transform.localPosition = tempB;

        CS_Chapters_T[0].Find("Status").transform.localScale = new Vector3(0.6f, 0.6f, 1);

        CS_Chapters_T[0].Find("BG").transform.renderer.material.SetColor("_Color", new Color(255, 255, 255, 1));

        tempA = 0;
        tempB = CS_Buttons_T[10].localPosition;
        tempB.y = tempA;
        CS_Buttons_T[10].localPosition = tempB;

        for (i = 1; i < CS_NumChapters; i++)
        {
            float tempA1 = CS_Chapters_T[i - 1].localPosition.y - CS_item_gap;
            Vector3 tempB1 = CS_Chapters_T[i].localPosition;
            tempB1.y = tempA1;
            CS_Chapters_T[i].localPosition = tempB1;

            CS_Chapters_T[i].Find("BG").transform.renderer.material.SetColor("_Color", new Color(255, 255, 255, 1));

            tempA = 16;
            tempB = CS_Chapters_T[i].Find("Type").transform.localPosition;
            tempB.x = tempA;
            CS_Chapters_T[i].Find("Type").transform.localPosition = tempB;

            tempA = 24;
            tempB = CS_Chapters_T[i].Find("Status").transform.localPosition;
            tempB.x = tempA;
            CS_Chapters_T[i].Find("Status").transform.localPosition = tempB;

            tempA = 0;
            tempB = CS_Chapters_T[i].Find("Status").transform.localPosition;
            tempB.y = tempA;
            CS_Chapters_T[i].Find("Status").transform.localPosition = tempB;

            CS_Chapters_T[i].Find("Status").transform.localScale = new Vector3(0.6f, 0.6f, 1);
        }
    }

    /// <summary>
    /// Shows one world's rows. The chosen range is laid out from y 0 at 12-unit spacing and the
    /// other world's rows are parked at y 1000. The progress text is updated and the slide-in is
    /// started with change_status 2.
    /// </summary>
    private void CS_Select_World(int index)
    {
        CS_reset();
        int i = 0;

        if (index == 1)
        {
            SC_List_start = 0;
            SC_List_end = 13;
            // World 1's progress is min(MissionsUnlocked, 13). For example, with 17 unlocked it
            // shows 13.
            if (Game_Controller_Script.MissionsUnlocked <= 13)
                (CS_Buttons_T[12].Find("Progress").GetComponent(typeof(TextMesh)) as TextMesh).text = Game_Controller_Script.MissionsUnlocked + "";
            else
                (CS_Buttons_T[12].Find("Progress").GetComponent(typeof(TextMesh)) as TextMesh).text = 13 + "";

            int tempA = 1000;
            Vector3 tempB = CS_Buttons_T[7].localPosition;
            tempB.y = tempA;
            CS_Buttons_T[7].localPosition = tempB;

            tempA = 0;
            tempB = CS_Chapters_T[SC_List_start].localPosition;
            tempB.y = tempA;
            CS_Chapters_T[SC_List_start].localPosition = tempB;

            for (i = SC_List_start + 1; i < SC_List_end; i++)
            {
                float tempA1 = CS_Chapters_T[i - 1].localPosition.y - CS_item_gap;
                Vector3 tempB1 = CS_Chapters_T[i].localPosition;
                tempB1.y = tempA1;
                CS_Chapters_T[i].localPosition = tempB1;
            }

            for (i = SC_List_end; i < CS_NumChapters; i++)
            {
                int tempA1 = 1000;
                Vector3 tempB1 = CS_Chapters_T[i].localPosition;
                tempB1.y = tempA1;
                CS_Chapters_T[i].localPosition = tempB1;
            }
        }
        if (index == 2)
        {
            SC_List_start = 13;
            SC_List_end = CS_NumChapters;
            // World 2's progress is MissionsUnlocked - 13, or 0 if not past world 1. With 17
            // unlocked it shows 4, and 27 shows 13.
            if (Game_Controller_Script.MissionsUnlocked > 13)
                (CS_Buttons_T[12].Find("Progress").GetComponent(typeof(TextMesh)) as TextMesh).text = (Game_Controller_Script.MissionsUnlocked - 13) + "";
            else
                (CS_Buttons_T[12].Find("Progress").GetComponent(typeof(TextMesh)) as TextMesh).text = 0 + "";

            if (Game_Controller_Script.MissionsUnlocked == 27)
                (CS_Buttons_T[12].Find("Progress").GetComponent(typeof(TextMesh)) as TextMesh).text = 13 + "";

            int tempA = 1000;
            Vector3 tempB = CS_Buttons_T[7].localPosition;
            tempB.y = tempA;
            CS_Buttons_T[7].localPosition = tempB;

            tempA = 0;
            tempB = CS_Chapters_T[SC_List_start].localPosition;
            tempB.y = tempA;
            CS_Chapters_T[SC_List_start].localPosition = tempB;

            for (i = SC_List_start + 1; i < SC_List_end; i++)
            {
                float tempA1 = CS_Chapters_T[i - 1].localPosition.y - CS_item_gap;
                Vector3 tempB1 = CS_Chapters_T[i].localPosition;
                tempB1.y = tempA1;
                CS_Chapters_T[i].localPosition = tempB1;
            }

            for (i = 0; i < SC_List_start; i++)
            {
                int tempA1 = 1000;
                Vector3 tempB1 = CS_Chapters_T[i].localPosition;
                tempB1.y = tempA1;
                CS_Chapters_T[i].localPosition = tempB1;
            }
        
        }
        // Starting the slide here is why world_select turns false on the next update.
        change_status = 2;
        StartTime = Time.time;
    }

    /// <summary>
    /// Slides the chapter list elements out (status 1) or in (status 2). Back (0), the world panels
    /// (5, 6) and their container (10) stay where they are. The argument grows at M_Move_Speed per
    /// second, so the slide ends after about 0.19 s at speed 8.
    /// </summary>
    private void CS_Change_update()
    {
        Curr_Lerp_ISin_Val = (Time.time - StartTime) * M_Move_Speed;
        Curr_Lerp_Val = Mathf.Sin(Curr_Lerp_ISin_Val);
        int i = 0;


        if (change_status == 1)
        {
            world_select = true;

            // CurrentMenu is 4 here, so the loop covers all 13 chapter elements.
            for (i = 0; i < Menu_Buttons_Num[CurrentMenu]; i++)
            {
                if (i == 10 || i == 5 || i == 6 || i == 0)
                    continue;

                // Going out, elements travel to twice the GetOutPos point. That doubles the whole
                // vector, so a rest point (3, 0, 0) with center at the origin ends at (20, 0, 0).
                CS_Buttons_T[i].localPosition = Vector3.Lerp(CS_Buttons_S[i], GetOutPos(CS_Buttons_S[i], CS_Group_Center) * 2, Curr_Lerp_Val);
            }

            // Only layouts that marked the container's rest z as -1 (the iPad branch in Start)
            // animate its depth.
            if (CS_Buttons_S[10].z == -1)
            {
                float tempA = Mathf.Lerp(-2, -1, Curr_Lerp_Val);
                Vector3 tempB = CS_Buttons_T[10].localPosition;
                tempB.z = tempA;
                CS_Buttons_T[10].localPosition = tempB;
            }

            if ((Curr_Lerp_ISin_Val) > 1.54f)
            {
                for (i = 0; i < Menu_Buttons_Num[CurrentMenu]; i++)
                {
                    if (i == 10 || i == 5 || i == 6 || i == 0)
                        continue;

                    CS_Buttons_T[i].localPosition = GetOutPos(CS_Buttons_S[i], CS_Group_Center) * 2;
                }

                // Once out, the next buttons are visible again and the world labels come forward
                // to z -1.
                CS_Buttons_T[5].Find("next_button_visual").renderer.enabled = true;
                CS_Buttons_T[6].Find("next_button_visual").renderer.enabled = true;

                int tempA = -1;
                Vector3 tempB = CS_Buttons_T[5].Find("CS_World_Text").transform.localPosition;
                tempB.z = tempA;
                CS_Buttons_T[5].Find("CS_World_Text").transform.localPosition = tempB;

                tempA = -1;
                tempB = CS_Buttons_T[6].Find("CS_World_Text").transform.localPosition;
                tempB.z = tempA;
                CS_Buttons_T[6].Find("CS_World_Text").transform.localPosition = tempB;

                change_status = 0;
                Curr_Lerp_ISin_Val = 0;

            }
        }
        if (change_status == 2)
        {
            world_select = false;

            for (i = 0; i < Menu_Buttons_Num[CurrentMenu]; i++)
            {
                if (i == 10 || i == 5 || i == 6 || i == 0)
                    continue;

                // Coming in starts from the single GetOutPos point. CS_Init places these elements
                // at four times that point, so they jump closer before sliding.
                CS_Buttons_T[i].localPosition = Vector3.Lerp(GetOutPos(CS_Buttons_S[i], CS_Group_Center), CS_Buttons_S[i], Curr_Lerp_Val);
            }

            if (CS_Buttons_S[10].z == -1)
            {
                float tempA = Mathf.Lerp(-1, -2, Curr_Lerp_Val);
                Vector3 tempB = CS_Buttons_T[10].localPosition;
                tempB.z = tempA;
                CS_Buttons_T[10].localPosition = tempB;
            }

            if ((Curr_Lerp_ISin_Val) > 1.54f)
            {
                for (i = 0; i < Menu_Buttons_Num[CurrentMenu]; i++)
                {
                    if (i == 10 || i == 5 || i == 6 || i == 0)
                        continue;

                    CS_Buttons_T[i].localPosition = CS_Buttons_S[i];
                }

                // Once in, the next buttons are hidden, the world labels go back to z 0 and the
                // list starts at its top (y 40).
                CS_Buttons_T[10].Find("CS_World_1/next_button_visual").renderer.enabled = false;
                CS_Buttons_T[10].Find("CS_World_2/next_button_visual").renderer.enabled = false;

                int tempA = 0;
                Vector3 tempB = CS_Buttons_T[5].Find("CS_World_Text").transform.localPosition;
                tempB.z = tempA;
                CS_Buttons_T[5].Find("CS_World_Text").transform.localPosition = tempB;

                tempA = 0;
                tempB = CS_Buttons_T[6].Find("CS_World_Text").transform.localPosition;
                tempB.z = tempA;
                CS_Buttons_T[6].Find("CS_World_Text").transform.localPosition = tempB;

                tempA = 40;
                tempB = CS_Chapters_Group_T.localPosition;
                tempB.y = tempA;
                CS_Chapters_Group_T.localPosition = tempB;

                change_status = 0;
                Curr_Lerp_ISin_Val = 0;

            }

        }

    }

    /// <summary>
    /// Prepares the main menu before it grows in. With a nonzero argument every element is placed
    /// at its pushed-out point. It then refreshes the hearts, objectives, currency and shop counter
    /// texts.
    /// </summary>
    private void MM_Init(int notFirstTime)
    {
        int i = 0;
        if (notFirstTime != 0)
        {
            for (i = 0; i < Menu_Buttons_Num[1]; i++)
                MM_Buttons_T[i].localPosition = GetOutPos(MM_Buttons_S[i], MM_Group_Center);
        }

        MM_HeartsLeft_TM.text = "" + Game_Controller_Script.HeartsLeft;

        (MM_Buttons_T[4].Find("MM_Objectives_Progress_Text_Group/MM_O_P_Text_1").GetComponent(typeof(TextMesh)) as TextMesh).text = "" + Game_Controller_Script.NumObjectiveCompleted;

        (MM_Buttons_T[1].Find("MM_Shop_CC_Text_Group/MM_Shop_CC_Text").GetComponent(typeof(TextMesh)) as TextMesh).text = "" + Game_Controller_Script.Current_Currency;

        // Refreshes the shop's tab counts before the total is summed below.
        Shop_Script_H.update_tab_count();

        int item_total = Game_Controller_Script.powerup_count + Game_Controller_Script.Utility_count + Game_Controller_Script.WorldUnlock_count + Game_Controller_Script.Costumes_count + Game_Controller_Script.Hearts_count;

        // Same two-digit total as updateCount, but the counter is found under the shop button.
        if (item_total < 10)
            (MM_Buttons_T[1].FindChild("Shop_Counter_Text_3").GetComponent(typeof(TextMesh)) as TextMesh).text = "0" + item_total;
        else
            (MM_Buttons_T[1].FindChild("Shop_Counter_Text_3").GetComponent(typeof(TextMesh)) as TextMesh).text = "" + item_total;

    }

    /// <summary>
    /// Prepares zone select before it grows in. The arrow rest positions follow the current world,
    /// every element is pushed out, the title heights are set and the hint text is reset.
    /// </summary>
    private void ZSM_Init()
    {
        int i = 0;

        // An unusable arrow rests 7 units further out: -18.3 instead of -11.3 on the left, and 24
        // instead of 17 on the right.
        if (ZSM_CurrentWorld > 1)
            ZSM_Buttons_S[0].x = -11.3f;
        else
            ZSM_Buttons_S[0].x = -18.3f;

        if (ZSM_CurrentWorld < Game_Controller_Script.NumWorlds)
            ZSM_Buttons_S[1].x = 17;
        else
            ZSM_Buttons_S[1].x = 17 + 7;

        for (i = 0; i < Menu_Buttons_Num[3]; i++)
            ZSM_Buttons_T[i].localPosition = GetOutPos(ZSM_Buttons_S[i], ZSM_Group_Center);

        for (i = 0; i < ZSM_World_Titles.Length; i++)
        {
            // With the strip at x 0, every title's factor is 0 or below and Lerp clamps it, so all
            // titles start at y 0. ZoneSelect_Update then sets them from its own formula.
            float tempA = Mathf.Lerp(0, 20, ZSM_Visual_World_Group_T.localPosition.x / 45.14f - i);
            Vector3 tempB = ZSM_World_Titles[i].localPosition;
            tempB.y = tempA;
            ZSM_World_Titles[i].localPosition = tempB;
        }
        ZSM_Text_TM.text = "click\nto\nselect";
    }

    /// <summary>
    /// Grants the paid-game bonus once. It fires only while the main menu is idle with no overlay
    /// open, then shows the popup and saves armorBonusGiven so it never repeats.
    /// </summary>
    public virtual void setShopFreeTags()
    {
        if (Game_Controller_Script.armorBonusGiven == false &&
        CurrentMenu == 1 &&
        NextMenu == 1 &&
        MM_OL_Flag == false &&
        MM_STM_Flag == false &&
        MM_OPM_Flag == false &&
        MM_Credits_Flag == false &&
        MM_Info_Flag == false &&
        MM_HM_Flag == false)
        {
            Shop_Script_H.PaidGameBonus();
            Instantiate(PaidGamePopup_Menu);
            PGP_Flag = true;
            Game_Controller_Script.armorBonusGiven = true;
            Game_Controller_Script_H.SaveData();
        }
    }


    /// <summary>
    /// Prepares the chapter screen before it grows in. All 13 elements are placed at four times
    /// their pushed-out point, the container goes back to x 0, the scroll and selection reset, and
    /// the unlock markers are refreshed with the same rule as Start.
    /// </summary>
    private void CS_Init()
    {
        int i = 0;

        // GrowNewButtons brings in only back, the world panels and their container. The rest stay
        // far out until CS_Change_update slides them in for a chosen world.
        for (i = 0; i < Menu_Buttons_Num[4]; i++)
            CS_Buttons_T[i].localPosition = GetOutPos(CS_Buttons_S[i], CS_Group_Center) * 4;

        CS_Buttons_T[10].localPosition = new Vector3(0, CS_Buttons_T[10].localPosition.y, CS_Buttons_T[10].localPosition.z);

        Curr_Item_Sel_float = 1;
        CS_Chapters_Group_T.localPosition = new Vector3(CS_Chapters_Group_T.localPosition.x, 40.0f + (Curr_Item_Sel_float - 1) * 12.0f, CS_Chapters_Group_T.localPosition.z);
        Wanted_CISF = Curr_Item_Sel_float;

        CS_Selected = -1;
        CS_privious_Selected = -1;
        CS_reset();

        for (i = 0; i < CS_NumChapters; i++)
        {
            if (i < Game_Controller_Script.MissionsUnlocked)
            {
                CS_Chapters_T[i].Find("Status/Status_1").renderer.enabled = true;
                CS_Chapters_T[i].Find("Status/Status_2").renderer.enabled = false;
                CS_Chapters_T[i].Find("Status/Status_3").renderer.enabled = false;
            }
            else
            {
                CS_Chapters_T[i].Find("Status/Status_1").renderer.enabled = false;
                CS_Chapters_T[i].Find("Status/Status_2").renderer.enabled = false;
                CS_Chapters_T[i].Find("Status/Status_3").renderer.enabled = true;
            }
        }
        if (Game_Controller_Script.MissionsUnlocked < 27)
        {

            CS_Chapters_T[Game_Controller_Script.MissionsUnlocked - 1].Find("Status/Status_1").renderer.enabled = false;
            CS_Chapters_T[Game_Controller_Script.MissionsUnlocked - 1].Find("Status/Status_2").renderer.enabled = true;
            CS_Chapters_T[Game_Controller_Script.MissionsUnlocked - 1].Find("Status/Status_3").renderer.enabled = false;
        }

        // One update pass applies the reset scroll position before the screen is shown.
        ChaptersSelect_Update();
    }

    /// <summary>
    /// Slides the current menu's elements outward with sine easing. At the end its group is
    /// deactivated and the machine waits in state 3 for the camera.
    /// </summary>
    private void ShrinkCurrentButtons()
    {
        int i = 0;
        Curr_Lerp_ISin_Val = 1f * M_Move_Speed * (Time.time - StartTime);
        Curr_Lerp_Val = Mathf.Sin(Curr_Lerp_ISin_Val);

        if (CurrentMenu == 1)
        {
            for (i = 0; i < Menu_Buttons_Num[CurrentMenu]; i++)
            {
                MM_Buttons_T[i].localPosition = Vector3.Lerp(MM_Buttons_S[i], GetOutPos(MM_Buttons_S[i], MM_Group_Center), Curr_Lerp_Val);
            }
        }
        else if (CurrentMenu == 2)
        {
            for (i = 0; i < Menu_Buttons_Num[CurrentMenu]; i++)
            {
                SM_Buttons_T[i].localPosition = Vector3.Lerp(SM_Buttons_S[i], GetOutPos(SM_Buttons_S[i], SM_Group_Center), Curr_Lerp_Val);
            }
        }
        else if (CurrentMenu == 3)
        {
            for (i = 0; i < Menu_Buttons_Num[CurrentMenu]; i++)
            {
                ZSM_Buttons_T[i].localPosition = Vector3.Lerp(ZSM_Buttons_S[i], GetOutPos(ZSM_Buttons_S[i], ZSM_Group_Center), Curr_Lerp_Val);
            }
        }
        else if (CurrentMenu == 4)
        {
            // The chapter screen moves only back, the world panels and their container. Its list
            // elements are already out or get deactivated with the group.
            CS_Buttons_T[10].localPosition = Vector3.Lerp(CS_Buttons_S[10], GetOutPos(CS_Buttons_S[10], CS_Group_Center), Curr_Lerp_Val);
            CS_Buttons_T[5].localPosition = Vector3.Lerp(CS_Buttons_S[5], GetOutPos(CS_Buttons_S[5], CS_Group_Center), Curr_Lerp_Val);
            CS_Buttons_T[6].localPosition = Vector3.Lerp(CS_Buttons_S[6], GetOutPos(CS_Buttons_S[6], CS_Group_Center), Curr_Lerp_Val);
            CS_Buttons_T[0].localPosition = Vector3.Lerp(CS_Buttons_S[0], GetOutPos(CS_Buttons_S[0], CS_Group_Center), Curr_Lerp_Val);
        }

        // The argument passes 1.54 after about 0.77 s at speed 2 and about 0.19 s at speed 8.
        if ((Curr_Lerp_ISin_Val) > 1.54f)
        {
            Menus_Group_T[CurrentMenu].gameObject.SetActiveRecursively(false);

            MenuStatus = 3;
        }
    }

    /// <summary>
    /// Slides the next menu's elements in from their pushed-out points. After the argument passes
    /// 1.56 it snaps them to rest, makes NextMenu current, returns to idle and raises the move
    /// speed to 8.
    /// </summary>
    private void GrowNewButtons()
    {
        int i = 0;
        Curr_Lerp_ISin_Val = 1f * M_Move_Speed * (Time.time - StartTime);
        Curr_Lerp_Val = Mathf.Sin(Curr_Lerp_ISin_Val);
        Boolean STATUS = false;

        // For a game start (0) nothing is moved and STATUS stays false, so the machine remains in
        // state 4.
        if (NextMenu == 0)
        {
        }
        else if (NextMenu == 1)
        {
            for (i = 0; i < Menu_Buttons_Num[NextMenu]; i++)
                MM_Buttons_T[i].localPosition = Vector3.Lerp(GetOutPos(MM_Buttons_S[i], MM_Group_Center), MM_Buttons_S[i], Curr_Lerp_Val);

            if ((Curr_Lerp_ISin_Val) > 1.56f)
            {
                STATUS = true;
                for (i = 0; i < Menu_Buttons_Num[NextMenu]; i++)
                    MM_Buttons_T[i].localPosition = MM_Buttons_S[i];
            }
        }
        else if (NextMenu == 2)
        {
            for (i = 0; i < Menu_Buttons_Num[NextMenu]; i++)
                SM_Buttons_T[i].localPosition = Vector3.Lerp(GetOutPos(SM_Buttons_S[i], SM_Group_Center), SM_Buttons_S[i], Curr_Lerp_Val);

            if ((Curr_Lerp_ISin_Val) > 1.56f)
            {
                STATUS = true;
                for (i = 0; i < Menu_Buttons_Num[NextMenu]; i++)
                    SM_Buttons_T[i].localPosition = SM_Buttons_S[i];
            }
        }
        else if (NextMenu == 3)
        {
            for (i = 0; i < Menu_Buttons_Num[NextMenu]; i++)
                ZSM_Buttons_T[i].localPosition = Vector3.Lerp(GetOutPos(ZSM_Buttons_S[i], ZSM_Group_Center), ZSM_Buttons_S[i], Curr_Lerp_Val);

            if ((Curr_Lerp_ISin_Val) > 1.56f)
            {
                STATUS = true;
                for (i = 0; i < Menu_Buttons_Num[NextMenu]; i++)
                    ZSM_Buttons_T[i].localPosition = ZSM_Buttons_S[i];
            }
        }
        else if (NextMenu == 4)
        {
            CS_Buttons_T[10].localPosition = Vector3.Lerp(GetOutPos(CS_Buttons_S[10], CS_Group_Center), CS_Buttons_S[10], Curr_Lerp_Val);
            CS_Buttons_T[5].localPosition = Vector3.Lerp(GetOutPos(CS_Buttons_S[5], CS_Group_Center), CS_Buttons_S[5], Curr_Lerp_Val);
            CS_Buttons_T[6].localPosition = Vector3.Lerp(GetOutPos(CS_Buttons_S[6], CS_Group_Center), CS_Buttons_S[6], Curr_Lerp_Val);
            CS_Buttons_T[0].localPosition = Vector3.Lerp(GetOutPos(CS_Buttons_S[0], CS_Group_Center), CS_Buttons_S[0], Curr_Lerp_Val);

            if ((Curr_Lerp_ISin_Val) > 1.56f)
            {
                STATUS = true;
                CS_Buttons_T[10].localPosition = CS_Buttons_S[10];
                CS_Buttons_T[5].localPosition = CS_Buttons_S[5];
                CS_Buttons_T[6].localPosition = CS_Buttons_S[6];
                CS_Buttons_T[0].localPosition = CS_Buttons_S[0];
            }
        }

        if (STATUS == true)
        {
            CurrentMenu = NextMenu;
            MenuStatus = 0;
            M_Move_Speed = 8;
        }
    }

    /// <summary>
    /// Public entry point that re-enables clicks and marks the zone strip ready. ZoneSelect_Update
    /// waits for this mark before it re-enables clicking itself.
    /// </summary>
    public virtual void CamMoveActualFinished()
    {
        ClickingEnabled = true;
        ZSM_World_Screen_Scrolling_Once = true;
    }

    /// <summary>
    /// Public entry point called when a camera move completes. It acts only in state 3: it
    /// activates and prepares the next menu, or sets the level fields for a run, then starts the
    /// grow stage.
    /// </summary>
    public virtual void CamMoveFinished()
    {
        if (MenuStatus != 3)
            return;

        if (NextMenu != 0)
        {
            Menus_Group_T[NextMenu].gameObject.SetActiveRecursively(true);
        }

        if (NextMenu == 0)  // that means, we want to run it
        {
            // Marks an endless run in the chosen world.
            Game_Controller_Script.Story_Mode = false;
            Game_Controller_Script.LoadGameLevel = ZSM_CurrentWorld;
        }
        else if (NextMenu == 1) // that means we want to go to the mainmenu(1)
            MM_Init(1);
        else if (NextMenu == 3) // that means we want to go to the zone select menu(3)
            ZSM_Init();
        else if (NextMenu == 4) // that means we want to go to the chapter select menu(4)
            CS_Init();

        // Now we need to set the game status
        MenuStatus = 4;
        StartTime = Time.time;
    }

    /// <summary>
    /// Converts an object's scale into pixels: Screen.height / fieldOfView / distance * 600 per
    /// unit of lossy scale. For example, height 640, FOV 60 and distance 20 give 320 px per unit,
    /// so a 0.5-wide object gets a 160 px hit area.
    /// </summary>
    public virtual Vector2 WhatSize(Transform target)
    {
        Vector2 tmp = new Vector2();

        float distanceFromCam = (Camera.main.transform.position - target.position).magnitude;
        float multitude = ((Screen.height/Camera.main.fieldOfView/distanceFromCam) * 600);
        tmp.y = target.lossyScale.y * multitude;
        tmp.x = target.lossyScale.x * multitude;

        return tmp;
    }

    /// <summary>
    /// Pushes a point 7 units away from the group center along the line through it. For example,
    /// (3, 4, 0) with center at the origin gives (7.2, 9.6, 0). A point on the center has a zero
    /// direction and stays put.
    /// </summary>
    private Vector3 GetOutPos(Vector3 inputV, Vector3 groupC)
    {
        float xnd_dist = 7f;

        return inputV + ((inputV - groupC).normalized * xnd_dist);
    }

    /// <summary>
    /// Shows one cell of a grid sprite sheet, numbered from 1 left to right and top to bottom.
    /// Frame 35 of an 8 by 8 sheet gives x offset 2 / 8 = 0.25, row (34 / 8) + 1 = 5 (integer
    /// division), and y offset 1 - 5 / 8 = 0.375.
    /// </summary>
    private void SetFrameInSpriteSheet(int numberOfFramesX, int numberOfFramesY, int FrameNumber, Material Input_Mat)
    {
        float _Width = 1f / numberOfFramesX;
        float _Height = 1f / numberOfFramesY;

        float _MoveX = (FrameNumber - 1) % numberOfFramesX * _Width;

        float _MoveY = (Mathf.Floor((FrameNumber - 1) / numberOfFramesX) + 1) * _Height;

        Input_Mat.mainTextureScale = new Vector2(_Width, _Height);
        Input_Mat.mainTextureOffset = new Vector2(_MoveX, (1 - _MoveY));
    }

    /// <summary>
    /// Opens the objectives panel at x 5 on tab 1, with the S group shown, the scroll at the top
    /// and the highlight on the Endless tab. Ach_Script then fills the lists.
    /// </summary>
    private void DisplayObjectivesListMenu()
    {
        MM_OL_Flag = true;
        float tempA = 5;
        Vector3 tempB = MM_Buttons_T[7].localPosition;
        tempB.x = tempA;
        MM_Buttons_T[7].localPosition = tempB;

        MM_OL_Selected = 1;
        UpdateAchProgressInfo();

        // resetting old tab's position
        tempA = 0;
        tempB = MM_OM_Obj_S_Group_T.localPosition;
        tempB.y = tempA;
        MM_OM_Obj_S_Group_T.localPosition = tempB;

        tempA = 10000;
        tempB = MM_OM_Obj_A_Group_T.localPosition;
        tempB.y = tempA;
        MM_OM_Obj_A_Group_T.localPosition = tempB;

        tempA = 10000;
        tempB = MM_OM_Obj_M_Group_T.localPosition;
        tempB.y = tempA;
        MM_OM_Obj_M_Group_T.localPosition = tempB;

        Wanted_MOOG = 0;
        // added cause might have scrolled
        tempA = 0;
        tempB = MM_OM_OG_T.localPosition;
        tempB.y = tempA;
        MM_OM_OG_T.localPosition = tempB;

        // resetting ohter visual
        MM_Buttons_T[7].Find("MM_OM_Selected_Button_BG").localPosition = MM_OM_Endless_B_T.localPosition;

        tempA = -2.5f;
        tempB = MM_Buttons_T[7].Find("MM_OM_Selected_Button_BG").localPosition;
        tempB.z = tempA;
        MM_Buttons_T[7].Find("MM_OM_Selected_Button_BG").localPosition = tempB;

        Ach_Script_H.MM_OM_Init();
    }

    /// <summary>
    /// Writes "/ total" and the count of true entries for the selected tab's achievement array. An
    /// out-of-range tab leaves the text unchanged.
    /// </summary>
    private void UpdateAchProgressInfo()
    {
        int i = 0;
        int count = 0;

        if (MM_OL_Selected == 1)
        {
            (MM_Buttons_T[7].Find("MM_OM_Progress_Group/Ach_Total").GetComponent(typeof(TextMesh)) as TextMesh).text = "/ " + Ach_Script.AchUnlockArray_S.Length;

            for (i = 0; i < Ach_Script.AchUnlockArray_S.Length; i++)
                if (Ach_Script.AchUnlockArray_S[i] == true)
                    count++;

            (MM_Buttons_T[7].Find("MM_OM_Progress_Group/Ach_Done").GetComponent(typeof(TextMesh)) as TextMesh).text = "" + count;
        }
        else if (MM_OL_Selected == 2)
        {
            (MM_Buttons_T[7].Find("MM_OM_Progress_Group/Ach_Total").GetComponent(typeof(TextMesh)) as TextMesh).text = "/ " + Ach_Script.AchUnlockArray_M.Length;

            for (i = 0; i < Ach_Script.AchUnlockArray_M.Length; i++)
                if (Ach_Script.AchUnlockArray_M[i] == true)
                    count++;

            (MM_Buttons_T[7].Find("MM_OM_Progress_Group/Ach_Done").GetComponent(typeof(TextMesh)) as TextMesh).text = "" + count;
        }
        else if (MM_OL_Selected == 3)
        {
            (MM_Buttons_T[7].Find("MM_OM_Progress_Group/Ach_Total").GetComponent(typeof(TextMesh)) as TextMesh).text = "/ " + Ach_Script.AchUnlockArray_A.Length;

            for (i = 0; i < Ach_Script.AchUnlockArray_A.Length; i++)
                if (Ach_Script.AchUnlockArray_A[i] == true)
                    count++;

            (MM_Buttons_T[7].Find("MM_OM_Progress_Group/Ach_Done").GetComponent(typeof(TextMesh)) as TextMesh).text = "" + count;
        }
    }

    /// <summary>
    /// The first call instantiates the stats prefab. Later calls reactivate the same instance and
    /// run its STM_Init.
    /// </summary>
    private void DisplayStatsMenu()
    {
        MM_STM_Flag = true;
        if (STM_Instantiated_Flag == false)
        {
            Stats_Menu_H = (GameObject)Instantiate(Stats_Menu);
            STM_Instantiated_Flag = true;
        }
        else
        {
            Stats_Menu_H.SetActiveRecursively(true);
            (Stats_Menu_H.GetComponent(typeof(Stats_Menu_Script)) as Stats_Menu_Script).STM_Init();

        }
    }

    /// <summary>
    /// Moves the world strip target by one world and updates the arrow rest positions. For example,
    /// from world 1 pressing right (+1) sets the target to -124.2 and the world to 2, and the left
    /// arrow's rest x returns to -11.3.
    /// </summary>
    private void ZSM_LR_B_Clicked(int leftRight)
    {
        ClickingEnabled = false;
        ZSM_WorldSelectFloatVal -= leftRight * 124.2f;

        ZSM_CurrentWorld += leftRight;

        if (ZSM_CurrentWorld > 1)
            ZSM_Buttons_S[0].x = -11.3f;
        else
            ZSM_Buttons_S[0].x = -18.3f;

        if (ZSM_CurrentWorld < Game_Controller_Script.NumWorlds)
            ZSM_Buttons_S[1].x = 17;
        else
            ZSM_Buttons_S[1].x = 17 + 7;

    }
    
    /// <summary>
    /// Public helper that cross-fades the character to a named clip at half speed, with idle queued
    /// after it.
    /// </summary>
    public virtual void play_animation(string str)
    {
        Character_A.CrossFade(str, 0.5f);
        Character_A[str].speed = 0.5f;

        Character_A.CrossFadeQueued("idle", 0.5f);
        Character_A["idle"].speed = 0.5f;
    }

    /// <summary>
    /// Refills hearts over time. Each full charging interval since HeartCharge adds TimeReward,
    /// capped at HeartsTimerStartLimit. HeartCharge then moves forward by whole intervals only, and
    /// Update animates the counter toward the new HeartsUpdate.
    /// </summary>
    public virtual void HeartTimer()
    {
        int old_time = Game_Controller_Script.HeartCharge;
        int curr = Game_Controller_Script.instance.ToSeconds(DateTime.Now);
        int chargingTime = Game_Controller_Script.HeartsChargeTime;
        int chargingReward = 0;

        // A zero interval skips all of this, so the modulo and division below never divide by
        // zero.
        if (chargingTime != 0)
        {
            if (Game_Controller_Script.HeartsLeft < Game_Controller_Script.HeartsTimerStartLimit)
            {
                if ((curr - old_time) >= chargingTime)
                {
                    // For example, with an interval of 600 s, old 1000 and curr 2500, 1500 s have
                    // passed: that is 2 intervals, so 2 * TimeReward is added. HeartCharge becomes
                    // 2500 - 300 = 2200, keeping the 300 s of partial progress.
                    chargingReward = Game_Controller_Script.TimeReward * ((curr - old_time) / chargingTime);
                    Game_Controller_Script.HeartsUpdate += chargingReward;

                    if (Game_Controller_Script.HeartsUpdate > Game_Controller_Script.HeartsTimerStartLimit)
                        Game_Controller_Script.HeartsUpdate = Game_Controller_Script.HeartsTimerStartLimit;

                    Game_Controller_Script.HeartCharge = curr - ((curr - old_time) % chargingTime);
                    Game_Controller_Script_H.SaveData();
                }
            }
            else
                Game_Controller_Script.HeartCharge = curr - ((curr - old_time) % chargingTime);
        }
    }

    /// <summary>
    /// Splits a count of seconds into hours, minutes and seconds on a fixed calendar day. For
    /// example, 3725 gives 1:02:05. At 86400 or more the hour reaches 24 and the DateTime
    /// constructor throws ArgumentOutOfRangeException.
    /// </summary>
    public virtual DateTime ToTime(int sec)
    {
        int h = sec / 3600;
        int m = (sec - h * 3600) / 60;
        int s = sec - (h * 3600 + m * 60);
        return new DateTime(2012, 1, 1, h, m, s);
    }

    /// <summary>
    /// Skips the sound when the static setting is off.
    /// </summary>
    public virtual void play_tap_sound()
    {
        if (Game_Controller_Script.SoundEnabled)
            Button_Tap_Sound_AS.Play();
    }

    /// <summary>
    /// Base64-decodes the text and reads the bytes as UTF-8. Empty input returns empty, and other
    /// invalid Base64 makes Convert.FromBase64String throw a FormatException.
    /// </summary>
    public virtual string Decrypt(string data)
    {
        if (data == string.Empty)
            return string.Empty;
        byte[] b = Convert.FromBase64String(data);
        string nena = System.Text.Encoding.UTF8.GetString(b);
        return nena;
    }

    public virtual void Main()
    {
    }
}
