/*
 * Keeps the player's energy in the static CurrentEnergy, drains it over time outside story mode
 * and draws it on the HUD health bar, with a heartbeat pulse when energy is low. Start resets the
 * statics, caches the HUD transforms and picks the drain rate from orb level slot 6. Update
 * drains, redraws and clamps to 0..100. The first time energy reaches zero with one life, it
 * reports a mission failure type in story mode and logs an analytics death event. In story mode
 * Update does not redraw or drain, but it forces energy to zero when mission time runs out.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class Energy_Main_Script : MonoBehaviour 
{
public static float CurrentEnergy=50.0f;
private Transform HB_Middle_G_T;
private Transform HB_H_Glow_G_T;
public static int Lives=1;
private Transform HB_H_Glow_T;
private bool OnceOnDeath=true;
private Missions_Script Missions_Script_H;
public static float DifficultyFactor;
private Vector3 HB_H_Glow_T_Scale;
 private float Energy_To_Deplete=8F;

public virtual void Start ()
{
    CurrentEnergy=100;
    Lives=1;
    DifficultyFactor=0;    
  
    HB_Middle_G_T=GameObject.Find ("HUD_Group/Healthbar/healthbar_middlegroup").transform;
    HB_H_Glow_G_T=GameObject.Find ("HUD_Group/Healthbar/healthbar_headmaingroup/healthbar_headglowgroup").transform;
    HB_H_Glow_T=GameObject.Find ("HUD_Group/Healthbar/healthbar_headmaingroup/healthbar_headglowgroup/healthbar_HeadGLOW").transform;
    HB_H_Glow_T_Scale=HB_H_Glow_T.localScale;
    
    // Orb levels 1 to 5 lower the drain in steps of 0.3 per second, from 7.7 to 6.5. Any other
    // level gets 7.7.
    if(InGame_Script.CurrentOrbLevels[6]==1)                   Energy_To_Deplete=7.7F;
     else if(InGame_Script.CurrentOrbLevels[6]==2) Energy_To_Deplete=7.4F;
     else if(InGame_Script.CurrentOrbLevels[6]==3) Energy_To_Deplete=7.1F;
     else if(InGame_Script.CurrentOrbLevels[6]==4) Energy_To_Deplete=6.8F;
     else if(InGame_Script.CurrentOrbLevels[6]==5) Energy_To_Deplete=6.5F;
    else Energy_To_Deplete=7.7F;
    
    ConvertEnergytoDisplay();
    
    if(InGame_Script.Story_Mode==true) Missions_Script_H=GameObject.Find ("Ball").GetComponent <Missions_Script>() as Missions_Script;
}

 public virtual void Update()
{
    if(InGame_Script.GamePaused==true) return;
    
   if(InGame_Script.Story_Mode==false)
    {
     ConvertEnergytoDisplay(); 
     
		if(!InGame_Script.GodMode) 
		{
		 // Normal play drains at the orb rate minus DifficultyFactor per second. The tutorial and
		 // pit falling drain a fixed 4.5 per second, and god mode skips draining.
		 if(InGame_Script.Tut_Mode==false && !InGame_Script.PitFallingStart)
          CurrentEnergy-=Time.deltaTime*(Energy_To_Deplete-DifficultyFactor);
         else
          CurrentEnergy-=Time.deltaTime*4.5F;
		}
    }
    
    CurrentEnergy=Mathf.Clamp (CurrentEnergy,0,100);
    
    // OnceOnDeath makes the failure report and event fire only once per run. Story mode reports
    // failure type 3 for a pit fall and 2 otherwise.
    if(CurrentEnergy<=0 && InGame_Script.Tut_Mode==false && Lives==1 && OnceOnDeath==true)
    {
     if(InGame_Script.Story_Mode==true) 
        if(InGame_Script.PitFallingStart)  Missions_Script_H.SetMissionFailedTypeFromOutside(3);
        else Missions_Script_H.SetMissionFailedTypeFromOutside(2);
     OnceOnDeath=false;


                Dictionary<string, string> parameters = new Dictionary<string, string>();
                if (InGame_Script.PitFallingStart)
                {
                    parameters["Death"] = "Death by pit";
                    FlurryBinding.logEventWithParameters("Death", parameters, false);
                    print(parameters["Death"]);
                }
                else if (InGame_Script.DeathByCollision)
                {
                    parameters["Death"] = "Death By Collision";
                    FlurryBinding.logEventWithParameters("Death", parameters, false);
                }
                else
                {
                    parameters["Death"] = "Death by Energy Depletion ";
                    FlurryBinding.logEventWithParameters("Death", parameters, false);
                }
    
    }
      
    // This check repeats every frame while mission time is at or below zero, reporting failure
    // type 1 each time.
    if(InGame_Script.Story_Mode==true && Missions_Script.CurrentMissionTime<=0)
    {
     CurrentEnergy=0;
     Missions_Script_H.SetMissionFailedTypeFromOutside(1);
    }
    
}



public virtual void ConvertEnergytoDisplay()
{
 float E_Scale=Mathf.Clamp(CurrentEnergy/100.0F,0,1);
 HB_Middle_G_T.localScale=new Vector3(E_Scale,HB_Middle_G_T.localScale.y,HB_Middle_G_T.localScale.z);

 // Slides the glowing head from -36.5 at 0 energy to 0 at full energy; for example, 50 energy
 // gives -18.25.
 float E_Pos=Mathf.Clamp(0.365f*(CurrentEnergy-100),-36.5F,0);
 HB_H_Glow_G_T.localPosition=new Vector3(E_Pos,HB_H_Glow_G_T.localPosition.y,HB_H_Glow_G_T.localPosition.z);

 if(CurrentEnergy<=40 && Controller_Script.play_coins==false)
 {
  float Energy_Fraction=40-CurrentEnergy;
  
  // The pulse grows as energy falls: at 0 energy the scale swings between 0.8 and 1.8, and at 40
  // it stays at 0.8. The x value is then copied to y so the heart scales evenly.
  float heart_scale=(Energy_Fraction*0.025F)*Mathf.Abs(Mathf.Sin(Time.time*10))+0.8f;
  HB_H_Glow_T.localScale=new Vector3(heart_scale,HB_H_Glow_T.localScale.y,HB_H_Glow_T.localScale.z);
  heart_scale=HB_H_Glow_T.localScale.x;
  HB_H_Glow_T.localScale=new Vector3(HB_H_Glow_T.localScale.x,heart_scale,HB_H_Glow_T.localScale.z);
 }
 else   HB_H_Glow_T.localScale=HB_H_Glow_T_Scale;
 
}


}
