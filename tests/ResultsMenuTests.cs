// The results menu through the start: the shop promotion of the 3rd and every 13th game, the review
// prompt of every 5th, and the score it shows. Endless runs of world 1, the tutorial off as the
// options menu leaves it; the games played before are set as a saved game holds them.
using System.IO;
using UnityEngine;
using Xunit;

public class ResultsMenuTests
{
	static readonly string Prefs = Path.Combine(Path.GetTempPath(), "results-tests.prefs");

	static GameObject Promo => GameObject.Find("ShopPromo_Menu(Clone)");
	static GameObject Review => GameObject.Find("Review_Menu(Clone)");

	// A boot to the main menu with the given number of games played, then an endless run of world 1.
	static void StartRun(bool freshPrefs, int gamesPlayed)
	{
		if (freshPrefs) File.Delete(Prefs);
		Host.Quiet = true;
		Game.Boot(Prefs, RuntimePlatform.WindowsPlayer);
		Assert.True(Game.RunUntil(() => Application.loadedLevel == Levels.Menu && Menu_UI_Script.MenuStatus == 0, 10));
		Game_Controller_Script.Tut_Mode = false;
		Game_Controller_Script.Total_Games = gamesPlayed;
		GameObject.Find("Controller").GetComponent<Game_Controller_Script>().SaveData();
		Assert.True(Game.StartWorld(1));
	}

	// Takes coins up to the given dreams (the start boost makes a coin worth 3), runs past the first checkpoint (until which the start boost keeps the
	// energy full) and lets the energy run out.
	static void PlayAndDie(int dreams)
	{
		var pu = GameObject.Find("Ball").GetComponent<Powerups_Main_Script>();
		while (Powerups_Main_Script.Currency_Units < dreams) pu.PU_Collected((int)PU_Type_Enum.Currency);
		Assert.True(Game.RunUntil(() => Score_and_Shaska_Displayer.Current_Visual_Mileage > 330, 60));
		Energy_Main_Script.CurrentEnergy = 0;
		Assert.True(Game.RunUntil(() => Game_Controller_Script.GameOver, 20));
	}

	// The results menu's new game: the loading screen, tapped, starts the next run.
	static void NewGame()
	{
		Assert.True(Game.ClickObject("DM_Newgame"));
		Assert.True(Game.RunUntil(() => Game_Controller_Script.Loading_Screen_Status == 9, 15));
		Game.Click(Game.ScreenWidth / 2f, Game.ScreenHeight / 2f);
		Assert.True(Game.RunUntil(() => Game_Controller_Script.Loading_Screen_Status == 0 && !InGame_Script.GamePaused, 5));
	}

	[Fact]
	public void The_shop_promotion_closes_or_opens_the_shop_and_the_results_menu_answers_again()
	{
		StartRun(true, 2);
		PlayAndDie(0);
		Assert.True(Game.RunUntil(() => Promo != null && Promo.transform.localPosition.y < 1, 10));
		Assert.True(Game.ClickObject("SPM_Close_Button"));
		Assert.Null(Promo);
		Game_Controller_Script.Total_Games = 12;
		NewGame();

		PlayAndDie(0);
		Assert.True(Game.RunUntil(() => Promo != null && Promo.transform.localPosition.y < 1, 10));
		Assert.True(Game.ClickObject("SPM_Shop_Button"));
		Assert.Null(Promo);
		ShopTests.ClickThrough(GameObject.Find("InGame_Shop(Clone)/Main Camera").camera, "SM_Back");
		NewGame();
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void The_review_prompt_comes_every_fifth_game_until_rated()
	{
		StartRun(true, 4);
		PlayAndDie(0);
		Assert.True(Game.RunUntil(() => Review != null, 10));
		Assert.True(Game.ClickObject("Later"));
		Assert.Null(Review);
		Game_Controller_Script.Total_Games = 9;
		NewGame();

		PlayAndDie(0);
		Assert.True(Game.RunUntil(() => Review != null, 10));
		int dreams = Game_Controller_Script.Current_Currency;
		Assert.True(Game.ClickObject("Rate"));
		Assert.Contains(Host.LogLines, l => l.StartsWith("OpenURL: "));
		Assert.Equal(dreams + 500, Game_Controller_Script.Current_Currency);

		StartRun(false, 14);
		PlayAndDie(0);
		Host.Run(5);
		Assert.Null(Review);
		Assert.Empty(Host.Errors);
	}

	// Over 750 dreams complete the objective "Collect 750 coins in one run": the saved score is doubled,
	// and the trophy's reward dreams are not in it.
	[Fact]
	public void With_an_objective_completed_the_results_show_the_saved_score()
	{
		StartRun(true, 0);
		PlayAndDie(751);
		Assert.Equal(new[] { 3 }, Ach_Script.ObjectivesCompletedInThisGame);
		Assert.Equal((Score_and_Shaska_Displayer.Current_Visual_Mileage + 10 * Powerups_Main_Script.Currency_Units) * 2, Game_Controller_Script.Highest_Score);
		Assert.True(Game.RunUntil(() => Game.Show().Contains("HUD_Main_Group/DeathMenu/DM_Elements/DM_Score_Group/DM_Score_Text: \"" + Game_Controller_Script.Highest_Score + "\""), 20));
	}
}
