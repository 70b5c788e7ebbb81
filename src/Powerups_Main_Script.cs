using UnityEngine;

[System.Serializable]
public class Powerups_Main_Script : MonoBehaviour 
{

public static int Currency_Units=0;
public static float Destroy_Radius=0;
public static int Destroy_What=0;

public virtual void Activate_Destroyer (bool Enable)
{
}

public virtual void Activate_God_Mode (bool Enable)
{
}

public virtual void PU_Collected (int PU_Type)
{
}

}
