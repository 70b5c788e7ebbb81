using UnityEngine;

/// <summary>
/// The shop promotion over the results menu (InGame_Script.DisplayShopPromoMenu), parked at local
/// y 1000 in the results camera group and slid down into view. Its shop button opens the in-game
/// shop, its close button returns to the results menu; both clear SPM_Flag.
/// </summary>
[System.Serializable]
public class ShopPromoMenu_Script : MonoBehaviour 
{
	public Texture2D Transparent_Tex;
	private GUIStyle ButtonsGUIStyle;
	public GUIStyleState ButtonsGUIStyleState;
	
	private InGame_Script InGame_Script_H;
	// 0 is the shop button, 1 the close button.
	private Transform[] SPM_Buttons_T;
	
	private Camera Cam_cam;
	private SoundManager_Script SM_Script_H;

	void Start () 
	{	
		ButtonsGUIStyle = new GUIStyle();
		ButtonsGUIStyle.active = ButtonsGUIStyleState;
		
		InGame_Script_H = GameObject.Find("Ball").GetComponent(typeof(InGame_Script)) as InGame_Script;
		Cam_cam = GameObject.Find("HUD_Camera").camera;
		SM_Script_H = GameObject.Find("Sound_Manager").GetComponent(typeof(SoundManager_Script)) as SoundManager_Script;
		
		SPM_Buttons_T = new Transform[2];
		SPM_Buttons_T[0] = transform.Find("SPM_Shop_Button");
		SPM_Buttons_T[1] = transform.Find("SPM_Close_Button");
	}
	
	void Update ()
	{
		// The results menu runs at MenuSpeedFactor, so its time steps are scaled back up.
		Vector3 pos = transform.localPosition;
		pos.y = Mathf.Lerp(pos.y, 0, Time.deltaTime * 5 / InGame_Script.MenuSpeedFactor);
		transform.localPosition = pos;
	}
	
	void OnGUI () {SPM_GUI();}
	
	public void SPM_GUI () 
	{
		//Shop
		Vector3 Button_V3;
		Vector2 Button_V2;
		
		Button_V2 = WhatSize(SPM_Buttons_T[0]) * 1.5f;
		Button_V3 = Cam_cam.WorldToScreenPoint(SPM_Buttons_T[0].position);
		Button_V3.y = Screen.height - Button_V3.y;
		
		if(GUI.Button(new Rect(Button_V3.x - Button_V2.x * 0.5f, Button_V3.y - Button_V2.y * 0.5f, Button_V2.x, Button_V2.y), Transparent_Tex, ButtonsGUIStyle)) 
		{
			play_tap_sound();
			InGame_Script_H.SPM_Flag = false;
			// The shop would stay frozen at the results menu's time scale.
			Time.timeScale = 1;
			InGame_Script_H.DisplayShopMenu();
			Destroy(gameObject);
		}
		
		//Close
		Button_V2 = WhatSize(SPM_Buttons_T[1]) * 1.5f;
		Button_V3 = Cam_cam.WorldToScreenPoint(SPM_Buttons_T[1].position);
		Button_V3.y = Screen.height - Button_V3.y;
		
		if(GUI.Button(new Rect(Button_V3.x - Button_V2.x * 0.5f, Button_V3.y - Button_V2.y * 0.5f, Button_V2.x, Button_V2.y), Transparent_Tex, ButtonsGUIStyle)) 
		{
			play_tap_sound();
			InGame_Script_H.SPM_Flag = false;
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
	
	public void play_tap_sound(){
		if(Game_Controller_Script.SoundEnabled)
			SM_Script_H.PlaySound(Sounds_List.Tap);
	}
}
