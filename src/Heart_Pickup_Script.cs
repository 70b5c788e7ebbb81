/*
 * Runs one heart pickup. It stays free until the ball centre comes within 15 units, then flies
 * into the ball and shrinks over 0.2 s before deactivating. Start caches the ball and hides the
 * object, and Init restores its state and scale for reuse. Collection reports powerup 4,
 * increments the hearts count and signals the hearts display to change.
 */
using UnityEngine;

[System.Serializable]
public class Heart_Pickup_Script : MonoBehaviour 
{

private Transform Ball_Center_T;
private int PU_State=0;//0 free 1 collected
private float StartTime;
private Powerups_Main_Script Powerups_Main_Script_H;
private Vector3 StartScale;
private bool DestroyWhenFar_Flag=false;
public GameObject Current_Hearts_Group;

public virtual void Init ()
{
 PU_State=0;
 DestroyWhenFar_Flag=false;
 transform.localScale=StartScale;
}

public virtual void Start ()
{
 Ball_Center_T=GameObject.Find ("Ball_Center").transform;
 Powerups_Main_Script_H=GameObject.Find ("Ball").GetComponent <Powerups_Main_Script>() as Powerups_Main_Script;
 StartScale=transform.localScale;
 
 gameObject.SetActiveRecursively(false);
}


 public virtual void Update()
{
    if(InGame_Script.GamePaused==true) return;
    
    if(PU_State==1)
    { 
     transform.position=Vector3.Lerp(transform.position,Ball_Center_T.position,(Time.time-StartTime)/0.2f);
     transform.localScale=Vector3.Lerp(transform.localScale,new Vector3(0.1F,0.1f,0.1f),(Time.time-StartTime)/0.2f);
     if(Time.time-StartTime>0.2F) gameObject.SetActiveRecursively(false);
    }
    else
    {
     Vector3 Offset=transform.position-Ball_Center_T.position;
     // Within 200 units one hearts group is spawned; once that has happened, drifting beyond 300
     // units flags the group for removal and hides this pickup.
     if(DestroyWhenFar_Flag==true && Offset.sqrMagnitude>300F*300F) 
     {
      Current_Hearts_Script.DestroyIt=true;
      
      gameObject.SetActiveRecursively(false);
     }
     if(Offset.sqrMagnitude<200F*200F)
     {
      if(DestroyWhenFar_Flag==false) Object.Instantiate(Current_Hearts_Group);
      DestroyWhenFar_Flag=true;
     }
     
     float RadiusFactor=15F;
     if(Offset.sqrMagnitude<RadiusFactor*RadiusFactor)
     {
      PU_State=1;
      StartTime=Time.time;
      Powerups_Main_Script_H.PU_Collected(4);
      
       Game_Controller_Script.HeartsUpdate++;
       Current_Hearts_Script.ChangeIt=true;
     }
    }
    
}

}
