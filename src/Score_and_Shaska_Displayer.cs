using UnityEngine;

[System.Serializable]
public class Score_and_Shaska_Displayer : MonoBehaviour 
{

public static int Current_Visual_Mileage=0;
public static int Mileage_Notif_Flag=0;

public virtual void AddBonus (int Bonus)
{
}

public virtual void SetPM_Numbers ()
{
}

public virtual void SetDM_Numbers ()
{
}

public virtual void Update_DM_Numbers (int Index)
{
}

}
