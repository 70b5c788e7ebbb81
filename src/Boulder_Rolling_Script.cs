/*
 * Drives one boulder obstacle that drops from above onto the ground ahead of the ball and then
 * rolls toward it with a short, decaying bounce. FixedUpdate runs a state machine held in
 * Boulder_State: 0 waits for the ball to come near, 1 falls, 2 rolls, 3 waits to be left behind,
 * and 4 is finished. Start caches the scene objects and hides the boulder, and Init reads those
 * cached transforms to lift the boulder above its landing point and reset its counters. GetYPoint
 * gives the ground height for both the landing point and the rolling height. A hit on the ball's
 * near collider costs energy and breaks the boulder.
 */
using UnityEngine;

public class Boulder_Rolling_Script : MonoBehaviour
{
    /// <summary>
    /// Height above the landing point at which Init places the boulder, so the fall in state 1
    /// starts 500 units up.
    /// </summary>
    float UpDistance = 500;
  	float B_Gravity = 16;
  	float Forward_Accel = 2f;
  	float Max_Forward_Speed = 10;
  	/// <summary>
  	/// 0 waiting, 1 falling, 2 rolling, 3 stopped until passed, 4 finished; no branch handles 4, so
  	/// the boulder stays idle once it gets there.
  	/// </summary>
  	int Boulder_State = 0;

  	Transform Ball_T;

  	BoxCollider BFC_C;
  	BoxCollider BNC_C;


    Transform T_Parent;

  	MeshRenderer T_Center;
    
    float Current_Down_Speed = 0;
    Vector3 Current_Pos;
    float Current_Forward_Speed = 0;

    float StartTime;
    
    Vector3 FinalPos;

    /// <summary>
    /// Peak of the bounce added above ground height while rolling; each bounce period divides it by
    /// 4.
    /// </summary>
    float CurrentBounceHeight = 30;

    Controller_Script Controller_Script_H;

    int NumBounce = 0;

    public GameObject Boulder_Rolling_Break_GO;

    AudioSource Rolling_Sound_AS;

    /// <summary>
    /// Set by GetYPoint when no ground is found below; from then on rolling moves at a tenth of the
    /// speed, and only Init clears it.
    /// </summary>
    bool GoingDown = false;

    Camera_Follow_Script Camera_Follow_Script_H;

   	SoundManager_Script SM_Script_H;

    public void Init () 
  	{
  		Boulder_State = 0;
  		T_Center.enabled = false;

  		T_Parent.localPosition = new Vector3(0,0,0);
  		
  		// FinalPos keeps the parent's x and z at its zeroed local position and takes the ground
  		// height probed under it; the boulder is then lifted straight up from there.
  		FinalPos = T_Parent.position;
		FinalPos.y = GetYPoint();

		T_Parent.position = FinalPos + new Vector3(0,1,0)*UpDistance;
        Current_Pos = T_Parent.position;

        Current_Down_Speed = 0;

        Current_Forward_Speed = 0;
        CurrentBounceHeight = 10;

        NumBounce = 0;
        GoingDown = false;
	}

    public void Start () 
    {
        Ball_T = GameObject.Find("Ball").transform;

  		BFC_C = (BoxCollider)GameObject.Find("Ball_Far_Collider").GetComponent(typeof(BoxCollider));
  		BNC_C = (BoxCollider)GameObject.Find("Ball_Near_Collider").GetComponent(typeof(BoxCollider));

  		T_Parent = transform.parent;
  		
  		T_Center = (MeshRenderer)T_Parent.Find("Boulder_Center").GetComponent(typeof(MeshRenderer));
      
        Controller_Script_H = (Controller_Script)GameObject.Find("Ball").GetComponent(typeof(Controller_Script));

        // Deactivates the whole grandparent hierarchy at startup, so the boulder stays hidden
        // until that object is enabled again.
        T_Parent.parent.gameObject.SetActiveRecursively(false);

        Rolling_Sound_AS = (AudioSource)T_Parent.GetComponent(typeof(AudioSource));

        Camera_Follow_Script_H = (Camera_Follow_Script)GameObject.Find("Main Camera").GetComponent(typeof(Camera_Follow_Script));

        SM_Script_H = (SoundManager_Script)GameObject.Find("Sound_Manager").GetComponent(typeof(SoundManager_Script));
    }
	public void FixedUpdate () 
	{
        if (InGame_Script.GamePaused == true)
        {
            // Pausing stops the rolling loop; the rolling state starts it again on unpause.
            Rolling_Sound_AS.Stop();
            return;
        }
        // Powerup clearance takes priority over every state, for boulders still ahead of the ball.
        if (T_Parent.position.x - Ball_T.position.x > 0 && T_Parent.position.x - Ball_T.position.x < Powerups_Main_Script.Destroy_Radius && Powerups_Main_Script.Destroy_What >= 2) 
        {
            Destroy_Boulder_Rolling(2);
            Boulder_State = 4;
        }
        else if (Boulder_State == 0)
        {
            
            // The trigger distance grows with ball speed: at CurrentForwardSpeed 1 it is 650 units
            // before the landing x, and at speed 2 with an exponent of 0.5 it is about 919.
            if (FinalPos.x - Ball_T.position.x < 650*Mathf.Pow(Controller_Script.CurrentForwardSpeed, Controller_Script.Obs_Dist_Fector))
            {
                T_Center.enabled = true;
                Boulder_State = 1;
                StartTime = Time.time;
            }
            
        }
        else if (Boulder_State == 1)
        {
            // The speed is added to each step and subtracted straight from y as a per-step
            // distance; with 0.02 s steps the first step moves 0.32 units, the next 0.64. The
            // clamp stops the fall exactly at FinalPos.y.
            Current_Down_Speed += B_Gravity * Time.fixedDeltaTime;
            Current_Pos.y = Current_Pos.y - Current_Down_Speed;
            Current_Pos.y = Mathf.Clamp(Current_Pos.y, FinalPos.y, 10000);
			T_Parent.position = Current_Pos;

            // The clamp lands the boulder on FinalPos.y, so this test is met on the step it
            // arrives; y is snapped exactly, and StartTime restarts so the bounce phase begins at
            // zero.
            if (T_Parent.position.y - FinalPos.y < 0.1f)
            {
                SM_Script_H.PlaySound(Sounds_List.Obstacle_Drop_Sound);

                Vector3 Temp_Pos = T_Parent.position;
                Temp_Pos.y = FinalPos.y;
                T_Parent.position = Temp_Pos;
                Current_Pos = FinalPos;

                if(InGame_Script.SoundEnabled)
                   Rolling_Sound_AS.Play();
                Boulder_State = 2;
                StartTime = Time.time;
            }
        }
        else if (Boulder_State == 2)
        {
            if (InGame_Script.SoundEnabled && !Rolling_Sound_AS.isPlaying)
                Rolling_Sound_AS.Play();
            // Speed grows by 2 per second up to 10 units per physics step along local -x; with
            // 0.02 s steps it reaches the cap after 250 steps.
            Current_Forward_Speed += Forward_Accel * Time.fixedDeltaTime;
            Current_Forward_Speed = Mathf.Clamp(Current_Forward_Speed, 0, Max_Forward_Speed);
            Vector3 Temp_LocalPos = T_Parent.localPosition;
            if(!GoingDown)
                Temp_LocalPos.x -= Current_Forward_Speed;
            else
                Temp_LocalPos.x -= Current_Forward_Speed*0.1f;
            T_Parent.localPosition = Temp_LocalPos;

            if (NumBounce < 1)
            {
                // |sin(t·1.5π)| traces one arch every 2/3 second, so while NumBounce is 0 the
                // height rises from the ground to CurrentBounceHeight and back once.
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

            Vector3 Temp_Angles = T_Parent.localEulerAngles;
            // Spin grows with forward speed; at the top speed of 10 and 0.02 s steps, z turns
            // about 30.2 degrees per step.
            Temp_Angles.z += Current_Forward_Speed*Mathf.PI*48*Time.fixedDeltaTime;
            T_Parent.localEulerAngles = Temp_Angles;

            // When the 2/3 second arch ends, the height is quartered (10 to 2.5) and NumBounce
            // becomes 1, after which the height just follows the ground.
            if ((Time.time - StartTime) * 1.5f > 1)
            {
                StartTime = Time.time;
                CurrentBounceHeight /= 4;

                NumBounce += 1;
            }

            // Rolling ends on a wall closer than 70 units ahead, or once the ball is more than 30
            // units past the landing x.
            if (WallHit())
            {
                Boulder_State = 3;
                Rolling_Sound_AS.Stop();
            }
            if (Ball_T.position.x - FinalPos.x > 30)
            {
                Boulder_State = 3;
                Rolling_Sound_AS.Stop();
            }

        }
		else if(Boulder_State == 3)
		{
			// The stopped boulder waits until the ball is 500 units past the landing x, then hides
			// its whole hierarchy.
			if (Ball_T.position.x - FinalPos.x > 500)
			{
                Boulder_State = 4;
                Rolling_Sound_AS.Stop();
				T_Parent.parent.gameObject.SetActiveRecursively(false);
			}
		}
    }

    public float GetYPoint()
    {
        RaycastHit Temp_RayCastHit;
        var Temp_Boolean = false;
        // Only layer 9 is probed, for both the ground and the walls.
        int Ray_Mask = 1 << 9;

        // Casts 300 units straight down. A hit returns 24 above the hit point. With no hit,
        // GoingDown is set and the height returned is 150 units per second below the current one,
        // so the boulder sinks step by step.
        Temp_Boolean = Physics.Linecast(T_Parent.position, T_Parent.position + new Vector3(0, -300, 0), out Temp_RayCastHit, Ray_Mask);

        if (Temp_Boolean)
            return (Temp_RayCastHit.point.y + 24);
        else
        {
            GoingDown = true;
            return (T_Parent.position.y - 150*Time.fixedDeltaTime);
        }
    }

  public void OnCollisionEnter(Collision collision)
  {
    if (collision.collider == BNC_C)
    {
      if(!InGame_Script.GodMode)
      {
        if( !InGame_Script.Story_Mode )
        {
          // Outside Story_Mode the cost depends on the sixth orb level, 20 at level 1 down to 16
          // at level 5, and any other level costs nothing; Story_Mode always costs 34.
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

      // Under GodMode the energy and controller steps are skipped, but the boulder still breaks.
      Destroy_Boulder_Rolling(1);
    }
    else if (collision.collider == BFC_C)
    {
        // The far collider only raises the warning flag, on entry and on every stay.
        Controller_Script.AboutToCollide = true;
    }
  }

  public void OnCollisionStay(Collision collision)
    {
        if (collision.collider == BFC_C)
        {
            Controller_Script.AboutToCollide = true;
        }
    }

    /// <summary>
    /// Stops the rolling loop, shakes the camera and spawns the break prefab at the grandparent's
    /// pose. Type 1 (ball hit) plays "break" at 1.5 speed and type 2 (powerup) at 1; other values
    /// keep the clip's own speed. The live boulder is then hidden.
    /// </summary>
    public void Destroy_Boulder_Rolling(int Destroy_Type)
    {

        SM_Script_H.PlayDestroy();
        Rolling_Sound_AS.Stop();

        Camera_Follow_Script_H.Set_Cam_Shake_Impulse_Value(4);

        var Temp_Boulder_Break_GO = (GameObject)Instantiate(Boulder_Rolling_Break_GO, T_Parent.parent.position, T_Parent.parent.rotation);
        
        Temp_Boulder_Break_GO.transform.Find("Boulder_Group").localPosition = T_Parent.localPosition*100;

        
        // The spawned copy is removed after 3 seconds, whatever the animation's length.
        Destroy(Temp_Boulder_Break_GO, 3f);
      
        
        Animation Temp_Anim = null;
        
        Temp_Anim = (Animation)Temp_Boulder_Break_GO.GetComponent(typeof(Animation));
        
        Temp_Anim.Play("break", PlayMode.StopAll);
        
        if(Destroy_Type == 1)
        {
          Temp_Anim["break"].speed = 1.5f;
        }
        else if(Destroy_Type == 2)
        {
          Temp_Anim["break"].speed = 1f;
        }
        

        T_Parent.parent.gameObject.SetActiveRecursively(false);
    }
    
    /// <summary>
    /// Casts 200 units along the grandparent's negative right axis and counts only a hit under 70
    /// units away as a wall; the green debug line always shows the full 200-unit ray.
    /// </summary>
    public bool WallHit()
    {
        RaycastHit Temp_RayCastHit;
        var Temp_Boolean = false;
        int Ray_Mask = 1 << 9;

        Vector3 Light_End;

        Light_End = T_Parent.position - T_Parent.parent.right * 200;

        Temp_Boolean = Physics.Linecast(T_Parent.position, Light_End, out Temp_RayCastHit, Ray_Mask);

        Debug.DrawLine(T_Parent.position, Light_End, Color.green);

        if (Temp_Boolean && (Temp_RayCastHit.point - T_Parent.position).magnitude < 70)
            return true;
        else
            return false;
    }
}
