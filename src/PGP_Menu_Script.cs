/*
 * Shows a dismissible notice whose only control is an invisible OK button drawn over the OK_Button
 * child object. On click it clears the menu's PGP_Flag, plays the tap sound, calls activateCrystal
 * on the controller's SDK handle when menu 1 is current, and destroys itself.
 */
using UnityEngine;

[System.Serializable]
public class PGP_Menu_Script : MonoBehaviour 
{
	public Texture2D Transparent_Tex;
	private GUIStyle ButtonsGUIStyle;
	public GUIStyleState ButtonsGUIStyleState;
	private GUIStyle ButtonsGUIStyle2;
	private GUIStyleState ButtonsGUIStyleState2;
	
	private Menu_UI_Script Menu_UI_Script_H;
	private Transform OK_Button_T;
	
	private Camera Cam_cam;
	private AudioSource Button_Tap_Sound_AS;
		
	void Start () 
	{	
		ButtonsGUIStyle = new GUIStyle();
		ButtonsGUIStyle.active = ButtonsGUIStyleState;
		ButtonsGUIStyle2 = new GUIStyle();
			
		Menu_UI_Script_H = GameObject.Find("Menu_UI_GO").GetComponent(typeof(Menu_UI_Script)) as Menu_UI_Script;
		
		Cam_cam = Camera.main;
		Button_Tap_Sound_AS = GameObject.Find("Menu_UI_GO").GetComponent(typeof(AudioSource)) as AudioSource;
		
		OK_Button_T = transform.Find("OK_Button");
	}
	
	void OnGUI () {PGP_GUI();}
	
	public void PGP_GUI () 
	{
		//OK
		Vector3 Button_V3;
		Vector2 Button_V2;
		
		Button_V2 = WhatSize(OK_Button_T) * 1.5f;
		Button_V3 = Cam_cam.WorldToScreenPoint(OK_Button_T.position);
		// WorldToScreenPoint measures y from the bottom, while GUI rectangles measure it from the
		// top.
		Button_V3.y = Screen.height - Button_V3.y;
		
		if(GUI.Button(new Rect(Button_V3.x - Button_V2.x * 0.5f, Button_V3.y - Button_V2.y * 0.5f, Button_V2.x, Button_V2.y), Transparent_Tex, ButtonsGUIStyle)) 
		{
			Menu_UI_Script_H.PGP_Flag = false;

			
			play_tap_sound();
			if(Menu_UI_Script.CurrentMenu == 1)
				Game_Controller_Script.ChillingoSDK_H.activateCrystal();

			Destroy(gameObject);
		}
	}

	public Vector2 WhatSize (Transform target) 
	{
		// Size in pixels grows with screen height and shrinks with field of view and distance:
		// height 768, field of view 60 and distance 10 give 768/60/10*600 = 768, so a scale of 0.2
		// becomes about 154 pixels before the 1.5 factor.
		var SizeCoefficient = Screen.height / Cam_cam.fieldOfView / (Cam_cam.transform.position - target.position).magnitude * 600;
		var TargetSize = new Vector2();
		TargetSize.y = target.lossyScale.y * SizeCoefficient;
		TargetSize.x = target.lossyScale.x * SizeCoefficient;

		return TargetSize;
	}


	
	public void play_tap_sound(){
		if(Game_Controller_Script.SoundEnabled)
			Button_Tap_Sound_AS.Play();
	}
}
