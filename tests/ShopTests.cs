// Shop_Script through the start: the main menu's shop opened with its button and used by clicking
// its tabs and items, and the shop a level opens (InGame_Script.DisplayShopMenu).
using System.IO;
using UnityEngine;
using Xunit;

public class ShopTests
{
	static readonly string Prefs = Path.Combine(Path.GetTempPath(), "shop-tests.prefs");

	static void Boot()
	{
		Host.Quiet = true;
		Game.Boot(Prefs, RuntimePlatform.WindowsPlayer);
		Assert.True(Game.RunUntil(() => Application.loadedLevel == Levels.Menu && MenuShown(1), 10));
	}

	static bool MenuShown(int menu)
	{
		return Menu_UI_Script.CurrentMenu == menu && Menu_UI_Script.MenuStatus == 0 && Menu_UI_Script.ClickingEnabled;
	}

	// A fresh game holding the given orbs, in the shop opened from the main menu.
	static void OpenShop(int orbs)
	{
		File.Delete(Prefs);
		Boot();
		Game_Controller_Script.Current_Currency = orbs;
		Assert.True(Game.ClickObject("MM_Shop"));
		Assert.True(Game.RunUntil(() => MenuShown(2), 10));
	}

	// Clicks an object and lets a frame pass, in which the shop shows what the click changed.
	static void Click(string name)
	{
		Assert.True(Game.ClickObject(name));
		Host.Frame();
	}

	[Fact]
	public void Buying_an_upgrade_takes_its_price_raises_its_level_and_is_kept_over_a_restart()
	{
		int price = Shop_Script.PriceInCurrency_upgrades[1];   // magnetism, level 0 to 1
		OpenShop(price + 100);
		Click("SM_Page_1/Item_2");
		Assert.Equal(100, Game_Controller_Script.Current_Currency);
		Assert.Equal(1, Game_Controller_Script.CurrentOrbLevels[1]);
		Assert.Contains("ShopMenu/SM_Item_Main_Group/SM_Page_1/Item_2/Price: \"" + Shop_Script.PriceInCurrency_upgrades[1 + 7] + "\"", Game.Show());

		Click("SM_Back");
		Assert.True(Game.RunUntil(() => MenuShown(1), 10));
		Boot();
		Assert.Equal(100, Game_Controller_Script.Current_Currency);
		Assert.Equal(1, Game_Controller_Script.CurrentOrbLevels[1]);
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void An_item_dearer_than_the_orbs_held_is_not_sold()
	{
		int price = Shop_Script.PriceInCurrency_costume[0];
		OpenShop(price - 1);
		Click("Tab_Group/SM_Tab_4");
		Click("SM_Page_4/Item_1");
		Assert.Equal(price - 1, Game_Controller_Script.Current_Currency);
		Assert.False(Game_Controller_Script.costumes_buy_list[0]);
		Assert.Equal(7, Game_Controller_Script.Helmet);
	}

	[Fact]
	public void Unlocking_world_2_lets_the_zone_select_start_it()
	{
		OpenShop(Shop_Script.PriceInCurrency_Worlds[0]);
		Click("Tab_Group/SM_Tab_3");
		Click("SM_Page_3/Item_1");
		Assert.True(Game_Controller_Script.worldUnlockList[0]);

		Click("SM_Back");
		Assert.True(Game.RunUntil(() => MenuShown(1), 10));
		Click("MM_Endless");
		Assert.True(Game.RunUntil(() => MenuShown(3), 10));
		Click("ZSM_Right_Button");
		Assert.True(Game.RunUntil(() => MenuShown(3), 10));   // once world 2 has slid in
		Click("ZSM_SelectLevel_Button");
		Assert.True(Game.RunUntil(() => Application.loadedLevel == Levels.WorldLevel(2), 15));
		Assert.Empty(Host.Errors);
	}

	// The main menu's shop badge counts the items the orbs held can buy, from its first frame on.
	[Fact]
	public void The_shop_badge_counts_the_affordable_items_on_each_arrival()
	{
		File.Delete(Prefs);
		Host.Quiet = true;
		Game.Boot(Prefs, RuntimePlatform.WindowsPlayer);
		Host.Frame();
		Game_Controller_Script.Current_Currency = 600;   // 3 upgrades, 1 one-use item, 1 helmet, 2 heart packs
		GameObject.Find("Controller").GetComponent<Game_Controller_Script>().SaveData();
		Assert.True(Game.RunUntil(() => Application.loadedLevel == Levels.Menu, 10));
		Host.Frame();
		Assert.Contains("MainMenu/MM_Shop/Shop_Counter_Text_3: \"07\"", Game.Show());

		Assert.True(Game.ClickObject("MM_Shop"));
		Assert.True(Game.RunUntil(() => MenuShown(2), 10));
		Click("SM_Page_1/Item_2");
		Game.Boot(Prefs, RuntimePlatform.WindowsPlayer);
		Assert.True(Game.RunUntil(() => Application.loadedLevel == Levels.Menu, 10));
		Host.Frame();
		Assert.Contains("MainMenu/MM_Shop/Shop_Counter_Text_3: \"03\"", Game.Show());
	}

	// Only the paid build gives the Silver armor, once, with a popup that OK closes.
	[Fact]
	public void The_paid_build_gives_the_silver_armor_once()
	{
		File.Delete(Prefs);
		Boot();
		Host.Run(1);
		Assert.Null(GameObject.Find("PaidGamePopup_Menu(Clone)"));
		Game_Controller_Script.PaidGame = true;
		Host.Frame();
		Assert.NotNull(GameObject.Find("PaidGamePopup_Menu(Clone)"));
		Click("OK_Button");
		Host.Frame();
		Assert.Null(GameObject.Find("PaidGamePopup_Menu(Clone)"));

		Boot();
		Assert.True(Game_Controller_Script.armorBonusGiven);
		Assert.True(Game_Controller_Script.costumes_buy_list[4] && Game_Controller_Script.costumes_buy_list[7] && Game_Controller_Script.costumes_buy_list[10]);
		Game_Controller_Script.PaidGame = true;
		Host.Run(1);
		Assert.Null(GameObject.Find("PaidGamePopup_Menu(Clone)"));
		Assert.Empty(Host.Errors);
	}

	// In a level: the shop brings its own camera; a real-money item goes to the store, which does not
	// take a payment; back hands the level its cameras again.
	[Fact]
	public void A_real_money_item_stays_unbought_and_the_level_gets_its_cameras_back()
	{
		File.Delete(Prefs);
		Host.Quiet = true;
		Game.Boot(Prefs, RuntimePlatform.WindowsPlayer);
		Game_Controller_Script.Tut_Mode = false;
		Assert.True(Game.StartWorld(1));
		var level = (InGame_Script)GameObject.Find("Ball").GetComponent(typeof(InGame_Script));
		level.DisplayShopMenu();
		Host.Frame();
		int orbs = Game_Controller_Script.Current_Currency;
		var cam = GameObject.Find("InGame_Shop(Clone)/Main Camera").camera;
		ClickThrough(cam, "SM_Tab_5");
		ClickThrough(cam, "SM_Page_5/Item_1");
		Assert.Contains("Store: purchase of product 0 not paid", Host.LogLines);
		Assert.Equal(orbs, Game_Controller_Script.Current_Currency);

		ClickThrough(cam, "SM_Back");
		Assert.False(level.SM_Flag);
		Assert.True(Camera.main.enabled);
		Assert.True(GameObject.Find("HUD_Camera").camera.enabled);
		Assert.Null(GameObject.Find("InGame_Shop(Clone)"));
		Assert.Empty(Host.Errors);
	}

	internal static void ClickThrough(Camera cam, string name)
	{
		var p = cam.WorldToScreenPoint(Game.FindActive(name).transform.position);
		Game.Click(p.x, p.y);
		Host.Frame();
	}
}
