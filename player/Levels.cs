// The host's part of the levels: what Unity's scenes would hold. One builder per level number, as the
// code numbers them (0 boot, 1 main menu, 2 to 4 the worlds 1 to 3). Each builder creates the root
// objects that the level's scripts look up by name, attaches the game's scripts in the order their
// Starts need, fills the inspector fields with blank placeholders and small prefabs, and lays out the
// objects whose screen position matters (buttons hit-tested through the cameras). Children that the
// scripts only look up are left to the stand-in, which makes them blank on look-up.
using System;
using UnityEngine;

public static class Levels
{
	public const int Boot = 0, Menu = 1;

	// Level number of world n (1 to 3): Game_Controller_Script.StartInGame loads world n as n + 1.
	public static int WorldLevel(int world) { return world + 1; }

	public static void RegisterAll()
	{
		Host.RegisterLevel(Boot, "Boot", BuildBoot);
		Host.RegisterLevel(Menu, "MainMenu", BuildMenu);
		for (int w = 1; w <= 3; w++)
		{
			int world = w;
			Host.RegisterLevel(WorldLevel(world), "World" + world, () => BuildWorld(world));
		}
	}

	// ---------------------------------------------------------------- level 0: boot
	public static void BuildBoot()
	{
		// Game_Controller_Script first: Ach_Script's Start reads what its Start sets.
		var controller = Root("Controller");
		var gc = Host.Attach<Game_Controller_Script>(controller);
		gc.helmet_mat = new Material(); gc.armor_mat = new Material(); gc.chaddi_mat = new Material();
		gc.feather_mat = new Material(); gc.wings_mat = new Material();
		gc.nitoBody_mat = Mats(4);
		gc.costumes_tex = Texs(16);
		gc.blankness_mat = new Texture2D();
		gc.Loading_Image_mat_list = Mats(3);   // one 2x2 sheet per 4 tips
		var ach = Host.Attach<Ach_Script>(controller);
		ach.MM_OM_Icon_On = new Material(); ach.MM_OM_Icon_Off = new Material();
		Host.Attach<AppUpdaterCheck>(controller);

		var music = Root("MusicManager");
		Host.Attach<MusicManager_Script>(music).BG_Musics = Sources(music, "BG_Music_", 5);   // main menu, start, loop, death, level 3

		// Kongregate destroys its own object outside web builds; the page calls back by its name.
		Host.Attach<Kongregate>(Root("Kongregate"));
	}

	// ---------------------------------------------------------------- level 1: main menu
	// The menu camera's poses, as Menu_Camera_Script sets them per menu (0 start, 1 main, 2 shop,
	// 3 zone select, 4 chapters): group at (5, 1.7, -2) with a rotation, camera below it.
	static readonly Vector3[] GroupRot = { new Vector3(0, 135, 0), new Vector3(0, 0, 0), new Vector3(16, -15, 0), new Vector3(0, 135, 0), new Vector3(16, -15, 0) };
	static readonly Vector3[] CamPos = { new Vector3(0.8564672f, 5.699635f, 11.75209f), new Vector3(0, 5, 18), new Vector3(4.4f, 4.7f, 16), new Vector3(0.8575497f, 5.7f, 11.7518f), new Vector3(0.7f, 4.7f, 16) };
	static readonly Vector3[] CamRot = { new Vector3(7, 185, 0), new Vector3(15, 180, 0), new Vector3(15, 180, 0), new Vector3(7, 185, 0), new Vector3(15, 180, 0) };
	static readonly float[] CamFov = { 65, 29, 29, 65, 29 };

	public static Pose MenuPose(int menu)
	{
		var g = Quaternion.Euler(GroupRot[menu].x, GroupRot[menu].y, GroupRot[menu].z);
		var c = CamRot[menu];
		return new Pose(new Vector3(5, 1.7f, -2) + g * CamPos[menu], g * Quaternion.Euler(c.x, c.y, c.z), CamFov[menu]);
	}

	public static void BuildMenu()
	{
		var ui = Host.Attach<Menu_UI_Script>(Root("Menu_UI_GO"));
		Host.Attach<AudioSource>(ui.gameObject);   // the tap sound

		var camGroup = Root("Camera_Group");
		Host.Attach<Menu_Camera_Script>(camGroup);
		var cam = Child(camGroup, "Main Camera");
		camGroup.transform.localPosition = new Vector3(5, 1.7f, -2);
		cam.transform.localPosition = CamPos[1];
		cam.transform.localEulerAngles = CamRot[1];
		cam.camera.fieldOfView = CamFov[1];
		LoadingScreen(Child(cam, "Loading_Screen_Group"), new Vector3(0, 10000, 10), new Vector3(0.39f, 0.26f, 1));
		Child(cam, "Ach_Display_Main_Group/Ach_Display_Group").transform.localPosition = new Vector3(0, 2, 10);

		Root("Murphy_01");   // the character, animated by name
		Host.Attach<ParticleEmitter>(Root("Air_Particles"));
		// The menu floor and halos; the blue halo plays the "blue_" image sequence.
		Host.Attach<ImageSeq_Loader_Script>(Child(Root("GenericMenu"), "M_Halo_Blue"));
		Child(Root("ZSM_WSS_Group"), "ZSM_Visual_World_Group");

		var p1 = MenuPose(1);
		ui.Transparent_Tex = new Texture2D();
		ui.ButtonsGUIStyleState = new GUIStyleState();
		ui.MM_OPM_CB_OnOff_mat = Mats(2);   // off, on
		ui.Heart_mat = new Material();
		ui.CS_Play_Button_tex = Texs(2);
		ui.Stats_Menu = StatsMenuPrefab(p1);
		ui.Hearts_Menu = HeartsMenuPrefab(p1);
		ui.PaidGamePopup_Menu = PopupPrefab("PaidGamePopup_Menu", p1, "OK_Button");
		Host.Attach<PGP_Menu_Script>(ui.PaidGamePopup_Menu);
		Overlay(ui.PaidGamePopup_Menu);

		Child(Root("StartGameMenu"), "SGM_Loading");
		MainMenu(p1);
		var shop = Frame("ShopMenu", null, MenuPose(2), 17, 1);
		Host.Attach<Shop_Script>(shop);
		Overlay(shop);
		ShopLayout(shop, MenuPose(2));
		ZoneSelectMenu(MenuPose(3));
		Root("ChapterSelectMenu");
	}

	// The main menu's buttons, hit-tested by Menu_UI_Script.MainMenu_GUI over their screen position
	// (Camera.main.WorldToScreenPoint) and size (lossyScale through WhatSize). Screen points are
	// given with y from the bottom, as WorldToScreenPoint gives them.
	static void MainMenu(Pose p)
	{
		var mm = Root("MainMenu");
		const float d = 18;
		Place(mm, "MM_GroupCenter", p, 480, 320, d, 0, 0);
		Place(mm, "MM_Endless", p, 200, 400, d, 170, 110);
		Place(mm, "MM_Story", p, 480, 400, d, 170, 110);
		var shop = Place(mm, "MM_Shop", p, 760, 400, d, 170, 110);
		Child(shop, "MM_Shop_CC_Text_Group/MM_Shop_CC_Text");
		Child(shop, "Shop_Counter_Text_3");   // also found by its name alone
		Place(mm, "MM_Stats", p, 200, 200, d, 170, 110);
		Child(Place(mm, "MM_Objectives", p, 480, 200, d, 170, 110), "MM_Objectives_Progress_Text_Group/MM_O_P_Text_1");
		Place(mm, "MM_GC", p, 760, 200, d, 170, 110);
		Place(mm, "MM_Options", p, 890, 580, d, 100, 70);
		Child(Place(mm, "MM_Heart_Group", p, 70, 580, d, 100, 70), "MM_Heart");
		Place(mm, "MM_HeartsLeft", p, 150, 580, d, 0, 0);
		Place(mm, "MM_DR_Title_Group", p, 480, 560, d, 0, 0);

		// Sub-panels: hidden at x 10000, opened by setting their x to 5 (the camera's x).
		var om = Panel(mm, "MM_Objectives_Menu", p, d);
		Place(om, "MM_OM_Back_Button", p, 90, 560, d, 110, 70);
		Place(om, "MM_OM_Endless_Button", p, 280, 560, d, 150, 70);
		Place(om, "MM_OM_Story_Button", p, 460, 560, d, 150, 70);
		Place(om, "MM_OM_Lifetime_Button", p, 640, 560, d, 150, 70);
		Place(om, "MM_OM_GC", p, 860, 560, d, 110, 70);
		Place(om, "MM_OM_Scroller", p, 480, 260, d, 640, 360);
		Place(om, "MM_OM_Selected_Button_BG", p, 280, 560, d, 0, 0);
		Place(om, "MM_OM_Progress_Group", p, 860, 460, d, 0, 0);
		Place(om, "MM_OM_Obj_Group", p, 480, 300, d, 0, 0);
		Hide(om);
		var opm = Panel(mm, "MM_Options_Menu", p, d);
		Place(opm, "MM_OPM_Sound_Group/MM_OPM_Sound_CB", p, 280, 400, d, 130, 90);
		Place(opm, "MM_OPM_Music_Group/MM_OPM_Music_CB", p, 480, 400, d, 130, 90);
		Place(opm, "MM_OPM_Tut_Group/MM_OPM_Tut_CB", p, 680, 400, d, 130, 90);
		Place(opm, "MM_OPM_Credits_Button", p, 330, 200, d, 170, 90);
		Place(opm, "MM_OPM_Info_Button", p, 630, 200, d, 170, 90);
		Place(opm, "MM_OPM_Back_Button", p, 90, 560, d, 110, 70);
		Hide(opm);
		var cr = Panel(mm, "MM_Credits_Menu", p, d);
		Place(cr, "MM_CR_Back_Button", p, 90, 560, d, 110, 70);
		Place(cr, "MM_CR_Scroller", p, 520, 280, d, 640, 400);
		Hide(cr);
		var info = Panel(mm, "MM_Info_Menu", p, d);
		Place(info, "MM_IN_Eula_Button", p, 280, 360, d, 150, 90);
		Place(info, "MM_IN_Privacy_Button", p, 480, 360, d, 150, 90);
		Place(info, "MM_IN_TOS_Button", p, 680, 360, d, 150, 90);
		Place(info, "MM_IN_Back_Button", p, 90, 560, d, 110, 70);
		Hide(info);
		var gfv = Panel(mm, "MM_GFV_Menu", p, d);
		Place(gfv, "MM_GFV_Back_Button", p, 330, 220, d, 170, 90);
		Place(gfv, "MM_GFV_Ok_Button", p, 630, 220, d, 170, 90);
		Hide(gfv);
	}

	// Zone select: ZSM_Init and ZSM_LR_B_Clicked set the arrows' local x to -11.3 / 17 (18.3 / 24 when
	// parked), so the menu is a frame facing the camera at scale 0.3 around x 3, where local x runs
	// along the screen: x -11.3 lands at screen x 264, 3 at the centre, 17 at 691.
	static void ZoneSelectMenu(Pose p)
	{
		const float d = 10, s = 0.3f;
		var zsm = Frame("ZoneSelectMenu", null, p, d, s, 3);
		Place(zsm, "ZSM_GroupCenter", p, 480, 320, d, 0, 0);
		Place(zsm, "ZSM_Left_Button", p, 264.5f, 320, d, 100, 100);
		Place(zsm, "ZSM_Right_Button", p, 691, 320, d, 100, 100);
		Place(zsm, "ZSM_SelectLevel_Button", p, 480, 320, d, 200, 200);
		Place(zsm, "ZSM_Text", p, 480, 320, d, 0, 0);
		Place(zsm, "ZSM_Back_Button", p, 90, 560, d, 110, 70);
		var titles = Place(zsm, "ZSM_World_Title_Group", p, 480, 560, d, 0, 0);
		for (int i = 1; i <= 3; i++) Child(titles, "ZSM_World_Title_" + i);
	}

	// The shop's buttons (Shop_Script.SM_GUI): back, six tabs and up to 16 items a page; only the
	// current page is in view (the others are parked at x 10000 by Shop_Script).
	static void ShopLayout(GameObject shop, Pose p)
	{
		const float d = 17;   // about the distance of the camera group's pivot, which the menus sway around
		Place(shop, "SM_GroupCenter", p, 480, 320, d, 0, 0);
		Place(shop, "SM_Back", p, 80, 580, d, 70, 45);   // hit area 1.5 times its size
		Place(shop, "SM_CC_Text", p, 860, 580, d, 0, 0);
		foreach (var n in new[] { "SM_Back_bg", "SM_Bl_Grad_Top", "SM_Bl_Grad_Left" }) Place(shop, n, p, 480, 320, d, 0, 0);
		Place(shop, "Tab_Group", p, 480, 320, d, 0, 0);
		for (int i = 1; i <= 6; i++) Place(shop, "Tab_Group/SM_Tab_" + i, p, 155 + (i - 1) * 130, 500, d, 120, 60);
		Place(shop, "Tab_Group/SM_Tab_sel", p, 155, 500, d, 0, 0);
		Place(shop, "SM_Item_Main_Group", p, 480, 320, d, 0, 0);
		for (int page = 1; page <= 6; page++)
		{
			Place(shop, "SM_Item_Main_Group/SM_Page_" + page, p, 480, 320, d, 0, 0);
			for (int j = 0; j < 16; j++)
				Place(shop, "SM_Item_Main_Group/SM_Page_" + page + "/Item_" + (j + 1), p, 210 + (j % 4) * 180, 400 - (j / 4) * 95, d, 150, 75);
		}
	}

	// The stats panel (Stats_Menu_Script), instantiated in the menu as it is built and in a level under
	// the death menu at scale 15: a frame facing the menu camera, children within ±3.5 × ±2.4.
	static GameObject StatsMenuPrefab(Pose p)
	{
		var m = PopupPrefab("Stats_Menu", p, "STM_GC");
		Host.Attach<Stats_Menu_Script>(m);
		Overlay(m);
		Local(m, "STM_Back_Button", -3.1f, 2.1f, 0.06f, 0.04f);   // hit area 1.5 times its size
		Local(m, "STM_Scroller", 0.3f, -0.2f, 0.35f, 0.25f);
		Local(m, "STM_Stats_Group", 0, 0, 0, 0);
		Local(m, "STM_Title_Group", 0, 2.1f, 0, 0);
		return m;
	}

	static GameObject HeartsMenuPrefab(Pose p)
	{
		var m = PopupPrefab("Hearts_Menu", p, "HM_Buy");
		Host.Attach<Hearts_Menu_Script>(m);
		Overlay(m);
		Local(m, "HM_Back_Button", -3, 2, 0.06f, 0.04f);
		Local(m, "HM_Buy", 1.5f, -1.5f, 0.08f, 0.05f);
		Local(m, "HM_HeartsLeft", 0, 0.8f, 0, 0);
		Local(m, "Info_text_2", 0, 0, 0, 0);
		Local(m, "Info_text_3", 0, -0.5f, 0, 0);
		Local(m, "Timer", 0, -1, 0, 0);
		return m;
	}

	// A panel prefab facing the camera of pose p at depth 18 (about the distance of the menu camera's
	// pivot, so that the sway hardly moves it), at scale 1.8: a local unit is about 125 pixels.
	static GameObject PopupPrefab(string name, Pose p, string button)
	{
		var m = Host.Prefab(name);
		m.transform.position = p.Point(480, 320, 18);
		m.transform.rotation = p.rot;
		m.transform.localScale = new Vector3(1.8f, 1.8f, 1.8f);
		Local(m, button, 0, -1.2f, 0.08f, 0.05f);
		return m;
	}

	// The inspector fields every overlay menu script has.
	static void Overlay(GameObject m)
	{
		foreach (var c in new Component[] { m.GetComponent<Stats_Menu_Script>(), m.GetComponent<Hearts_Menu_Script>(), m.GetComponent<PGP_Menu_Script>(), m.GetComponent<ReviewMenu_Script>(), m.GetComponent<ShopPromoMenu_Script>(), m.GetComponent<ConfirmationMenu_Script>(), m.GetComponent<Shop_Script>() })
		{
			if (c == null) continue;
			var t = c.GetType();
			t.GetField("Transparent_Tex")?.SetValue(c, new Texture2D());
			t.GetField("ButtonsGUIStyleState")?.SetValue(c, new GUIStyleState());
		}
	}

	// ---------------------------------------------------------------- levels 2 to 4: the worlds
	public static void BuildWorld(int world)
	{
		var patch = StraightPatch(false);
		var pits = StraightPatch(true);

		// The ball: InGame_Script first (it sets the run's mode), then the path (CheckPoints_Main_Script
		// before PatchesRandomizer, which sets the patch's points; both before Controller_Script, which
		// puts the ball on them).
		var ball = Root("Ball");
		var ig = Host.Attach<InGame_Script>(ball);
		Host.Attach<CheckPoints_Main_Script>(ball);
		var pr = Host.Attach<PatchesRandomizer>(ball);
		var eg = Host.Attach<Elements_Generator_Script>(ball);
		var cs = Host.Attach<Controller_Script>(ball);
		Host.Attach<Pits_Main_Script>(ball);
		var ms = Host.Attach<Missions_Script>(ball);
		Host.Attach<Powerups_Main_Script>(ball);
		Host.Attach<Score_and_Shaska_Displayer>(ball);

		ig.Curr_World = world;
		foreach (var n in new[] { "PM_Title_Mid_Story", "PM_Title_Left_Story", "PM_Title_Right_Story", "DM_BG_Top_mat", "DM_BG_Bottom_mat", "DM_MissionFailed_BG_mat", "Heart_mat" })
			typeof(InGame_Script).GetField(n).SetValue(ig, new Material());
		ig.InGame_Music_Prefab_H = Host.Prefab("InGame_Music");
		var hud = HudPose();
		ig.Stats_Menu = StatsMenuPrefab(hud);
		ig.Hearts_Menu = HeartsMenuPrefab(hud);
		// The results menu's overlays, put into its camera group at local z -52 and scale 13
		// (InGame_Script.DisplayShopPromoMenu, DisplayReviewMenu), where a panel unit is about 87
		// pixels: their buttons on one row above the menu's own.
		ig.ShopPromo_Menu = Host.Prefab("ShopPromo_Menu");
		Host.Attach<ShopPromoMenu_Script>(ig.ShopPromo_Menu);
		Overlay(ig.ShopPromo_Menu);
		Local(ig.ShopPromo_Menu, "SPM_Shop_Button", -1.5f, -0.5f, 0.12f, 0.08f);
		Local(ig.ShopPromo_Menu, "SPM_Close_Button", 1.5f, -0.5f, 0.12f, 0.08f);
		ig.Review_Menu = Host.Prefab("Review_Menu");
		Host.Attach<ReviewMenu_Script>(ig.Review_Menu);
		Overlay(ig.Review_Menu);
		Local(ig.Review_Menu, "Rate", -2, -0.8f, 0.08f, 0.05f);
		Local(ig.Review_Menu, "Later", 0, -0.8f, 0.08f, 0.05f);
		Local(ig.Review_Menu, "Never", 2, -0.8f, 0.08f, 0.05f);
		ig.Confirmation_Menu = PopupPrefab("Confirmation_Menu", hud, "SM_Message_Yes_Button");
		Host.Attach<ConfirmationMenu_Script>(ig.Confirmation_Menu);
		Overlay(ig.Confirmation_Menu);
		// Put under the HUD camera at 10 units (keeping its scale 1.8), where a unit is 58 pixels.
		Local(ig.Confirmation_Menu, "SM_Message_Yes_Button", 4, -3, 0.12f, 0.08f);
		Local(ig.Confirmation_Menu, "SM_Message_No_Button", -4, -3, 0.12f, 0.08f);
		InGameShop(ig);
		ig.HUD_DreamMaker_Group_H = Host.Prefab("HUD_DreamMaker_Group");
		Host.Attach<DreamMaker_Notif_Script>(ig.HUD_DreamMaker_Group_H);

		// The straight patch starts every run; the lists hold it and the pit patch.
		pr.Normal_Starting_Patch = pr.Medium_Starting_Patch = pr.Hard_Starting_Patch = patch;
		pr.Normal_Patches_GOs = new[] { patch, pits };
		pr.Medium_Patches_GOs = new[] { patch, pits };
		pr.Hard_Patches_GOs = new[] { patch, pits };

		eg.Disc_PF = DiscPrefab();
		eg.Gate_PF = GatePrefab();
		eg.Boulder_PF = BoulderPrefab(false);
		eg.Boulder_Rolling_PF = BoulderPrefab(true);
		eg.H_Wall_PF = HWallPrefab();
		eg.Orbs_PFs = new[] { Pickup("Destroyer_PF", PU_Type_Enum.Destroyer), Pickup("Magnetism_PF", PU_Type_Enum.Magnetism), Pickup("God_PF", PU_Type_Enum.God) };
		eg.Currency_PF = Pickup("Currency_PF", PU_Type_Enum.Currency);
		var hearts = CurrentHeartsPrefab();
		eg.Heart_Pickup_PF = Host.Prefab("Heart_Pickup_PF");
		Host.Attach<Heart_Pickup_Script>(eg.Heart_Pickup_PF).Current_Hearts_Group = hearts;

		// The ball's parts: the mesh under a rotating group, the centre that pickups measure from, and
		// the two boxes the obstacles compare collisions against (Controller_Script moves them with the
		// ball and stretches the near one ahead with the speed).
		var mesh = Child(ball, "Ball_Rot_T/Ball_Mesh");
		foreach (var n in new[] { "Murphy_01", "wings_anim", "armor_anim", "Second_life_visual", "boostblast" }) Child(mesh, n);
		var jump = Child(mesh, "jump_sprite_G");
		Child(jump, "jump");
		Child(ball, "BlobShadowPlane");
		Child(ball, "Ball_Center");
		var near = Child(ball, "Ball_Near_Collider");
		Box(near, new Vector3(7, 6, 6), new Vector3(3.5f, 0, 0));
		var far = Child(ball, "Ball_Far_Collider");
		Box(far, new Vector3(120, 20, 12), new Vector3(60, 0, 0));
		cs.Second_Wind_normal_Mat = new Material(); cs.Second_Wind_cracks_Mat = new Material();
		cs.Boost_Charge_mat = new Material(); cs.curency_mat = new Material(); cs.jump_sprite_mat = new Material(); cs.CP_anim = new Material();
		cs.curency_texture = Texs(3);
		cs.jump_sprite_G = jump.transform;
		cs.Current_Hearts_Group = hearts;

		ms.SparQ_GO = Enemy("SparQ"); ms.Lotch_GO = Enemy("Lotch"); ms.Domo_GO = Enemy("Domo");
		ms.Idana_GO = Enemy("Idana"); ms.Destroyer_GO = Enemy("Destroyer");
		ms.Crystal_list = new Transform[8];
		for (int i = 0; i < 8; i++)
		{
			var c = Host.Prefab("Crystal_" + (i + 1));
			Host.Attach<Mission_Objects_Script>(c);
			ms.Crystal_list[i] = c.transform;
		}
		ms.DG_Menu_GO = Host.Prefab("DG_Menu");

		var camera = Root("Main Camera");
		camera.transform.localEulerAngles = new Vector3(12, 90, 0);
		var follow = Host.Attach<Camera_Follow_Script>(camera);
		follow.theBall = ball.transform;

		var sound = Root("Sound_Manager");
		Host.Attach<SoundManager_Script>(sound).Sounds_ASs = Sources(sound, "Sound_", Enum.GetValues(typeof(Sounds_List)).Length);
		Host.Attach<AudioSource>(Root("Obstacles_Break_Sound"));

		Hud(cs);

		Root("Sky");
		Child(Root("CP_Anim"), "healthcheckpoint");
		Root("World_Select_Cave");
		Root("PF_Handles_Group");
		Root("Success_Gate");
		Host.Attach<GUIText>(Root("GameOver_Text"));
		Host.Attach<BallShadow>(Root("Ball_Shadow"));
		var tut = Host.Attach<Tut_Script>(Root("Tutorial"));
		tut.Disc_PF = eg.Disc_PF;
		tut.Coin_PF = eg.Currency_PF;
		tut.Tut_NiceWork_Group_H = Host.Prefab("Tut_NiceWork_Group");
	}

	// A straight patch, 3000 long along x: the path (a "CheckPoints" group whose children are the
	// checkpoints, parameterized as the editor would), the ground under it on layer 9 (the road layer
	// the ball's line casts look for, mask 512), and the groups InGame_Script.SetChildGroups looks for.
	// The pit patch ("PITS" in its name, as PatchesRandomizer.RemovePitsPatches knows it) has a gap in
	// the ground at x 1450 to 1550, which a jump clears: a ball that rolls in finds no road under it
	// (Controller_Script), one that jumps short meets the pit collider (Pit_Script) below the road.
	// The cover, on the road layer and named as Controller_Script knows it, fills the gap while god
	// mode holds the Pit_Covers group at z 0.
	static GameObject StraightPatch(bool pit)
	{
		var patch = Host.Prefab(pit ? "Patch_PITS" : "Patch_Straight");
		var cps = Child(patch, "CheckPoints");
		for (int i = 0; i <= 30; i++) Child(cps, "CP_" + i).transform.localPosition = new Vector3(i * 100, 0, 0);
		Host.Attach<PathLineDrawer_Script>(cps).Parameterize();
		Child(patch, "Obstacles");
		Child(patch, "Pit_Covers");
		Road(Child(patch, "Ground"), 0, pit ? 1450 : 3000);
		if (pit)
		{
			Road(Child(patch, "Ground_2"), 1550, 3000);
			var pc = Child(patch, "Obstacles/Pit_Collider");
			Host.Attach<Pit_Script>(pc);
			// The pit's hollow: from below the ball's box on the cover (down to y -2.4) to far below where
			// a fall ends, so a falling ball stays in it until a revive lifts it out, without a second
			// pit fall on the way up. Its point (InGame_Script.PC_Positions) is at the road: the generator
			// places nothing within 250 of it, and a pit fall stops the ball there.
			pc.transform.localPosition = new Vector3(1500, -5, 0);
			Box(pc, new Vector3(100, 1000, 80), new Vector3(0, -500, 0));
			Road(Child(patch, "Pit_Covers/PitCovers"), 1450, 1550);
		}
		return patch;
	}

	// A piece of road on layer 9 along x from `from` to `to`, its top at y 0, 80 wide.
	static void Road(GameObject go, float from, float to)
	{
		go.transform.localPosition = new Vector3((from + to) / 2, -5, 0);
		Box(go, new Vector3(to - from, 10, 80), Vector3.zero);
		Host.SetLayer(go, 9);
	}

	// The pooled obstacles: each parks and switches itself off in its Start, and is placed by
	// Elements_Generator_Script (or Tut_Script). Their boxes stand on the road (y 0) across one lane.
	static GameObject DiscPrefab()
	{
		var root = Host.Prefab("Disc_PF");
		var center = Child(root, "Disc_Center");
		Host.Attach<Disc_Script>(center).Disc_Break_GO = Debris("Disc_Break", "Disc_Group");
		Box(center, new Vector3(3, 8, 10), new Vector3(0, 4, 0));
		return root;
	}

	static GameObject GatePrefab()
	{
		var root = Host.Prefab("Gate_PF");
		var group = Child(root, "Gate_Center_Group");
		Child(group, "Gate_Center");
		var col = Child(group, "Gate_Collider");
		Host.Attach<Gate_Script>(col).Gate_Break_GO = Debris("Gate_Break", "Disc_Group");
		// The root is 27 above the road (Elements_Generator_Script.UpDistances), so the box hangs from
		// it to the road. 60 wide: Gate_Script slides the group in z from 50 to 17.5 (or from -50),
		// about 70% of the way by the time the ball comes, so it then closes the road's middle and
		// its own side, and the ball dodges to the other (it reaches z ±20).
		Box(col, new Vector3(3, 27, 60), new Vector3(0, -13.5f, 0));
		return root;
	}

	static GameObject BoulderPrefab(bool rolling)
	{
		var root = Host.Prefab(rolling ? "Boulder_Rolling_PF" : "Boulder_PF");
		var group = Child(root, "Boulder_Group");
		Child(group, "Boulder_Center");
		var col = Child(group, "Boulder_Collider");
		if (rolling) Host.Attach<Boulder_Rolling_Script>(col).Boulder_Rolling_Break_GO = Debris("Boulder_Rolling_Break", "Boulder_Group");
		else Host.Attach<Boulder_Script>(col).Boulder_Arrow_Head_Break_GO = Debris("Boulder_Break", "Boulder_Arrow_Head_Group");
		// Boulder_Script and Boulder_Rolling_Script hold the group 12 and 24 above the road
		// (GetYPoint), so the box sits that far below it, on the road.
		Box(col, new Vector3(12, 12, 12), new Vector3(0, rolling ? -18 : -6, 0));
		return root;
	}

	static GameObject HWallPrefab()
	{
		var root = Host.Prefab("H_Wall_PF");
		for (int i = 1; i <= 4; i++) Child(root, "W" + i);
		Host.Attach<H_Wall_Script>(root).H_Wall_Break_GO = Debris("H_Wall_Break", "W1", "W2", "W3", "W4");
		Box(root, new Vector3(3, 8, 50), new Vector3(0, 4, 0));
		return root;
	}

	static GameObject Debris(string name, params string[] parts)
	{
		var root = Host.Prefab(name);
		foreach (var n in parts) Child(root, n);
		return root;
	}

	static GameObject Pickup(string name, PU_Type_Enum type)
	{
		var root = Host.Prefab(name);
		Host.Attach<Powerup_Script>(root).PU_Type = type;
		return root;
	}

	// The hearts counter that a heart pickup brings up (it moves itself under HUD_Main_Group).
	static GameObject CurrentHeartsPrefab()
	{
		var root = Host.Prefab("Current_Hearts_Group");
		Child(root, "Current_Hearts_Icon");
		Child(root, "Current_Hearts");
		Host.Attach<Current_Hearts_Script>(root);
		return root;
	}

	static GameObject Enemy(string name)
	{
		var root = Host.Prefab(name);
		Host.Attach<Enemy_Controller_Script>(root).Explosion_mat = new Material();
		return root;
	}

	// The in-game shop (InGame_Script.DisplayShopMenu): a camera group of its own, far from the level,
	// and the shop grid put under it at its origin.
	static void InGameShop(InGame_Script ig)
	{
		var menu = Host.Prefab("InGame_Shop");
		menu.transform.position = new Vector3(0, -3000, 0);
		Host.Attach<InGame_Shop_Camera_Script>(menu);
		var cam = Child(menu, "Main Camera");
		cam.transform.localPosition = new Vector3(0, 0, -14);
		cam.camera.fieldOfView = 29;
		var pose = new Pose(new Vector3(0, -3000, -14), Quaternion.identity, 29);
		var shop = Host.Prefab("ShopMenu");
		shop.transform.position = new Vector3(0, -3000, 0);
		Host.Attach<Shop_Script>(shop);
		Overlay(shop);
		ShopLayout(shop, pose);
		ig.Shop_Menu = menu;
		ig.Shop_Prefab = shop;
	}

	// The HUD: a group far from the level with its camera (perspective here, 90 degrees at 100
	// units, so HUD units are about 3.2 pixels and the view is ±150 × ±100), the HUD elements, the
	// pause and death menus (hit-tested through the HUD camera with the sizes InGame_Script gives
	// them), the tutorial group and the loading screen.
	static readonly Vector3 HudOrigin = new Vector3(0, 5000, 0);

	static Pose HudPose() { return new Pose(HudOrigin + new Vector3(0, 0, -100), Quaternion.identity, 90); }

	static void Hud(Controller_Script cs)
	{
		var p = HudPose();
		const float d = 100;
		var hud = Root("HUD_Main_Group");
		hud.transform.position = HudOrigin;
		var cam = Child(hud, "HUD_Camera");
		cam.transform.localPosition = new Vector3(0, 0, -100);
		cam.camera.fieldOfView = 90;
		LoadingScreen(Child(cam, "Loading_Screen_Group"), new Vector3(0, 10000, 50), new Vector3(10, 10, 1));

		var g = Child(hud, "HUD_Group");
		Place(g, "HUD_Pause", p, 905, 590, d, 0, 0);
		Place(g, "HUD_Score_Group/HUD_Score_Text", p, 150, 600, d, 0, 0);
		Place(g, "HUD_Currency_Group/HUD_Currency_Text", p, 480, 600, d, 0, 0);
		Place(g, "HUD_Mileage_Notif_Group", p, 480, 470, d, 0, 0);
		Host.Attach<Energy_Main_Script>(Place(g, "Healthbar", p, 150, 550, d, 0, 0));   // the energy it shows
		Place(g, "HUD_Boost", p, 80, 80, d, 0, 0);
		Place(g, "HUD_Orbs", p, 880, 80, d, 0, 0);
		Place(g, "HUD_otui_left", p, 60, 300, d, 0, 0);
		for (int i = 1; i <= 3; i++) Place(g, "HUD_Head_Start_Group/HUD_head_start_0" + i, p, 280 + i * 100, 90, d, 0, 0);
		Place(g, "HUD_Crystal", p, 800, 550, d, 0, 0);   // also found by its name alone
		Place(g, "HUD_Ach_Display_Group", p, 480, 520, d, 0, 0);
		Place(g, "Missions_Text_Group/Missions_Text", p, 480, 400, d, 0, 0);
		Place(g, "Mission_Bar_Group", p, 480, 560, d, 0, 0);
		Child(g, "Healthbar_Enemy_1");
		Child(g, "Healthbar_Enemy_2");
		for (int i = 1; i <= 3; i++) Place(hud, "DG_Text_" + i, p, 480, 380 - i * 40, d, 0, 0);
		cs.HBT = Child(g, "HUD_Boost/HBT").GetComponent<TextMesh>();
		cs.Fireworks_PS = Child(hud, "Fireworks").GetComponent<ParticleSystem>();

		var sw = Child(hud, "HUD_SecondWind");
		Place(sw, "SW_GroupToDisappear/SW_Activate", p, 300, 300, d, 0, 0);
		Place(sw, "SW_GroupToDisappear/SW_Skip", p, 660, 300, d, 0, 0);
		sw.transform.localPosition = new Vector3(0, 1000, 0);   // shown by Controller_Script at y 0

		var tut = Child(hud, "Tut_Group");
		// The skip button: Tut_Script shows it at local y 60 (screen y 512); x 720 keeps its press out
		// of the pause button's hit square (Controller_Script: Screen.width / 6 around HUD_Pause).
		Host.Attach<Tut_Skip_Button>(Place(tut, "Tut_Skip_Button", p, 720, 500, d, 0, 0));
		Place(tut, "Tut_Text_Group/Tut_Text", p, 480, 420, d, 0, 0);

		// Pause menu: the resume / new game / exit hit boxes are Screen.height / (2.5, 4.5), (4, 5.5)
		// and (2.5, 6) pixels, so they sit 230 pixels apart on one row.
		var pm = Child(hud, "PauseMenu/PM_Elements");
		Place(pm, "PM_GroupCenter", p, 480, 320, d, 0, 0);
		Place(pm, "PM_Resume", p, 250, 300, d, 0, 0);
		Place(pm, "PM_Newgame", p, 480, 300, d, 0, 0);
		Place(pm, "PM_Exit", p, 710, 300, d, 0, 0);
		Place(pm, "PM_Title", p, 480, 500, d, 0, 0);
		Place(pm, "PM_Score_Group", p, 250, 420, d, 0, 0);
		Place(pm, "PM_Mileage_Group", p, 480, 420, d, 0, 0);
		Place(pm, "PM_Currency_Group", p, 710, 420, d, 0, 0);
		Place(pm, "PM_CO", p, 480, 160, d, 0, 0);

		// Death menu: new game, stats and exit on one row (hit boxes Screen.height / (3, 6)), the store
		// below; the buttons of the other endings are parked off screen.
		var dm = Child(hud, "DeathMenu/DM_Elements");
		Place(dm, "DM_GroupCenter", p, 480, 320, d, 0, 0);
		Place(dm, "DM_Newgame", p, 230, 150, d, 0, 0);
		Place(dm, "DM_Stats", p, 480, 150, d, 0, 0);
		Place(dm, "DM_Exit", p, 730, 150, d, 0, 0);
		Place(dm, "DM_Store", p, 480, 60, d, 0, 0);
		Place(dm, "DM_Title_Gameover", p, 480, 540, d, 0, 0);
		Place(dm, "DM_Title_Success", p, 480, 540, d, 0, 0);
		Place(dm, "DM_Score_Group", p, 250, 400, d, 0, 0);
		Place(dm, "DM_Mileage_Group", p, 480, 400, d, 0, 0);
		Place(dm, "DM_Currency_Group", p, 710, 400, d, 0, 0);
		Place(dm, "DM_Multiplier_Group", p, 710, 300, d, 0, 0);
		Place(dm, "DM_CO_Group", p, 250, 300, d, 0, 0);
		foreach (var n in new[] { "DM_Success_Hearts_Group", "DM_Success_HeartsLeft", "DM_Failed_Hearts_Group", "DM_Failed_HeartsLeft", "DM_Chapters", "DM_Next" })
			Child(dm, n).transform.localPosition = new Vector3(1000, 0, 0);
		var post = Child(hud, "DeathMenu/DM_Post_Group");
		Place(post, "DM_Post", p, 330, 200, d, 0, 0);
		Place(post, "DM_Post_Cancel", p, 630, 200, d, 0, 0);
		Place(post, "DM_Post_Text", p, 480, 350, d, 0, 0);
	}

	// The loading screen (Game_Controller_Script.Loading_Screen_Update): its five moving parts and the
	// background, which is exactly what Fill_LS_Elements_Pos walks through (a sixth part would overrun
	// its array). Hidden at y 10000 until a load shows it.
	static void LoadingScreen(GameObject ls, Vector3 at, Vector3 scale)
	{
		ls.transform.localPosition = at;
		ls.transform.localScale = scale;
		Child(ls, "LS_BG");
		Child(ls, "LS_Tip").transform.localPosition = new Vector3(-3, 0, 0);
		Child(ls, "LS_Image").transform.localPosition = new Vector3(3, 0, 0);
		var head = Child(ls, "LS_Heading_Group");
		head.transform.localPosition = new Vector3(0, 2.5f, 0);
		Child(head, "LS_Heading_1"); Child(head, "LS_Heading_2");
		var now = Child(ls, "LS_NowLoading_Group");
		now.transform.localPosition = new Vector3(2.5f, -2.5f, 0);
		Child(now, "LS_NowLoading_Glow");
		var tap = Child(ls, "LS_TapToStart_Group");
		tap.transform.localPosition = new Vector3(14, -2.5f, 0);
		Child(tap, "LS_TapToStart_Text").GetComponent<TextMesh>().text = "tap to continue";   // the prompt's art
	}

	// ---------------------------------------------------------------- helpers
	// A camera pose: position, rotation, vertical field of view.
	public struct Pose
	{
		public Vector3 pos;
		public Quaternion rot;
		public float fov;
		public Pose(Vector3 pos, Quaternion rot, float fov) { this.pos = pos; this.rot = rot; this.fov = fov; }

		// The world point seen at screen point (x, y from the bottom) at the given depth.
		public Vector3 Point(float x, float y, float depth)
		{
			float th = (float)Math.Tan(fov * Math.PI / 360), aspect = (float)Screen.width / Screen.height;
			var local = new Vector3((2 * x / Screen.width - 1) * th * aspect * depth, (2 * y / Screen.height - 1) * th * depth, depth);
			return pos + rot * local;
		}

		// The pixels per unit of lossy scale that the menus' WhatSize gives at a world point.
		public float PixelsPerUnit(Vector3 at) { return Screen.height / fov / (pos - at).magnitude * 600; }
	}

	static GameObject Root(string name) { return Host.Create(name, null); }

	// The child at path below parent (scene object or prefab), made if missing.
	static GameObject Child(GameObject parent, string path) { return parent.transform.Find(path).gameObject; }

	// Puts the child at path where the camera of pose p sees screen point (x, y) at the given depth,
	// and, when a size is given, scales it so that WhatSize gives w × h pixels.
	static GameObject Place(GameObject parent, string path, Pose p, float x, float y, float depth, float w, float h)
	{
		var t = parent.transform.Find(path);
		t.position = p.Point(x, y, depth);
		if (w > 0)
		{
			float k = p.PixelsPerUnit(t.position);
			var ps = t.parent.lossyScale;
			t.localScale = new Vector3(w / k / ps.x, h / k / ps.y, 1);
		}
		return t.gameObject;
	}

	// A local position and scale in a panel's own frame.
	static GameObject Local(GameObject parent, string path, float x, float y, float sx, float sy)
	{
		var t = parent.transform.Find(path);
		t.localPosition = new Vector3(x, y, 0);
		if (sx > 0) t.localScale = new Vector3(sx, sy, 1);
		return t.gameObject;
	}

	// A group facing the camera of pose p, its origin at the screen centre at the given depth (shifted
	// so that local x cx is at the centre), at a uniform scale.
	static GameObject Frame(string name, GameObject parent, Pose p, float depth, float scale, float cx = 0)
	{
		var go = parent == null ? Root(name) : Child(parent, name);
		go.transform.position = p.pos + p.rot * new Vector3(-cx * scale, 0, depth);
		go.transform.rotation = p.rot;
		go.transform.localScale = new Vector3(scale, scale, scale);
		return go;
	}

	// A main-menu sub-panel, built where it shows (local x 5, at the screen centre) and then hidden.
	static GameObject Panel(GameObject mm, string name, Pose p, float depth)
	{
		var panel = Child(mm, name);
		panel.transform.position = p.Point(480, 320, depth);
		return panel;
	}

	static void Hide(GameObject panel)
	{
		var lp = panel.transform.localPosition;
		panel.transform.localPosition = new Vector3(10000, lp.y, lp.z);
	}

	static BoxCollider Box(GameObject go, Vector3 size, Vector3 center)
	{
		var b = Host.Attach<BoxCollider>(go);
		b.size = size;
		b.center = center;
		return b;
	}

	static AudioSource[] Sources(GameObject holder, string prefix, int n)
	{
		var a = new AudioSource[n];
		for (int i = 0; i < n; i++) a[i] = Host.Attach<AudioSource>(Child(holder, prefix + i));
		return a;
	}

	static Material[] Mats(int n)
	{
		var a = new Material[n];
		for (int i = 0; i < n; i++) a[i] = new Material();
		return a;
	}

	static Texture2D[] Texs(int n)
	{
		var a = new Texture2D[n];
		for (int i = 0; i < n; i++) a[i] = new Texture2D();
		return a;
	}
}
