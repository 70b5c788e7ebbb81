using UnityEngine;

/// <summary>
/// On "Ball". While a run plays it keeps Current_Visual_Mileage on the ball's distance, shows the
/// score and the dreams on the HUD and the mileage notice of endless runs. The pause and results
/// menus get the same numbers through SetPM_Numbers and SetDM_Numbers; once it opens, the results
/// menu shows the level's saved score (Update_DM_Numbers).
/// </summary>
[System.Serializable]
public class Score_and_Shaska_Displayer : MonoBehaviour 
{

// This run's whole distance in whole units, read by the achievements and the lifetime totals.
public static int Current_Visual_Mileage=0;
// Set to 500, 1000, ... by Controller_Script as an endless run passes them; cleared once shown.
public static int Mileage_Notif_Flag=0;

private TextMesh HUD_Score_TM;
private TextMesh HUD_Currency_TM;
private Transform Mileage_Notif_T;
private TextMesh Mileage_Notif_TM;
private float Mileage_Notif_Y;
private float Mileage_Notif_Time;
private bool Mileage_Notif_Showing=false;
private TextMesh PM_Currency_TM;
private TextMesh PM_Mileage_TM;
private TextMesh PM_Score_TM;
private TextMesh DM_Currency_TM;
private TextMesh DM_Mileage_TM;
private TextMesh DM_Score_TM;
private TextMesh DM_Multiplier_TM;
// Bonus of the checkpoint splashes already over, and the running total of the current one.
private int Bonus_Score=0;
private int Splash_Bonus=0;

public virtual void Start ()
{
 HUD_Score_TM=GameObject.Find ("HUD_Main_Group/HUD_Group/HUD_Score_Group/HUD_Score_Text").GetComponent(typeof(TextMesh)) as TextMesh;
 HUD_Currency_TM=GameObject.Find ("HUD_Main_Group/HUD_Group/HUD_Currency_Group/HUD_Currency_Text").GetComponent(typeof(TextMesh)) as TextMesh;
 
 Mileage_Notif_T=GameObject.Find ("HUD_Main_Group/HUD_Group/HUD_Mileage_Notif_Group").transform;
 Mileage_Notif_TM=Mileage_Notif_T.Find ("HUD_Mileage_Notif_Text").GetComponent(typeof(TextMesh)) as TextMesh;
 Mileage_Notif_Y=Mileage_Notif_T.localPosition.y;
 // The notice waits off screen at y 10000 until a mileage mark is passed.
 Mileage_Notif_T.localPosition=new Vector3(Mileage_Notif_T.localPosition.x,10000,Mileage_Notif_T.localPosition.z);
 // The flag is static and outlives the previous run.
 Mileage_Notif_Flag=0;
 
 Transform PM_Elements_T=GameObject.Find ("HUD_Main_Group/PauseMenu/PM_Elements").transform;
 PM_Currency_TM=PM_Elements_T.Find ("PM_Currency_Group/PM_Currency_Text").GetComponent(typeof(TextMesh)) as TextMesh;
 PM_Mileage_TM=PM_Elements_T.Find ("PM_Mileage_Group/PM_Mileage_Text").GetComponent(typeof(TextMesh)) as TextMesh;
 PM_Score_TM=PM_Elements_T.Find ("PM_Score_Group/PM_Score_Text").GetComponent(typeof(TextMesh)) as TextMesh;
 
 Transform DM_Elements_T=GameObject.Find ("HUD_Main_Group/DeathMenu/DM_Elements").transform;
 DM_Currency_TM=DM_Elements_T.Find ("DM_Currency_Group/DM_Currency_Text").GetComponent(typeof(TextMesh)) as TextMesh;
 DM_Mileage_TM=DM_Elements_T.Find ("DM_Mileage_Group/DM_Mileage_Text").GetComponent(typeof(TextMesh)) as TextMesh;
 DM_Score_TM=DM_Elements_T.Find ("DM_Score_Group/DM_Score_Text").GetComponent(typeof(TextMesh)) as TextMesh;
 DM_Multiplier_TM=DM_Elements_T.Find ("DM_Multiplier_Group/DM_Multiplier_Text").GetComponent(typeof(TextMesh)) as TextMesh;
}

public virtual void Update ()
{
 // Only a run in play moves the numbers, so the reset at the end of a run stays.
 if(InGame_Script.GamePaused==true) return;
 
 Current_Visual_Mileage=(int)Controller_Script.Current_Mileage;
 HUD_Score_TM.text=""+GetScore();
 HUD_Currency_TM.text=""+Powerups_Main_Script.Currency_Units;
 
 if(Mileage_Notif_Flag>0)
 {
  Mileage_Notif_TM.text=""+Mileage_Notif_Flag+"m";
  Mileage_Notif_T.localPosition=new Vector3(Mileage_Notif_T.localPosition.x,Mileage_Notif_Y,Mileage_Notif_T.localPosition.z);
  Mileage_Notif_Time=Time.time;
  Mileage_Notif_Showing=true;
  Mileage_Notif_Flag=0;
 }
 else if(Mileage_Notif_Showing==true && Time.time-Mileage_Notif_Time>2)
 {
  // The notice stays 2 seconds.
  Mileage_Notif_T.localPosition=new Vector3(Mileage_Notif_T.localPosition.x,10000,Mileage_Notif_T.localPosition.z);
  Mileage_Notif_Showing=false;
 }
}

// The running score: mileage plus 10 per dream, with the checkpoint bonus added.
private int GetScore ()
{
 return Current_Visual_Mileage+Powerups_Main_Script.Currency_Units*10+Bonus_Score+Splash_Bonus;
}

public virtual void AddBonus (int Bonus)
{
 // Each frame of a checkpoint splash passes that splash's running total, which starts again
 // from 0 at the next splash: a total that went down means the last splash is over.
 if(Bonus<Splash_Bonus) Bonus_Score+=Splash_Bonus;
 Splash_Bonus=Bonus;
}

public virtual void SetPM_Numbers ()
{
 PM_Currency_TM.text=""+Powerups_Main_Script.Currency_Units;
 PM_Mileage_TM.text=""+Current_Visual_Mileage;
 PM_Score_TM.text=""+GetScore();
}

public virtual void SetDM_Numbers ()
{
 DM_Currency_TM.text=""+Powerups_Main_Script.Currency_Units;
 DM_Mileage_TM.text=""+Current_Visual_Mileage;
 DM_Score_TM.text=""+GetScore();
 // The multiplier as the results menu counts it up: objectives completed, plus one.
 DM_Multiplier_TM.text=""+(Game_Controller_Script.NumObjectiveCompleted+1);
}

// Called once as the results menu opens, after Ach_Script.LevelFinished has computed the level
// score: the numbers are written again as they stand then, the score as it is saved (mileage plus
// 10 per dream collected, times the multiplier). The menu passes 0, which selects nothing here.
public virtual void Update_DM_Numbers (int Index)
{
 SetDM_Numbers();
 DM_Score_TM.text=""+InGame_Script.Level_Score;
}

}
