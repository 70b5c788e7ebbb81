using UnityEngine;

[System.Serializable]
public class Powerup_Script : MonoBehaviour 
{

public PU_Type_Enum PU_Type;

public virtual void Init ()
{
}

}
