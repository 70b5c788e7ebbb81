using UnityEngine;

/// <summary>
/// On "HUD_Main_Group/Tut_Group/Tut_Skip_Button". A click on the button, hit through the HUD
/// camera as the in-game buttons are, asks Tut_Script for the skip prompt (stage 200). Tut_Script
/// disables this component and parks the button when the skip is no longer offered.
/// </summary>
[System.Serializable]
public class Tut_Skip_Button : MonoBehaviour 
{

private Camera HUD_Cam;
private bool Pressed=false;

public virtual void Start ()
{
 HUD_Cam=GameObject.Find ("HUD_Camera").camera;
}

public virtual void Update ()
{
 if(InGame_Script.GamePaused==true) return;
 
 // The hit area is a square one sixth of the screen width around the button, as Controller_Script
 // sizes the HUD buttons.
 Vector3 ScreenPos=HUD_Cam.WorldToScreenPoint(transform.position);
 float Size=Screen.width/6;
 Rect ButtonRect=new Rect(ScreenPos.x-Size*0.5f,ScreenPos.y-Size*0.5f,Size,Size);
 
 if(Input.GetMouseButtonDown(0))
 {
  Pressed=ButtonRect.Contains(Input.mousePosition);
 }
 else if(!Input.GetMouseButton(0))
 {
  // A click that started and ended on the button counts on release, as for the menu buttons,
  // so the press does not also answer the skip prompt, which waits for the next press.
  if(Pressed==true && ButtonRect.Contains(Input.mousePosition)) Tut_Script.Tut_Stage=200;
  Pressed=false;
 }
}

}
