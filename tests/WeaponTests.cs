// Weapon selection and upgrade jobs, driven in the example's "main_menu" scene as a player would.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Tests drive the menus the way a player would. They start from Play.Launch, where the panels show
/// 10 coins.
/// </summary>
public class WeaponTests
{
	static float Fill(string name) => Play.Get<Image>(name).fillAmount;
	static bool Bool(string blip, string name) => Play.Get<Animator>(blip).GetBool(name);
	/// <summary>
	/// Digits 1 to 3 whose object prefix+digit is active; for example, "12" when only the first two
	/// are shown.
	/// </summary>
	static string Shown(string prefix) => string.Concat("123".Where(n => Play.Active(prefix + n)));
	static int Coins => PlayerPrefs.GetInt("total_coins");

	// The upgrade button of the weapon shown.
	static void Open(int weapon)
	{
		Play.Do("frames 1", "press menu open_weapon_selection");
		// Weapon n takes n−1 presses of next from weapon 1, so weapon 3 takes two.
		for (int n = 1; n < weapon; n++)
			Play.Do("press Weapon_Selection next_weapon_btn_click");
		Play.Do("press Weapon_Selection upgrade_btn_pressed " + weapon, "frames 1");
	}

	[Fact]
	public void weapon_selection_shows_the_coins_unlocks_every_weapon_and_hands_its_levels_to_game_data()
	{
		Play.Launch();
		// The levels are stored before the panel opens, and opening copies them into game_data as
		// 3, 2 and 1.
		PlayerPrefs.SetInt("weapon_1_clipsize", 3);
		PlayerPrefs.SetInt("weapon_1_damage", 2);
		PlayerPrefs.SetInt("weapon_1_zoom", 1);
		Play.Do("frames 1", "press menu open_weapon_selection");
		Assert.False(Play.Active("main_menu_panel") || Play.Active("locked_1"));
		Assert.True(Play.Active("unlocked_1"));
		Assert.Equal("10", Play.Text("weapon_coins"));
		// Opening the selection stores 1 as unlocked for each of the three weapons.
		Assert.Equal("111", string.Concat("123".Select(n => PlayerPrefs.GetInt("weapons_unlocked_" + n))));
		game_data d = game_data.Instance;
		Assert.Equal(new[] { 3, 2, 1 }, new[] { d.ist_clip_size, d.ist_damage, d.zoom });
		Play.Clean();
	}

	[Fact]
	public void a_weapon_shows_locked_until_unlocked()
	{
		Play.Launch();
		Play.Do("frames 1", "press menu open_weapon_selection");
		// Weapon 2 is locked only after the panel has opened, so the next press shows it locked.
		PlayerPrefs.SetInt("weapons_unlocked_2", 0);
		Play.Do("press Weapon_Selection next_weapon_btn_click");
		Assert.True(Play.Active("locked_2"));
		Assert.False(Play.Active("unlocked_2"));
		Play.Do("press Weapon_Selection back_pressed", "press menu open_weapon_selection");
		// Reopening the panel stores the unlock again, so weapon 2 shows unlocked.
		Assert.True(Play.Active("unlocked_2"));
	}

	// The panel reads the levels before its bars seed them (children wake after its OnEnable): unstored is level 1.
	[Fact]
	public void a_new_install_that_looks_at_the_weapons_first_still_loads_the_sniper_and_kills()
	{
		Play.Launch();
		Play.Do("frames 1", "press menu open_weapon_selection", "press Weapon_Selection back_pressed", "press menu mission_btn_pressed 0",
			"press menu level_btn_pressed 1", "frames 240");
		Play.Shoot("tower_soldier_1_head");
		Assert.True(Play.Get<enemy_damage>("tower_soldier_1(Clone)").is_dead);
		Play.Clean();
	}

	[Fact]
	public void next_and_prev_cycle_the_weapons_and_wrap()
	{
		Play.Launch();
		// Prev from weapon 1 wraps to 3, and next from 3 wraps back to 1.
		Play.Do("frames 1", "press menu open_weapon_selection", "press Weapon_Selection prev_weapon_btn_click");
		Assert.Equal("3", Shown("gun_"));
		Play.Do("press Weapon_Selection next_weapon_btn_click");
		Assert.Equal("1", Shown("gun_"));
		Play.Do("press Weapon_Selection next_weapon_btn_click");
		Assert.Equal("2", Shown("gun_"));
		Play.Clean();
	}

	[Fact]
	public void buying_spends_the_price_and_equips_the_weapon_shown()
	{
		Play.Launch();
		Play.Do("frames 1", "press menu open_weapon_selection", "press Weapon_Selection next_weapon_btn_click",
			"press Weapon_Selection buy_weapon @price_2");
		// With 10 coins the purchase is refused: coins and the equipped weapon stay as they were.
		Assert.True(Play.Active("not_enough_coins"));
		Assert.Equal(10, Coins);
		Assert.Equal(1, PlayerPrefs.GetInt("weapon_sel_1"));
		Advertisement.ready = true;
		// Two video ads are watched with ads ready before the second purchase, which leaves 60
		// coins.
		Play.Do("press menu show_vid_ad", "press menu show_vid_ad", "press Weapon_Selection buy_weapon @price_2");
		Assert.Equal(60, Coins);
		Assert.Equal("60", Play.Text("weapon_coins"));
		Assert.Equal(2, PlayerPrefs.GetInt("weapon_sel_1"));

		Play.Do("press Weapon_Selection prev_weapon_btn_click");
		// Weapon 1 is no longer equipped after the purchase, so its page offers equip and hides
		// play.
		Assert.True(Play.Active("equip_1"));
		Assert.False(Play.Active("equipped_1") || Play.Active("play_1"));
		Play.Do("press gun_1 btn_equip");
		Assert.Equal(1, PlayerPrefs.GetInt("weapon_sel_1"));
		Assert.True(Play.Active("equipped_1") && Play.Active("play_1"));
		Assert.False(Play.Active("equip_1"));
		Play.Do("press Weapon_Selection next_weapon_btn_click");
		// Equipping weapon 1 turns weapon 2's page back to equip with no play button.
		Assert.True(Play.Active("equip_2"));
		Assert.False(Play.Active("play_2"));
		Play.Clean();
	}

	[Fact]
	public void the_upgrade_panel_previews_buys_refuses_and_goes_back()
	{
		Play.Launch();
		Open(1);
		Camera cam = Play.Get<Camera>("UI_Camera");
		Assert.Equal("1", Shown("upgrade_"));
		// Upgrading swaps the selection panel for a perspective camera that moveCamera drives and
		// an overlay canvas.
		Assert.False(Play.Active("Weapon_Selection") || Play.Active("sparks") || cam.orthographic);
		Assert.True(Play.Active("quad") && cam.GetComponent<moveCamera>().enabled);
		Assert.Equal(RenderMode.ScreenSpaceOverlay, Play.Get<Canvas>("Canvas").renderMode);
		Assert.Equal("10", Play.Text("upgrade_coins"));

		Play.Do("press buttons_1 active_on 1", "frames 30");
		// After 30 frames the camera has moved close to the zoom category's camera point but not
		// onto it.
		Assert.InRange(Vector3.Distance(cam.transform.position, Host.Find("cam_pos_1").transform.position), 0.1f, 0.5f);
		Assert.True(Play.Active("zoom_upgrade_1") && Play.Active("zoom_price_1") && Play.Active("zoom_1_2"));
		Assert.False(Play.Active("stabilizer_btn_1") || Play.Active("upgrade_back") || Play.Get<Button>("stabilizer_btn_1").enabled);
		Assert.True(Bool("zoom_1_1", "scope_up") && Bool("zoom_1_2", "scope_down"));
		Play.Do("press zoom upgrade_pressed");
		Assert.Equal(2, PlayerPrefs.GetInt("weapon_1_zoom"));
		// Both bars fill at 0.2 per level, so level 2 gives 0.4.
		Assert.Equal(0.4f, Fill("zoom_bar_1"), 4);
		Assert.Equal(0.4f, Fill("bar_1_zoom"), 4);
		Assert.Equal("25", Play.Text("zoom_price_1"));
		// Coins drop from 10 to 0, so the first zoom level cost 10; the next one is priced at 25.
		Assert.Equal("0", Play.Text("upgrade_coins"));
		Assert.False(Play.Active("zoom_1_1"));
		Play.Do("press zoom upgrade_pressed");
		// With no coins left, the second upgrade is refused and level and coins stay unchanged.
		Assert.True(Play.Active("not_enough_coins"));
		Assert.Equal(2, PlayerPrefs.GetInt("weapon_1_zoom"));
		Assert.Equal(0, Coins);

		Play.Do("press buttons_1 active_on 0");
		// Returning to category 0 shows the stabilizer button and the back button again and
		// enables the button.
		Assert.True(Play.Active("stabilizer_btn_1") && Play.Active("upgrade_back") && Play.Get<Button>("stabilizer_btn_1").enabled);
		// Back after the purchase closed the zoom: the next category's back undoes its own preview.
		Play.Do("press buttons_1 active_on 2", "press buttons_1 active_on 0");
		Assert.True(Bool("stabilizer_1_1", "silencer_backward") && Bool("stabilizer_1_2", "silencer_forward"));
		Play.Do("press Weapon_Upgrade_panel back_pressed");
		// Leaving the upgrade panel restores the orthographic camera, the selection panel and the
		// screen-space-camera canvas.
		Assert.True(Play.Active("Weapon_Selection") && cam.orthographic);
		Assert.False(Play.Active("Weapon_Upgrade_panel") || cam.GetComponent<moveCamera>().enabled);
		Assert.Equal(RenderMode.ScreenSpaceCamera, Play.Get<Canvas>("Canvas").renderMode);
		Play.Clean();
	}

	[Fact]
	public void a_preview_left_without_buying_is_undone()
	{
		Play.Launch();
		Open(2);
		// A refused purchase is no purchase: back undoes the preview.
		Play.Do("press buttons_2 active_on 1", "press zoom upgrade_pressed", "press buttons_2 active_on 0");
		Assert.True(Bool("zoom_2_1", "scope_down") && Bool("zoom_2_2", "scope_up"));
		Play.Do("press buttons_2 active_on 2");
		Assert.True(Bool("stabilizer_2_1", "silencer_forward") && Bool("stabilizer_2_2", "silencer_backward"));
		Play.Do("press buttons_2 active_on 0");
		Assert.True(Bool("stabilizer_2_1", "silencer_backward") && Bool("stabilizer_2_2", "silencer_forward"));
		// The stabilizer preview sets no stabilizer state in inventory.
		Assert.False(inventory.is_stab);
		Play.Do("press buttons_2 active_on 3");
		Assert.True(Bool("clip_size_2_1", "clip_down") && Bool("clip_size_2_2", "clip_up"));
		Play.Do("press buttons_2 active_on 0");
		Assert.True(Bool("clip_size_2_1", "clip_up") && Bool("clip_size_2_2", "clip_down"));
		Assert.True(Play.Active("upgrade_back"));
		Play.Clean();
	}

	[Fact]
	public void bars_and_blips_show_the_stored_levels_and_the_model_turns_by_touch()
	{
		Play.Launch();
		PlayerPrefs.SetInt("weapon_1_clipsize", 2);
		PlayerPrefs.SetInt("weapon_1_damage", 3);
		Play.Do("frames 1", "press menu open_weapon_selection");
		// Zoom is unstored here and shows as level 1; the 0.2 fill per level gives 0.2, 0.6 and
		// 0.4.
		Assert.Equal(new[] { 0.2f, 0.6f, 0.4f }, new[] { "zoom", "damage", "clipsize" }.Select(k => (float)Math.Round(Fill("bar_1_" + k), 4)));
		// Blips 1 and 2 show clip level 2.
		Assert.Equal("12", Shown("clip_level_1_"));
		Assert.Equal("25", Play.Text("clip_level_price_1"));
		Assert.True(Play.Active("clip_level_upgrade_1"));
		Play.Do("press Weapon_Selection upgrade_btn_pressed 1", "frames 1");
		Assert.Equal("UPGRADED", Play.Text("stabilizer_price_1"));
		Assert.Equal("3", Shown("stabilizer_1_"));

		Transform model = Host.Find("model_1").transform;
		// A 100-pixel drag turns the model 10 degrees, which is 0.1 degree per pixel.
		Play.Do("touch 0 Began 100 100", "frames 1", "touch 0 Moved 200 100", "frames 1", "touch 0 Ended 200 100", "frames 1");
		Assert.Equal(10f, Quaternion.Angle(model.rotation, Quaternion.identity), 2);
		Play.Do("press buttons_1 active_on 2", "frames 1");
		// Opening a category turns the model back toward its start by 10/3 degrees a frame, so
		// after three frames it is at 0.
		Assert.Equal(10f - 100f / 30, Quaternion.Angle(model.rotation, Quaternion.identity), 2);
		Play.Do("frames 2");
		Assert.Equal(0f, Quaternion.Angle(model.rotation, Quaternion.identity), 2);
		Assert.False(Play.Active("stabilizer_upgrade_1"));
		Play.Clean();
	}

	[Fact]
	public void an_upgraded_clip_reaches_the_gun_in_the_level()
	{
		Play.Launch();
		Open(1);
		Play.Do("press buttons_1 active_on 3", "press Clip_size upgrade_pressed", "press buttons_1 active_on 0",
			"press Weapon_Upgrade_panel back_pressed", "press Weapon_Selection back_pressed", "press menu play_btn_presssed",
			"press menu mission_btn_pressed 0", "press menu level_btn_pressed 1", "frames 240");
		Gun gun = Play.Get<Gun>("gun_1");
		Assert.True(gun.isActiveAndEnabled);
		// The clip upgraded from level 1 to 2 gives the gun a clip size of 2, and it starts full.
		Assert.Equal(2, gun.AmmoIn);
		Assert.Equal(2, gun.ClipSize);
	}
}
