using UnityEngine;

[System.Serializable]
public class Powerup_Script : MonoBehaviour 
{

public PU_Type_Enum PU_Type;

private Transform Ball_Center_T;
private int PU_State=0;//0 free 1 collected
private float StartTime;
private Powerups_Main_Script Powerups_Main_Script_H;
private Vector3 StartScale;

public virtual void Init ()
{
 PU_State=0;
 transform.localScale=StartScale;
}

public virtual void Start ()
{
 Ball_Center_T=GameObject.Find ("Ball_Center").transform;
 Powerups_Main_Script_H=GameObject.Find ("Ball").GetComponent(typeof(Powerups_Main_Script)) as Powerups_Main_Script;
 StartScale=transform.localScale;
 
 // Pickups start hidden and are shown and reset through Init.
 gameObject.SetActiveRecursively(false);
}


public virtual void Update()
{
    if(InGame_Script.GamePaused==true) return;
    
    if(PU_State==1)
    { 
     // Once collected, the pickup is pulled into the ball and shrunk over 0.2 seconds before it is
     // hidden.
     transform.position=Vector3.Lerp(transform.position,Ball_Center_T.position,(Time.time-StartTime)/0.2f);
     transform.localScale=Vector3.Lerp(transform.localScale,new Vector3(0.1F,0.1f,0.1f),(Time.time-StartTime)/0.2f);
     if(Time.time-StartTime>0.2F) gameObject.SetActiveRecursively(false);
    }
    else
    {
     Vector3 Offset=transform.position-Ball_Center_T.position;
     
     // Orbs are collected within 15 units, as the heart is; coins within the radius that
     // Magnetism widens.
     float RadiusFactor=15F;
     if(PU_Type==PU_Type_Enum.Currency) RadiusFactor=Powerups_Main_Script_H.Currency_Radius;
     
     // The state change stops it from counting twice.
     if(Offset.sqrMagnitude<RadiusFactor*RadiusFactor)
     {
      PU_State=1;
      StartTime=Time.time;
      Powerups_Main_Script_H.PU_Collected((int)PU_Type);
     }
    }
    
}

}
