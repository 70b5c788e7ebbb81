/*
 * Slides a notification in from the right, holds it, slides it back out and then destroys its own
 * object. Update steps DM_State: 0 keeps it parked far above for half a second and until the game
 * is unpaused, 1 eases it in over 0.75 s, 2 holds it for 4 s, and 3 eases it out and destroys it.
 * Only state 0 checks for pause.
 */
using UnityEngine;

public class DreamMaker_Notif_Script : MonoBehaviour
{
    float StartTime;

	int DM_State;

	float StartY;
	float Curr_Lerp_ISin_Val;
	float Curr_Lerp_Val;
	float FinalXPos;
	
	public void Start () 
	{
		FinalXPos = 100;
		
		// The end x shifts with aspect ratio: at 3:2 it stays 100, and at 16:9 it becomes
		// (1.778/1.5 − 1)·5·30 ≈ 27.8 more, about 127.8.
		float Aspect_Ratio = (float)Screen.width/(float)Screen.height;
		float Normalized_Ratio = Aspect_Ratio/1.5f;
		Normalized_Ratio -= 1;
		Normalized_Ratio *= 5;
		
		FinalXPos += Normalized_Ratio * 30;

		StartY = transform.localPosition.y;
		Vector3 Temp_Pos = transform.localPosition;
		// Parks the object at y 10000 until state 0 ends; StartY keeps the real height to restore.
		Temp_Pos.y = 10000;
		transform.localPosition = Temp_Pos;
		StartTime = 0;
		DM_State = 0;
	}
	
	public void Update() 
	{
		if(DM_State == 0)
		{
			StartTime += Time.deltaTime;
			
			if(StartTime > 0.5f && !InGame_Script.GamePaused)
			{
				Vector3 Temp_Pos = transform.localPosition;
				Temp_Pos.x = FinalXPos + 100;
				transform.localPosition = Temp_Pos;
				Temp_Pos = transform.localPosition;
				Temp_Pos.y = StartY;
				transform.localPosition = Temp_Pos;
				
				DM_State = 1;
				StartTime = 0;
			}			
		}
		else if(DM_State == 1)
		{
			StartTime += Time.deltaTime;
			// sin(2t) rises from 0 toward 1 as t nears 0.785 s; the phase ends when 2t passes 1.5
			// (sin ≈ 0.997), and x is snapped to its end value.
			Curr_Lerp_ISin_Val = StartTime*2f;
			Curr_Lerp_Val = Mathf.Sin(Curr_Lerp_ISin_Val);
			
			Vector3 Temp_Pos = transform.localPosition;
			Temp_Pos.x = Mathf.Lerp(FinalXPos + 100, FinalXPos, Curr_Lerp_Val);
			transform.localPosition = Temp_Pos;
			if(Curr_Lerp_ISin_Val > 1.5f)
			{
				StartTime = 0;
				Temp_Pos = transform.localPosition;
				Temp_Pos.x = FinalXPos;
				transform.localPosition = Temp_Pos;
				
				DM_State = 2;
			}
		}
		else if(DM_State == 2)
		{
			StartTime += Time.deltaTime;
			
			if(StartTime > 4)
			{
				StartTime = 0;
				DM_State = 3;
			}
		}
		else if(DM_State == 3)
		{
			StartTime += Time.deltaTime;
			Curr_Lerp_ISin_Val = StartTime*2f;
			Curr_Lerp_Val = Mathf.Sin(Curr_Lerp_ISin_Val);
			
			Vector3 Temp_Pos = transform.localPosition;
			Temp_Pos.x = Mathf.Lerp(FinalXPos, FinalXPos + 100, Curr_Lerp_Val);
			transform.localPosition = Temp_Pos;
			// The threshold 1.53 gives sin ≈ 0.999, so the object is nearly at FinalXPos + 100
			// before it is parked and destroyed.
			if(Curr_Lerp_ISin_Val > 1.53f)
			{
				StartTime = 0;
				Temp_Pos = transform.localPosition;
				Temp_Pos.y = 10000;
				transform.localPosition = Temp_Pos;
				
				// Destroy takes effect after the current frame, so the assignment below still
				// runs.
				Destroy(this.gameObject);
				DM_State = 4;
			}
		}
	}
}
