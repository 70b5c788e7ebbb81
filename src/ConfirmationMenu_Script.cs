/*
 * Shows a Yes/No confirmation dialog by drawing invisible GUI buttons over two world-space button
 * objects that are children of this object. Start picks the scene context: if a "Ball" exists it
 * uses the HUD camera and sound manager, otherwise the menu's main camera and audio source. No
 * closes the dialog. Yes acts on the static Exit_Type, so callers must set it before the dialog is
 * answered. Start must run before OnGUI, because CM_GUI reads the button transforms and camera it
 * stores.
 */
using UnityEngine;

[System.Serializable]
public class ConfirmationMenu_Script : MonoBehaviour
{

    public  Texture2D Transparent_Tex;
    private  GUIStyle ButtonsGUIStyle;
    public  GUIStyleState ButtonsGUIStyleState;
    private  GUIStyle ButtonsGUIStyle2;

    private  GUIStyleState ButtonsGUIStyleState2;

    private  Game_Controller_Script Game_Controller_Script_H;

    private  Menu_UI_Script Menu_UI_Script_H;

    private  InGame_Script InGame_Script_H;

    private  Transform[] RM_Buttons_T;

    private  Camera Cam_cam;

    private  SoundManager_Script SM_Script_H;

    private  AudioSource Button_Tap_Sound_AS;

    /// <summary>
    /// On Yes, 1 reloads the game level and 2 returns to the menu; any other value only restores
    /// time scale and closes the dialog.
    /// </summary>
    [System.NonSerialized]
    public static  int Exit_Type;

    public virtual void Start ()
{
        ButtonsGUIStyle = new GUIStyle();
        ButtonsGUIStyle.active = ButtonsGUIStyleState;
        ButtonsGUIStyle2 = new GUIStyle();
        if (InGame_Script.LoadedFromMenu)  Game_Controller_Script_H = GameObject.Find("Controller").GetComponent(typeof(Game_Controller_Script)) as Game_Controller_Script;
        if (GameObject.Find("Ball"))
{
            InGame_Script_H = GameObject.Find("Ball").GetComponent(typeof(InGame_Script)) as InGame_Script;
            Cam_cam = GameObject.Find("HUD_Camera").camera;
            SM_Script_H = GameObject.Find("Sound_Manager").GetComponent(typeof(SoundManager_Script)) as SoundManager_Script;
        }
        else
{
            Menu_UI_Script_H = GameObject.Find("Menu_UI_GO").GetComponent(typeof(Menu_UI_Script)) as Menu_UI_Script;
            Cam_cam = Camera.main;
            Button_Tap_Sound_AS = GameObject.Find("Menu_UI_GO").GetComponent(typeof(AudioSource)) as AudioSource;
        }
        RM_Buttons_T = new Transform[3];
        RM_Buttons_T[0] = transform.Find("SM_Message_No_Button");
        RM_Buttons_T[1] = transform.Find("SM_Message_Yes_Button");
    }

    public virtual void OnGUI ()
{
        CM_GUI();
    }

    public virtual void CM_GUI ()
{
        Vector3  V3_ScreenPoint;
        Vector2  V2_ButtonSize;
        // The No button's hit area is enlarged to 1.5 times its projected size, while Yes uses its
        // plain size.
        V2_ButtonSize = WhatSize(RM_Buttons_T[0]) * 1.5f;
        V3_ScreenPoint = Cam_cam.WorldToScreenPoint(RM_Buttons_T[0].position);
        // WorldToScreenPoint measures y from the bottom and GUI rects measure it from the top, so
        // y is flipped before the rect is centred on the point.
        V3_ScreenPoint.y = Screen.height - V3_ScreenPoint.y;
        if (GUI.Button(new Rect(V3_ScreenPoint.x - V2_ButtonSize.x * 0.5f, V3_ScreenPoint.y - V2_ButtonSize.y * 0.5f, V2_ButtonSize.x, V2_ButtonSize.y), Transparent_Tex, ButtonsGUIStyle))
{
            play_tap_sound();
            if (InGame_Script_H) InGame_Script_H.CM_Flag = false;
            Destroy(gameObject);
        }
        V2_ButtonSize = WhatSize(RM_Buttons_T[1]) * 1.0f;
        V3_ScreenPoint = Cam_cam.WorldToScreenPoint(RM_Buttons_T[1].position);
        V3_ScreenPoint.y = Screen.height - V3_ScreenPoint.y;
        if (GUI.Button(new Rect(V3_ScreenPoint.x - V2_ButtonSize.x * 0.5f, V3_ScreenPoint.y - V2_ButtonSize.y * 0.5f, V2_ButtonSize.x, V2_ButtonSize.y), Transparent_Tex, ButtonsGUIStyle))
{
            play_tap_sound();
            // Time scale carries over between scenes, so it is reset before any reload.
            Time.timeScale = 1.0f;
            print(Exit_Type);
            // From the menu, the controller is only given the level index, the current one minus
            // one, to load; otherwise the current scene reloads by name.
            if (Exit_Type == 1)
   if (InGame_Script.LoadedFromMenu) {
                FlurryBinding.logEvent("Retry clicked", false);
                Game_Controller_Script.LoadGameLevel = Application.loadedLevel - 1;
            }
               else Application.LoadLevel(Application.loadedLevelName);
            else if (Exit_Type == 2) if (InGame_Script.LoadedFromMenu) Game_Controller_Script.LoadGameMenu = 1;
     else Application.LoadLevel(1);
            Destroy(gameObject);
        }
    }

    public virtual Vector2 WhatSize (Transform target)
{
        // Pixels shrink with field of view and distance, e.g. height 768, fov 60, distance 10
        // gives 768/60/10*600 = 768, so a 0.5 scale becomes 384 px.
        float factor = Screen.height / Cam_cam.fieldOfView / (Cam_cam.transform.position - target.position).magnitude * 600f;
        Vector2  size;
        size.y = target.lossyScale.y * factor;
        size.x = target.lossyScale.x * factor;
        return size;
    }

    public virtual void play_tap_sound ()
{
        // The else pairs with the Ball check, so nothing plays when sound is off.
        if (Game_Controller_Script.SoundEnabled)
       if (GameObject.Find("Ball")) SM_Script_H.PlaySound(Sounds_List.Tap);
        else Button_Tap_Sound_AS.Play();
    }

    public virtual void Main ()
{
    }

    public ConfirmationMenu_Script ()
{
    }

}
