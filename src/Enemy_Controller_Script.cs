/*
 * Moves a rival runner along the checkpoint path each physics step, sets its speed from the
 * player's speed and boost state, and snaps it to the ground with a downward linecast. It also
 * feeds the gap between the two into the mission progress bars. Start caches scene objects and
 * places the enemy, and in missions 13 and 14 (the fight missions) it sets up the explosion, the
 * charge glow and a two- or three-segment health bar. FixedUpdate then runs SetEnemyPos, SetCharge
 * and SetEnemyEnergy in that order, so SetCharge reads the Prev_Distance_Btw that SetEnemyPos just
 * stored. EnemyHit lowers the static Enemy_Energy that the health bar shows.
 */
using UnityEngine;

[System.Serializable]
public class Enemy_Controller_Script : MonoBehaviour 
{

private CheckPoints_Main_Script CheckPoints_Main_Script_H;
private Controller_Script Controller_Script_H;
private float Enemy_Rotation;
private float Enemy_Speed=4F;
/// <summary>
/// Chooses the speed branch in SetEnemyPos (0 or 1). Start resets it to 1, and it becomes 0 once
/// the death animation plays.
/// </summary>
public static int Enemy_Mode=1;
/// <summary>
/// Only read in the boost-level-2 branch, where the value 3 allows exact speed matching.
/// </summary>
public static float Enemy_Speed_Factor=1F;
private Transform Ball_T;
private bool Enemy_Behind;
private float Back_Distance;
private float SpeedMin=0.9F;
private float SpeedMax=1.1F;
/// <summary>
/// Static mission selector: it picks the speed rule in mode 0 and which bar formula is used, and 13
/// and 14 turn on the fight logic.
/// </summary>
public static int Mission_Mode=8;
/// <summary>
/// Static, so whichever enemy ran Start last owns it.
/// </summary>
public static Transform ThisTransform;
public static float Enemy_Energy=100F;
/// <summary>
/// Gap to the player from the previous SetEnemyPos, in units of 600 world units. It is positive
/// when the enemy is ahead and negative when it is behind. It drives boost matching and the charge
/// brightness and hit range.
/// </summary>
private float Prev_Distance_Btw;

private float Charge_CurrentTime;
/// <summary>
/// Stage of the blast cycle in SetCharge, from 0 (charging) to 5 (texture scroll back).
/// </summary>
private int Charge_State=1;
private LensFlare Charge_Glow_LF;
private Animation Explosion_A;
private Transform Explosion_Outer_T;
public Material Explosion_mat;
/// <summary>
/// Limits the explosion to one hit on the player per blast cycle; it is cleared when stage 5 ends.
/// </summary>
private bool CharAlreadyHit=false;

private Animation Enemy_A;
 private Transform E_Healthbar1_Group_T;
 private Transform E_Healthbar2_Group_T;
 private Transform E_Healthbar3_Group_T;
 private bool TwoHitHealthbar;
 private bool FightMission;
 private bool EnemyHasAnimation;
 private SoundManager_Script SM_Script_H;

public virtual void Start ()
{
    ThisTransform=transform;
    
    Ball_T=GameObject.Find ("Ball").transform;
    CheckPoints_Main_Script_H=GameObject.Find ("Ball").GetComponent <CheckPoints_Main_Script>() as CheckPoints_Main_Script;
    Controller_Script_H=GameObject.Find ("Ball").GetComponent <Controller_Script>() as Controller_Script;
    SM_Script_H=GameObject.Find ("Sound_Manager").GetComponent <SoundManager_Script>() as SoundManager_Script;
     
    Enemy_Mode=1;
 
   if(ThisTransform.Find("Enemy_FBX"))
    {
     EnemyHasAnimation=true;
     Enemy_A=ThisTransform.Find("Enemy_FBX").GetComponent <Animation>() as Animation;
     Enemy_A.Play("idle");
    }

    // If the first placement leaves the enemy behind, Enemy_Behind is now set, so the second call
    // recomputes the position through the behind branch.
    SetEnemyPos ();
     if(Enemy_Behind==true) SetEnemyPos ();
    
    GameObject.Find ("Ball").GetComponent <Missions_Script>().SetEnemyMissionPointers();
    
    // The wider speed range is applied after placement, so the initial placement uses the 0.9/1.1
    // defaults.
    SpeedMin=0.85F;
    SpeedMax=1.2F;


    //Fight Mission

    Enemy_Energy=100F;
    
    Charge_State=0;
     // Starting the timer at 30 of the 40 charge seconds makes the first blast begin charging
     // after about 10 s.
     Charge_CurrentTime=30;
     
    if(Mission_Mode==13 || Mission_Mode==14)
    {
     FightMission=true;
    
     Explosion_A=ThisTransform.Find("Explosion_Group").GetComponent<Animation>() as Animation;
     Explosion_A.Play("idle");
     Explosion_A["explode"].speed=2;
     Explosion_A["afterexplode"].speed=2;
     Explosion_Outer_T=ThisTransform.Find("Explosion_Group/Cylinder01");
     Charge_Glow_LF=ThisTransform.Find ("Enemy_Charge").GetComponent<LensFlare>() as LensFlare;
     Charge_Glow_LF.brightness=0;
     
     // Healthbar Setup
     if(gameObject.name.Contains("SparQ") || gameObject.name.Contains("Lotch"))
     {
      // A timer of -10000 puts the first blast far beyond any normal play time for these two
      // enemies.
      Charge_CurrentTime=-10000;
      if(gameObject.name.Contains("SparQ")) TwoHitHealthbar=true;
     }

     // Widens both bars on screens wider than 3:2. For example, 16:9 gives (1.778/1.5 - 1)*5 ≈
     // 0.93 added to the x scale, while exactly 3:2 adds 0.
     float ScreenRatio= Screen.width*1F/Screen.height*1F;
     float Xpos=ScreenRatio/1.5F;
     Xpos-=1*1;
     Xpos*=5;
     
     float Val=GameObject.Find ("HUD_Main_Group/HUD_Group/Healthbar_Enemy_1").transform.localScale.x;
     GameObject.Find ("HUD_Main_Group/HUD_Group/Healthbar_Enemy_1").transform.localScale=new Vector3(Val+Xpos*1,GameObject.Find ("HUD_Main_Group/HUD_Group/Healthbar_Enemy_1").transform.localScale.y,GameObject.Find ("HUD_Main_Group/HUD_Group/Healthbar_Enemy_1").transform.localScale.z);
     Val=GameObject.Find ("HUD_Main_Group/HUD_Group/Healthbar_Enemy_2").transform.localScale.x;
     GameObject.Find ("HUD_Main_Group/HUD_Group/Healthbar_Enemy_2").transform.localScale=new Vector3(Val+Xpos*1,GameObject.Find ("HUD_Main_Group/HUD_Group/Healthbar_Enemy_2").transform.localScale.y,GameObject.Find ("HUD_Main_Group/HUD_Group/Healthbar_Enemy_2").transform.localScale.z);
     
     Transform Healthbar_T=null;
     // Only one health bar is kept: the two-segment bar for the two-hit enemy and the
     // three-segment bar otherwise. The other bar is destroyed.
     if(TwoHitHealthbar==true)
     {
      Destroy(GameObject.Find ("HUD_Main_Group/HUD_Group/Healthbar_Enemy_1"));
      Healthbar_T=GameObject.Find ("HUD_Main_Group/HUD_Group/Healthbar_Enemy_2").transform;
     }
     else
     {
      Destroy(GameObject.Find ("HUD_Main_Group/HUD_Group/Healthbar_Enemy_2"));
      Healthbar_T=GameObject.Find ("HUD_Main_Group/HUD_Group/Healthbar_Enemy_1").transform;
     }
      E_Healthbar1_Group_T=Healthbar_T.Find ("healthbar_story_middlegroup/healthbar1_Group");
      E_Healthbar2_Group_T=Healthbar_T.Find ("healthbar_story_middlegroup/healthbar2_Group");
      if(TwoHitHealthbar==false) E_Healthbar3_Group_T=Healthbar_T.Find ("healthbar_story_middlegroup/healthbar3_Group");
      SetEnemyEnergy();
      
      GameObject.Find ("HUD_Main_Group/HUD_Group/HUD_Pause").transform.localPosition=new Vector3(GameObject.Find ("HUD_Main_Group/HUD_Group/HUD_Pause").transform.localPosition.x,70,GameObject.Find ("HUD_Main_Group/HUD_Group/HUD_Pause").transform.localPosition.z);
    }

}



public virtual void  FixedUpdate  ()
{
  if(InGame_Script.GamePaused==true) return;
 
   SetEnemyPos ();
   SetCharge ();
   if(FightMission==true) SetEnemyEnergy();
  
}


private void SetEnemyPos ()
{
   
   if(Enemy_Mode==0)
    {
     // Mode 0 matches the player's speed in missions 8, 13 and 14. In mission 11 it holds speed
     // unless the spy failure has occurred, and then it eases to 0. Every other mission eases
     // toward 0.
     if(Mission_Mode==8 || Mission_Mode==13 || Mission_Mode==14) Enemy_Speed=Controller_Script.CurrentForwardSpeed;
         else if(Mission_Mode==11)
                {
                 if(InGame_Script.Failed_Type==TypesOfFail.SpyFailed) Enemy_Speed=Mathf.Lerp(Enemy_Speed,0,Time.fixedDeltaTime*2.0f);
                  else Enemy_Speed*=1.0f;
                }
                else
                Enemy_Speed=Mathf.Lerp(Enemy_Speed,0,Time.fixedDeltaTime*1.0f);
    }
   else if(Enemy_Mode==1)
   {
    // While the player dashes, the enemy falls back unless it is already close. At boost 1 it
    // matches speed when the gap is in (-0.10, 0.30) and otherwise runs at (0.85+1)/2 = 0.925 of
    // the player's speed. Boost 2 gives 0.85 (or an exact match when the factor is 3 and the gap
    // is in (-0.1, 0.15)). Boost 3 gives (0.425+1)/1.5 = 0.95. Without a dash the enemy runs at
    // 1.2 times the player's speed and pulls ahead.
    if(Controller_Script_H.DashFlag==true)
    {
         if(Controller_Script.boost_level==1)
         {
          if(Prev_Distance_Btw < 0.30f && Prev_Distance_Btw>-0.10f)
           Enemy_Speed=Controller_Script.CurrentForwardSpeed;
          else Enemy_Speed=Controller_Script.CurrentForwardSpeed*(SpeedMin+1)/2.0f;
         }
         else if(Controller_Script.boost_level==2)
         { 
          if(Enemy_Speed_Factor==3 && Prev_Distance_Btw < 0.15f && Prev_Distance_Btw>-0.1f)
           Enemy_Speed=Controller_Script.CurrentForwardSpeed;
           else Enemy_Speed=Controller_Script.CurrentForwardSpeed*SpeedMin;
         }
         else if(Controller_Script.boost_level==3)
         {
          Enemy_Speed=Controller_Script.CurrentForwardSpeed*(SpeedMin*0.5f+1)/1.5f;
         }
    }
    else Enemy_Speed=Controller_Script.CurrentForwardSpeed*SpeedMax;
   }
   
   if(EnemyHasAnimation==true)
  {
     if(Enemy_A.IsPlaying("idle")) Enemy_A.Play("run");
     if(Enemy_A.IsPlaying("death")) Enemy_Mode=0;
  }
    
   Vector3 Pos=new Vector3();
   float Distance_Btw=0;
     
   // Ahead of the player, the checkpoint script advances the enemy along the path by Enemy_Speed
   // and reports the gap.
   if(Enemy_Behind==false)
   {
     Pos=CheckPoints_Main_Script_H.GetWSPointBasedOnDistanceForEnemy(Enemy_Speed);
     
     Enemy_Rotation=Mathf.Lerp(Enemy_Rotation,-CheckPoints_Main_Script.EnemyCurrentAngle,Time.fixedDeltaTime*10);
     Distance_Btw=CheckPoints_Main_Script.DistanceWithEnemy/600.0f;
   }
    else
   {
    // Behind the player, the gap grows by the player's speed minus the enemy's speed each step.
    // The enemy is placed that far back from the current midpoint along the current direction,
    // with the midpoint's y used as world z.
    Back_Distance+=Controller_Script.CurrentForwardSpeed-Enemy_Speed;
    Vector3 TargetPos=new Vector3(CheckPoints_Main_Script_H.Current_MidPoint.x,0,CheckPoints_Main_Script_H.Current_MidPoint.y)-Back_Distance*CheckPoints_Main_Script_H.CurrentDir.normalized;
    Pos=Vector3.Lerp(ThisTransform.position,TargetPos,Time.fixedDeltaTime*3.0f);
    Pos=TargetPos;

    Enemy_Rotation=Mathf.Lerp(Enemy_Rotation,-CheckPoints_Main_Script_H.CurrentAngle,Time.fixedDeltaTime*10);
    Distance_Btw=-Back_Distance/600.0f;
   }
   
    bool didHit=false;
    RaycastHit hit=new RaycastHit();
    // The linecast runs from 100 units above to 100 units below, on layer 9 only. A hit puts the
    // enemy 2 units above the ground; a miss keeps its current height.
    Vector3 secondpos=new Vector3(0,-100.0f,0)+Pos;
    int  layerMask = 1 <<9;
    didHit=Physics.Linecast(Pos+new Vector3(0,100,0),secondpos,out hit,layerMask);
    
    if(didHit==true) Pos.y=hit.point.y+2;
     else Pos.y=ThisTransform.position.y;
       
   ThisTransform.position=Pos;
   ThisTransform.localEulerAngles=new Vector3(0,Enemy_Rotation,0);
   
   // A negative gap switches to the behind branch, with Back_Distance seeded in world units: for
   // example, a gap of -0.05 gives 30.
   if(Distance_Btw<0)
   {
    Enemy_Behind=true;
    CheckPoints_Main_Script.Enemy_Got_Behind=true;
    Back_Distance=-Distance_Btw*600.0f;
   }
    else
   {
    Enemy_Behind=false;
    Back_Distance=0;
   }

    if(Mission_Mode==8 || Mission_Mode==9 || Mission_Mode==11 || Mission_Mode==13 || Mission_Mode==14)
    {
     // The bars centre on 0.5 and split by half the gap. For example, a gap of 0.4 gives player
     // 0.3 and goal 0.7. A goal position outside 0..1 is pushed to ±10.
     Missions_Script.Player_Bar_Pos=Mathf.Clamp(0.5f-(Distance_Btw/2),0,1.0f);
     Missions_Script.Goal_Bar_Pos=0.5f+(Distance_Btw/2);
 
     if(Missions_Script.Goal_Bar_Pos>1.0f) Missions_Script.Goal_Bar_Pos=10;
      else if(Missions_Script.Goal_Bar_Pos<0)   Missions_Script.Goal_Bar_Pos=-10;
     // In mission 14 the enemy regains 0.3 energy per second.
     if(Mission_Mode==14)Enemy_Energy+=0.3f*Time.fixedDeltaTime;
     Enemy_Energy=Mathf.Clamp (Enemy_Energy,-100,100);
    }
   
    else if(Mission_Mode==12 || Mission_Mode==10)
    {
     
     // Here both bars are fractions of the total distance, with the goal ahead of the player by 50
     // mileage per unit of gap.
     Missions_Script.Player_Bar_Pos=Missions_Script.CM_Mileage/Missions_Script.Total_DistanceToBeCovered;
     Missions_Script.Goal_Bar_Pos=(Missions_Script.CM_Mileage+Distance_Btw*50.0f)/Missions_Script.Total_DistanceToBeCovered;
    }

    Prev_Distance_Btw=Distance_Btw;
}



/// <summary>
/// Runs the blast cycle. Stage 0 counts 40 s, 1 ramps the glow over 4 s, 2 flares over 0.5 s, 3
/// fades and starts the explosion, 4 may hit the player, and 5 scrolls the explosion texture back
/// over 1 s before returning to 0. The glow brightness scales with 1/gap, so a nearer player sees a
/// brighter glow: a gap of 0.5 gives a stage-1 target of 4.
/// </summary>
private void SetCharge()
{
 if(Mission_Mode!=13 && Mission_Mode!=14) return;
 
   // A dying enemy is sent back to stage 0, which abandons any blast in progress.
   if(Enemy_A.IsPlaying("death")) Charge_State=0;
   float Val=0;
   
    if(Charge_State==0) //Charging 0 to 40
    {
     Charge_CurrentTime+=Time.fixedDeltaTime;
     if(Charge_CurrentTime>40F)
     {
      SM_Script_H.PlaySound(Sounds_List.Blast_Charge);
      Charge_CurrentTime=0;
      Explosion_mat.mainTextureOffset=new Vector2(Explosion_mat.mainTextureOffset.x,0.5f);
      Charge_State=1;
     }
    }
    else if(Charge_State==1)
    {
     Charge_CurrentTime+=Time.fixedDeltaTime/4.0F;
     Val=Mathf.Lerp(0,2.0f/Prev_Distance_Btw,Charge_CurrentTime);
     Charge_Glow_LF.brightness=Val+Random.value;
     if(Charge_CurrentTime>=1.0f)
     {
      Charge_Glow_LF.brightness=2.0f/Prev_Distance_Btw;
      Charge_CurrentTime=0;
      Charge_State=2;
     } 
    }
    else if(Charge_State==2)
    {
     Charge_CurrentTime+=Time.fixedDeltaTime*2.0F;
     Val=Mathf.Lerp(2.0f/Prev_Distance_Btw,15.0f/Prev_Distance_Btw,Charge_CurrentTime);
     Charge_Glow_LF.brightness=Val;
     if(Charge_CurrentTime>=1.0f)
     {
      Charge_Glow_LF.brightness=5.0f/Prev_Distance_Btw;
      Charge_CurrentTime=0;
      Charge_State=3;
      
      SM_Script_H.StopSound(Sounds_List.Blast_Charge);
      SM_Script_H.PlaySound(Sounds_List.Blast_Explosion);
     }
    }
    else if(Charge_State==3)
    {
     Charge_CurrentTime+=Time.fixedDeltaTime*2.0F;
     Val=Mathf.Lerp(15.0f/Prev_Distance_Btw,0,Charge_CurrentTime);
     Charge_Glow_LF.brightness=Val;
     // The timer runs at double rate, so the explosion animation starts 0.25 s into the fade.
     if(Explosion_A.IsPlaying("explode")==false && Charge_CurrentTime>0.5f)
      {
       Explosion_A.Play("explode");
       Explosion_A.PlayQueued("afterexplode");
      }
     if(Charge_CurrentTime>1.0f)
     {
      Charge_CurrentTime=0;
      Charge_Glow_LF.brightness=0;
      Charge_State=4;
     }
    }
    else if(Charge_State==4)
    {
     Charge_CurrentTime+=Time.fixedDeltaTime*1.0F;
     // The player is hit once when the gap is below 80% of the explosion ring's y scale; this
     // costs 34 energy and triggers the collision response.
     if(Prev_Distance_Btw<Explosion_Outer_T.localScale.y*0.8f && CharAlreadyHit==false) {Energy_Main_Script.CurrentEnergy-=34f; Controller_Script_H.CollidedWithObstacle(); CharAlreadyHit=true;}
     if(Explosion_A.IsPlaying("afterexplode"))
     {
      Charge_CurrentTime=0; 
      Charge_State=5;
     }
    }
    else if(Charge_State==5)
    {
     Charge_CurrentTime+=Time.fixedDeltaTime*1.0F;
     Val=0.5f-(Charge_CurrentTime/2f);
     Explosion_mat.mainTextureOffset=new Vector2(Explosion_mat.mainTextureOffset.x,Val);
     if(Charge_CurrentTime>1.0f)
     {
      Explosion_A.Play("idle");
      Explosion_mat.mainTextureOffset=new Vector2(Explosion_mat.mainTextureOffset.x,0.5f);
      Charge_CurrentTime=0;
      Charge_State=0;
      CharAlreadyHit=false;
     }
    }

}

/// <summary>
/// Three-hit enemies lose 34 per hit (100 → 66 → 32 → -2), so the third hit kills. Two-hit enemies
/// lose 50, so the second hit kills. The death animation is queued after the hit animation.
/// </summary>
public virtual  void EnemyHit()
{
 if(TwoHitHealthbar==false) Enemy_Energy-=34f;
 else Enemy_Energy-=50.0f;
 Enemy_A.Play("takehit");
 if(Enemy_Energy<=0) Enemy_A.PlayQueued("death");
 else Enemy_A.PlayQueued("run");
}

/// <summary>
/// Each segment shows one share of energy, clamped to 0..1: a third each for three segments, or 50
/// each for two. For example, an energy of 66 gives segments 3/2/1 = 0, 0.98, 1.
/// </summary>
public virtual  void SetEnemyEnergy()
{
 if(TwoHitHealthbar==false)
 {
  float enh3=Mathf.Clamp(Enemy_Energy/33.33f-2,0,1);
  E_Healthbar3_Group_T.localScale=new Vector3(enh3,E_Healthbar3_Group_T.localScale.y,E_Healthbar3_Group_T.localScale.z);

  float enh2=Mathf.Clamp(Enemy_Energy/33.33f-1,0,1);
  E_Healthbar2_Group_T.localScale=new Vector3(enh2,E_Healthbar2_Group_T.localScale.y,E_Healthbar2_Group_T.localScale.z);

  float enh1=Mathf.Clamp(Enemy_Energy/33.33f,0,1);
  E_Healthbar1_Group_T.localScale=new Vector3(enh1,E_Healthbar1_Group_T.localScale.y,E_Healthbar1_Group_T.localScale.z);
 }
 else
 {
  float enh2=Mathf.Clamp(Enemy_Energy/50.0f-1,0,1);
  E_Healthbar2_Group_T.localScale=new Vector3(enh2,E_Healthbar2_Group_T.localScale.y,E_Healthbar2_Group_T.localScale.z);

  float enh1=Mathf.Clamp(Enemy_Energy/50.0f,0,1);
  E_Healthbar1_Group_T.localScale=new Vector3(enh1,E_Healthbar1_Group_T.localScale.y,E_Healthbar1_Group_T.localScale.z);
 }
}

}
