// Tut_Skip_Button through the start: a first start (the tutorial on) of an endless run in world 1.
using System.IO;
using UnityEngine;
using Xunit;

public class TutorialSkipTests
{
	static string TutText => ((TextMesh)GameObject.Find("HUD_Main_Group/Tut_Group/Tut_Text_Group/Tut_Text").GetComponent(typeof(TextMesh))).text;

	[Fact]
	public void A_click_on_the_skip_button_shows_the_skip_prompt_and_the_next_click_ends_the_tutorial()
	{
		var prefs = Path.Combine(Path.GetTempPath(), "tutorial-skip-tests.prefs");
		File.Delete(prefs);
		Host.Quiet = true;
		Game.Boot(prefs, RuntimePlatform.WindowsPlayer);
		Assert.True(Game.StartWorld(1));
		Assert.True(InGame_Script.Tut_Mode);

		// Stage 2 (the strafe lesson) brings the skip button on screen.
		Assert.True(Game.RunUntil(() => Tut_Script.Tut_Stage == 2, 20));
		Game.Click(200, 320);
		Assert.NotEqual(200, Tut_Script.Tut_Stage);

		Assert.True(Game.ClickObject("Tut_Skip_Button"));
		Assert.Equal(200, Tut_Script.Tut_Stage);
		Assert.StartsWith("Tutorial Skipped", TutText);
		Assert.True(InGame_Script.Tut_Mode);

		Game.Click(480, 320);
		Assert.False(InGame_Script.Tut_Mode);
		Assert.Equal(201, Tut_Script.Tut_Stage);
	}
}
