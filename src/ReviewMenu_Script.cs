/*
 * Runs a prompt to rate the app with Rate, Later and Never buttons, either in a level or in the
 * main menu. Start treats the presence of a Ball object as being in a level and looks up the
 * in-game script, HUD camera and sound manager, or else the menu script, main camera and menu
 * audio source. Each button clears the matching prompt flag, plays the tap sound and destroys the
 * prompt; Rate and Never also clear ReviewOpen, and Later leaves it set.
 */
using UnityEngine;

[System.Serializable]
public class ReviewMenu_Script : MonoBehaviour 
{
	public Texture2D Transparent_Tex;
	private GUIStyle ButtonsGUIStyle;
	public GUIStyleState ButtonsGUIStyleState;
	private GUIStyle ButtonsGUIStyle2;
	private GUIStyleState ButtonsGUIStyleState2;
	
	private Game_Controller_Script Game_Controller_Script_H;
	private Menu_UI_Script Menu_UI_Script_H;
	private InGame_Script InGame_Script_H;
	private Transform[] RM_Buttons_T;
	
	private Camera Cam_cam;
	private SoundManager_Script SM_Script_H;
	private AudioSource Button_Tap_Sound_AS;

	void Start () 
	{	
		ButtonsGUIStyle = new GUIStyle();
		ButtonsGUIStyle.active = ButtonsGUIStyleState;
		ButtonsGUIStyle2 = new GUIStyle();
		
		// The controller is only looked up when LoadedFromMenu is set, and every use of it below
		// is guarded by the same check.
		if(InGame_Script.LoadedFromMenu)
			Game_Controller_Script_H = GameObject.Find("Controller").GetComponent(typeof(Game_Controller_Script)) as Game_Controller_Script;

		if(GameObject.Find("Ball"))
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
		
		// Index 0 is Rate, 1 is Later and 2 is Never; RM_GUI reads them by these positions.
		RM_Buttons_T = new Transform[3];
		
		RM_Buttons_T[0] = transform.Find("Rate");
		RM_Buttons_T[1] = transform.Find("Later");
		RM_Buttons_T[2] = transform.Find("Never");
	}
	
	void OnGUI () {RM_GUI();}
	
	public void RM_GUI () 
	{
		//Like
		Vector3 Button_V3;
		Vector2 Button_V2;
		
		// Rate is drawn at 1.5 times its projected size, while Later and Never use their projected
		// size as is.
		Button_V2 = WhatSize(RM_Buttons_T[0]) * 1.5f;
		Button_V3 = Cam_cam.WorldToScreenPoint(RM_Buttons_T[0].position);
		Button_V3.y = Screen.height - Button_V3.y;
		
		if(GUI.Button(new Rect(Button_V3.x - Button_V2.x * 0.5f, Button_V3.y - Button_V2.y * 0.5f, Button_V2.x, Button_V2.y), Transparent_Tex, ButtonsGUIStyle)) 
		{
			if(GameObject.Find("Ball")) InGame_Script_H.RM_Flag = false; else Menu_UI_Script_H.MM_RM_Flag = false;
			play_tap_sound();
			Application.OpenURL("itms-apps://ax.itunes.apple.com/WebObjects/MZStore.woa/wa/viewContentsUserReviews?type=Purple+Software&id=YOUR_APP_ID"); 
			Game_Controller_Script.ReviewOpen = false;
			
			// Rate grants 500 currency, then resets stats with argument 2 and saves.
			if(InGame_Script.LoadedFromMenu)
			{
				Game_Controller_Script.Current_Currency += 500;
				Game_Controller_Script_H.ResetStatsVariables(2);
				Game_Controller_Script_H.SaveData();
			}
			Destroy(gameObject);
		}
		
		//Later
		Button_V2 = WhatSize(RM_Buttons_T[1]) * 1f;
		Button_V3 = Cam_cam.WorldToScreenPoint(RM_Buttons_T[1].position);
		Button_V3.y = Screen.height - Button_V3.y;
		
		// Later only closes the prompt, without changing ReviewOpen or saving.
		if(GUI.Button(new Rect(Button_V3.x - Button_V2.x * 0.5f, Button_V3.y - Button_V2.y * 0.5f, Button_V2.x, Button_V2.y), Transparent_Tex, ButtonsGUIStyle)) 
		{ 
			if(GameObject.Find("Ball")) InGame_Script_H.RM_Flag = false; else Menu_UI_Script_H.MM_RM_Flag = false;
			play_tap_sound();
			Destroy(gameObject);
		}
		
		//Not now
		Button_V2 = WhatSize(RM_Buttons_T[2]) * 1f;
		Button_V3 = Cam_cam.WorldToScreenPoint(RM_Buttons_T[2].position);
		Button_V3.y = Screen.height - Button_V3.y;
		
		if(GUI.Button(new Rect(Button_V3.x - Button_V2.x * 0.5f, Button_V3.y - Button_V2.y * 0.5f, Button_V2.x, Button_V2.y), Transparent_Tex, ButtonsGUIStyle)) 
		{			
			if(GameObject.Find("Ball")) InGame_Script_H.RM_Flag = false; else Menu_UI_Script_H.MM_RM_Flag = false;
			play_tap_sound();
			
			Game_Controller_Script.ReviewOpen = false;
			
			// Saving happens only when LoadedFromMenu is set, the same condition under which Start
			// found the controller.
			if(InGame_Script.LoadedFromMenu)
				Game_Controller_Script_H.SaveData();
				
			Destroy(gameObject);
		}
	}
	
	public Vector2 WhatSize (Transform target) 
	{
		var SizeCoefficient = Screen.height / Cam_cam.fieldOfView / (Cam_cam.transform.position - target.position).magnitude * 600;
		var TargetSize = new Vector2();
		
		TargetSize.y = target.lossyScale.y * SizeCoefficient;
		TargetSize.x = target.lossyScale.x * SizeCoefficient;
		return TargetSize;
	}
	
	/// <summary>
	/// The else pairs with the inner Ball check, so with sound disabled nothing plays; otherwise
	/// the sound manager is used in a level and the menu audio source in the menu.
	/// </summary>
	public void play_tap_sound(){
		if(Game_Controller_Script.SoundEnabled)
			if(GameObject.Find("Ball")) SM_Script_H.PlaySound(Sounds_List.Tap);
		else Button_Tap_Sound_AS.Play();
	}
}
