using UnityEngine;

public class BallShadow : MonoBehaviour {
	
	private Transform Ball_T;
	public void Start() {
		Ball_T = GameObject.Find("Ball").transform;
	}
	
	public void Update() {
		RaycastHit Shadow_Ground_Ray = default(RaycastHit);
		// The line reaches 100 units down; with no ground in that span the hit point stays at the
		// origin.
		Vector3 Ray_extension = Ball_T.position + new Vector3(0, -100, 0);
		Physics.Linecast(Ball_T.position, Ray_extension, out Shadow_Ground_Ray); 
		transform.position = Shadow_Ground_Ray.point;
     	// Lifts the shadow 0.1 above the hit so it does not z-fight with the ground.
     	transform.position = new Vector3(transform.position.x, transform.position.y + 0.1f, transform.position.z);
	}
}
