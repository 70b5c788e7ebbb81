using UnityEngine;

[System.Serializable]
public class PathLineDrawer_Script : MonoBehaviour 
{

public float Path_Length;
public Vector3[] Parameterized_CPPositions;

}
