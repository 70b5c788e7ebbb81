// Gates, boulders and pits through the start: an endless run of world 1 from a fresh boot, the
// tutorial off, the road kept clear of random elements (as the missions' Clear_Road does). Gates and
// boulders are taken from the level's pools and put ahead of the ball in the middle lane, at the
// heights Elements_Generator_Script gives them (UpDistances: gate 27, boulder 14, rolling boulder 26).
using System.IO;
using UnityEngine;
using Xunit;

public class ObstaclesTests
{
	static Transform Ball => GameObject.Find("Ball").transform;
	static Powerups_Main_Script Powerups => GameObject.Find("Ball").GetComponent<Powerups_Main_Script>();
	static AudioSource BreakSound => GameObject.Find("Obstacles_Break_Sound").GetComponent<AudioSource>();

	static void StartRun(bool clearRoad = true)
	{
		var prefs = Path.Combine(Path.GetTempPath(), "obstacles-tests.prefs");
		File.Delete(prefs);
		Host.Quiet = true;
		Game.Boot(prefs, RuntimePlatform.WindowsPlayer);
		Game_Controller_Script.Tut_Mode = false;
		Assert.True(Game.StartWorld(1));
		if (!clearRoad) return;
		Missions_Script.Clear_Road = true;
		// Past the first checkpoint: the start boost and the checkpoint splash are over.
		Assert.True(Game.RunUntil(() => !Controller_Script.start_boost && !Controller_Script.play_coins, 20));
	}

	// The next free copy of a pooled gate or boulder, put `ahead` units in front of the ball and
	// readied as Elements_Generator_Script readies it.
	static GameObject Place(string prefab, float ahead, float up)
	{
		foreach (Transform t in GameObject.Find("PF_Handles_Group").transform)
			if (t.name == prefab + "(Clone)" && !Host.IsActive(t.gameObject))
			{
				t.gameObject.SetActiveRecursively(true);
				t.position = new Vector3(Ball.position.x + ahead, up, 0);
				if (prefab == "Gate_PF") t.Find("Gate_Center_Group/Gate_Collider").GetComponent<Gate_Script>().Init();
				else if (prefab == "Boulder_PF") t.Find("Boulder_Group/Boulder_Collider").GetComponent<Boulder_Script>().Init();
				else t.Find("Boulder_Group/Boulder_Collider").GetComponent<Boulder_Rolling_Script>().Init();
				return t.gameObject;
			}
		return null;
	}

	[Fact]
	public void Gates_and_boulders_hit_the_ball_and_a_destroyer_smashes_a_gate_ahead()
	{
		StartRun();
		// Each is put beyond the distance at which it starts to close, fall or roll.
		foreach (var (prefab, ahead, up, debris) in new[] { ("Gate_PF", 600f, 27f, "Gate_Break"), ("Boulder_PF", 1000f, 14f, "Boulder_Break"), ("Boulder_Rolling_PF", 1000f, 26f, "Boulder_Rolling_Break") })
		{
			Energy_Main_Script.CurrentEnergy = 100;   // so that the run outlasts the hits
			BreakSound.Stop();
			Host.LogLines.Clear();
			var obstacle = Place(prefab, ahead, up);
			float energy = 0;
			Assert.True(Game.RunUntil(() => { if (!Host.IsActive(obstacle)) return true; energy = Energy_Main_Script.CurrentEnergy; return false; }, 10));
			Assert.Contains("Collidedwithobstacle", Host.LogLines);
			Assert.InRange(energy - Energy_Main_Script.CurrentEnergy, 20, 21);   // 20 at the first upgrade level, and a frame's drain
			Assert.True(BreakSound.isPlaying);
			Assert.NotNull(GameObject.Find(debris + "(Clone)"));
			Host.Run(1);   // on past the hit's short god mode
		}

		// A destroyer smashes a gate while it is still ahead, so the ball never hits it.
		Powerups.PU_Collected((int)PU_Type_Enum.Destroyer);
		BreakSound.Stop();
		Host.LogLines.Clear();
		var gate = Place("Gate_PF", 300, 27);
		Assert.True(Game.RunUntil(() => !Host.IsActive(gate), 2));
		Assert.True(gate.transform.position.x > Ball.position.x);
		Assert.True(BreakSound.isPlaying);
		Host.Run(1);
		Assert.DoesNotContain("Collidedwithobstacle", Host.LogLines);
	}

	[Fact]
	public void A_run_falls_into_the_pit_patch_and_a_second_wind_lands_it_on_the_pit_cover()
	{
		StartRun();
		// The lists hold the straight patch, then the pit patch: the third patch of a run has a pit
		// at x 7450 to 7550.
		Assert.True(Game.RunUntil(() => InGame_Script.PitFallingStart, 30));
		Assert.Contains("Got in Pit!!!", Host.LogLines);
		Assert.Contains("PITS", InGame_Script.CurrentPatch.name);
		Assert.InRange(Ball.position.x, 7450, 7550);

		// The second wind's offer: a heart fed to it revives the ball, which lands on the cover that
		// god mode brings over the gap and runs on.
		Assert.True(Game.RunUntil(() => GameObject.Find("HUD_SecondWind").transform.localPosition.y == 0, 2));
		Assert.True(Game.ClickObject("SW_Activate"));
		Game.Point(Game.ScreenWidth / 2f, Game.ScreenHeight / 2f);
		Assert.True(Game.RunUntil(() => !InGame_Script.PitFallingStart && Controller_Script.SecondLife_Status == 0, 20));
		Assert.InRange(Ball.position.x, 7450, 7550);
		Assert.Equal(0.6f, Ball.position.y, 2);
		Assert.Equal(0, InGame_Script.Pit_Covers_Group.transform.localPosition.z);
		Assert.True(Game.RunUntil(() => Ball.position.x > 7600, 5));
		Assert.Equal(0.6f, Ball.position.y, 2);
		Assert.Single(Host.LogLines, l => l == "Got in Pit!!!");
	}

	[Fact]
	public void A_smashed_rolling_boulder_counts_toward_the_boulders_achievement()
	{
		StartRun();
		Powerups.PU_Collected((int)PU_Type_Enum.Destroyer);
		var boulder = Place("Boulder_Rolling_PF", 300, 26);
		Assert.True(Game.RunUntil(() => !Host.IsActive(boulder), 2));
		GameObject.Find("Controller").GetComponent<Ach_Script>().LevelFinished();
		Assert.Equal(new[] { 0, 0, 0, 0, 1 }, Ach_Script.AchElementsDestroyerTotalsArray);
	}

	[Fact]
	public void Boulders_stay_off_the_road_while_the_difficulty_holds_them_back_even_beside_coins()
	{
		StartRun(false);
		// Each 3000 long patch raises the difficulty by 7: boulders come from 15 (the fourth patch,
		// from x 9000) and rolling boulders from 50 (the ninth, from x 24000); before that the
		// generator places discs and coin lines, some with an obstacle beside the coins. God orbs
		// carry the ball over the pit patch.
		var early = new System.Collections.Generic.List<string>();
		Assert.True(Game.RunUntil(() =>
		{
			if (!InGame_Script.GodMode) Powerups.PU_Collected((int)PU_Type_Enum.God);
			foreach (Transform t in GameObject.Find("PF_Handles_Group").transform)
				if (Host.IsActive(t.gameObject) && (t.name == "Boulder_Rolling_PF(Clone)" || (t.name == "Boulder_PF(Clone)" && Ball.position.x < 9000)))
					early.Add(t.name + " at " + t.position);
			return Ball.position.x > 24000;
		}, 150));
		Assert.Empty(early);
	}
}
