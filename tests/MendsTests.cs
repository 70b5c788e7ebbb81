// The slips mended in the first commit's code: the story start prompt, the hearts countdown, the
// destroyed-object types, a story mission's starting difficulty, the lifetime destroy totals and
// the load of a save with fewer achievements.
using System.IO;
using UnityEngine;
using Xunit;

public class MendsTests
{
	static readonly string Prefs = Path.Combine(Path.GetTempPath(), "mends-tests.prefs");

	static Game_Controller_Script Controller => GameObject.Find("Controller").GetComponent<Game_Controller_Script>();
	static Ach_Script Achievements => GameObject.Find("Controller").GetComponent<Ach_Script>();

	// A boot to the main menu with the tutorial off, as the options menu leaves it.
	static void BootToMenu(bool freshPrefs)
	{
		if (freshPrefs) File.Delete(Prefs);
		Host.Quiet = true;
		Game.Boot(Prefs, RuntimePlatform.WindowsPlayer);
		Assert.True(Game.RunUntil(() => Application.loadedLevel == Levels.Menu && Menu_UI_Script.MenuStatus == 0 && Menu_UI_Script.ClickingEnabled, 10));
		Game_Controller_Script.Tut_Mode = false;
		Controller.SaveData();
	}

	// A story mission started as the chapter select starts it, replayed without its intro as the
	// results menu's new game does (Display_DGs off); true once the tap on the loading screen has
	// started the run.
	static bool StartStoryMission(int world, int mission)
	{
		Game_Controller_Script.Story_Mode = true;
		Missions_Script.CurrentMission_CW = mission;
		Missions_Script.Display_DGs = false;
		Game_Controller_Script.LoadGameLevel = world;
		Assert.True(Game.RunUntil(() => Application.loadedLevel == Levels.WorldLevel(world) && Game_Controller_Script.Loading_Screen_Status == 9, 15));
		Game.Click(Game.ScreenWidth / 2f, Game.ScreenHeight / 2f);
		return Game.RunUntil(() => !InGame_Script.GamePaused, 5);
	}

	static void DestroyObstacle(int type)
	{
		GameObject.Find("Main Camera").GetComponent<Camera_Follow_Script>().Set_Cam_Shake_Impulse_Value(type);
	}

	[Fact]
	public void A_story_mission_without_its_intro_starts_on_the_tap()
	{
		BootToMenu(true);
		Assert.True(StartStoryMission(1, 2));
		Assert.Equal("", GameObject.Find("GameOver_Text").GetComponent<GUIText>().text);
	}

	[Fact]
	public void A_story_mission_keeps_its_starting_difficulty_at_the_first_patch()
	{
		BootToMenu(true);
		StartStoryMission(1, 12);
		GameObject.Find("Ball").GetComponent<Elements_Generator_Script>().IncreaseDifficulty();
		Assert.Equal((Missions_Script.StartingDifficulties[11] + 7) * 0.005f, Energy_Main_Script.DifficultyFactor, 4);
	}

	[Fact]
	public void The_hearts_panel_counts_down_while_hearts_are_below_the_limit()
	{
		BootToMenu(true);
		Assert.True(Game_Controller_Script.HeartsLeft < Game_Controller_Script.HeartsTimerStartLimit);
		Assert.True(Game.ClickObject("MM_Heart_Group"));
		Host.Run(2);
		Assert.Empty(Host.Errors);
		Assert.Contains(Game.Show(), s => System.Text.RegularExpressions.Regex.IsMatch(s, "^Hearts_Menu\\(Clone\\)/Timer: \"[01]:[0-9]+:[0-9]+\"$"));
	}

	[Fact]
	public void Destroyed_obstacles_count_under_their_own_type()
	{
		BootToMenu(true);
		Assert.True(Game.StartWorld(1));
		DestroyObstacle(1);
		DestroyObstacle(2);
		DestroyObstacle(2);
		DestroyObstacle(3);
		Achievements.LevelFinished();
		Assert.Equal(new[] { 1, 2, 1, 0, 0 }, Ach_Script.AchElementsDestroyerTotalsArray);
	}

	[Fact]
	public void Lifetime_destroy_totals_count_each_destroy_once_and_survive_a_restart()
	{
		BootToMenu(true);
		Assert.True(Game.StartWorld(1));
		DestroyObstacle(1);
		DestroyObstacle(1);
		Achievements.LevelFinished();
		Controller.SaveData();

		BootToMenu(false);
		Assert.Equal(2, Ach_Script.AchElementsDestroyerTotalsArray[0]);
		Assert.True(Game.StartWorld(1));
		DestroyObstacle(1);
		Achievements.LevelFinished();
		Assert.Equal(3, Ach_Script.AchElementsDestroyerTotalsArray[0]);
	}

	[Fact]
	public void A_save_with_fewer_achievements_than_the_game_loads_with_the_rest_of_the_progress()
	{
		BootToMenu(true);
		// As an earlier version saved them, before achievements were added.
		Ach_Script.AchUnlockArray_A = new bool[12];
		Ach_Script.AchUnlockArray_M = new bool[20];
		Ach_Script.AchUnlockArray_M[3] = true;
		Game_Controller_Script.CurrentOrbLevels[1] = 2;
		Controller.SaveData();

		BootToMenu(false);
		Assert.Empty(Host.Errors);
		Assert.True(Ach_Script.AchUnlockArray_M[3]);
		Assert.Equal(2, Game_Controller_Script.CurrentOrbLevels[1]);
	}
}
