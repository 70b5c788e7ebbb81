/*
 * Drives a boulder obstacle that drops onto the ground ahead of the ball, bounces once in place
 * and then stays until the ball passes it. Its steps match the rolling boulder but leave out the
 * rolling: FixedUpdate steps Boulder_State through waiting (0), falling (1), one bounce (2) and
 * waiting to be passed (3). Start must run before Init, because Init uses the cached parent and
 * renderer. GetYPoint supplies the landing and bounce heights, and the collision handlers charge
 * energy and break the boulder.
 */
using UnityEngine;

public class Boulder_Script : MonoBehaviour 
{
  float UpDistance = 500;
  float B_Gravity = 16f;

  int Boulder_State = 0;

  Transform Ball_T;

  Controller_Script Controller_Script_H;

  BoxCollider BFC_C;
  BoxCollider BNC_C;
	Transform T_Parent;

	MeshRenderer T_Center;
    
  float Current_Down_Speed = 0;
  Vector3 Current_Pos;

  float StartTime;
    
  Vector3 FinalPos;

  float CurrentBounceHeight = 10;

  int NumBounce = 0;

  Camera_Follow_Script Camera_Follow_Script_H;

  SoundManager_Script SM_Script_H;

  public GameObject Boulder_Arrow_Head_Break_GO;

  public void Init () 
	{
		Boulder_State = 0;
		T_Center.enabled = false;

		T_Parent.localPosition = new Vector3(0,0,0);
		
		FinalPos = T_Parent.position;
		// When no ground lies within 300 units below, GetYPoint returns -10000, so the fall target
		// is far below.
		FinalPos.y = GetYPoint();

		T_Parent.position = FinalPos + new Vector3(0,1,0)*UpDistance;
        Current_Pos = T_Parent.position;

        Current_Down_Speed = 0;

        CurrentBounceHeight = 10;
        NumBounce = 0;
	}

  public void Start () 
  {
    Ball_T = GameObject.Find("Ball").transform;

		BFC_C = (BoxCollider)GameObject.Find("Ball_Far_Collider").GetComponent(typeof(BoxCollider));
		BNC_C = (BoxCollider)GameObject.Find("Ball_Near_Collider").GetComponent(typeof(BoxCollider));

		T_Parent = transform.parent;
		
		T_Center = (MeshRenderer)T_Parent.Find("Boulder_Center").GetComponent(typeof(MeshRenderer));
    
    Controller_Script_H = (Controller_Script)GameObject.Find("Ball").GetComponent(typeof(Controller_Script));

    T_Parent.parent.gameObject.SetActiveRecursively(false);

    Camera_Follow_Script_H = (Camera_Follow_Script)GameObject.Find("Main Camera").GetComponent(typeof(Camera_Follow_Script));

    SM_Script_H = (SoundManager_Script)GameObject.Find("Sound_Manager").GetComponent(typeof(SoundManager_Script));

    Controller_Script_H = (Controller_Script)Ball_T.GetComponent(typeof(Controller_Script));
  }
	
	public void FixedUpdate () 
	{
    if(InGame_Script.GamePaused == true)
      return;

    if (T_Parent.position.x - Ball_T.position.x > 0 && T_Parent.position.x - Ball_T.position.x < Powerups_Main_Script.Destroy_Radius && Powerups_Main_Script.Destroy_What >= 2) 
    {
      Destroy_Boulder(2);
      Boulder_State = 4;
    }
    else if (Boulder_State == 0) 
    {
      // The trigger distance is 550 scaled by speed; at CurrentForwardSpeed 2 with exponent 0.5
      // this gives about 778 units.
      if (FinalPos.x - Ball_T.position.x < 550*Mathf.Pow(Controller_Script.CurrentForwardSpeed, Controller_Script.Obs_Dist_Fector))
      {
        T_Center.enabled = true;
        Boulder_State = 1;
        StartTime = Time.time;
      }
    }
    else if (Boulder_State == 1)
    {
      // The per-step fall grows by gravity each step, and the clamp stops it at FinalPos.y; with
      // 0.02 s steps the first move is 0.32 units.
      Current_Down_Speed += B_Gravity * Time.fixedDeltaTime;
      Current_Pos.y = Current_Pos.y - Current_Down_Speed;
      Current_Pos.y = Mathf.Clamp(Current_Pos.y, FinalPos.y, 10000);
			T_Parent.position = Current_Pos;

      if (T_Parent.position.y - FinalPos.y < 0.1f)
      {
          SM_Script_H.PlaySound(Sounds_List.Obstacle_Drop_Sound);

          Vector3 Temp_Pos = T_Parent.position;
          Temp_Pos.y = FinalPos.y;
          T_Parent.position = Temp_Pos;
          Current_Pos = FinalPos;

          Boulder_State = 2;
          StartTime = Time.time;
      }
    }
    else if (Boulder_State == 2)
    {
      if (NumBounce < 1)
      {
          // One arch of |sin(t·1.5π)| lasting 2/3 second lifts the boulder up to 10 units above
          // the ground.
          float Temp_Y = GetYPoint() + (Mathf.Abs(Mathf.Sin((Time.time - StartTime) * Mathf.PI * 1.5f))) * CurrentBounceHeight;
          Vector3 Temp_Pos = T_Parent.position;
          Temp_Pos.y = Temp_Y;
          T_Parent.position = Temp_Pos;
      }
      else
      {
          float Temp_Y = GetYPoint();
          Vector3 Temp_Pos = T_Parent.position;
          Temp_Pos.y = Temp_Y;
          T_Parent.position = Temp_Pos;
      }

      // At the end of the arch the boulder is snapped to the ground and stops in state 3, so it
      // bounces only once.
      if ((Time.time - StartTime) * 1.5f > 1)
      {
          StartTime = Time.time;
          CurrentBounceHeight /= 4;

          NumBounce += 1;

          float Temp_Ground_Y = GetYPoint();
          Vector3 Temp_Ground_Pos = T_Parent.position;
          Temp_Ground_Pos.y = Temp_Ground_Y;
          T_Parent.position = Temp_Ground_Pos;

          Boulder_State = 3;
      }
    }
    else if (Boulder_State == 3)
    {
      // Hidden again once the ball is more than 100 units past the landing x.
      if (FinalPos.x - Ball_T.position.x < -100)
      {
          Boulder_State = 4;
          T_Parent.parent.gameObject.SetActiveRecursively(false);
      }
    }
  }

  public float GetYPoint()
  {
    RaycastHit Temp_RayCastHit;
    var Temp_Boolean = false;
    int Ray_Mask = 1 << 9;

    Temp_Boolean = Physics.Linecast(T_Parent.position, T_Parent.position + new Vector3(0, -300, 0), out Temp_RayCastHit, Ray_Mask);

    // A hit returns 12 above the ground point; a miss returns -10000.
    if (Temp_Boolean)
        return (Temp_RayCastHit.point.y + 12);
    else
        return (-10000f);
  }

  public void OnCollisionEnter(Collision collision)
  {
    if (collision.collider == BNC_C)
    {
      if(!InGame_Script.GodMode)
      {
        if( !InGame_Script.Story_Mode )
        {
          // Outside Story_Mode the cost falls from 20 at orb level 1 to 16 at level 5, and other
          // levels cost nothing; Story_Mode costs 34.
          if ( InGame_Script.CurrentOrbLevels[5] == 1 )
            Energy_Main_Script.CurrentEnergy -= 20;
          else if ( InGame_Script.CurrentOrbLevels[5] == 2 )
            Energy_Main_Script.CurrentEnergy -= 19;
          else if ( InGame_Script.CurrentOrbLevels[5] == 3 )
            Energy_Main_Script.CurrentEnergy -= 18;
          else if ( InGame_Script.CurrentOrbLevels[5] == 4 )
            Energy_Main_Script.CurrentEnergy -= 17;
          else if ( InGame_Script.CurrentOrbLevels[5] == 5 )
            Energy_Main_Script.CurrentEnergy -= 16;
        }
        else
        {
          Energy_Main_Script.CurrentEnergy -= 34;
        }

        if(Energy_Main_Script.CurrentEnergy <= 0)
        {
          InGame_Script.DeathByCollision = true;
        }

        Controller_Script_H.CollidedWithObstacle(); 
      }      

      // Breaks even under GodMode, which only skips the energy cost and the controller call.
      Destroy_Boulder(1);
    }
    else if (collision.collider == BFC_C)
    {
      Controller_Script.AboutToCollide = true;
    }
  }
  public void OnCollisionStay(Collision collision)
  {
    if (collision.collider == BFC_C)
      Controller_Script.AboutToCollide = true;
  }

  /// <summary>
  /// Breaks the boulder: shakes the camera with strength 5 and spawns the break prefab, which is
  /// removed after 3 seconds. Type 1 plays "break" at 0.75 speed and type 2 at 0.5, then the live
  /// hierarchy is hidden.
  /// </summary>
  public void Destroy_Boulder(int Destroy_Type)
    {
    	SM_Script_H.PlayDestroy();

        Camera_Follow_Script_H.Set_Cam_Shake_Impulse_Value(5);

        var Temp_Boulder_Break_GO = (GameObject)Instantiate(Boulder_Arrow_Head_Break_GO, T_Parent.parent.position, T_Parent.parent.rotation);
        
        Temp_Boulder_Break_GO.transform.Find("Boulder_Arrow_Head_Group").localPosition = T_Parent.localPosition*100;
        // The pieces also copy the boulder's local rotation, so they start in its orientation.
        Temp_Boulder_Break_GO.transform.Find("Boulder_Arrow_Head_Group").localEulerAngles = T_Parent.localEulerAngles;
        
        Destroy(Temp_Boulder_Break_GO, 3f);
      
        
        Animation Temp_Anim = null;
        
        Temp_Anim = (Animation)Temp_Boulder_Break_GO.GetComponent(typeof(Animation));
        
        Temp_Anim.Play("break", PlayMode.StopAll);
        
        if(Destroy_Type == 1)
        {
          Temp_Anim["break"].speed = 0.75f;
        }
        else if(Destroy_Type == 2)
        {
          Temp_Anim["break"].speed = 0.5f;
        }
        

        T_Parent.parent.gameObject.SetActiveRecursively(false);
    }
}
