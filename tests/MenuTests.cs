// Main menu jobs, driven in the example's "main_menu" scene as a player would.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using Xunit;

public class MenuTests
{
	[Fact]
	public void intro_fades_into_the_video_that_closes_to_the_menu()
	{
		Play.Launch();
		// After 46 frames the video is up, but neither its close button nor the menu is shown yet.
		Play.Do("frames 46");
		Assert.True(Play.Active("Video_game_object"));
		Assert.False(Play.Active("close_btn_vid") || Play.Active("main_menu_panel"));
		Image fade = Play.Get<Image>("Image_of_fade");
		// The check falls at 94 frames in all: the fade's alpha is near half.
		Play.Do("frames 48");
		Assert.InRange(fade.color.a, 0.45f, 0.55f);
		// By 145 frames the fade object has switched itself off.
		Play.Do("frames 51");
		Assert.False(fade.gameObject.activeSelf);
		Play.Do("press menu stop_video");
		Assert.True(Play.Active("main_menu_panel") && Play.Active("music"));
		Assert.False(Play.Active("Video_game_object"));
		Play.Clean();

		// On a second launch that keeps the prefs, the close button is already up after 46 frames,
		// so the video can be dismissed with it instead of stop_video.
		Play.Launch(false);
		Play.Do("frames 46");
		Assert.True(Play.Active("close_btn_vid"));
		Play.Do("press menu video_close_btn");
		Assert.True(Play.Active("main_menu_panel") && !Play.Active("Video_game_object"));
	}

	[Fact]
	public void settings_step_the_volumes_by_a_tenth_until_the_limit()
	{
		Play.Launch();
		// The music starts at the first-launch default of 0.5, so one plus press gives 0.6. That
		// value lands in the prefs, in the image fill and in GameManager1.music_volume alike.
		Play.Do("frames 1", "press menu setting_btn_pressed", "press menu music_clicked_plus @music_image");
		Assert.False(Play.Active("main_menu_panel"));
		Assert.Equal(0.6f, PlayerPrefs.GetFloat("music_value"), 4);
		Assert.Equal(0.6f, Play.Get<Image>("music_image").fillAmount, 4);
		Assert.Equal(0.6f, GameManager1.music_volume, 4);
		// Music needs four more steps to go from 0.6 to 1.0, so the last two presses of six are
		// refused. Sound steps down from 0.5.
		for (int i = 0; i < 6; i++)
			Play.Do("press menu music_clicked_plus @music_image", "press menu sound_clicked_min @sound_image");
		// Up, refused from 1.0000001; down, five steps drift to 1.5e-8 (> 0), so a sixth goes to
		// -0.1 before the check refuses (the drift the code's comment tells of).
		Assert.Equal(1f, PlayerPrefs.GetFloat("music_value"), 4);
		Assert.Equal(-0.1f, PlayerPrefs.GetFloat("sound_value"), 4);
		Assert.Equal(-0.1f, GameManager1.sound_volume, 4);
		Play.Do("press menu back_of_setting_pressed");
		Assert.True(Play.Active("main_menu_panel") && !Play.Active("setting_menu_panel"));
		Play.Clean();
	}

	[Fact]
	public void a_mission_lists_its_levels_and_a_level_loads_through_the_loading_panel()
	{
		Play.Launch();
		Play.Do("frames 1");
		Assert.True(Play.Active("mission_0") && Play.Active("mission_1_locked"));
		Play.Do("press menu mission_btn_pressed 0");
		Assert.True(Play.Active("level_1") && Play.Active("level_2_locked"));
		Assert.False(Play.Active("level_2") || Play.Active("level_1_locked"));
		Assert.True(Play.Get<Animator>("level_1").GetBool("unlocked"));
		// Calling level_btn_pressed directly with 2 sets GameManager.level_no to 2, whatever lock
		// button the list shows.
		Play.Do("press menu level_btn_pressed 2");
		Assert.Equal(2, GameManager.level_no);
		// Both texts are held as references so they can still be read after the active scene
		// changes.
		Text done = Play.Get<Text>("percentage_loaded"), dots = Play.Get<Text>("loading_string");
		Play.Do("frames 8");
		Assert.Equal("LOADING .", dots.text);
		// The log is checked while loading is still under way, before the switch to scene "1".
		Play.Clean();
		// At 19 frames after the press, the percentage text reads "Done" and scene "1" is active.
		Play.Do("frames 11");
		Assert.Equal("Done", done.text);
		Assert.Equal("1", SceneManager.GetActiveScene().name);
	}

	[Fact]
	public void levels_and_missions_open_by_levels_unlocked()
	{
		Play.Launch();
		// This is set before the first frame, so the menu's start reads 25 instead of the default
		// 1.
		PlayerPrefs.SetInt("levels_unlocked", 25);
		Play.Do("frames 1");
		Assert.True(Play.Active("mission_1"));
		Play.Do("press menu mission_btn_pressed 1");
		Assert.True(Play.Active("level_5") && !Play.Active("level_6"));
		Play.Do("press menu back_of_level_selection_pressed", "press menu mission_btn_pressed 0");
		Assert.True(Play.Active("level_20"));
		// Reopening a mission reads levels_unlocked again, so lowering it to 3 hides level_1 in
		// mission 1.
		PlayerPrefs.SetInt("levels_unlocked", 3);
		Play.Do("press menu back_of_level_selection_pressed", "press menu mission_btn_pressed 1");
		Assert.False(Play.Active("level_1"));
	}

	[Fact]
	public void counters_show_the_stored_values_and_refresh_when_called()
	{
		Play.Launch();
		Play.Do("frames 1", "press menu open_store_panel");
		// The fresh install's 10 coins are shown.
		Assert.Equal("10", Play.Text("store_coins"));
		PlayerPrefs.SetInt("shield_count", 3);
		// give_the_coins adds 75 (10 + 75 = 85). Every counter, including the shield count set
		// directly in the prefs, is read again from PlayerPrefs.
		Play.Do("press menu give_the_coins");
		Assert.Equal("3", Play.Text("store_shield_count"));
		Assert.Equal("85", Play.Text("store_coins"));
		Assert.Equal("85", Play.Text("menu_coins"));
	}

	[Fact]
	public void store_and_rewards_follow_what_the_ad_and_billing_answer()
	{
		Play.Launch();
		Play.Do("frames 1", "press menu open_weapon_selection", "press menu open_store_panel");
		// Opening the store from weapon selection hides the guns.
		Assert.True(Play.Active("store_penel") && !Play.Active("gun_1"));
		Play.Do("press menu back_of_store_panel");
		Assert.False(Play.Active("store_penel"));
		// on_the_weapon shows every entry of guns, not only the chosen one (its loop).
		Assert.True(Play.Active("gun_1") && Play.Active("gun_2"));
		// Advertisement.ready starts false after Launch, so the rewarded ad reports that it is not
		// available.
		Play.Do("press menu show_vid_ad");
		Assert.True(Play.Active("ad_not_avail"));
		Play.Do("press menu close_panel", "press menu remove_adds", "press menu nec_open");
		Assert.False(Play.Active("ad_not_avail") || Play.Active("gun_1"));
		Assert.True(Play.Active("nec_panel"));
		// With the sound off, the reward's pop-in runs on its speed instead of the coin sound.
		for (int i = 0; i < 6; i++)
			Play.Do("press menu sound_clicked_min @sound_image");
		Advertisement.ready = true;
		Play.Do("press menu show_vid_ad");
		// A ready ad pays its reward: 10 + 75 = 85 coins, shown at once on the weapon screen.
		Assert.Equal(85, PlayerPrefs.GetInt("total_coins"));
		Assert.True(Play.Active("show_reward_panel"));
		Assert.Equal("85", Play.Text("weapon_coins"));
		// After 35 frames the reward panel has reached full scale, and its ok button is shown.
		Play.Do("frames 35");
		Assert.Equal(1f, Host.Find("show_reward_panel").transform.localScale.x, 3);
		Assert.True(Play.Active("reward_ok"));
		Play.Clean();
	}

	[Fact]
	public void interstitials_show_only_when_ready_and_not_bought_off()
	{
		Play.Launch();
		Play.Do("frames 1", "press menu exit");
		// exit shows an interstitial only when one is ready.
		Assert.False(Play.Logged("Advertisement.Show"));
		Advertisement.ready = true;
		Play.Do("press menu exit");
		Assert.True(Play.Logged("Advertisement.Show"));
		// The log is cleared so the next check sees only new entries.
		Host.Log.Clear();
		// Once billing reports the purchase, remove_adds stops the interstitial, but exit still
		// opens the rating panel.
		Billing.paid = true;
		Play.Do("press menu remove_adds", "press menu exit");
		Assert.False(Play.Logged("Advertisement.Show"));
		Assert.True(Play.Active("rate_us_panel"));
	}

	[Fact]
	public void leaving_asks_for_a_rating_until_rated_then_quits()
	{
		Play.Launch();
		// Before any rating, exit_rate shows the rating panel instead of quitting.
		Play.Do("frames 1", "press menu exit_rate");
		Assert.True(Play.Active("rate_us_panel"));
		Assert.False(Host.QuitRequested);
		// Rating stores rate_us_pressed = 1, and from then on exit_rate quits.
		Play.Do("press menu rate_us_btn_pressed");
		Assert.Equal(1, PlayerPrefs.GetInt("rate_us_pressed"));
		Play.Do("press menu exit_rate");
		Assert.True(Host.QuitRequested);
		// The flag is reset so the quit button's own request is what the check below sees.
		Host.QuitRequested = false;
		Play.Do("press menu quit", "press menu more_game_pressed", "press menu open_more_games1", "press menu privacy", "press menu share_game");
		foreach (string url in new[] { links.rate_us_link, links.more_games_link, links.more_games_link1, links.privacy_link })
			Assert.True(Play.Logged("OpenURL: " + url));
		Assert.True(Play.Logged("Share: " + links.rate_us_link));
		Assert.True(Host.QuitRequested);
		Play.Clean();
	}

	[Fact]
	public void the_menu_tutorial_shows_each_next_hint_and_records_levels_one_and_two()
	{
		Play.Launch();
		Play.Do("frames 46");
		// The tutorial stage is set to 1 by frame 46 of a fresh install.
		Assert.Equal(1, PlayerPrefs.GetInt("tut_main_menu"));
		string[] steps = { "menu stop_video", "menu setting_btn_pressed", "menu back_of_setting_pressed", "menu open_store_panel",
			"menu back_of_store_panel", "menu nec_open", "menu nec_back_tutorial", "menu open_weapon_selection",
			"Weapon_Selection upgrade_btn_pressed 1", "Weapon_Upgrade_panel back_pressed;Weapon_Selection back_pressed",
			"menu mission_btn_pressed 0" };
		string[] hints = { "settings", "settings_back", "store", "store_back", "in_app", "in_app_back", "weapon", "upgrade",
			"weapon_back", "mission", "level_one" };
		for (int i = 0; i < steps.Length; i++)
		{
			// A step holding ';' runs several presses as one step. Each press gets the "press "
			// prefix.
			Play.Do(steps[i].Split(';').Select(s => "press " + s).ToArray());
			Assert.True(Play.Active("tut_" + hints[i]), hints[i]);
			// Each hint replaces the one before it. The hint name is passed as the assert message
			// to show which step failed.
			Assert.False(i > 0 && Play.Active("tut_" + hints[i - 1]), hints[i]);
		}
		// Choosing level 1 moves the stage to 2 and hides the tutorial.
		Play.Do("press menu level_btn_pressed 1");
		Assert.Equal(2, PlayerPrefs.GetInt("tut_main_menu"));
		Assert.False(Play.Active("tut_obj"));
		Play.Clean();

		// Back from a game (the flag the level's menu button sets) level selection opens with level two's hint.
		Play.Launch(false);
		GameManager1.make_weapon_selection = true;
		Play.Do("frames 1");
		// With the flag set, the start moves the stage from 2 to 3 and shows level two's hint.
		Assert.Equal(3, PlayerPrefs.GetInt("tut_main_menu"));
		Assert.True(Play.Active("tut_level_two"));
		Play.Do("press menu level_btn_pressed 2");
		Assert.Equal(4, PlayerPrefs.GetInt("tut_main_menu"));
		Assert.False(Play.Active("tut_obj"));
		// Launch restores make_weapon_selection to its starting value, so at stage 4 no tutorial
		// shows.
		Play.Launch(false);
		Play.Do("frames 1");
		Assert.False(Play.Active("tut_obj"));
	}

	[Fact]
	public void popups_scale_in_then_show_their_buttons_and_lists_cycle_and_snap()
	{
		Play.Launch();
		// With no ad ready, show_vid_ad opens the "not available" popup over the nec panel.
		Play.Do("frames 1", "press menu nec_open", "press menu show_vid_ad", "frames 1");
		Transform pop = Host.Find("nec_panel").transform;
		Assert.False(Play.Active("nec_back") || Play.Active("ad_not_avail_ok"));
		// Ten frames in, the panel is part way through its scale-in, and neither button is shown
		// yet.
		Play.Do("frames 9");
		Assert.InRange(pop.localScale.x, 0.6f, 0.95f);
		Play.Do("frames 7");
		Assert.True(Play.Active("ad_not_avail_ok"));
		Assert.False(Play.Active("nec_back"));
		// At 32 frames the scale is 1 and the back button is up, after the other popup's ok button
		// came up at 17.
		Play.Do("frames 15");
		Assert.Equal(1f, pop.localScale.x, 3);
		Assert.True(Play.Active("nec_back"));

		// OnEnable and Start both step more_games' shared counter at first.
		Assert.True(Play.Active("game_2"));
		// Each settings round trip moves the shown game on by one: 2, then 3, then back to 1.
		Play.Do("press menu setting_btn_pressed", "press menu back_of_setting_pressed");
		Assert.True(Play.Active("game_3") && !Play.Active("game_2"));
		Play.Do("press menu setting_btn_pressed", "press menu back_of_setting_pressed");
		Assert.True(Play.Active("game_1"));

		Play.Do("press menu mission_btn_pressed 0");
		RectTransform list = Play.Get<RectTransform>("level_list");
		// A position of -100 comes back to -50 after one frame.
		list.anchoredPosition = new Vector2(0, -100);
		Play.Do("frames 1");
		Assert.Equal(-50f, list.anchoredPosition.y, 3);
		// A drag to 3050 is held at 3000 at once, and over 30 frames it settles to 2280. From 500
		// it settles to 480.
		Play.Do("drag level_scroll 3050");
		Assert.Equal(3000f, list.anchoredPosition.y);
		Play.Do("frames 30");
		Assert.Equal(2280f, list.anchoredPosition.y, 1);
		list.anchoredPosition = new Vector2(0, 500);
		Play.Do("frames 30");
		Assert.Equal(480f, list.anchoredPosition.y, 1);

		// The fresh install's 10 coins can't buy weapon 3. The warning stays up through 44 frames
		// and goes on the 45th.
		Play.Do("press menu open_weapon_selection", "press Weapon_Selection buy_weapon @price_3", "frames 44");
		Assert.True(Play.Active("not_enough_coins"));
		Play.Do("frames 1");
		Assert.False(Play.Active("not_enough_coins"));
		Play.Clean();
	}
}
