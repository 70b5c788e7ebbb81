/*
 * Drives a pickup that is either a crystal or, when its name lacks "G_Crystal", a sensor with two
 * glows and a spinning orb. Start caches scene objects by name. FixedUpdate animates the pickup
 * and steps PU_State. In state 0 it waits for the ball, or in coop mode 12 the enemy ball, to come
 * within 25 units. State 1 flies it to the HUD corner and plays the spark, and state 2 pulls it
 * into the enemy ball. Both pickup paths end by deactivating the object.
 */
using UnityEngine;

[System.Serializable]
public class Mission_Objects_Script : MonoBehaviour  {

	
	private Transform Ball_Center_T ;
/// <summary>
/// 0 = waiting, 1 = taken by the player, 2 = taken by the enemy in coop; it leaves 0 only from the
/// waiting branch of FixedUpdate.
/// </summary>
int PU_State  = 0;
float StartTime  = 0;
private Transform Crystal_Group_T  ; //Only for crystals
private Transform Arrow_T  ; //Only for crystals
private Transform Enemy_Center_T  ; //Only for crystals
bool ShouldAlsoCheckForEnemy  = false;
/// <summary>
/// Grows by 360 each second, so alpha_value runs through one full cosine cycle per second.
/// </summary>
float alpha_angle  = 0;
float alpha_value  = 0;

private Transform cam  ; //Only for crystals
private Transform HUD_Crystal_T  ; //Only for crystals
private ParticleSystem HUD_Crystal_spark_PS  ; //Only for crystals
private Transform HUD_Crystal_icon  ; //Only for crystals

private Transform Glow1  ;
private Transform Glow2  ;
private Transform orb  ;

private SoundManager_Script SM_Script_H  ;
float spark_time  = 0;
bool play_spark  = false;
public float val  = 0;
public void  Start (){
	
//For the ball
	Ball_Center_T = GameObject.Find("Ball_Center").transform;
	SM_Script_H = GameObject.Find ("Sound_Manager").GetComponent (typeof(SoundManager_Script)) as SoundManager_Script;
	
	if (Missions_Script.CurrentMissionMode == 12) {//Coop
		Enemy_Center_T = Enemy_Controller_Script.ThisTransform;
		ShouldAlsoCheckForEnemy = true;
	}
	
//For the crystals
	Crystal_Group_T = transform.Find("Crystal_Group");
	Arrow_T = transform.Find("arrow");

	cam = GameObject.Find("HUD_Camera").transform;
	HUD_Crystal_T = GameObject.Find("HUD_Crystal").transform;
	HUD_Crystal_spark_PS = HUD_Crystal_T.Find("crystal_explosion").GetComponent (typeof(ParticleSystem)) as ParticleSystem;
	HUD_Crystal_icon = HUD_Crystal_T.Find("Pointers_Group").transform;
	
	
//For the sensor
	if (!transform.name.Contains("G_Crystal")) {
		
		Glow1 = transform.Find("Glow1");
		Glow2 = transform.Find("Glow2");
		
		orb= transform.Find("orb");
	}

}

public void  FixedUpdate (){
	if (InGame_Script.GamePaused == true)
		return;
	
//For the Sensor
	if (!transform.name.Contains("G_Crystal")) {
		orb.Rotate(0,0,500*Time.deltaTime);
		
		val += Time.deltaTime*1;
		// Mathf.Repeat wraps val into 0..1, so each glow grows from zero to (2,2,1) once per
		// second. The 0.5 offset keeps the two glows half a cycle apart.
		Glow1.localScale = Vector3.Lerp( new Vector3(0,0,0), new Vector3(2,2,1), Mathf.Repeat(val, 1) );
		Glow2.localScale = Vector3.Lerp( new Vector3(0,0,0), new Vector3(2,2,1), Mathf.Repeat(val+0.5f, 1) );		
	}

	
	
	
//For the crystals
	alpha_angle += Time.fixedDeltaTime*360;
	alpha_value = Mathf.Cos(0.017453292f*alpha_angle);
	
	// Adds the cosine to the arrow's current height every step, so the arrow bobs around its start
	// height rather than tracing the cosine directly.
	Arrow_T.localPosition = new Vector3(Arrow_T.localPosition.x, Arrow_T.localPosition.y+alpha_value, Arrow_T.localPosition.z);
	
	if (PU_State == 1){//Fly Towards The HUD Camera
		transform.localPosition = Vector3.Lerp(transform.localPosition, new Vector3(-12.8f,6,17), Time.fixedDeltaTime*3);
		HUD_Crystal_icon.localScale = Vector3.Lerp(HUD_Crystal_icon.localScale, new Vector3(1.5f, 1.5f, 1), Time.fixedDeltaTime*9);
		transform.localScale = Vector3.Lerp(transform.localScale, new Vector3(0.15f,0.15f,0.15f), Time.fixedDeltaTime*50);
		
		
		
		
		// The lerp only approaches x = -12.8 and never reaches it, so -11 serves as the arrival
		// threshold.
		if (transform.localPosition.x <= -11 ) {//Crystal has come to Camera
			if (!play_spark) {
				HUD_Crystal_spark_PS.Play();
				spark_time = Time.time;
				play_spark = true;
				// Deactivating stops later FixedUpdate calls, but the rest of this block still
				// runs once in this step.
				transform.gameObject.SetActiveRecursively(false);
			}

			if (!transform.name.Contains("G_Crystal"))
				((TrailRenderer)orb.Find("Orb_Shadow").GetComponent(typeof(TrailRenderer))).enabled=true;
			HUD_Crystal_icon.localScale = new Vector3(1,1,1);
			Crystal_Group_T.localPosition= new Vector3(0,1000,0);
		}
	}
	else if (PU_State == 2){//Fly Towards The Enemy Ball For Coop
		// The lerp factor is twice the elapsed time, so it is 0.4 at the 0.2 s cutoff below; the
		// object is hidden before it fully reaches the enemy.
		transform.position = Vector3.Lerp(transform.position, Enemy_Center_T.position, (Time.time - StartTime)*2);
		transform.localScale = Vector3.Lerp(transform.localScale, new Vector3(0.2f, 0.2f, 0.2f), (Time.time - StartTime)*2);
		
		
		if (Time.time - StartTime > 0.2f){
				transform.gameObject.SetActiveRecursively(false);
		}
	}
	else {
		var UVector= (transform.position - Ball_Center_T.position);
		var near_distance = 25;

		if (UVector.magnitude < near_distance) {//If ball is near the crystal
			if (!transform.name.Contains("G_Crystal")) {
				Glow1.transform.renderer.enabled = false;
				Glow2.transform.renderer.enabled = false;
				((TrailRenderer)orb.Find("Orb_Shadow").GetComponent(typeof(TrailRenderer))).enabled=false;
			}
			// Reparents to the HUD camera and sets local (0, 0, 17), the start point of the flight
			// that state 1 animates.
			transform.parent = cam.transform;
			transform.localPosition = new Vector3(transform.localPosition.x, transform.localPosition.y, 17);
			transform.localPosition = new Vector3(0, transform.localPosition.y, transform.localPosition.z);
			transform.localPosition = new Vector3(transform.localPosition.x, 0, transform.localPosition.z);
			Arrow_T.localPosition = new Vector3(Arrow_T.localPosition.x, 1000, Arrow_T.localPosition.z);
			
			PU_State = 1;
			SM_Script_H.PlaySound(Sounds_List.CrystalPickup);
			StartTime = Time.time;
		}
		
		
		// Runs after the ball check, so if both balls are within 25 units in the same step the
		// state ends as 2.
		if (ShouldAlsoCheckForEnemy == true ) {
			var UVector2 = transform.position - Enemy_Center_T.position;
			var near_distance2 = 25;

			if (UVector2.magnitude < near_distance2) {//If Enemy ball is near the crystal in coop
				
				PU_State = 2;
				StartTime = Time.time;
			}
		}
	}	
}


}
