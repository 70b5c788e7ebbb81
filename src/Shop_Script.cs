using System;
using UnityEngine;

[System.Serializable]
public class Shop_Script : MonoBehaviour 
{

// Prices in dream orbs. Upgrades are indexed item + 7 * level, the price of going from that level
// to the next; items 0 to 2 start at level 0, items 3 to 6 at level 1, and 5 is the top level.
public static int[] PriceInCurrency_upgrades=new int[]{
	300, 300, 300, 300, 300, 300, 300,
	800, 800, 800, 800, 800, 800, 800,
	2000, 2000, 2000, 2000, 2000, 2000, 2000,
	4500, 4500, 4500, 4500, 4500, 4500, 4500,
	9000, 9000, 9000, 9000, 9000, 9000, 9000};
// One-use items kept in Game_Controller_Script.OTUI (head starts to 500, 1000 and 1500 meters, the
// second life), then the wings.
public static int[] PriceInCurrency_utility=new int[]{500, 1000, 1500, 750, 6000};
// Worlds 2 and 3.
public static int[] PriceInCurrency_Worlds=new int[]{5000, 15000};
// Helmets 0 to 3; then the Silver, Viper and Helios armors: helmets 4 to 6, chest plates 7 to 9,
// chadis 10 to 12; then the bodies 13 to 15.
public static int[] PriceInCurrency_costume=new int[]{500, 750, 1000, 1250, 1000, 1500, 2000, 1500, 2500, 3500, 1000, 1500, 2000, 3000, 4000, 5000};
// Hearts packs; the last one makes the hearts unlimited (above 999).
public static int[] PriceInCurrency_Hearts=new int[]{250, 600, 1500, 20000};
public static string[] PriceInDollars=new String[6];
public static string currencySymbols=" ";
// The tab to open with (1 to 6); 0 keeps the current one.
public static int initial_menu=0;

public Texture2D Transparent_Tex;
private GUIStyle ButtonsGUIStyle;
public GUIStyleState ButtonsGUIStyleState;

private Game_Controller_Script Game_Controller_Script_H;
private Ach_Script Ach_Script_H;
private InGame_Script InGame_Script_H;
private bool In_Game;
private Camera Cam_cam;
private Camera Level_Cam;
private Camera HUD_Cam;
private SoundManager_Script SM_Script_H;
private AudioSource Button_Tap_Sound_AS;

// Tabs: 1 upgrades, 2 one-use items and wings, 3 worlds, 4 costumes, 5 orbs for real money, 6 hearts.
private int Current_Tab = 1;
private Transform SM_Back_T;
private Transform SM_Tab_Sel_T;
private Transform[] SM_Tabs_T;
private Transform[] SM_Pages_T;
private Transform[][] SM_Items_T;

private int[] Hearts_In_Pack = new int[]{5, 15, 40, 1000};
private int[] Orbs_In_Pack = new int[]{2500, 6000, 15000, 40000, 100000, 250000};

public virtual void Start()
{
	int i = 0;
	int j = 0;
	int[] Items_Per_Tab = new int[]{Game_Controller_Script.CurrentOrbLevels.Length, PriceInCurrency_utility.Length, PriceInCurrency_Worlds.Length, PriceInCurrency_costume.Length, PriceInDollars.Length, PriceInCurrency_Hearts.Length};
	ButtonsGUIStyle = new GUIStyle();
	ButtonsGUIStyle.active = ButtonsGUIStyleState;
	Game_Controller_Script_H = GameObject.Find("Controller").GetComponent(typeof(Game_Controller_Script)) as Game_Controller_Script;
	Ach_Script_H = GameObject.Find("Controller").GetComponent(typeof(Ach_Script)) as Ach_Script;
	// In a level InGame_Script.DisplayShopMenu has turned the level's cameras off and put the shop
	// (Shop_Prefab) under Shop_Menu, a camera group of its own; closing the shop turns them back on
	// and destroys that group.
	In_Game = (bool)GameObject.Find("Ball");
	if (In_Game)
	{
		InGame_Script_H = GameObject.Find("Ball").GetComponent(typeof(InGame_Script)) as InGame_Script;
		SM_Script_H = GameObject.Find("Sound_Manager").GetComponent(typeof(SoundManager_Script)) as SoundManager_Script;
		Cam_cam = transform.parent.Find("Main Camera").camera;
		Level_Cam = GameObject.Find("/Main Camera").camera;
		HUD_Cam = GameObject.Find("HUD_Camera").camera;
	}
	else
	{
		Button_Tap_Sound_AS = GameObject.Find("Menu_UI_GO").GetComponent(typeof(AudioSource)) as AudioSource;
		Cam_cam = Camera.main;
	}
	SM_Back_T = transform.Find("SM_Back");
	SM_Tab_Sel_T = transform.Find("Tab_Group/SM_Tab_sel");
	SM_Tabs_T = new Transform[6];
	SM_Pages_T = new Transform[6];
	SM_Items_T = new Transform[6][];
	for (i = 0; i < 6; i++)
	{
		SM_Tabs_T[i] = transform.Find("Tab_Group/SM_Tab_" + (i + 1));
		SM_Pages_T[i] = transform.Find("SM_Item_Main_Group/SM_Page_" + (i + 1));
		SM_Items_T[i] = new Transform[Items_Per_Tab[i]];
		for (j = 0; j < Items_Per_Tab[i]; j++) SM_Items_T[i][j] = SM_Pages_T[i].Find("Item_" + (j + 1));
	}
}

public virtual void Update()
{
	int i = 0;
	Vector3 Page_Pos;
	if (initial_menu != 0)
	{
		Current_Tab = initial_menu;
		initial_menu = 0;
	}
	// Only the current page is in view; the others are parked at x 10000, as the menus hide their
	// panels. The selection mark follows the current tab, also while the menu slides it.
	for (i = 0; i < 6; i++)
	{
		Page_Pos = SM_Pages_T[i].localPosition;
		Page_Pos.x = ((i + 1 == Current_Tab) ? 0 : 10000);
		SM_Pages_T[i].localPosition = Page_Pos;
	}
	SM_Tab_Sel_T.localPosition = SM_Tabs_T[Current_Tab - 1].localPosition;
	(transform.Find("SM_CC_Text").GetComponent(typeof(TextMesh)) as TextMesh).text = "" + Game_Controller_Script.Current_Currency;
	for (i = 0; i < SM_Items_T[Current_Tab - 1].Length; i++)
		(SM_Items_T[Current_Tab - 1][i].Find("Price").GetComponent(typeof(TextMesh)) as TextMesh).text = Item_Text(Current_Tab, i);
}

public virtual void OnGUI()
{
	// In the main menu the shop takes taps only while it is the menu shown and no transition runs,
	// as Menu_UI_Script.OnGUI does for its menus.
	if (In_Game || (Menu_UI_Script.CurrentMenu == 2 && Menu_UI_Script.MenuStatus == 0 && Menu_UI_Script.ClickingEnabled))
		SM_GUI();
}

public virtual void SM_GUI()
{
	int i = 0;
	if (SM_Button(SM_Back_T, 1.5f))
	{
		play_tap_sound();
		if (In_Game)
		{
			InGame_Script_H.SM_Flag = false;
			Level_Cam.enabled = true;
			HUD_Cam.enabled = true;
			UnityEngine.Object.Destroy(transform.parent.gameObject);
		}
		else
		{
			Menu_UI_Script.NextMenu = 1;
			Menu_UI_Script.MenuStatus = 1;
		}
		return;
	}
	for (i = 0; i < 6; i++)
	{
		if (SM_Button(SM_Tabs_T[i], 1))
		{
			play_tap_sound();
			Current_Tab = i + 1;
			return;
		}
	}
	for (i = 0; i < SM_Items_T[Current_Tab - 1].Length; i++)
	{
		if (SM_Button(SM_Items_T[Current_Tab - 1][i], 1))
		{
			play_tap_sound();
			Buy_Item(Current_Tab, i);
		}
	}
}

// An invisible button over a 3D object; y is flipped because WorldToScreenPoint measures it from
// the bottom and GUI rects from the top.
private bool SM_Button(Transform target, float scale)
{
	Vector2 Size = WhatSize(target) * scale;
	Vector3 W2S = Cam_cam.WorldToScreenPoint(target.position);
	W2S.y = Screen.height - W2S.y;
	return GUI.Button(new Rect(W2S.x - Size.x * 0.5f, W2S.y - Size.y * 0.5f, Size.x, Size.y), Transparent_Tex, ButtonsGUIStyle);
}

// The price in orbs of the item's next purchase, or -1 when it cannot be bought again: an
// upgrade at level 5, the wings, a world or a costume already owned. Tab 5 is priced in money.
private int Item_Price(int tab, int item)
{
	if (tab == 1)
		return ((Game_Controller_Script.CurrentOrbLevels[item] < 5) ? PriceInCurrency_upgrades[item + 7 * Game_Controller_Script.CurrentOrbLevels[item]] : -1);
	if (tab == 2)
		return ((item == PriceInCurrency_utility.Length - 1 && Game_Controller_Script.Wings_bought) ? -1 : PriceInCurrency_utility[item]);
	if (tab == 3)
		return (Game_Controller_Script.worldUnlockList[item] ? -1 : PriceInCurrency_Worlds[item]);
	if (tab == 4)
		return (Game_Controller_Script.costumes_buy_list[item] ? -1 : PriceInCurrency_costume[item]);
	return PriceInCurrency_Hearts[item];
}

private string Item_Text(int tab, int item)
{
	if (tab == 5)
		return currencySymbols + PriceInDollars[item];
	if (Item_Price(tab, item) >= 0)
		return "" + Item_Price(tab, item);
	return ((tab == 1) ? "max" : "owned");
}

public virtual void Buy_Item(int tab, int item)
{
	int price = 0;
	// Real money goes through the store; only a paid answer gives the orbs.
	if (tab == 5)
	{
		if (Store.Purchase(item))
		{
			Game_Controller_Script.Current_Currency += Orbs_In_Pack[item];
			Game_Controller_Script_H.SaveData();
		}
		return;
	}
	// A costume already owned is worn again for nothing.
	if (tab == 4 && Game_Controller_Script.costumes_buy_list[item])
	{
		Wear_Costume(item);
		Game_Controller_Script_H.SaveData();
		return;
	}
	price = Item_Price(tab, item);
	if (price < 0 || price > Game_Controller_Script.Current_Currency)
		return;
	Game_Controller_Script.Current_Currency -= price;
	if (tab == 1)
	{
		Game_Controller_Script.CurrentOrbLevels[item]++;
		if (Game_Controller_Script.CurrentOrbLevels[item] == 5)
			Ach_Script_H.OrbUnlocked(item);
	}
	else if (tab == 2)
	{
		if (item < PriceInCurrency_utility.Length - 1)
			Game_Controller_Script.OTUI[item]++;
		else
			Game_Controller_Script.Wings_bought = true;
	}
	else if (tab == 3)
	{
		Game_Controller_Script.worldUnlockList[item] = true;
		// Ach_Script.World_Unlocked is the achievement "Unlock World 2", and it grants again on
		// every call.
		if (item == 0)
			Ach_Script_H.World_Unlocked();
	}
	else if (tab == 4)
	{
		Game_Controller_Script.costumes_buy_list[item] = true;
		Wear_Costume(item);
		Ach_Script_H.CostumeBought();
	}
	else
	{
		Game_Controller_Script.HeartsUpdate += Hearts_In_Pack[item];
	}
	Game_Controller_Script_H.SaveData();
}

// Costumes 0 to 6 are helmets (Helmet 7 is none); the others set their piece from 1, 0 being the
// plain one.
private void Wear_Costume(int item)
{
	if (item < 7)
		Game_Controller_Script.Helmet = item;
	else if (item < 10)
		Game_Controller_Script.Chest_Plate = item - 6;
	else if (item < 13)
		Game_Controller_Script.Chadi = item - 9;
	else
		Game_Controller_Script.bodyTexture = item - 12;
}

public virtual void update_tab_count ()
{
	Game_Controller_Script_H.update_counter();
}

// The paid version's bonus: the Silver armor (costumes 4, 7 and 10). Menu_UI_Script.setShopFreeTags
// gives it once and saves.
public virtual void PaidGameBonus ()
{
	Game_Controller_Script.costumes_buy_list[4] = true;
	Game_Controller_Script.costumes_buy_list[7] = true;
	Game_Controller_Script.costumes_buy_list[10] = true;
}

public virtual Vector2 WhatSize(Transform target)
{
	float delta = ((Screen.height / Cam_cam.fieldOfView) / (Cam_cam.transform.position - target.position).magnitude) * 600;
	return new Vector2(target.lossyScale.x * delta, target.lossyScale.y * delta);
}

public virtual void play_tap_sound()
{
	if (Game_Controller_Script.SoundEnabled)
	{
		if (In_Game)
			SM_Script_H.PlaySound(Sounds_List.Tap);
		else
			Button_Tap_Sound_AS.Play();
	}
}

}
