/*
 * Runs a gate obstacle that slides along local z while its Gate_Center sibling spins in step, then
 * damages the ball and breaks on contact, or breaks when a destroy powerup reaches it. Start
 * caches scene references and parks the grandparent object inactive at y 2000. Init needs T_Parent
 * and T_Sibling from Start; it sets the slide's start and end and the spin angle from MoveDir and
 * the gate's scale. Update moves a state value from 0 (waiting) to 1 (closing) to 2 (closed) to 3
 * (passed), and DestroyGate replaces the gate with a three-second break effect.
 */
using UnityEngine;

[System.Serializable]
public class Gate_Script : MonoBehaviour {
	int Disc_State;
    Transform Ball_T;
    BoxCollider BFC_C; 
    BoxCollider BNC_C;
    float FinalPos;
    float InitialPosDistance;
    float Move_Speed;
    float Distance_To_Start;
	
	float StartTime;
	
	float TotalRot;
	float InitialRot;
	float FinalRot;
	float CurrentRot;
		
	float InitialPos;
	/// <summary>
	/// The sign flips the start position, end position and spin direction; the size of the value
	/// scales both positions.
	/// </summary>
	public int MoveDir;
	
	Transform T_Parent;
	Transform T_Sibling;
	public GameObject Gate_Break_GO;
	Camera_Follow_Script Camera_Follow_Script_H;
	SoundManager_Script SM_Script_H;
	Controller_Script Controller_Script_H;
	
	public Gate_Script()
	{
		InitialPosDistance = 50;
		Move_Speed = 3;
		Distance_To_Start = 500;
		TotalRot = 180;
		MoveDir = 1;
	}
	
	public virtual void Init()
	{	
		Disc_State = 0;
		// With the default distance of 50 and MoveDir 1, the gate starts at z 50 and ends at z
		// 17.5, covering 0.65 of the distance.
		InitialPos = InitialPosDistance*MoveDir;
		FinalPos = (InitialPosDistance-(InitialPosDistance*0.65f))*MoveDir;
		
		// Spin grows with the slide distance and shrinks with the gate's z scale, and it uses the
		// same 0.65 fraction as the slide. For example, scale z 10 and MoveDir 1 give
		// 114.6*50/10*-1*0.65 = -372.45 degrees.
		TotalRot = 114.6f*InitialPosDistance/transform.lossyScale.z*-MoveDir;
		TotalRot *= 0.65f;
		InitialRot = 0;
		FinalRot = InitialRot + TotalRot;
		
		Vector3 Init_V3 = T_Parent.localPosition;
		Init_V3.z = InitialPos;
		T_Parent.localPosition = Init_V3;
		T_Sibling.localEulerAngles = new Vector3(0,0,0);

	}
	
	public virtual void Start() 
	{
		T_Parent = transform.parent;
		T_Sibling = T_Parent.Find("Gate_Center");
		Ball_T = GameObject.Find("Ball").transform;
		BFC_C = GameObject.Find("Ball_Far_Collider").GetComponent(typeof(BoxCollider)) as BoxCollider;
		BNC_C = GameObject.Find("Ball_Near_Collider").GetComponent(typeof(BoxCollider)) as BoxCollider;
		Vector3 Parent_V3 = T_Parent.parent.localPosition;
		Parent_V3.y = 2000;
		T_Parent.parent.localPosition = Parent_V3;
		T_Parent.parent.gameObject.SetActiveRecursively(false);
		Camera_Follow_Script_H = GameObject.Find("Main Camera").GetComponent(typeof(Camera_Follow_Script)) as Camera_Follow_Script;
		SM_Script_H = GameObject.Find("Sound_Manager").GetComponent(typeof(SoundManager_Script)) as SoundManager_Script;
		Controller_Script_H = Ball_T.GetComponent(typeof(Controller_Script)) as Controller_Script;
	}
	
	public virtual void Update()
	{
		if(InGame_Script.GamePaused == true)
		{
			return;
		}
	
		if((T_Parent.position.x - Ball_T.position.x) > 0 && (T_Parent.position.x - Ball_T.position.x) < Powerups_Main_Script.Destroy_Radius && Powerups_Main_Script.Destroy_What >= 3)
		{
			DestroyGate(2);
		}

		if(Disc_State == 0)
		{
			// Starts closing when the gate is less than 500 units ahead of the ball along x.
			if((T_Parent.position.x - Ball_T.position.x) < Distance_To_Start)
			{
				Disc_State = 1;
				StartTime = Time.time;
			}
		}
		else if(Disc_State == 1)
		{
			// Move_Speed eases toward 0.7 of the ball's forward speed, so a faster ball makes the
			// gate close sooner.
			Move_Speed = Mathf.Lerp(Move_Speed, Controller_Script.CurrentForwardSpeed*0.7f, Time.deltaTime*2);
			float T_float;
			// Position and spin share the same clamped parameter, so they finish together. If
			// Move_Speed stayed at 3, one second in gives 0.3 and z = 50 + (17.5 - 50) * 0.3 =
			// 40.25.
			T_float = Mathf.Lerp(InitialPos, FinalPos, (Time.time - StartTime)*Move_Speed/10);
			Vector3 T_V3 = T_Parent.localPosition;
			T_V3.z = T_float;
			T_Parent.localPosition = T_V3;
			
			CurrentRot = Mathf.Lerp(InitialRot, FinalRot, (Time.time - StartTime)*Move_Speed/10);
			T_Sibling.localEulerAngles = new Vector3(CurrentRot,0,0);
			
			// The gate counts as closed once within 0.01 of the end; unlike the disc, its position
			// is not snapped.
			if(Mathf.Abs(FinalPos - T_Parent.localPosition.z) < 0.01f)
			{
				Disc_State = 2;
			}
		}
		else if(Disc_State == 2)
		{
			if((T_Parent.position.x - Ball_T.position.x) < -100)
			{
				Disc_State = 3;
				T_Parent.parent.gameObject.SetActiveRecursively(false);
			}
		}
	}
	
	public virtual void OnCollisionEnter(Collision collision) 
	{
		// A near-collider hit costs 20 energy at orb level 1, down to 16 at level 5, or 34 in
		// story mode, and nothing at other levels. God mode skips the damage, yet the gate still
		// breaks.
		if (collision.collider == BNC_C)
		{
	        if(!InGame_Script.GodMode)
	        {
	        	if(InGame_Script.Story_Mode == false)
	        	{
	        		if(InGame_Script.CurrentOrbLevels[5] == 1)
					{
						Energy_Main_Script.CurrentEnergy -= 20;
					}
					else if(InGame_Script.CurrentOrbLevels[5] == 2)
					{
						Energy_Main_Script.CurrentEnergy -= 19;
					}
					else if(InGame_Script.CurrentOrbLevels[5] == 3)
					{
						Energy_Main_Script.CurrentEnergy -= 18;
					}
					else if(InGame_Script.CurrentOrbLevels[5] == 4)
					{
						Energy_Main_Script.CurrentEnergy -= 17;
					}
					else if(InGame_Script.CurrentOrbLevels[5] == 5)
					{
						Energy_Main_Script.CurrentEnergy -= 16;
					}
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
	        
	        DestroyGate(1);
		}
		else if (collision.collider == BFC_C)
		{
			Controller_Script.AboutToCollide = true;
		}
	    
	}
	
	public virtual void OnCollisionStay(Collision collision) 
	{
		if (collision.collider == BFC_C)
		{
			Controller_Script.AboutToCollide = true;
		}
	}
	
	public virtual void DestroyGate(int Destroy_Type)
	{
		SM_Script_H.PlayDestroy();
		// A shake impulse of 2 sits between the disc's 1 and the wall's 3.
		Camera_Follow_Script_H.Set_Cam_Shake_Impulse_Value(2);
		GameObject Temp_GO = (GameObject)Instantiate(Gate_Break_GO, T_Parent.parent.position, T_Parent.parent.rotation);
		// The break copy keeps the prefab scale; only Disc_Group is offset by the slide position
		// times 100, so the pieces appear where the gate currently is.
		Temp_GO.transform.Find("Disc_Group").localPosition = T_Parent.localPosition * 100;
		Destroy(Temp_GO, 3);
		Animation Temp_An;
		Temp_An = Temp_GO.GetComponent(typeof(Animation)) as Animation;
		Temp_An.Play("break", PlayMode.StopAll);
		if(Destroy_Type == 1)
		{
			Temp_An["break"].speed = 1.5f;
		}
		else if(Destroy_Type == 2)
		{
			Temp_An["break"].speed = 1.0f;
		}
		T_Parent.parent.gameObject.SetActiveRecursively(false);
	}
}
