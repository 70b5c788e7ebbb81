// Powerups_Main_Script and Powerup_Script through the start: an endless run of world 1 from a fresh
// boot, the tutorial off and the Destroyer and God orbs bought at level 1, as the options menu and
// the shop leave them. The road is kept clear of random elements (as the missions' Clear_Road does),
// and the coins, orbs and discs are taken from the level's pools and put ahead of the ball as
// Elements_Generator_Script places them.
using System.IO;
using UnityEngine;
using Xunit;

public class PowerupsTests
{
	static Transform Ball => GameObject.Find("Ball").transform;
	static float PitCoversZ => InGame_Script.Pit_Covers_Group.transform.localPosition.z;

	static void StartRun()
	{
		var prefs = Path.Combine(Path.GetTempPath(), "powerups-tests.prefs");
		File.Delete(prefs);
		Host.Quiet = true;
		Game.Boot(prefs, RuntimePlatform.WindowsPlayer);
		Assert.True(Game.RunUntil(() => Application.loadedLevel == Levels.Menu && Menu_UI_Script.MenuStatus == 0, 10));
		Game_Controller_Script.Tut_Mode = false;
		Game_Controller_Script.CurrentOrbLevels[0] = Game_Controller_Script.CurrentOrbLevels[2] = 1;
		GameObject.Find("Controller").GetComponent<Game_Controller_Script>().SaveData();
		Assert.True(Game.StartWorld(1));
		Missions_Script.Clear_Road = true;
		// Past the first checkpoint: the start boost and the checkpoint splash are over.
		Assert.True(Game.RunUntil(() => !Controller_Script.start_boost && !Controller_Script.play_coins, 20));
	}

	// The next free copy of a pooled prefab, put on the road `ahead` units in front of the ball and
	// `side` units across, and readied.
	static GameObject Place(string prefab, float ahead, float side = 0)
	{
		foreach (Transform t in GameObject.Find("PF_Handles_Group").transform)
			if (t.name == prefab + "(Clone)" && !Host.IsActive(t.gameObject))
			{
				t.gameObject.SetActiveRecursively(true);
				t.position = new Vector3(Ball.position.x + ahead, 0.3f, Ball.position.z + side);
				if (prefab == "Disc_PF") t.Find("Disc_Center").GetComponent<Disc_Script>().Init();
				else t.GetComponent<Powerup_Script>().Init();
				return t.gameObject;
			}
		return null;
	}

	[Fact]
	public void Coins_on_the_way_raise_the_currency_and_the_boost_streak()
	{
		StartRun();
		// By itself the streak fills to level 1 only; with the dash held, coins take it on.
		Assert.True(Game.RunUntil(() => Controller_Script.boost_level == 1, 10));
		Host.SetKey("z", true);
		Host.Run(0.5f);
		Assert.Equal(1, Controller_Script.boost_level);
		int start = Powerups_Main_Script.Currency_Units;
		var coins = new GameObject[14];
		for (int i = 0; i < coins.Length; i++) coins[i] = Place("Currency_PF", 50 + 25 * i);
		var beside = Place("Currency_PF", 100, 30);   // out of reach, beyond the next lane (15)
		Host.Run(2);
		Host.SetKey("z", false);

		// Each coin is taken once and hidden; the 14th reaches level 2 (28), which pays 2.
		Assert.All(coins, c => Assert.False(Host.IsActive(c)));
		Assert.True(Host.IsActive(beside));
		Assert.Equal(start + 13 + 2, Powerups_Main_Script.Currency_Units);
		Assert.Equal(2, Controller_Script.boost_level);
	}

	[Fact]
	public void Magnetism_takes_in_coins_from_beyond_the_next_lanes()
	{
		StartRun();
		int start = Powerups_Main_Script.Currency_Units;
		Place("Magnetism_PF", 50);
		Host.Run(0.5f);
		Assert.True(Elements_Generator_Script.SomeOrbActivated);
		var left = Place("Currency_PF", 100, -30);
		var right = Place("Currency_PF", 120, 30);
		Host.Run(1);
		Assert.False(Host.IsActive(left));
		Assert.False(Host.IsActive(right));
		Assert.Equal(start + 2, Powerups_Main_Script.Currency_Units);
	}

	[Fact]
	public void Destroyer_orb_breaks_a_disc_ahead_instead_of_costing_energy()
	{
		StartRun();
		Assert.Equal(0, Powerups_Main_Script.Destroy_What);
		Place("Destroyer_PF", 50);
		Host.Run(0.5f);
		Assert.True(Elements_Generator_Script.SomeOrbActivated);

		// The disc is smashed while still ahead, so the ball never hits it.
		var disc = Place("Disc_PF", 200);
		Host.Frame();
		Assert.False(Host.IsActive(disc));
		Assert.True(disc.transform.position.x > Ball.position.x);
		Host.Run(1);
		Assert.DoesNotContain("Collidedwithobstacle", Host.LogLines);

		// Level 1 lasts 7 s; after it a disc is met again.
		Assert.True(Game.RunUntil(() => !Elements_Generator_Script.SomeOrbActivated, 7));
		Assert.Equal(0, Powerups_Main_Script.Destroy_What);
		disc = Place("Disc_PF", 200);
		Assert.True(Game.RunUntil(() => !Host.IsActive(disc), 3));
		Assert.Contains("Collidedwithobstacle", Host.LogLines);
	}

	[Fact]
	public void God_orb_keeps_energy_and_closes_the_pits_until_it_ends()
	{
		StartRun();
		Assert.Equal(10000, PitCoversZ);
		Place("God_PF", 50);
		Host.Run(0.5f);
		Assert.True(InGame_Script.GodMode);
		Assert.Equal(0, PitCoversZ);
		float energy = Energy_Main_Script.CurrentEnergy;
		var disc = Place("Disc_PF", 200);
		Host.Run(2);
		Assert.False(Host.IsActive(disc));   // hit, at no cost
		Assert.Equal(energy, Energy_Main_Script.CurrentEnergy);

		// Level 1 lasts 7 s: then the pits open again and the energy drains.
		Assert.True(Game.RunUntil(() => !InGame_Script.GodMode, 5));
		Assert.Equal(10000, PitCoversZ);
		Assert.False(Elements_Generator_Script.SomeOrbActivated);
		Host.Run(1);
		Assert.True(Energy_Main_Script.CurrentEnergy < energy);
	}
}
