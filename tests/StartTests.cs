// The start as a player meets it: the boot level hands on to the main menu, whose buttons work,
// and a world started from it runs; on a web player the page answers Kongregate.cs.
using System.IO;
using UnityEngine;
using Xunit;

/// <summary>
/// Each test boots a fresh game on a chosen platform, steps the host by seconds or frames, and
/// plays the start as a player would, with clicks and drags. It then checks the loaded level,
/// static game state, the shown texts and the host's log lines. Every click on a menu button waits
/// first until the menu is settled and takes clicks, since the menus slide in over several frames.
/// </summary>
public class StartTests
{
	static readonly string Prefs = Path.Combine(Path.GetTempPath(), "start-tests.prefs");

	static void Boot(RuntimePlatform platform)
	{
		// Deleting the prefs file before each boot keeps anything saved by an earlier test out of
		// this one.
		File.Delete(Prefs);
		Host.Quiet = true;
		Game.Boot(Prefs, platform);
	}

	[Fact]
	public void Boot_loads_the_main_menu_after_about_three_seconds_and_shows_hearts_and_currency()
	{
		Boot(RuntimePlatform.WindowsPlayer);
		// 2.5 seconds in, the boot level still shows; by 4 seconds the menu is loaded, which
		// brackets the hand-on at about three seconds.
		Host.Run(2.5f);
		Assert.Equal(Levels.Boot, Application.loadedLevel);
		Host.Run(1.5f);
		Assert.Equal(Levels.Menu, Application.loadedLevel);
		Assert.Contains("MainMenu/MM_HeartsLeft: \"10\"", Game.Show());
		Assert.Contains("MainMenu/MM_Shop/MM_Shop_CC_Text_Group/MM_Shop_CC_Text: \"0\"", Game.Show());
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void The_endless_button_opens_zone_select_and_a_world_started_there_runs()
	{
		Boot(RuntimePlatform.WindowsPlayer);
		Game_Controller_Script.Tut_Mode = false;
		Assert.True(Game.RunUntil(() => Application.loadedLevel == Levels.Menu && Menu_UI_Script.MenuStatus == 0 && Menu_UI_Script.ClickingEnabled, 10));
		Assert.True(Game.ClickObject("MM_Endless"));
		Assert.True(Game.RunUntil(() => Menu_UI_Script.CurrentMenu == 3 && Menu_UI_Script.MenuStatus == 0 && Menu_UI_Script.ClickingEnabled, 10));

		Assert.True(Game.ClickObject("ZSM_SelectLevel_Button"));
		// Status 9 is the loading screen waiting for a tap; the click at the screen's centre
		// starts the run.
		Assert.True(Game.RunUntil(() => Application.loadedLevel == Levels.WorldLevel(1) && Game_Controller_Script.Loading_Screen_Status == 9, 15));
		Game.Click(Game.ScreenWidth / 2f, Game.ScreenHeight / 2f);
		Assert.True(Game.RunUntil(() => !InGame_Script.GamePaused, 5));
		float x = GameObject.Find("Ball").transform.position.x;
		Host.Run(3);
		Assert.True(Controller_Script.Current_Mileage > 50);
		// Over 3 seconds the ball must move more than 50 units along x, so the run moves as well
		// as counts mileage.
		Assert.True(GameObject.Find("Ball").transform.position.x > x + 50);
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void Drags_scroll_the_objectives_list_to_its_last_rows_and_no_further()
	{
		Boot(RuntimePlatform.WindowsPlayer);
		Assert.True(Game.RunUntil(() => Application.loadedLevel == Levels.Menu && Menu_UI_Script.MenuStatus == 0 && Menu_UI_Script.ClickingEnabled, 10));
		Assert.True(Game.ClickObject("MM_Objectives"));
		Host.Run(2);
		// Eight drags are more than the list needs to reach its end, so the check below also shows
		// the scrolling stops there.
		for (int i = 0; i < 8; i++) Game.Drag(480, 120, 480, 440, 0.3f);
		Host.Run(4);
		Assert.Equal(24, GameObject.Find("MM_OM_Obj_Group").transform.localPosition.y, 1);   // the list's end
		Assert.Contains(Game.Show(), s => s.EndsWith("S_Objective_34/Heading: \"The God of night\""));
	}

	[Fact]
	public void On_a_web_player_the_page_calls_Kongregate_back_and_elsewhere_its_object_goes()
	{
		Boot(RuntimePlatform.WindowsWebPlayer);
		Host.Run(0.1f);
		Assert.True(Kongregate.isKongregate);
		Kongregate.SubmitStatistic("HighScore", 7);
		Assert.Contains("Page: Kongregate stat HighScore = 7", Host.LogLines);

		Boot(RuntimePlatform.WindowsPlayer);
		Host.Run(0.1f);
		Assert.False(Kongregate.isKongregate);
		Assert.Null(GameObject.Find("Kongregate"));
	}

	[Fact]
	public void On_a_touch_device_coming_back_to_the_game_pauses_the_run()
	{
		Boot(RuntimePlatform.IPhonePlayer);
		Game_Controller_Script.Tut_Mode = false;
		Assert.True(Game.StartWorld(1));
		// Going to the background alone does not pause; the pause comes on returning.
		Host.Pause(true);
		Assert.False(InGame_Script.GamePaused);
		Host.Pause(false);
		Assert.True(InGame_Script.GamePaused);
	}
}
