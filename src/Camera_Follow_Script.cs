/*
 * Keeps the main camera behind the ball along its heading. Each frame it eases the camera's yaw
 * toward the controller's angle and the follow distance toward a target that depends on game
 * state, and ties the sky's x position to the camera. Update runs Camera_Main every unpaused
 * frame, and only once when a pause begins. Camera_Main picks a placement by state: pit-fall or
 * second-life states, zero energy with a death status, story-mode ending, or a plain follow. Other
 * scripts trigger shakes through the static impulse and boost fields or through
 * Set_Cam_Shake_Impulse_Value, which also notifies the tutorial and achievement scripts.
 */
using UnityEngine;

public class Camera_Follow_Script : MonoBehaviour {
	public Transform theBall;
	private Transform Cam_T;
	private Camera Cam;
	private Transform Ball_Mesh_T;
	private Controller_Script Controller_Script_H;
	private Ach_Script Ach_Script_H;
	private Vector3 Cam_Direction;
	private float CurrentCamDir = 90f;
	private Transform Sky_T;
	private float Sky_Offset;
	/// <summary>
	/// Used as the target fieldOfView in Camera_Main, not as an orthographic size.
	/// </summary>
	public float WantedOrthoSize = 65f;
	private float St_Cam_RotX;
	private float St_Cam_RotZ;
	[System.NonSerialized]
	public static float Shake_Boost_Speed = 60f;
	[System.NonSerialized]
	public static float Cam_Shake_Impulse;
	[System.NonSerialized]
	public static bool Cam_Shake_Boost;
	
	private Vector3 AdditiveShakeRot;
	private Vector3 CurrentShakeRot; 
	private Transform HUD_Cam_T;
	private float Cam_Curr_YPos;
	private Missions_Script Missions_Script_H;
	/// <summary>
	/// Set when a pause begins, so that only one Camera_Main pass runs during the pause.
	/// </summary>
	private bool Set_Cam_once;
	private float cam_pos_temp;
	/// <summary>
	/// Follow distance actually used; it eases toward Cam_Dist_Lerp_val, so a change from 15 to 30
	/// is smooth rather than a jump.
	/// </summary>
	private float cam_dist_temp = 15;
	private Vector3 Lerp_Vector = Vector3.zero;
	[System.NonSerialized]
	public static int Death_Cam_Status;
	private float Cam_Dist_Lerp_val = 15f;
	private bool Groundhit;
	
	
	public void Start() {
		Cam_T = Camera.main.transform;
		Cam = Camera.main;
		Ball_Mesh_T = GameObject.Find("Ball_Mesh").transform;
		Controller_Script_H = GameObject.Find("Ball").GetComponent(typeof(Controller_Script)) as Controller_Script;
		Missions_Script_H = GameObject.Find("Ball").GetComponent(typeof(Missions_Script)) as Missions_Script;
		if(InGame_Script.Ipad == true)
			(GameObject.Find("HUD_Main_Group/HUD_Camera").GetComponent(typeof(Camera)) as Camera).fieldOfView = 71;
		if(InGame_Script.LoadedFromMenu == true)
			Ach_Script_H = GameObject.Find("Controller").GetComponent(typeof(Ach_Script)) as Ach_Script;
		
		Sky_T = GameObject.Find("Sky").transform;
		// The sky's x is later set to this offset plus the camera's x, so the sky keeps its
		// starting lateral offset of 600 from the camera.
		Sky_Offset = Sky_T.localPosition.x + 600f;
		
		WantedOrthoSize = Camera.main.orthographicSize;
		SetCameraAtStart();
		// Pitch and roll are captured after initial placement; Camera_Main holds them fixed and
		// changes only the yaw.
		St_Cam_RotX = Cam_T.localEulerAngles.x;
		St_Cam_RotZ = Cam_T.localEulerAngles.z;
		Cam_Shake_Impulse = 0;
		Cam_Shake_Boost = false;
		AdditiveShakeRot = Random.insideUnitSphere;
		CurrentShakeRot = new Vector3(0,0,0);
		// Overrides the orthographicSize read above, so the field of view target always starts at
		// 65.
		WantedOrthoSize = 65f;
		Death_Cam_Status = 0;
		HUD_Cam_T = GameObject.Find("HUD_Main_Group/PauseMenu/PM_Elements").transform;
		
	}


	public void Update() {
		
		if(InGame_Script.GamePaused==true)
		{
			if(!Set_Cam_once)
			{
				Set_Cam_once = true;
				Camera_Main();
			}
		}
		else
		{
			Set_Cam_once = false;
			Camera_Main();
		}
	}

	private void Camera_Main() {
		cam_dist_temp = Mathf.Lerp(cam_dist_temp, Cam_Dist_Lerp_val, Time.deltaTime * 1.5f);
		// && binds tighter than ||, so this is PitFallingStart, or SecondLife_Status above 4 but
		// not 10.
		if(InGame_Script.PitFallingStart == true || Controller_Script.SecondLife_Status > 4 && Controller_Script.SecondLife_Status != 10)
		{
			PitFallingCamera();
			Sky_T.localPosition = new Vector3(Sky_Offset + Camera.main.transform.position.x, Sky_T.localPosition.y, Sky_T.localPosition.z);
		}
		else
		{
			// The ball's height is recorded on every non-falling frame; PitFallingCamera holds the
			// camera 10 above the last recorded height while the ball drops.
			Cam_Curr_YPos = Ball_Mesh_T.position.y;
			// For CurrentAngle 30, the yaw eases toward 60 degrees.
			CurrentCamDir = Mathf.Lerp(CurrentCamDir, ((-Controller_Script.CurrentAngle) + 90f), Time.deltaTime * 4f);
			Cam_T.localEulerAngles = new Vector3(St_Cam_RotX, CurrentCamDir, St_Cam_RotZ);
			// For CurrentAngle 0 this gives (-1,0,0); for 90 it gives about (0,0,-1). The camera
			// then sits this far behind the ball, 10 units up.
			Cam_Direction = RotateY0Vector(new Vector3((-1), 0, 0), (-Controller_Script.CurrentAngle));
			if(Energy_Main_Script.CurrentEnergy <= 0)
			{
				if(Death_Cam_Status == 1)
				{
					// Status 1 eases the distance out to 30. Status 2 eases it back to 15, and
					// both reset the view target to 65. The other case keeps the current view
					// target.
					Cam_Dist_Lerp_val = 30;
					Cam_T.position = Ball_Mesh_T.position + (Cam_Direction * cam_dist_temp);
					Cam_T.position = new Vector3(Cam_T.position.x, Ball_Mesh_T.position.y + 10f, Cam_T.position.z);
					WantedOrthoSize = 65;
				}
				else if(Death_Cam_Status == 2)
				{
					Cam_Dist_Lerp_val = 15;
					Cam_T.position = Ball_Mesh_T.position + (Cam_Direction * cam_dist_temp);
					Cam_T.position = new Vector3(Cam_T.position.x, Ball_Mesh_T.position.y + 10f, Cam_T.position.z);
					WantedOrthoSize = 65;
				}
				else
				{
					Cam_Dist_Lerp_val = 15;
					Cam_T.position = Ball_Mesh_T.position + (Cam_Direction * cam_dist_temp);
					Cam_T.position = new Vector3(Cam_T.position.x, Cam_T.position.y + 10f, Cam_T.position.z);
				}
			}
			else
			{
				if(InGame_Script.Story_Mode && Missions_Script.FTB_Status >= 2)
				{
					if(Missions_Script_H.CheckPostEndingType())
					{
						Cam_Dist_Lerp_val = 40;
						// Status 2 places the camera and stores a height 20 above it. Higher
						// statuses stop following the ball and rise toward that height.
						if(Missions_Script.FTB_Status == 2)
						{
							Cam_T.position = Ball_Mesh_T.position + (Cam_Direction * cam_dist_temp);
							Cam_T.position = new Vector3(Cam_T.position.x, Cam_T.position.y + 10f, Cam_T.position.z);
							cam_pos_temp = Cam_T.position.y + 20;
						}
						else
						{
							// Lerping x toward itself minus 2 moves it 4·deltaTime each frame, a
							// steady drift of 4 units per second along −x.
							Cam_T.position = new Vector3(Mathf.Lerp(Cam_T.position.x, Cam_T.position.x - 2, Time.deltaTime * 2), Cam_T.position.y, Cam_T.position.z);
							Cam_T.position = new Vector3(Cam_T.position.x, Mathf.Lerp(Cam_T.position.y, cam_pos_temp, Time.deltaTime * 2), Cam_T.position.z);
						}
					}
					else
					{
						Cam_Dist_Lerp_val = 30;
						Cam_T.position = Ball_Mesh_T.position + (Cam_Direction * cam_dist_temp);
						Cam_T.position = new Vector3(Cam_T.position.x, Cam_T.position.y + 10f, Cam_T.position.z);
					}
					Sky_T.localPosition = new Vector3(Sky_Offset + Camera.main.transform.position.x, Sky_T.localPosition.y, Sky_T.localPosition.z);
				}
				else
				{
					Cam_Dist_Lerp_val = 15;
					Cam_T.position = Ball_Mesh_T.position + (Cam_Direction * cam_dist_temp);
					Cam_T.position = new Vector3(Cam_T.position.x, Cam_T.position.y + 10f, Cam_T.position.z);
				}
			}
			Sky_T.localPosition = new Vector3(Sky_Offset + Camera.main.transform.position.x, Sky_T.localPosition.y, Sky_T.localPosition.z);
			
			Cam.fieldOfView = Mathf.Lerp(Cam.fieldOfView, WantedOrthoSize, Time.deltaTime * 2f);
			// Shakes are applied after placement, so their offsets sit on a fresh position each
			// frame and do not build up.
			if(Cam_Shake_Impulse > 0)
			{
				Make_Cam_Shake_Impulse();
			}
			if(Cam_Shake_Boost)
			{
				Make_Cam_Shake_Boost();
			}
		}
	}
	
	private Vector3 RotateY0Vector(Vector3 inputVector, float angletoRotate)
	{
		Vector3 outputVector = Vector3.zero;
		// 57.3 approximates degrees per radian.
		angletoRotate = angletoRotate / 57.3f;
		outputVector.x = (Mathf.Cos(-angletoRotate) * inputVector.x) - (Mathf.Sin(-angletoRotate) * inputVector.z);
		outputVector.z = (Mathf.Sin(-angletoRotate) * inputVector.x) + (Mathf.Cos(-angletoRotate) * inputVector.z);
		return outputVector;
	}
	
	private void SetCameraAtStart()
	{
		transform.position = new Vector3(theBall.position.x, transform.position.y, transform.position.z);
		transform.position = new Vector3(transform.position.x, transform.position.y, theBall.position.z);
		// Uses Time.deltaTime inside Start, so the yaw moves only one small step from 90; Update
		// finishes the easing.
		CurrentCamDir = Mathf.Lerp(CurrentCamDir, ((-Controller_Script.CurrentAngle) + 90f), Time.deltaTime * 4f);
		Cam_T.localEulerAngles = new Vector3(Cam_T.localEulerAngles.x, CurrentCamDir, Cam_T.localEulerAngles.z);
		Cam_Direction = RotateY0Vector(new Vector3((-1), 0, 0), (-Controller_Script.CurrentAngle));
		// The fixed distance 15 matches the starting value of cam_dist_temp, so the first
		// Camera_Main frame does not jump.
		Cam_T.position = Ball_Mesh_T.position + (Cam_Direction * 15f);
		Cam_T.position = new Vector3(Cam_T.position.x, Cam_T.position.y + 10f, Cam_T.position.z); 
	}
	
	private void Make_Cam_Shake_Impulse()
	{
		Cam_T.position = new Vector3(Cam_T.position.x, Cam_T.position.y + Random.Range(-Cam_Shake_Impulse, Cam_Shake_Impulse), Cam_T.position.z);
		Cam_T.position = new Vector3(Cam_T.position.x, Cam_T.position.y, Cam_T.position.z + Random.Range(-Cam_Shake_Impulse, Cam_Shake_Impulse));
		// Shrinks by the factor (1 − 4·deltaTime) each frame; at 60 fps, 2 becomes about 1.87. It
		// snaps to 0 below 0.01, so the caller's check stops the shake.
		Cam_Shake_Impulse = Cam_Shake_Impulse - (Time.deltaTime * Cam_Shake_Impulse * 4f);
		if(Cam_Shake_Impulse < 0.01f)
		{
			Cam_Shake_Impulse = 0;
		}
	}
	
	private void Make_Cam_Shake_Boost()
	{
		// The random target is scaled by Shake_Boost_Speed/60, so the wobble weakens, and slows,
		// as the speed decays from 60 to 10. That decay takes 10 seconds.
		CurrentShakeRot = Vector3.Lerp(CurrentShakeRot, AdditiveShakeRot * Shake_Boost_Speed/60f, Time.deltaTime * (Shake_Boost_Speed/1.5f));
		Cam_T.Rotate(CurrentShakeRot);
		Shake_Boost_Speed = Shake_Boost_Speed - (Time.deltaTime * 5f);
		Shake_Boost_Speed = Mathf.Clamp(Shake_Boost_Speed, 10f, 60f);
		// Once the current wobble reaches its target, a new random target is picked.
		if((CurrentShakeRot - AdditiveShakeRot * Shake_Boost_Speed/60f).magnitude < 0.05f)
		{
			AdditiveShakeRot = Random.insideUnitSphere;
		}
	}
	
	public void Set_Cam_Shake_Impulse_Value(int CSI_Val)
	{
		// Values outside 1–5 leave the impulse unchanged but still notify the tutorial and
		// achievements.
		if(CSI_Val == 1)
		{
			Cam_Shake_Impulse = 1f;
		}
		else if(CSI_Val == 2)
		{
			Cam_Shake_Impulse = 2f;
		}
		else if(CSI_Val == 3)
		{
			Cam_Shake_Impulse = 1.3f;
		}
		else if(CSI_Val == 4)
		{
			Cam_Shake_Impulse = 1.5f;
		}
		else if(CSI_Val == 5)
		{
			Cam_Shake_Impulse = 1.3f;
		}


		if(InGame_Script.Tut_Mode == true && Tut_Script.Tut_Stage == 12)
			Tut_Script.CollidedWithObstacles = true;
		if(InGame_Script.LoadedFromMenu)
			Ach_Script_H.ObjectDestroyed(CSI_Val);
	}
	
	
	private void PitFallingCamera()
	{
		if(Energy_Main_Script.Lives > 1)
		{
			// Cam_Direction is not recomputed here, so the camera keeps the last heading from
			// before the fall.
			Camera.main.transform.LookAt(Ball_Mesh_T.position + new Vector3(0, 8, 0));
			if(Controller_Script.SecondLife_Status == 9)
			{
				Cam_Dist_Lerp_val = 15;
				// SecondLife_Status 9 eases the camera back to the full follow position.
				Cam_T.position = Vector3.Lerp(Cam_T.position, (Ball_Mesh_T.position + (Cam_Direction * cam_dist_temp) + new Vector3(0, 10, 0)), Time.deltaTime * 2);
			}
			else
			{
				Cam_Dist_Lerp_val = 15;
				Cam_T.position = new Vector3((Ball_Mesh_T.position + (Cam_Direction * cam_dist_temp)).x, Cam_T.position.y, Cam_T.position.z);
				Cam_T.position = new Vector3(Cam_T.position.x, Cam_T.position.y, (Ball_Mesh_T.position + (Cam_Direction * cam_dist_temp)).z);
				Cam_T.position = new Vector3(Cam_T.position.x, Cam_Curr_YPos + 10, Cam_T.position.z);
			}
		}
		else
		{
			Camera.main.transform.LookAt(Ball_Mesh_T.position + new Vector3(0, 8, 0));
			Cam_Dist_Lerp_val = 15;
			Cam_T.position = new Vector3((Ball_Mesh_T.position + (Cam_Direction * cam_dist_temp)).x, Cam_T.position.y, Cam_T.position.z);
			Cam_T.position = new Vector3(Cam_T.position.x, Cam_T.position.y, (Ball_Mesh_T.position + (Cam_Direction * cam_dist_temp)).z);
			Cam_T.position = new Vector3(Cam_T.position.x, Cam_Curr_YPos + 10, Cam_T.position.z);
		}
	}
}
