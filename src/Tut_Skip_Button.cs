using UnityEngine;

[System.Serializable]
public class Tut_Skip_Button : MonoBehaviour 
{

}
