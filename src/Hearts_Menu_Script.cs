/*
 * Shows a hearts panel with the current heart count, a refill countdown and two tap areas laid
 * over 3D objects: one closes the panel and one opens the shop. Start checks whether a "Ball"
 * object exists to choose between the in-game and main-menu context. The same check decides every
 * later branch: which camera projects the buttons, which script's flag is cleared and which sound
 * plays. Update rewrites the texts each frame from static Game_Controller_Script values, while
 * OnGUI draws the buttons. Either button destroys this panel's GameObject after it acts.
 */
using System;
using UnityEngine;
[Serializable]
public class Hearts_Menu_Script : MonoBehaviour
{
    public virtual void Start()
    {
        // Only the pressed state takes the inspector-set ButtonsGUIStyleState; the other states
        // keep the GUIStyle defaults.
        ButtonsGUIStyle = new GUIStyle();
        ButtonsGUIStyle.active = ButtonsGUIStyleState;
        ButtonsGUIStyle2 = new GUIStyle();
        // If "Ball" exists, the panel was opened during play. Otherwise it lives in the main menu
        // and takes its handles and tap sound from Menu_UI_GO.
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
        // Fixed slots read by Update and HM_GUI: 0 is the back button, 1 and 2 are the info and
        // timer texts, and 3 is the buy button.
        HM_Buttons_T = new Transform[4];
        HM_Buttons_T[0] = transform.Find("HM_Back_Button");
        HM_Buttons_T[1] = transform.Find("Info_text_3");
        HM_Buttons_T[2] = transform.Find("Timer");
        HM_Buttons_T[3] = transform.Find("HM_Buy");
        HM_Init();
    }
    
    public virtual void Update()
    {
        (transform.Find(
            "HM_HeartsLeft").GetComponent(typeof(TextMesh)) as TextMesh).text = string.Empty + Game_Controller_Script.HeartsLeft;
        DateTime CurrentTime_DT, HeartsChargeTime_DT;
        TimeSpan DeltaTime_TS;
        Vector3 tempVec;
        // The countdown shows only while hearts are below HeartsTimerStartLimit; at or above it,
        // the panel explains when counting begins.
        if (Game_Controller_Script.HeartsLeft < Game_Controller_Script.HeartsTimerStartLimit)
        {
            // Remaining time is the charge length minus the elapsed time, both turned into times
            // of day by ToTime. Example: HeartsChargeTime 1800 and 600 seconds since HeartCharge
            // give 00:30:00 minus 00:10:00, so the timer shows "0:20:0" because the fields are not
            // zero-padded.
            CurrentTime_DT = ToTime(ToSeconds(System.DateTime.Now) - Game_Controller_Script.HeartCharge);
            HeartsChargeTime_DT = ToTime(Game_Controller_Script.HeartsChargeTime);
            DeltaTime_TS = HeartsChargeTime_DT.Subtract(CurrentTime_DT);
            tempVec = HM_Buttons_T[1].localPosition;
            // The info text sits at x -1.6 here and at -2.3 in the other branch, one position for
            // each message.
            tempVec.x = -1.6f;
            HM_Buttons_T[1].localPosition = tempVec;
            // The singular "Heart" is used only for a reward of exactly 1.
            if (Game_Controller_Script.TimeReward == 1)
            {
                (transform.Find(
                    "Info_text_2").GetComponent(typeof(TextMesh)) as TextMesh).text = "Claim " + Game_Controller_Script.TimeReward + " Heart after";
            }
            else
            {
                (transform.Find(
                    "Info_text_2").GetComponent(typeof(TextMesh)) as TextMesh).text = "Claim " + Game_Controller_Script.TimeReward + " Hearts after";
            }
            (HM_Buttons_T[1].GetComponent(typeof(TextMesh)) as TextMesh).text = string.Empty;
            (HM_Buttons_T[2].GetComponent(typeof(TextMesh)) as TextMesh).text = string.Empty + DeltaTime_TS.Hours + ":" + DeltaTime_TS.Minutes + ":" + DeltaTime_TS.Seconds;
        }
        else
        {
            tempVec = HM_Buttons_T[1].localPosition;
            tempVec.x = -2.3f;
            HM_Buttons_T[1].localPosition = tempVec;
            (transform.Find(
                "Info_text_2").GetComponent(typeof(TextMesh)) as TextMesh).text = "Counter starts when you\nhave less then " + Game_Controller_Script.HeartsTimerStartLimit + " hearts";
            (HM_Buttons_T[1].GetComponent(typeof(TextMesh)) as TextMesh).text = string.Empty;
            (HM_Buttons_T[2].GetComponent(typeof(TextMesh)) as TextMesh).text = string.Empty;
        }
    }
    
    public virtual void OnGUI()
    {
        HM_GUI();
    }
    
    public virtual void HM_GUI()
    {
        Vector3 scrCoords;
        Vector2 buttonSize;
        // Hit areas are 1.5 times the projected size of the object, centred on its screen
        // position.
        buttonSize = WhatSize(HM_Buttons_T[0]) * 1.5f;
        scrCoords = Cam_cam.WorldToScreenPoint(HM_Buttons_T[0].position);
        // WorldToScreenPoint measures y from the bottom of the screen and GUI rectangles measure
        // it from the top, so y is flipped.
        scrCoords.y = Screen.height - scrCoords.y;
        if (GUI.Button(new Rect(scrCoords.x - (buttonSize.x * 0.5f), scrCoords.y - (buttonSize.y * 0.5f), buttonSize.x, buttonSize.y), Transparent_Tex, ButtonsGUIStyle))
        {
            play_tap_sound();
            // Closing clears the open flag on whichever script owns the panel, then destroys the
            // panel.
            if (GameObject.Find("Ball"))
            {
                InGame_Script_H.HM_Flag = false;
            }
            else
            {
                Menu_UI_Script_H.MM_HM_Flag = false;
            }
            UnityEngine.Object.Destroy(this.gameObject);
        }
        buttonSize = WhatSize(HM_Buttons_T[3]) * 1.5f;
        scrCoords = Cam_cam.WorldToScreenPoint(HM_Buttons_T[3].position);
        scrCoords.y = Screen.height - scrCoords.y;
        if (GUI.Button(new Rect(scrCoords.x - (buttonSize.x * 0.5f), scrCoords.y - (buttonSize.y * 0.5f), buttonSize.x, buttonSize.y), Transparent_Tex, ButtonsGUIStyle))
        {
            play_tap_sound();
            if (GameObject.Find("Ball"))
            {
                // The shop opens on its entry 6, and time scale is set back to 1 before the
                // in-game shop is shown.
                Shop_Script.initial_menu = 6;
                Time.timeScale = 1;
                InGame_Script_H.DisplayShopMenu();
                InGame_Script_H.HM_Flag = false;
            }
            else
            {
                // In the main menu, the shop is reached through a menu change: NextMenu 2 with
                // MenuStatus 1, set on Menu_UI_Script statics.
                Menu_UI_Script.NextMenu = 2;
                Shop_Script.initial_menu = 6;
                Menu_UI_Script.MenuStatus = 1;
                Menu_UI_Script_H.MM_HM_Flag = false;
            }
            UnityEngine.Object.Destroy(this.gameObject);
        }
    }
    
    /// <summary>
    /// Refreshes the heart count both on this panel and on the screen beneath it, via InGame_Script
    /// during play or via the MainMenu text object otherwise.
    /// </summary>
    public virtual void HM_Init()
    {
        (transform.Find(
            "HM_HeartsLeft").GetComponent(typeof(TextMesh)) as TextMesh).text = string.Empty + Game_Controller_Script.HeartsLeft;
        if (GameObject.Find("Ball"))
        {
            InGame_Script_H.UpdateHeartsText();
        }
        else
        {
            ((GameObject.Find("MainMenu/MM_HeartsLeft").GetComponent(typeof(TextMesh))) as TextMesh).text = string.Empty + Game_Controller_Script.HeartsLeft;
        }
    }
    
    public virtual Vector2 WhatSize(Transform target)
    {
        // Converts lossyScale to pixels: screen height per degree of field of view, divided by
        // camera distance, times 600. Example: height 768, fov 60 and distance 10 give 768 / 60 /
        // 10 × 600 = 768, so a scale of 0.5 becomes 384 pixels.
        float delta = ((Screen.height / Cam_cam.fieldOfView) / (Cam_cam.transform.position - target.position).magnitude) * 600;
        return new Vector2() {y = target.lossyScale.y * delta, x = target.lossyScale.x * delta};
    }
    
    /// <summary>
    /// Packed seconds count measured from 2013. Each year counts as 365 days, and each day counts
    /// as 86400 seconds. The result only has to agree with other values built by the same
    /// formula.
    /// </summary>
    public virtual int ToSeconds(DateTime DT)
    {
        int timeSeconds = DT.Year - 2013;
        // Example: day 2 of 2014 at 01:00:00 gives 31536000 + 172800 + 3600 = 31712400.
        return timeSeconds * 31536000 + DT.DayOfYear * 86400 + DT.Hour * 3600 + DT.Minute * 60 + DT.Second;
    }
    
    /// <summary>
    /// Splits a second count into hours, minutes and seconds on a fixed date, so only the time of
    /// day matters; 3725 gives 01:02:05. The DateTime constructor throws for a negative input or
    /// for one of 86400 or more.
    /// </summary>
    public virtual DateTime ToTime(int sec)
    {
        int h = sec / 3600;
        int m = (sec - (h * 3600)) / 60;
        int s = sec - ((h * 3600) + (m * 60));
        return new DateTime(2012, 1, 1, h, m, s);
    }
    
    /// <summary>
    /// Plays only when sound is enabled, through the sound manager during play or through the menu
    /// AudioSource otherwise.
    /// </summary>
    public virtual void play_tap_sound()
    {
        if (Game_Controller_Script.SoundEnabled)
        {
            if (GameObject.Find("Ball"))
            {
                SM_Script_H.PlaySound(Sounds_List.Tap);
            }
            else
            {
                Button_Tap_Sound_AS.Play();
            }
        }
    }
    
    public virtual void Main()
    {
    }
    
    /// <summary>
    /// Image drawn inside both GUI buttons.
    /// </summary>
    public Texture2D Transparent_Tex;
    
    private GUIStyle ButtonsGUIStyle;
    
    public GUIStyleState ButtonsGUIStyleState;
    
    private GUIStyle ButtonsGUIStyle2;
    
    private GUIStyleState ButtonsGUIStyleState2;
    
    private Menu_UI_Script Menu_UI_Script_H;
    
    private InGame_Script InGame_Script_H;
    
    private Transform[] HM_Buttons_T;
    
    private Camera Cam_cam;
    
    private SoundManager_Script SM_Script_H;
    
    private AudioSource Button_Tap_Sound_AS;
}
