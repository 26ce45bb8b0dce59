// The first scene, "main_menu", as the Unity editor saved it: the objects the menu scripts look up or are wired
// to, with their Inspector values; panels and popups that start hidden are built inactive.
using UnityEngine;
using UnityEngine.UI;
using static Scene;

static class MainMenuScene
{
	/// <summary>
	/// Builds every object of the menu scene in one pass. Order matters because later wiring reads
	/// objects made earlier, such as the tutorial's store hint handed to each gun's equip buttons.
	/// </summary>
	public static void Build()
	{
		GameObject Panel(string n, Transform p) => Ui(n, p).Off();
		// Buttons are built on a Pic object, so they carry whatever Pic adds; the bar_fill setup
		// below reads an Image straight off a Pic object.
		GameObject Btn(string n, Transform p) { GameObject b = Pic(n, p); b.AddComponent<Button>(); return b; }
		// Counters start at the text 0 and get a show_values whose key is total_coins or one of
		// the item count names.
		Text Counter(string n, Transform p, string key) { Text t = Label(n, p, "0"); t.gameObject.AddComponent<show_values>().key = key; return t; }
		AnimationCurve curve = new AnimationCurve(new Keyframe(0, 0), new Keyframe(1, 1));
		// Pop and PopHide use the same shared curve and the same scale range, 0.5 up to 1, and
		// differ only in the component added: popup_scaling or popup_scaling_disable. next_obj may
		// be empty, as it is for the not_enough_coins picture.
		void Pop(GameObject go, params GameObject[] next)
		{
			popup_scaling p = go.AddComponent<popup_scaling>();
			p.curve = curve; p.initial_scale_factor = 0.5f; p.final_scale_factor = 1; p.next_obj = next;
		}
		void PopHide(GameObject go, params GameObject[] next)
		{
			popup_scaling_disable p = go.AddComponent<popup_scaling_disable>();
			p.curve = curve; p.initial_scale_factor = 0.5f; p.final_scale_factor = 1; p.next_obj = next;
		}
		// Returns four children named n plus 0 to 3, so the prefix clip_size_2_ gives
		// clip_size_2_0 through clip_size_2_3; only the animated ones get an Animator.
		GameObject[] Blips(string n, Transform p, bool animated)
		{
			GameObject[] b = new GameObject[4];
			for (int k = 0; k < 4; k++) { b[k] = Make(n + k, p); if (animated) b[k].AddComponent<Animator>(); }
			return b;
		}

		// Cameras, canvas and services
		Make("Main Camera", null, "MainCamera", typeof(Camera), typeof(AudioSource)).AddComponent<click_sound>().click_clip = Sound("click", 0.2f);
		Camera ui_cam = Make("UI_Camera", null, null, typeof(Camera)).GetComponent<Camera>();
		moveCamera mover = ui_cam.gameObject.AddComponent<moveCamera>();
		// The camera mover starts disabled; its four zoom positions are objects named cam_pos_0 to
		// cam_pos_3.
		mover.enabled = false;
		mover.zooming_position = new Transform[4];
		for (int i = 0; i < 4; i++) mover.zooming_position[i] = Make("cam_pos_" + i).At(i, 0, i - 10).transform;
		Canvas canvas = Ui("Canvas", null).AddComponent<Canvas>();
		canvas.renderMode = RenderMode.ScreenSpaceCamera;
		Transform ui = canvas.transform;
		Make("ads", null, "ads_obj", typeof(ads_calling));
		Make("share", null, null, typeof(Share));

		// The menu and its panels
		main_menu_1 m = Make("menu").AddComponent<main_menu_1>();
		m.cam_obj = ui_cam;
		m.banner_go = Ui("banner", ui);
		m.music_game_object = Make("music", null, null, typeof(AudioSource));
		m.music_game_object.GetComponent<AudioSource>().clip = Sound("menu_music", 60);
		m.splash_image = Pic("splash_image", ui).Off();
		m.Video_game_object = Panel("Video_game_object", ui);
		m.close_btn_vid = Btn("close_btn_vid", m.Video_game_object.transform);
		GameObject menu_panel = m.main_menu_panel = Ui("main_menu_panel", ui);
		Counter("menu_coins", menu_panel.transform, "total_coins");
		more_games mg = Ui("more_games", menu_panel.transform).AddComponent<more_games>();
		mg.games_panels = new[] { Pic("game_1", mg.transform), Pic("game_2", mg.transform), Pic("game_3", mg.transform) };
		m.setting_menu_panel = Panel("setting_menu_panel", ui);
		m.music_image = Picture("music_image", m.setting_menu_panel.transform);
		m.sound_image = Picture("sound_image", m.setting_menu_panel.transform);
		GameObject store = m.store_penel = Panel("store_penel", ui);
		Counter("store_coins", store.transform, "total_coins");
		// One counter per store item, named store_ plus its key, e.g. store_shield_count for
		// shield_count.
		foreach (string key in new[] { "air_strike_count", "medic_pack_count", "shield_count", "rocket_count" })
			Counter("store_" + key, store.transform, key);
		// Arguments are evaluated left to right, so the panel is stored in m.nec_panel before the
		// second argument reads its transform; the three popups after it rely on the same order.
		Pop(m.nec_panel = Panel("nec_panel", ui), Btn("nec_back", m.nec_panel.transform));
		Pop(m.rate_us_panel = Panel("rate_us_panel", ui), Btn("rate_buttons", m.rate_us_panel.transform));
		PopHide(m.ad_not_avail = Panel("ad_not_avail", ui), Btn("ad_not_avail_ok", m.ad_not_avail.transform));
		Pop(m.show_reward_panel = Panel("show_reward_panel", ui), Btn("reward_ok", m.show_reward_panel.transform));
		m.show_reward_panel.AddComponent<AudioSource>();
		// Pop has just added the popup_scaling, so GetComponent finds it and the reward popup can
		// be switched to sound-dependent with the coins clip.
		popup_scaling reward = m.show_reward_panel.GetComponent<popup_scaling>();
		reward.is_sound_depended = true;
		reward.hit_sound = Sound("coins", 0.5f);
		m.Image_of_fade = Pic("Image_of_fade", ui).Off();
		// Fade_Manager_F fades the Image on this object, and its Fade switches the object on
		// itself, so the object can start hidden.
		m.Image_of_fade.AddComponent<Fade_Manager_F>();

		// Missions (adv_panel) and levels
		GameObject adv = m.adv_panel = Panel("adv_panel", ui);
		mission_sel_locking ms = adv.AddComponent<mission_sel_locking>();
		ms.mission_unlocked = new[] { Btn("mission_0", adv.transform).Off(), Btn("mission_1", adv.transform).Off() };
		ms.mission_locked = new[] { Pic("mission_0_locked", adv.transform), Pic("mission_1_locked", adv.transform) };
		GameObject levels = m.level_selection_panel = Panel("level_selection_panel", ui);
		level_selection_locking ll = levels.AddComponent<level_selection_locking>();
		// Both level arrays hold 21 slots so that level i sits at index i and slot 0 stays null.
		// snap.bttn is zero-based instead: level 1 is bttn[0] and level 20 is bttn[19].
		ll.unlocked_levels = new GameObject[21];
		ll.locked_levels = new GameObject[21];
		ScrollRectSnap_vertical snap = Ui("level_scroll", levels.transform).AddComponent<ScrollRectSnap_vertical>();
		snap.panel = Ui("level_list", snap.transform).GetComponent<RectTransform>();
		snap.center = Ui("level_center", snap.transform).GetComponent<RectTransform>();
		snap.bttn = new Button[20];
		for (int i = 1; i <= 20; i++)
		{
			GameObject b = ll.unlocked_levels[i] = Btn("level_" + i, snap.panel);
			b.AddComponent<Animator>();
			// Levels are stacked 120 units apart going down: level 1 at 0, level 2 at -120, level
			// 20 at -2280.
			b.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, -120 * (i - 1));
			snap.bttn[i - 1] = b.GetComponent<Button>();
			ll.locked_levels[i] = Pic("level_" + i + "_locked", snap.panel);
		}
		GameObject load = m.loading_panel = Panel("loading_panel", ui);
		loading_text lt = load.AddComponent<loading_text>();
		lt.loading_string = Label("loading_string", load.transform, "LOADING ...");
		lt.percentage_loaded = Label("percentage_loaded", load.transform, "0%");
		lt.loading_bar = Picture("loading_bar", load.transform);
		lt.objs = new[] { Btn("loading_next", load.transform) };

		// Main-menu tutorial hints
		tutorial_main_menu tut = Ui("tut_obj", ui).AddComponent<tutorial_main_menu>();
		// Each hint is a hidden picture under the tutorial object, named tut_ plus its name.
		GameObject Hint(string n) => Pic("tut_" + n, tut.transform).Off();
		m.tut_obj = tut.gameObject;
		tut.level_selection_panel = levels;
		tut.setting_panel_tut = Hint("settings");
		tut.settings_back_tut = Hint("settings_back");
		tut.store_panel = Hint("store");
		tut.store_back_btn = Hint("store_back");
		tut.in_app_panel = Hint("in_app");
		tut.in_app_back_btn = Hint("in_app_back");
		tut.weapon_panel = Hint("weapon");
		tut.weapon_back_btn = Hint("weapon_back");
		tut.upgrade = Hint("upgrade");
		tut.mission_panel = Hint("mission");
		tut.level_one_panel = Hint("level_one");
		tut.level_two_panel = Hint("level_two");

		// Weapon selection and upgrade: slot 0 of each guns array is an unused placeholder
		GameObject sel = m.Weapon_Selection = Panel("Weapon_Selection", ui);
		GameObject up = Panel("Weapon_Upgrade_panel", ui);
		// One not_enough_coins picture, with a PopHide popup and no next objects, is shared by
		// weapon selection and all nine upgrade inventories.
		GameObject warn = Pic("not_enough_coins", ui).Off();
		warn.AddComponent<diable_after>();
		PopHide(warn);
		weapon_selection ws = sel.AddComponent<weapon_selection>();
		ws.tut_obj = tut.gameObject;
		ws.main_script_obj = m.gameObject;
		ws.main_menu_panel = menu_panel;
		ws.not_enough_coinobj = warn;
		ws.weapons_upgrade_panel = up;
		// Both guns arrays have four slots: slot 0 holds a placeholder and the loop below puts gun
		// n at index n.
		ws.guns = new[] { Make("gun_0", sel.transform), null, null, null };
		Counter("weapon_coins", sel.transform, "total_coins");
		weapons_upgrade wu = up.AddComponent<weapons_upgrade>();
		wu.quad = Make("quad").Off();
		wu.UI_camera = ui_cam;
		wu.sparks_particles = Make("sparks");
		wu.back_btn = Btn("upgrade_back", up.transform);
		wu.m_canvas = canvas;
		wu.weapons_selection_panel = sel;
		wu.guns = new[] { Make("upgrade_0", up.transform).Off(), null, null, null };
		Counter("upgrade_coins", up.transform, "total_coins");
		// keys and parts run in parallel. keys give each bar and inventory its inventory_name.
		// parts name the inventory object and, lowercased, prefix its children, so Clip_size pairs
		// with clipsize and the prefix clip_size_.
		string[] keys = { "zoom", "damage", "clipsize" }, parts = { "zoom", "stabilizer", "Clip_size" };
		for (int n = 1; n <= 3; n++)
		{
			// A fresh price table per gun, shared by its clip controller and its three
			// inventories: for n = 2 it is 0, 0, 20, 50.
			int[] prices = { 0, 0, 10 * n, 25 * n };
			GameObject g = ws.guns[n] = Make("gun_" + n, sel.transform);
			if (n > 1) g.Off();
			guns gs = g.AddComponent<guns>();
			gs.this_weapon_no = n;
			gs.locked_obj = Pic("locked_" + n, g.transform);
			gs.unlocked_obj = Pic("unlocked_" + n, g.transform);
			// The unlock price label under the locked picture reads 0, 100 and 200 for guns 1 to
			// 3.
			Label("price_" + n, gs.locked_obj.transform, (100 * (n - 1)).ToString());
			equip_weapon_buttons eq = g.AddComponent<equip_weapon_buttons>();
			eq.equip_btn_obj = Btn("equip_" + n, g.transform);
			eq.equiped_btn_obj = Btn("equipped_" + n, g.transform);
			eq.play_button = Btn("play_" + n, g.transform);
			eq.store_tut_panel = tut.store_panel;
			clip_size_controller cs = Ui("clip_level_" + n, g.transform).AddComponent<clip_size_controller>();
			cs.weapon_number = n;
			cs.upgrade_prices = prices;
			cs.upgrade_btn = Btn("clip_level_upgrade_" + n, cs.transform);
			cs.upgrade_price_text = Label("clip_level_price_" + n, cs.transform);
			cs.blips = Blips("clip_level_" + n + "_", cs.transform, false);

			GameObject u = wu.guns[n] = Make("upgrade_" + n, up.transform).Off();
			GameObject model = Make("model_" + n, u.transform, "weapon");
			model.AddComponent<rotating>().showPos = Label("rotation_" + n, u.transform);
			buttons_on_off bo = Make("buttons_" + n, u.transform, "upgrade_gun").AddComponent<buttons_on_off>();
			// The button group's three arrays use only slots 1 to 3, filled at c + 1 below; slot 0
			// stays null.
			bo.buttons = new GameObject[4];
			bo.upgrade_buttons = new GameObject[4];
			bo.upgrade_price = new GameObject[4];
			for (int c = 0; c < 3; c++)
			{
				string p = parts[c].ToLower() + "_";
				bar_fill bf = Pic("bar_" + n + "_" + keys[c], g.transform).AddComponent<bar_fill>();
				bf.inventory_name = keys[c];
				bf.weapon_number = n;
				bf.bar_image = bf.GetComponent<Image>();
				inventory inv = Ui(parts[c], u.transform).AddComponent<inventory>();
				inv.inventory_name = keys[c];
				inv.weapon_number = n;
				inv.upgrade_prices = prices;
				inv.not_enough_coinobj = warn;
				// The upgrade button is stored both on the inventory and in the button group, and
				// so is the price label's object, so both components point at the same objects.
				inv.upgrade_btn = bo.upgrade_buttons[c + 1] = Btn(p + "upgrade_" + n, inv.transform);
				inv.upgrade_price_text = Label(p + "price_" + n, inv.transform);
				bo.upgrade_price[c + 1] = inv.upgrade_price_text.gameObject;
				inv.bar_image = Picture(p + "bar_" + n, inv.transform);
				// bar_image2 links this upgrade inventory to the matching bar on the selection
				// screen for the same gun and key.
				inv.bar_image2 = bf.bar_image;
				// These blips hang under the gun model and are animated, unlike the clip-size
				// blips on the selection screen.
				inv.blips = Blips(p + n + "_", model.transform, true);
				bo.buttons[c + 1] = Btn(p + "btn_" + n, bo.transform);
			}
		}
		Make("weapon_test").AddComponent<test_weapon_selection>().weapon_sel_menu = sel;
	}
}
