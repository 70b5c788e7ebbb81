/*
 * Follows a player and an enemy along Catmull-Rom paths built from control points, one patch at a
 * time, and reports positions, headings and side directions. SetCurrentPatchCPs and
 * SetNextPatchCPs load the current and following patch, shifting each further along x by 3000 per
 * patch. SetNextMidPointandRotation moves the player each step and, when the patch ends, rolls the
 * leftover distance into a freshly loaded patch. The enemy runs the same way with its own
 * distance, and may cross into the next patch before the player does. Most results go into static
 * fields that other scripts read.
 */
using UnityEngine;
using System;

[System.Serializable]
public class CheckPoints_Main_Script : MonoBehaviour {

	Vector3[] CPPositions;
	Vector3[] NextCPPositions;
	public float CurrentAngle;
	public Vector3 CurrentDir;
	public static float NextCurrentAngle;
	public static float EnemyCurrentAngle;

	Transform CPs_Group;
	Transform NextCPs_Group;
	public Vector2 Current_MidPoint;

	public static float Path_Length;
	public static float NextPath_Length;
	public static float CurrentPercent;
	public static float EnemyCurrentPercent;

	public static Vector3 NextSideDir = new Vector3(0, 0, 1);
	public static Vector3 EnemySideDir = new Vector3(0, 0, 1);
	public static float EnemyCurrentDistanceOnPath=200;
	Elements_Generator_Script Elements_Generator_Script_H;
	public static int Enemy_WhichPatch;
	public static bool Enemy_Got_Behind;
	public static float DistanceWithEnemy;


	public Vector3 Tut_SideDir;
	public float Tut_CurrentAngle;

	/// <summary>
	/// Static fields keep their values between instances, so they are reset here to a fresh run.
	/// </summary>
	void Start () {
		Elements_Generator_Script_H = GameObject.Find("Ball").GetComponent("Elements_Generator_Script") as Elements_Generator_Script;

		NextCurrentAngle = 0;
		NextSideDir = new Vector3(0, 0, 1);
		EnemyCurrentAngle = 0;
		EnemySideDir = new Vector3(0, 0, 1);
		Path_Length = 3000f;
		NextPath_Length = 3000f;
		CurrentPercent = 0;
		EnemyCurrentPercent = 0;
		Enemy_WhichPatch = 0;
		Enemy_Got_Behind = false;
		DistanceWithEnemy = 0;
	}

	/// <summary>
	/// Heading in the XZ plane, measured from +x toward +z, in degrees within [0, 360); 57.3
	/// converts radians. For example, (0,0,1) gives 90.
	/// </summary>
	float PosAngleofVector(Vector3 InputVector){
		float angle = 57.3f * Mathf.Atan2(InputVector.z, InputVector.x);
		if(angle < 0) angle += 360;
		return angle;
	}

	int PatchNumber = 0;
	/// <summary>
	/// Uses PatchNumber after SetCurrentPatchCPs has incremented it, so the next patch sits one
	/// 3000 step beyond the current one.
	/// </summary>
	public void SetNextPatchCPs(){
		int Index = 0;

		NextCPs_Group = InGame_Script.NextCPs_Group.transform;
		NextPath_Length = (NextCPs_Group.GetComponent("PathLineDrawer_Script") as PathLineDrawer_Script).Path_Length;



		NextCPPositions = new Vector3[] {};
		NextCPPositions = new Vector3[(NextCPs_Group.GetComponent("PathLineDrawer_Script") as PathLineDrawer_Script).Parameterized_CPPositions.Length];
		for(Index = 0; Index < NextCPPositions.Length; Index++){
			NextCPPositions[Index] = (NextCPs_Group.GetComponent("PathLineDrawer_Script") as PathLineDrawer_Script).Parameterized_CPPositions[Index];
			NextCPPositions[Index].x += PatchNumber * 3000f;
		}
	}
	public void SetCurrentPatchCPs(){
		int Index = 0;
		CurrentAngle = 90;

		CPs_Group = InGame_Script.CPs_Group.transform;
		Path_Length = (CPs_Group.GetComponent("PathLineDrawer_Script") as PathLineDrawer_Script).Path_Length;


		CPPositions = new Vector3[] {};
		CPPositions = new Vector3[(CPs_Group.GetComponent("PathLineDrawer_Script") as PathLineDrawer_Script).Parameterized_CPPositions.Length];
		for(Index = 0; Index < CPPositions.Length; Index++){
			CPPositions[Index] = (CPs_Group.GetComponent("PathLineDrawer_Script") as PathLineDrawer_Script).Parameterized_CPPositions[Index];
			CPPositions[Index].x += PatchNumber * 3000f;
		}
		// The first call shifts by 0 and leaves PatchNumber at 1, so the matching next patch is
		// shifted by 3000.
		PatchNumber++;
	}

	/// <summary>
	/// Needs at least four points. With 7 points there are 4 sections: t=0.6 gives 2.4, so currPt
	/// is 2, u is 0.4, and pts[2..5] are used. At t≥1 the section stays at the last one and u runs
	/// past 1.
	/// </summary>
	public static Vector3 Interp (Vector3[] pts, float t) {
		t = Mathf.Clamp (t, 0, 2);
		int numSections = pts.Length - 3;
		int currPt = Mathf.Min(Mathf.FloorToInt(t * (float) numSections), numSections -1);
		float u = t * (float) numSections - (float) currPt;
		
		Vector3 a = pts [currPt];
		Vector3 b = pts [currPt + 1];
		Vector3 c = pts [currPt + 2];
		Vector3 d = pts [currPt + 3];
		return .5f * (
			(-a + 3f*b - 3f*c + d) * (u*u*u)
			+ (2f*a - 5f*b + 4f*c - d) * (u*u)
			+ (-a + c) * u
			+ 2f*b
		);
	}
	/// <summary>
	/// Returns the player's new distance along the path. The heading comes from a central
	/// difference of the spline at ±0.001.
	/// </summary>
	public float SetNextMidPointandRotation(float CurrentDistanceOnPath, float CurrentForwardSpeed){
		CurrentPercent = (CurrentDistanceOnPath + CurrentForwardSpeed) / Path_Length;
		if(CurrentPercent >= 1) {
			//this patch has ended, move to next patch


			float NextPath_Length;
			Enemy_WhichPatch = 0;
			
			NextPath_Length = Path_Length;
			(GameObject.Find("Ball").GetComponent("PatchesRandomizer") as PatchesRandomizer).CreateNewPatch();
			// For example, distance 2990 plus speed 20 on a 3000 path gives 1.0033, so the player
			// starts the new patch at 10.
			CurrentDistanceOnPath = (CurrentDistanceOnPath + CurrentForwardSpeed) - NextPath_Length;
			CurrentDistanceOnPath = Mathf.Abs(CurrentDistanceOnPath);
			Controller_Script.CurrentDistanceOnPath = CurrentDistanceOnPath;
			
			
			
			
			// The order matters, because SetNextPatchCPs relies on the PatchNumber that this call
			// advances.
			SetCurrentPatchCPs();
			SetNextPatchCPs();
			if(!InGame_Script.Tut_Mode) Elements_Generator_Script_H.IncreaseDifficulty();
			
			CurrentPercent = (CurrentDistanceOnPath + CurrentForwardSpeed) / Path_Length;
			
		}

		Vector3 MidPoint = Interp(CPPositions, CurrentPercent);
		Current_MidPoint.x = MidPoint.x;
		// The 2D midpoint stores world z in its y component.
		Current_MidPoint.y = MidPoint.z;
		Vector3 temp1 = Interp(CPPositions, CurrentPercent + 0.001f);
		Vector3 temp2 = Interp(CPPositions, CurrentPercent - 0.001f);
		CurrentDir = temp1 - temp2;
		CurrentAngle = PosAngleofVector(CurrentDir);
		// Folds the heading into (-180, 180].
		if(CurrentAngle > 180) CurrentAngle -= 360;

		return CurrentDistanceOnPath + CurrentForwardSpeed;
	}
	
	public Vector3 GetWSPointBasedOnDistance(float distanceOnPath){
		Vector3 MidPoint = Interp(CPPositions, distanceOnPath / Path_Length);
		return MidPoint;
	}
	
	/// <summary>
	/// Advances the enemy by CurrentForwardSpeed and returns its world position. It also sets the
	/// enemy heading, side direction and its gap to the player.
	/// </summary>
	public Vector3 GetWSPointBasedOnDistanceForEnemy(float CurrentForwardSpeed){
		if(Enemy_Got_Behind == true){
			Enemy_Got_Behind = false;
			// Puts the enemy back at the player's distance.
			EnemyCurrentDistanceOnPath = Controller_Script.CurrentDistanceOnPath;
		}
		
		EnemyCurrentPercent = (EnemyCurrentDistanceOnPath + CurrentForwardSpeed) / Path_Length;
		if(EnemyCurrentPercent >= 1) {	//this patch has ended, move to next patch
			// The enemy now runs on the next patch. This stays at 1 until the player also crosses,
			// when SetNextMidPointandRotation resets it to 0.
			Enemy_WhichPatch = 1;
			EnemyCurrentDistanceOnPath = (EnemyCurrentDistanceOnPath + CurrentForwardSpeed) - Path_Length;
			EnemyCurrentDistanceOnPath = Mathf.Abs(EnemyCurrentDistanceOnPath);
		}else EnemyCurrentDistanceOnPath += CurrentForwardSpeed;
		Vector3 temp1 = new Vector3();
		Vector3 temp2 = new Vector3();
		if(Enemy_WhichPatch == 0){
			EnemyCurrentPercent = EnemyCurrentDistanceOnPath / Path_Length;
			temp1 = Interp(CPPositions, EnemyCurrentPercent + 0.001f);
			temp2 = Interp(CPPositions, EnemyCurrentPercent - 0.001f);
			
			DistanceWithEnemy = EnemyCurrentDistanceOnPath - Controller_Script.CurrentDistanceOnPath;
		}else{
			EnemyCurrentPercent = EnemyCurrentDistanceOnPath / NextPath_Length;
			temp1 = Interp(NextCPPositions, EnemyCurrentPercent + 0.001f);
			temp2 = Interp(NextCPPositions, EnemyCurrentPercent - 0.001f);
			
			// The gap adds what is left of the player's patch. Player at 2900 of 3000 and enemy at
			// 50 on the next patch gives 150.
			DistanceWithEnemy = EnemyCurrentDistanceOnPath + (Path_Length - Controller_Script.CurrentDistanceOnPath);
		}
		Vector3 ForwardDir = temp1 - temp2;
		EnemySideDir = RotateY0Vector(ForwardDir, 90);
		EnemySideDir.Normalize();
		EnemyCurrentAngle = PosAngleofVector(ForwardDir);
		if(EnemyCurrentAngle > 180) EnemyCurrentAngle -= 360;
		
		
		if(Enemy_WhichPatch == 0) return Interp(CPPositions, EnemyCurrentPercent);
		else return Interp(NextCPPositions, EnemyCurrentPercent);
	}
	/// <summary>
	/// Samples the next patch by fraction and updates its static heading and side direction.
	/// </summary>
	public Vector3 GetNextWSPointBasedOnPercent(float Percent_Val){
		Vector3 temp1 = Interp(NextCPPositions, Percent_Val + 0.001f);
		Vector3 temp2 = Interp(NextCPPositions, Percent_Val - 0.001f);
		
		Vector3 ForwardDir = temp1 - temp2;
		NextSideDir = RotateY0Vector(ForwardDir, 90);
		NextSideDir.Normalize();
		NextCurrentAngle = PosAngleofVector(ForwardDir);
		if(NextCurrentAngle > 180) NextCurrentAngle -= 360;
		
		return Interp(NextCPPositions, Percent_Val);
	}
	/// <summary>
	/// Like the enemy heading calculation, but for a distance on the current patch, with the
	/// results kept on this instance.
	/// </summary>
	public void SetTutAngleAndDirBasedOnDistance(float distanceOnPath){
		float Percent_Val = distanceOnPath / Path_Length;
		Vector3 temp1 = Interp(CPPositions, Percent_Val + 0.001f);
		Vector3 temp2 = Interp(CPPositions, Percent_Val - 0.001f);
		
		Vector3 ForwardDir = temp1 - temp2;
		Tut_SideDir = RotateY0Vector(ForwardDir, 90);
		Tut_SideDir.Normalize();
		Tut_CurrentAngle = PosAngleofVector(ForwardDir);
		if(Tut_CurrentAngle > 180) Tut_CurrentAngle -= 360;
	}

	/// <summary>
	/// Rotates within the XZ plane by the given degrees and drops y. A 90-degree turn maps (1,0,0)
	/// to (0,0,1).
	/// </summary>
	Vector3 RotateY0Vector(Vector3 inputVector, float angletoRotate){
		Vector3 temp = Vector3.zero;  
		angletoRotate /= 57.30f; // Angle of Rotation
		 
		temp.x = Mathf.Cos(angletoRotate) * inputVector.x - Mathf.Sin(angletoRotate) * inputVector.z; 
		temp.z = Mathf.Sin(angletoRotate) * inputVector.x + Mathf.Cos(angletoRotate) * inputVector.z;
		
		return temp;
	}
}
