/*
 * Shows a stats panel made of scene objects and handles its input with IMGUI buttons drawn over
 * those objects' projected screen rectangles. Start chooses its collaborators by whether an object
 * named "Ball" exists: in game it uses the HUD camera, InGame_Script and the sound manager,
 * otherwise the main camera, Menu_UI_Script and an AudioSource on Menu_UI_GO. STM_Init writes the
 * text meshes once from static Game_Controller_Script values. A press on the scroller in OnGUI
 * arms a drag that Update turns into eased vertical movement of the stats group, whose resting
 * target is clamped to 0..3.
 */
using System;
using UnityEngine;

[System.Serializable]
public class Stats_Menu_Script : MonoBehaviour

{
	/// <summary>
	/// Image passed as content to all three overlay buttons.
	/// </summary>
	public Texture2D Transparent_Tex;
	GUIStyle ButtonsGUIStyle;
	public GUIStyleState ButtonsGUIStyleState;
	GUIStyle ButtonsGUIStyle2;
	GUIStyleState ButtonsGUIStyleState2;
	Game_Controller_Script Game_Controller_Script_H;
	Menu_UI_Script Menu_UI_Script_H;
	InGame_Script InGame_Script_H;
	/// <summary>
	/// Drag state: 0 idle, 1 armed by the scroller button in OnGUI, 2 dragging in Update; any frame
	/// without the mouse held returns it to 0.
	/// </summary>
	int STM_Scroller_Flag;
	float Scroll_St_MOOG_M_Pos;
	float Scroll_St_MOOG;
	/// <summary>
	/// Target local y of the stats group; Update eases toward it, and the back button resets it to
	/// 0.
	/// </summary>
	float Wanted_MOOG;
	float Scroll_Prev_MOOG;
	float MOOG_Scroll_Curr_Velocity;
	bool MM_STM_Flag;
	Transform STM_Back_B_T;
	Transform STM_Scroller_T;
	Transform STM_SG_T;
	Transform STM_GC_T;
	Camera Cam_cam;
	/// <summary>
	/// Divides both easing rates, so larger values slow the scrolling; stays 1 outside the game.
	/// </summary>
	float STM_MenuSpeedFactor = 1.0f;
	SoundManager_Script SM_Script_H;
	AudioSource Button_Tap_Sound_AS;

	public virtual void Start()
	{
		ButtonsGUIStyle = new GUIStyle();
		ButtonsGUIStyle.active = ButtonsGUIStyleState;
		ButtonsGUIStyle2 = new GUIStyle();
		Game_Controller_Script_H = GameObject.Find("Controller").GetComponent(typeof(Game_Controller_Script)) as Game_Controller_Script;
		// Only one branch's references are filled, so later code that tests "Ball" again must get
		// the same answer as here.
		if (GameObject.Find("Ball"))
		{
			InGame_Script_H = GameObject.Find("Ball").GetComponent(typeof(InGame_Script)) as InGame_Script;
			Cam_cam = GameObject.Find("HUD_Camera").camera;
			STM_MenuSpeedFactor = InGame_Script.MenuSpeedFactor;
			SM_Script_H = GameObject.Find("Sound_Manager").GetComponent(typeof(SoundManager_Script)) as SoundManager_Script;
		}
		else
		{
			Menu_UI_Script_H = GameObject.Find("Menu_UI_GO").GetComponent(typeof(Menu_UI_Script)) as Menu_UI_Script;
			Cam_cam = Camera.main;
			Button_Tap_Sound_AS = GameObject.Find("Menu_UI_GO").GetComponent(typeof(AudioSource)) as AudioSource;
		}
		STM_Back_B_T = transform.Find("STM_Back_Button");
		STM_GC_T = transform.Find("STM_GC");
		STM_Scroller_T = transform.Find("STM_Scroller");
		STM_SG_T = transform.Find("STM_Stats_Group");
		// Start runs once per component, so the texts show the values read at first activation.
		STM_Init();
	}

	public virtual void Update()
	{
		STM_Update();
	}

	public virtual void OnGUI()
	{
		STM_GUI();
	}

	public virtual void STM_GUI()
	{
		Vector3 GC_W2S;
		Vector2 GC_Size;
		Vector2 Back_Size;
		Vector3 Back_W2S;
		Vector2 Scroller_Size;
		Vector3 Scroller_W2S;
		Vector3 Group_Pos;
		GC_Size = WhatSize(STM_GC_T);
		GC_W2S = Cam_cam.WorldToScreenPoint(STM_GC_T.position);
		// WorldToScreenPoint measures y from the bottom, GUI rectangles from the top.
		GC_W2S.y = Screen.height - GC_W2S.y;
		if (GUI.Button(new Rect(GC_W2S.x - GC_Size.x * 0.5f, GC_W2S.y - GC_Size.y * 0.5f, GC_Size.x, GC_Size.y), Transparent_Tex, ButtonsGUIStyle))
		{
			play_tap_sound();
			MonoBehaviour.print("GameCenter");
		}
		// The back button's hit area is 1.5 times its projected size in each direction.
		Back_Size = (WhatSize(STM_Back_B_T) * 1.5f);
		Back_W2S = Cam_cam.WorldToScreenPoint(STM_Back_B_T.position);
		Back_W2S.y = Screen.height - Back_W2S.y;
		if (GUI.Button(new Rect(Back_W2S.x - Back_Size.x * 0.5f, Back_W2S.y - Back_Size.y * 0.5f, Back_Size.x, Back_Size.y), Transparent_Tex, ButtonsGUIStyle))
		{
			play_tap_sound();
			if (GameObject.Find("Ball"))
			{
				InGame_Script_H.STM_Flag = false;
			}
			else
			{
				Menu_UI_Script_H.MM_STM_Flag = false;
			}
			// Deactivating stops Update and OnGUI; the target and group y are zeroed so the panel
			// reopens unscrolled.
			gameObject.SetActiveRecursively(false);
			Wanted_MOOG = 0;
			Group_Pos = STM_SG_T.localPosition;
			Group_Pos.y = 0;
			STM_SG_T.localPosition = Group_Pos;
		}
		Scroller_Size = WhatSize(STM_Scroller_T);
		Scroller_W2S = Cam_cam.WorldToScreenPoint(STM_Scroller_T.position);
		Scroller_W2S.y = Screen.height - Scroller_W2S.y;
		// RepeatButton reports true on every frame it is held, so only the 0 to 1 step is taken
		// and an ongoing drag is left alone.
		if (GUI.RepeatButton(new Rect(Scroller_W2S.x - Scroller_Size.x * 0.5f, Scroller_W2S.y - Scroller_Size.y * 0.5f, Scroller_Size.x, Scroller_Size.y), Transparent_Tex, ButtonsGUIStyle2))
		{
			if (STM_Scroller_Flag == 0)
			{
				STM_Scroller_Flag = 1;
			}
		}
	}

	public virtual void play_tap_sound()
	{
		// In game the tap goes through the sound manager; in the menu the AudioSource found in
		// Start plays it directly.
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

	void STM_Update()
	{
		Vector3 Mouse_Pos;
		float Current_M_Pos;
		float New_Y;
		Vector3 Group_Pos;
		if (Input.GetMouseButton(0))
		{
			// First held frame after arming records the mouse y and group y that later frames
			// measure from.
			if (STM_Scroller_Flag == 1)
			{
				STM_Scroller_Flag = 2;
				Mouse_Pos = Input.mousePosition;
				Scroll_St_MOOG_M_Pos = Mouse_Pos.y;
				Scroll_St_MOOG = STM_SG_T.localPosition.y;
			}
			else if (STM_Scroller_Flag == 2)
			{
				Mouse_Pos = Input.mousePosition;
				Current_M_Pos = Mouse_Pos.y;
				// Mouse y grows upward; with Screen.height 800, a start at 400 and a current 560,
				// (400 - 560) * 5 / 800 = -1, so the target is the start y plus 1.
				Wanted_MOOG = (Scroll_St_MOOG - (Scroll_St_MOOG_M_Pos - Current_M_Pos) * 5 / Screen.height);
				New_Y = Mathf.Lerp(STM_SG_T.localPosition.y, Wanted_MOOG, Time.deltaTime * 15 / STM_MenuSpeedFactor);
				Group_Pos = STM_SG_T.localPosition;
				Group_Pos.y = New_Y;
				STM_SG_T.localPosition = Group_Pos;
				// Frame-to-frame change of the raw target, multiplied by 25 and added as a fling;
				// the result is clamped but recomputed from the mouse on the next held frame.
				MOOG_Scroll_Curr_Velocity = (Wanted_MOOG - Scroll_Prev_MOOG);
				Scroll_Prev_MOOG = Wanted_MOOG;
				Wanted_MOOG += MOOG_Scroll_Curr_Velocity * 25;
				Wanted_MOOG = Mathf.Clamp(Wanted_MOOG, 0f, 3f);
			}
		}
		else
		{
			// Released: eases at a fifth of the drag rate, e.g. 0.05 of the gap per frame at 60
			// fps with factor 1, against 0.25 while dragging.
			New_Y = Mathf.Lerp(STM_SG_T.localPosition.y, Wanted_MOOG, Time.deltaTime * 3 / STM_MenuSpeedFactor);
			Group_Pos = STM_SG_T.localPosition;
			Group_Pos.y = New_Y;
			STM_SG_T.localPosition = Group_Pos;
			STM_Scroller_Flag = 0;
		}
	}

	public virtual void STM_Init()
	{
		Transform STM_CC_DMG;
		Vector3 STM_CC_DMG_Pos;
		(transform.Find("STM_Stats_Group/STM_CC_DMG/D_Text").GetComponent(typeof(TextMesh)) as TextMesh).text = ("" + Game_Controller_Script.Current_Currency);
		STM_CC_DMG = transform.Find("STM_Stats_Group/STM_CC_DMG");
		STM_CC_DMG_Pos = STM_CC_DMG.localPosition;
		// Shifts the currency text left 0.21 per extra digit: 1234 has 4 digits, giving 0.2 - 0.63
		// = -0.43.
		STM_CC_DMG_Pos.x = (0.2f + (("" + Game_Controller_Script.Current_Currency).Length - 1) * -0.21f);
		STM_CC_DMG.localPosition = STM_CC_DMG_Pos;
		(transform.Find("STM_Stats_Group/STM_M_DMG/D_Text").GetComponent(typeof(TextMesh)) as TextMesh).text = ("" + (Game_Controller_Script.NumObjectiveCompleted + 1));
		(transform.Find("STM_Stats_Group/STM_HS_DMG/D_Text").GetComponent(typeof(TextMesh)) as TextMesh).text = ("" + Game_Controller_Script.Highest_Score);
		(transform.Find("STM_Stats_Group/STM_HM_DMG/D_Text").GetComponent(typeof(TextMesh)) as TextMesh).text = ("" + Game_Controller_Script.Highest_Mileage);
		(transform.Find("STM_Stats_Group/STM_HC_DMG/D_Text").GetComponent(typeof(TextMesh)) as TextMesh).text = ("" + Game_Controller_Script.Highest_Currency);
		(transform.Find("STM_Stats_Group/STM_TG_DMG/D_Text").GetComponent(typeof(TextMesh)) as TextMesh).text = ("" + Game_Controller_Script.Total_Games);
		(transform.Find("STM_Stats_Group/STM_TM_DMG/D_Text").GetComponent(typeof(TextMesh)) as TextMesh).text = ("" + Game_Controller_Script.Total_Mileage);
		(transform.Find("STM_Stats_Group/STM_TC_DMG/D_Text").GetComponent(typeof(TextMesh)) as TextMesh).text = ("" + Game_Controller_Script.Total_Currency);
		(transform.Find("STM_Stats_Group/STM_TS_DMG/D_Text").GetComponent(typeof(TextMesh)) as TextMesh).text = ("" + Game_Controller_Script.Total_Score);
	}

	public virtual Vector2 WhatSize(Transform target)
	{
		float Distance_Factor;
		Vector2 objectsize;
		// Approximate pixels per unit of scale: height 768, field of view 60 and distance 10 give
		// 768 / 60 / 10 * 600 = 768, so a scale of 0.5 becomes 384 pixels.
		Distance_Factor = (Screen.height / Cam_cam.fieldOfView / (Cam_cam.transform.position - target.position).magnitude * 600);
		objectsize = default(Vector2);
		objectsize.y = target.lossyScale.y * Distance_Factor;
		objectsize.x = target.lossyScale.x * Distance_Factor;
		return objectsize;
	}

}
