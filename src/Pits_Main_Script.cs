/*
 * Drains the player's energy while the ball falls into a pit. SetPitValues, called from elsewhere,
 * sets the shared pit-falling flag, picks a drain rate and records the fall's start time, forward
 * speed and an X position on Controller_Script. Update then subtracts rate times frame time on
 * each unpaused frame. Start must run first so that the ball's Transform is found.
 */
using UnityEngine;

[System.Serializable]
public class Pits_Main_Script : MonoBehaviour
{
    private Ach_Script Ach_Script_H;
    private Transform Ball_T;
    private float Current_Energy_Depletion_Speed;


    private Controller_Script Controller_Script_H;

    public virtual void Start()
    {
        if (InGame_Script.LoadedFromMenu)
            Ach_Script_H = GameObject.Find("Controller").GetComponent(typeof (Ach_Script)) as Ach_Script;

        Ball_T = GameObject.Find("Ball").transform;
        Controller_Script_H = Ball_T.GetComponent(typeof (Controller_Script)) as Controller_Script;
    }

    public virtual void Update()
    {
        if (InGame_Script.GamePaused == true)
            return;

        if (InGame_Script.PitFallingStart)
            Energy_Main_Script.CurrentEnergy -= Current_Energy_Depletion_Speed*Time.deltaTime;
    }

    public virtual void SetPitValues()
    {
        InGame_Script.PitFallingStart = true;

        if (!Controller_Script.play_coins)
            Current_Energy_Depletion_Speed = Energy_Main_Script.CurrentEnergy/2;
        else
        {
            Current_Energy_Depletion_Speed = 45;
            print("SPLASHING");
        }

        // Ach_Script_H is only assigned under this same flag in Start.
        if (InGame_Script.LoadedFromMenu)
            Ach_Script_H.DeathByPit();

        Controller_Script.PF_ST = Time.time;
        Controller_Script.PF_ST_CurrentForwardSpeed = Controller_Script.CurrentForwardSpeed;
        Controller_Script.Death_Pit_Pos_X = CalculatePitPos_X();
        Controller_Script_H.Set_SW_Status();
        print("Got in Pit!!!");
    }

    private float CalculatePitPos_X()
    {
        var i = 0;
        // Returns the first listed X lying strictly between 0 and 150 units ahead of the ball.
        // With the ball at 100, an entry at 220 qualifies. Otherwise it returns the ball's own X.
        for (i = 0; i < InGame_Script.PC_Positions.Length; i++)
        {
            if (InGame_Script.PC_Positions[i].x - Ball_T.position.x < 150)
            {
                if (InGame_Script.PC_Positions[i].x - Ball_T.position.x > 0)
                {
                    return InGame_Script.PC_Positions[i].x;
                }
            }
        }

        return Ball_T.position.x;
    }
}
