using UnityEngine;

[System.Serializable]
public class Powerups_Main_Script : MonoBehaviour 
{

public static int Currency_Units=0;
public static float Destroy_Radius=0;
public static int Destroy_What=0;

// While the destroyer is on, every obstacle less than 250 units ahead is smashed (discs show from
// 250 units), and tier 3 reaches discs, walls, boulders and gates alike.
private float Destroyer_Radius=250F;
private int Destroyer_What=3;

// A power-up orb lasts 5 s plus 2 s per upgrade level: 7 s at level 1, 15 s at level 5. The warning
// sound plays when 2 s are left.
private float PU_Base_Time=5F;
private float PU_Time_Per_Level=2F;
private float PU_Warning_Time=2F;

// Coins are collected within 15 units of Ball_Center, as the other pickups are; Magnetism widens
// that to 50 units, which takes in the coins of the neighbouring lanes (15 apart) too.
private float Normal_Currency_Radius=15F;
private float Magnetism_Currency_Radius=50F;

// Read by the coins (Powerup_Script).
[System.NonSerialized]
public float Currency_Radius;

// Seconds left for each power-up, indexed by PU_Type_Enum (Destroyer, Magnetism, God); 0 when off.
private float[] PU_Time_Left=new float[3];
private bool[] PU_Warned=new bool[3];

private Controller_Script Controller_Script_H;
private SoundManager_Script SM_Script_H;
private Ach_Script Ach_Script_H;

public virtual void Start ()
{
 Controller_Script_H=GameObject.Find ("Ball").GetComponent(typeof(Controller_Script)) as Controller_Script;
 SM_Script_H=GameObject.Find ("Sound_Manager").GetComponent(typeof(SoundManager_Script)) as SoundManager_Script;
 if(InGame_Script.LoadedFromMenu) Ach_Script_H=GameObject.Find ("Controller").GetComponent(typeof(Ach_Script)) as Ach_Script;
 
 Currency_Radius=Normal_Currency_Radius;
 
 // The smash fields are static, so a blast or orb cut short by the end of the last run is cleared.
 Destroy_Radius=0;
 Destroy_What=0;
}

public virtual void Update()
{
    if(InGame_Script.GamePaused==true) return;
    
    bool SomeRunning=false;
    
    for(int i=0;i<3;i++)
    {
     if(PU_Time_Left[i]<=0) continue;
     
     PU_Time_Left[i]-=Time.deltaTime;
     
     if(PU_Time_Left[i]<=0)
     {
      PU_Time_Left[i]=0;
      Set_PU(i,false);
     }
     else
     {
      SomeRunning=true;
      if(PU_Time_Left[i]<PU_Warning_Time && PU_Warned[i]==false)
      {
       PU_Warned[i]=true;
       SM_Script_H.PlaySound(Sounds_List.PowerupsWarning);
      }
     }
    }
    
    // The generator makes no new orb while one runs; the loop sound lasts as long.
    if(Elements_Generator_Script.SomeOrbActivated==true && SomeRunning==false)
    {
     Elements_Generator_Script.SomeOrbActivated=false;
     SM_Script_H.StopSound(Sounds_List.PowerupLoop);
    }
}

public virtual void Activate_Destroyer (bool Enable)
{
 // The end of the boost blast does not switch off a running Destroyer orb.
 if(Enable==true || PU_Time_Left[(int)PU_Type_Enum.Destroyer]>0)
 {
  Destroy_Radius=Destroyer_Radius;
  Destroy_What=Destroyer_What;
 }
 else
 {
  Destroy_Radius=0;
  Destroy_What=0;
 }
}

public virtual void Activate_God_Mode (bool Enable)
{
 // The end of a hit's or a second life's god time does not switch off a running God orb.
 InGame_Script.GodMode=(Enable==true || PU_Time_Left[(int)PU_Type_Enum.God]>0);
 
 // The pit covers close the pits at z 0 and are parked at z 10000 otherwise, as
 // InGame_Script.SetChildGroups places them for each new patch.
 Vector3 PC_V3=InGame_Script.Pit_Covers_Group.transform.localPosition;
 if(InGame_Script.GodMode==true) PC_V3.z=0;
 else PC_V3.z=10000;
 InGame_Script.Pit_Covers_Group.transform.localPosition=PC_V3;
}

public virtual void PU_Collected (int PU_Type)
{
 if(PU_Type==(int)PU_Type_Enum.Currency)
 {
  SM_Script_H.PlaySound(Sounds_List.Coins);
  Controller_Script_H.orb_collected();
 }
 else if(PU_Type<(int)PU_Type_Enum.Currency)
 {
  SM_Script_H.PlaySound(Sounds_List.Powerups);
  if(Elements_Generator_Script.SomeOrbActivated==false) SM_Script_H.PlaySound(Sounds_List.PowerupLoop);
  Elements_Generator_Script.SomeOrbActivated=true;
  
  // A second orb of a running kind starts its time again.
  PU_Time_Left[PU_Type]=PU_Base_Time+PU_Time_Per_Level*InGame_Script.CurrentOrbLevels[PU_Type];
  PU_Warned[PU_Type]=false;
  Set_PU(PU_Type,true);
 }
 else
 {
  // The heart pickup (4).
  SM_Script_H.PlaySound(Sounds_List.Powerups);
 }
 
 if(InGame_Script.LoadedFromMenu) Ach_Script_H.PU_Collected(PU_Type);
}

private void Set_PU (int PU_Type, bool Enable)
{
 if(PU_Type==(int)PU_Type_Enum.Destroyer) Activate_Destroyer(Enable);
 else if(PU_Type==(int)PU_Type_Enum.Magnetism)
 {
  if(Enable==true) Currency_Radius=Magnetism_Currency_Radius;
  else Currency_Radius=Normal_Currency_Radius;
 }
 else if(PU_Type==(int)PU_Type_Enum.God) Activate_God_Mode(Enable);
}

}
