/*
 * Hands the start of a pit fall to the ball's Pits_Main_Script when the ball's near collider
 * touches the pit.
 */
using UnityEngine;

[System.Serializable]
public class Pit_Script : MonoBehaviour {
    BoxCollider BNC_C;
	Pits_Main_Script Pits_Main_Script_H;
	
	public Pit_Script()
	{
	}
	
	public virtual void Start() 
	{
		Pits_Main_Script_H = GameObject.Find("Ball").GetComponent(typeof(Pits_Main_Script)) as Pits_Main_Script;
		BNC_C = GameObject.Find("Ball_Near_Collider").GetComponent(typeof(BoxCollider)) as BoxCollider;
	}
	
	public virtual void OnCollisionEnter(Collision collision) 
	{
		if (collision.collider == BNC_C)
		{
			// SetPitValues runs only while InGame_Script.PitFallingStart is false; once it is
			// true, contacts do nothing.
			if(!InGame_Script.PitFallingStart)
			{
				Pits_Main_Script_H.SetPitValues();
			}
		}
	}
}
