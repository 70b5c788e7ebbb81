// Score_and_Shaska_Displayer through the start: an endless run of world 1 from a fresh boot, the
// tutorial turned off as the options menu does. Coins are taken as a coin pickup reports them
// (Powerups_Main_Script.PU_Collected), since where the generator puts them is random.
using System;
using System.IO;
using UnityEngine;
using Xunit;

public class ScoreTests
{
	const string HUD = "HUD_Main_Group/HUD_Group/", PM = "HUD_Main_Group/PauseMenu/PM_Elements/", DM = "HUD_Main_Group/DeathMenu/DM_Elements/";
	static string Text(string path) { return ((TextMesh)GameObject.Find(path).GetComponent(typeof(TextMesh))).text; }
	static int Mileage => Score_and_Shaska_Displayer.Current_Visual_Mileage;
	static int Coins => Powerups_Main_Script.Currency_Units;
	static int HudScore => int.Parse(Text(HUD + "HUD_Score_Group/HUD_Score_Text"));

	void StartRun()
	{
		var prefs = Path.Combine(Path.GetTempPath(), "score-tests.prefs");
		File.Delete(prefs);
		Host.Quiet = true;
		Game.Boot(prefs, RuntimePlatform.WindowsPlayer);
		Game_Controller_Script.Tut_Mode = false;
		Assert.True(Game.StartWorld(1));
	}

	// Runs until the condition holds, then on to a frame in which no coin was taken (one taken after
	// the displayer's Update shows on the next frame).
	static void RunUntil(Func<bool> done)
	{
		Assert.True(Game.RunUntil(done, 60));
		int coins;
		do { coins = Coins; Host.Frame(); } while (coins != Coins);
	}

	static void TakeCoins(int n)
	{
		var pu = (Powerups_Main_Script)GameObject.Find("Ball").GetComponent(typeof(Powerups_Main_Script));
		for (int i = 0; i < n; i++) pu.PU_Collected((int)PU_Type_Enum.Currency);
		RunUntil(() => true);
	}

	[Fact]
	public void Hud_score_and_mileage_follow_the_distance_and_the_coins()
	{
		StartRun();
		Missions_Script.Clear_Road = true;   // no obstacle cuts the run short of the second checkpoint
		// Before the first checkpoint (at 250) the score is the mileage plus 10 per coin.
		RunUntil(() => Mileage > 100);
		Assert.Equal((int)Controller_Script.Current_Mileage, Mileage);
		Assert.Equal(Mileage + 10 * Coins, HudScore);
		TakeCoins(3);
		Assert.True(Coins >= 3);
		Assert.Equal((int)Controller_Script.Current_Mileage, Mileage);
		Assert.Equal(Mileage + 10 * Coins, HudScore);
		Assert.Equal("" + Coins, Text(HUD + "HUD_Currency_Group/HUD_Currency_Text"));

		// At 500 the mileage notice is on the screen.
		RunUntil(() => Mileage > 505);
		Assert.Contains(HUD + "HUD_Mileage_Notif_Group/HUD_Mileage_Notif_Text: \"500m\"", Game.Show());

		// The first checkpoint ends the start boost; past the second (at 500), the checkpoint bonus
		// (40 a second while the splash drains energy at 70, so at most 57) is added once, not once
		// per frame of the splash.
		RunUntil(() => Mileage > 580);
		Assert.InRange(HudScore - Mileage - 10 * Coins, 1, 57);
	}

	[Fact]
	public void Pause_and_results_menus_show_the_run_numbers()
	{
		StartRun();
		RunUntil(() => Mileage > 100);
		TakeCoins(3);
		int score = HudScore, mileage = Mileage, coins = Coins;
		Assert.True(Game.ClickObject("HUD_Pause"));
		Assert.True(InGame_Script.GamePaused);
		Assert.Equal("" + score, Text(PM + "PM_Score_Group/PM_Score_Text"));
		Assert.Equal("" + mileage, Text(PM + "PM_Mileage_Group/PM_Mileage_Text"));
		Assert.Equal("" + coins, Text(PM + "PM_Currency_Group/PM_Currency_Text"));

		// Resume once the menu is open, run on past the first checkpoint (until which the start boost
		// holds the energy full), and let the energy run out.
		Host.Run(2);
		Assert.True(Game.ClickObject("PM_Resume"));
		Assert.True(Game.RunUntil(() => !InGame_Script.GamePaused, 5));
		RunUntil(() => Mileage > 330);
		Assert.DoesNotContain(Game.Show(), t => t.StartsWith(PM));   // parked off the HUD camera's view
		Energy_Main_Script.CurrentEnergy = 0;
		Assert.True(Game.RunUntil(() => Game_Controller_Script.GameOver, 20));
		// The results show the saved score, as a first run's highest score: no checkpoint bonus in it.
		mileage = Mileage; coins = Coins;
		Assert.Equal(mileage + 10 * coins, Game_Controller_Script.Highest_Score);
		Assert.True(Game.RunUntil(() => Game.Show().Contains(DM + "DM_Score_Group/DM_Score_Text: \"" + (mileage + 10 * coins) + "\""), 10));
		Assert.Equal("" + mileage, Text(DM + "DM_Mileage_Group/DM_Mileage_Text"));
		Assert.Equal("" + coins, Text(DM + "DM_Currency_Group/DM_Currency_Text"));
		Assert.Equal("" + (Game_Controller_Script.NumObjectiveCompleted + 1), Text(DM + "DM_Multiplier_Group/DM_Multiplier_Text"));
	}
}
