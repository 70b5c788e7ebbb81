/*
 * Runs one disc obstacle: it stays hidden until the ball comes near, rises into place, and breaks
 * either when the ball hits it or when a destroy powerup reaches it. Start caches scene references
 * and parks the parent inactive. Init must run after Start, because it uses the renderer that
 * Start fetches, and it hides the disc again below its rest height. Update moves a state value
 * from 0 (waiting) to 1 (rising) to 2 (in place) to 3 (passed), and DestroyDisc swaps the disc for
 * a timed break effect.
 */
using UnityEngine;

[System.Serializable]
public class Disc_Script : MonoBehaviour {
	int Disc_State;
    Transform Ball_T;
    BoxCollider BFC_C; 
    BoxCollider BNC_C;
	Transform ParentTransform;
	float Move_Speed;
	float StartTime;
	MeshRenderer Current_MR;
	public GameObject Disc_Break_GO;
	Camera_Follow_Script Camera_Follow_Script_H;
	SoundManager_Script SM_Script_H;
	Controller_Script Controller_Script_H;
	
	/// <summary>
	/// Rise speed multiplies the elapsed time in the lerp, so at 2 the rise from -7 to 0 takes half
	/// a second.
	/// </summary>
	public Disc_Script()
	{
		Move_Speed = 2f;
	}
	
	public virtual void Init()
	{
		Vector3 Init_V3 = transform.localPosition;
		Init_V3.y = -7;
		transform.localPosition = Init_V3;
		Current_MR.enabled = false;
		Disc_State = 0;
	}
	
	public virtual void Start() 
	{
		ParentTransform = transform.parent;
		// Parks the whole parent hierarchy inactive, far above the track at y 2000; nothing in
		// this script reactivates it.
		ParentTransform.gameObject.SetActiveRecursively(false);
		Ball_T = GameObject.Find("Ball").transform;
		BFC_C = GameObject.Find("Ball_Far_Collider").GetComponent(typeof(BoxCollider)) as BoxCollider;
		BNC_C = GameObject.Find("Ball_Near_Collider").GetComponent(typeof(BoxCollider)) as BoxCollider;
		Vector3 Parent_V3 = ParentTransform.localPosition;
		Parent_V3.y = 2000;
		ParentTransform.localPosition = Parent_V3;
		Current_MR = GetComponent(typeof(MeshRenderer)) as MeshRenderer;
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
	
		// Destroy powerup: a disc ahead of the ball (positive x gap) and inside Destroy_Radius
		// breaks when Destroy_What is at least 1.
		if((ParentTransform.position.x - Ball_T.position.x) > 0 && (ParentTransform.position.x - Ball_T.position.x) < Powerups_Main_Script.Destroy_Radius && Powerups_Main_Script.Destroy_What >= 1)
		{
			DestroyDisc(2);
		}

		if(Disc_State == 0)
		{
			// Shows the disc once it is less than 250 units ahead of the ball along x, and records
			// when the rise starts.
			if((ParentTransform.position.x - Ball_T.position.x) < 250)
			{
				Current_MR.enabled = true;
				Disc_State = 1;
				StartTime = Time.time;
			}
		}
		else if(Disc_State == 1)
		{
			float T_float;
			// Lerp clamps its parameter to 0..1; for example, 0.25 s after StartTime the parameter
			// is 0.5 and y is -3.5.
			T_float = Mathf.Lerp(-7, 0, (Time.time - StartTime)*Move_Speed);
			Vector3 T_V3 = transform.localPosition;
			T_V3.y = T_float;
			transform.localPosition = T_V3;
		
			// Snaps to exactly 0 once within 0.01, so state 2 starts from the rest height.
			if(transform.localPosition.y > -0.01f)
			{
				Vector3 T2_V3 = transform.localPosition;
				T2_V3.y = 0;
				transform.localPosition = T2_V3;
				Disc_State = 2;
			}		
		}
		else if(Disc_State == 2)
		{
			// Once the ball is 100 units past, the disc deactivates, and state 3 leaves it idle
			// until Init sets state 0.
			if((ParentTransform.position.x - Ball_T.position.x) < -100)
			{
				Disc_State = 3;
				ParentTransform.gameObject.SetActiveRecursively(false);
			}
		}
	}
	
	public virtual void OnCollisionEnter(Collision collision) 
	{
		// A near-collider hit costs 10 energy at orb level 1, down to 6 at level 5, or 34 in story
		// mode; other levels cost nothing. God mode skips the damage, but the disc still breaks.
		if (collision.collider == BNC_C)
		{
	        if(!InGame_Script.GodMode)
	        {
	        	if(InGame_Script.Story_Mode == false)
	        	{
	        		if(InGame_Script.CurrentOrbLevels[5] == 1)
					{
						Energy_Main_Script.CurrentEnergy -= 10;
					}
					else if(InGame_Script.CurrentOrbLevels[5] == 2)
					{
						Energy_Main_Script.CurrentEnergy -= 9;
					}
					else if(InGame_Script.CurrentOrbLevels[5] == 3)
					{
						Energy_Main_Script.CurrentEnergy -= 8;
					}
					else if(InGame_Script.CurrentOrbLevels[5] == 4)
					{
						Energy_Main_Script.CurrentEnergy -= 7;
					}
					else if(InGame_Script.CurrentOrbLevels[5] == 5)
					{
						Energy_Main_Script.CurrentEnergy -= 6;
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
	        
	        DestroyDisc(1);
		}
		else if (collision.collider == BFC_C)
		{
			// The far collider only flags an upcoming collision on the controller; it causes no
			// damage.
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
	
	public virtual void DestroyDisc(int Destroy_Type)
	{
		SM_Script_H.PlayDestroy();
		Camera_Follow_Script_H.Set_Cam_Shake_Impulse_Value(1);
		GameObject Temp_GO = (GameObject)Instantiate(Disc_Break_GO, ParentTransform.position, ParentTransform.rotation);
		// The break copy is scaled down by 100 while its Disc_Group offset is scaled up by 100, so
		// the pieces start where the disc sits in its rise.
		Temp_GO.transform.localScale = ParentTransform.localScale/100;
		Temp_GO.transform.Find("Disc_Group").localPosition = transform.localPosition * 100;
		Destroy(Temp_GO, 3);
		Animation Temp_An;
		Temp_An = Temp_GO.GetComponent(typeof(Animation)) as Animation;
		Temp_An.Play("break", PlayMode.StopAll);
		// Type 1 (ball hit) plays the break at 1.5x speed and type 2 (powerup) at normal speed;
		// any other type keeps the clip's default speed.
		if(Destroy_Type == 1)
		{
			Temp_An["break"].speed = 1.5f;
		}
		else if(Destroy_Type == 2)
		{
			Temp_An["break"].speed = 1.0f;
		}
		ParentTransform.gameObject.SetActiveRecursively(false);
	}
}
