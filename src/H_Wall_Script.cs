/*
 * Drives a wall obstacle of four panels, W1 to W4, that rise one after another from 35 units below
 * their authored heights. The wall damages the ball and breaks on contact, or breaks when a
 * destroy powerup reaches it. Start records each panel's authored y as its end height, derives the
 * start heights, caches scene references and deactivates the object. Init relies on those arrays
 * and panel transforms and drops the panels back to their start heights. Update moves a state
 * value from 0 (waiting) to 1 (rising) to 2 (passed), and Destroy_H_Wall copies each panel's
 * current height into a timed break effect.
 */
using UnityEngine;

[System.Serializable]
public class H_Wall_Script : MonoBehaviour {
	int Walls_State;
    Transform Ball_T;
    BoxCollider BFC_C; 
    BoxCollider BNC_C;
    float InitialPosDistance;
    float Move_Speed;
    /// <summary>
    /// Delay between panel starts: W2 begins after 0.25 s, W3 after 0.5 s and W4 after 0.75 s.
    /// </summary>
    float Time_Offset;
	
	Transform W1_T;
	Transform W2_T;
	Transform W3_T;
	Transform W4_T;

	float[] InitialPos;
	float[] FinalPos;
	
	float StartTime;
	
	public GameObject H_Wall_Break_GO;
	Camera_Follow_Script Camera_Follow_Script_H;
	SoundManager_Script SM_Script_H;
	Controller_Script Controller_Script_H;
	
	public H_Wall_Script()
	{
		InitialPosDistance = 35;
		Move_Speed = 5;
		Time_Offset = 0.25f;
		// These start as arrays of four zeros; Start replaces both with values read from the
		// panels.
		InitialPos = new float[4];
		FinalPos = new float[4];
	}
	
	public virtual void Init()
	{	
		Walls_State = 0;
		Vector3 Init_V3 = W1_T.localPosition;
		Init_V3.y = InitialPos[0];
		W1_T.localPosition = Init_V3;
		Init_V3 = W2_T.localPosition;
		Init_V3.y = InitialPos[1];
		W2_T.localPosition = Init_V3;
		Init_V3 = W3_T.localPosition;
		Init_V3.y = InitialPos[2];
		W3_T.localPosition = Init_V3;
		Init_V3 = W4_T.localPosition;
		Init_V3.y = InitialPos[3];
		W4_T.localPosition = Init_V3;
	}
	
	public virtual void Start() 
	{
		W1_T = transform.Find("W1");
		W2_T = transform.Find("W2");
		W3_T = transform.Find("W3");
		W4_T = transform.Find("W4");
		FinalPos = new float[]{W1_T.localPosition.y, W2_T.localPosition.y, W3_T.localPosition.y, W4_T.localPosition.y};
		// Start heights sit 35 below the authored heights; for example, a panel authored at y 10
		// starts at -25.
		InitialPos = new float[]{W1_T.localPosition.y - InitialPosDistance, W2_T.localPosition.y - InitialPosDistance, W3_T.localPosition.y - InitialPosDistance, W4_T.localPosition.y - InitialPosDistance};
		Ball_T = GameObject.Find("Ball").transform;
		BFC_C = GameObject.Find("Ball_Far_Collider").GetComponent(typeof(BoxCollider)) as BoxCollider;
		BNC_C = GameObject.Find("Ball_Near_Collider").GetComponent(typeof(BoxCollider)) as BoxCollider;
		// Deactivates itself after caching; nothing here reactivates it, so Update runs only once
		// something else enables the object.
		gameObject.SetActiveRecursively(false);
		Camera_Follow_Script_H = GameObject.Find("Main Camera").GetComponent(typeof(Camera_Follow_Script)) as Camera_Follow_Script;
		SM_Script_H = GameObject.Find("Sound_Manager").GetComponent(typeof(SoundManager_Script)) as SoundManager_Script;
		Controller_Script_H = GameObject.Find("Ball").GetComponent(typeof(Controller_Script)) as Controller_Script;
	}
	
	public virtual void Update()
	{
		if(InGame_Script.GamePaused == true)
		{
			return;
		}
	
		if((transform.position.x - Ball_T.position.x) > 0 && (transform.position.x - Ball_T.position.x) < Powerups_Main_Script.Destroy_Radius && Powerups_Main_Script.Destroy_What >= 2)
		{
			Destroy_H_Wall(2);
		}
	
		if(Walls_State == 0)
		{
			// Starts rising when the wall is less than 350 units ahead of the ball along x.
			if((transform.position.x - Ball_T.position.x) < 350)
			{
				Walls_State = 1;
				StartTime = Time.time;
			}
		}
		else if(Walls_State == 1)
		{
			float T_float;
			// Each frame closes a fraction deltaTime*5 of the remaining gap, about 0.083 at 60
			// fps, so the panel approaches its end height with no fixed finish time and no snap.
			T_float = Mathf.Lerp(W1_T.localPosition.y, FinalPos[0], Time.deltaTime*Move_Speed);
			Vector3 T_V3 = W1_T.localPosition;
			T_V3.y = T_float;
			W1_T.localPosition = T_V3;
			
			if(Time.time - StartTime > Time_Offset)
			{
				T_float = Mathf.Lerp(W2_T.localPosition.y, FinalPos[1], Time.deltaTime*Move_Speed);
				T_V3 = W2_T.localPosition;
				T_V3.y = T_float;
				W2_T.localPosition = T_V3;
			}
			
			if(Time.time - StartTime > Time_Offset*2)
			{
				T_float = Mathf.Lerp(W3_T.localPosition.y, FinalPos[2], Time.deltaTime*Move_Speed);
				T_V3 = W3_T.localPosition;
				T_V3.y = T_float;
				W3_T.localPosition = T_V3;
			}
			
			if(Time.time - StartTime > Time_Offset*3)
			{
				T_float = Mathf.Lerp(W4_T.localPosition.y, FinalPos[3], Time.deltaTime*Move_Speed);
				T_V3 = W4_T.localPosition;
				T_V3.y = T_float;
				W4_T.localPosition = T_V3;
			}
		
			// Deactivation is checked only after 3 s of rising and once the ball is 100 units
			// past; state 2 leaves the wall idle until Init sets state 0.
			if(Time.time - StartTime > 3)	
			{
				if((transform.position.x - Ball_T.position.x) < -100)
				{
					Walls_State = 2;
					gameObject.SetActiveRecursively(false);
				}
			}		
		}
	}
	
	public virtual void OnCollisionEnter(Collision collision) 
	{
		// A near-collider hit costs 20 energy at orb level 1, down to 16 at level 5, or 34 in
		// story mode. God mode skips the damage, but the wall still breaks.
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
	        
	        Destroy_H_Wall(1);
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
	
	public virtual void Destroy_H_Wall(int Destroy_Type)
	{
		SM_Script_H.PlayDestroy();
		Camera_Follow_Script_H.Set_Cam_Shake_Impulse_Value(3);
		GameObject Temp_GO = (GameObject)Instantiate(H_Wall_Break_GO, transform.position, transform.rotation);
		// The break copy is scaled by 1/100, and each of its panels gets the live panel height
		// times 100 while keeping the prefab's x and z. The pieces therefore start at the heights
		// the panels have reached so far.
		Temp_GO.transform.localScale = transform.localScale/100;
		Transform Break_T = Temp_GO.transform.Find("W1");
		Vector3 Break_V3 = Break_T.localPosition;
		Break_V3.y = W1_T.localPosition.y*100;
		Break_T.localPosition = Break_V3;
		Break_T = Temp_GO.transform.Find("W2");
		Break_V3 = Break_T.localPosition;
		Break_V3.y = W2_T.localPosition.y*100;
		Break_T.localPosition = Break_V3;
		Break_T = Temp_GO.transform.Find("W3");
		Break_V3 = Break_T.localPosition;
		Break_V3.y = W3_T.localPosition.y*100;
		Break_T.localPosition = Break_V3;
		Break_T = Temp_GO.transform.Find("W4");
		Break_V3 = Break_T.localPosition;
		Break_V3.y = W4_T.localPosition.y*100;
		Break_T.localPosition = Break_V3;
		Destroy(Temp_GO, 3);
		Animation Temp_An;
		Temp_An = Temp_GO.GetComponent(typeof(Animation)) as Animation;
		Temp_An.Play("break", PlayMode.StopAll);
		// Type 1 (contact) plays the break at 1.5x speed and type 2 (powerup) at normal speed.
		if(Destroy_Type == 1)
		{
			Temp_An["break"].speed = 1.5f;
		}
		else if(Destroy_Type == 2)
		{
			Temp_An["break"].speed = 1.0f;
		}
		gameObject.SetActiveRecursively(false);
	}
}
