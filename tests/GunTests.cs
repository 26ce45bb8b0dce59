// Gun and HUD jobs, in first person at level 1's first sniping spot, as a player shoots and zooms.
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class GunTests
{
	// Level `level` with weapon n (1 sniper, 2 machine gun, 3 rocket launcher), in first person at spot_1.
	static Gun Spot(int n = 1, int level = 1)
	{
		Play.Spot(level, n);
		return Play.Get<Gun>("gun_" + n);
	}

	/// <summary>
	/// Name of the last clip that object o's AudioSource played.
	/// </summary>
	static string Last(string o) => Play.Get<AudioSource>(o).played.Last().name;
	static float Health() => Play.Get<player_health>("first_person").health;
	/// <summary>
	/// Adds the "(Clone)" suffix, so callers pass the bare name.
	/// </summary>
	static bool Dead(string s) => Play.Get<enemy_damage>(s + "(Clone)").is_dead;

	[Fact]
	public void a_head_shot_sends_the_bullet_that_kills_the_soldier_shows_the_blip_and_alarms_the_enemies()
	{
		Spot();
		// A head shot sends a player bullet with damage 200 aimed at the soldier's root object.
		// The head_shot blip, its sound and the alarm follow at once.
		Play.Do("aim tower_soldier_1_head", "press gun_1 Shoot", "frames 1");
		player_bullet_mover b = Play.Get<player_bullet_mover>("player_bullet(Clone)");
		Assert.Equal(200, b.damage_is);
		Assert.Equal("tower_soldier_1(Clone)", b.target_object.name);
		Assert.True(Play.Active("head_shot"));
		Assert.Equal("head_shot", Last("interactive_sound"));
		Assert.True(Gun.flag_alarmed && Play.Get<enemy_attacking_1>("tower_soldier_2(Clone)").i_am_alarmed);
		// The kill waits for the bullet: the soldier is not dead on the first frame and is dead 10
		// frames later.
		Assert.False(Dead("tower_soldier_1"));
		Play.Do("frames 10");
		Assert.True(Dead("tower_soldier_1"));
		Play.Clean();
	}

	[Fact]
	public void after_a_shot_the_sniper_cools_down_bolts_then_reloads_with_its_buttons_hidden()
	{
		Gun g = Spot();
		// The second press, 20 frames after the first, is refused: (AmmoIn, Clip) reads (0, 1),
		// and after the bolt 30 frames on it reads (1, 0) with the gun_1_bolt_end sound.
		Play.Do("press gun_1 Shoot", "frames 20", "press gun_1 Shoot");
		Assert.Equal((0, 1), (g.AmmoIn, g.Clip));
		Play.Do("frames 30");
		Assert.Equal((1, 0), (g.AmmoIn, g.Clip));
		Assert.Equal(2, Play.All("shell(Clone)").Length);
		Assert.Equal("gun_1_bolt_end", Last("gun_1"));
		// Firing the last round starts a reload that hides the shoot and zoom buttons; 70 frames
		// later they are back and AmmoPack is 90.
		Play.Do("press gun_1 Shoot", "frames 30");
		Assert.False(Play.Active("shoot_btn") || Play.Active("zoom_btn"));
		Assert.Equal("gun_1_reload", Last("gun_1"));
		Play.Do("frames 70");
		Assert.True(Play.Active("shoot_btn") && Play.Active("zoom_btn"));
		Assert.Equal((1, 0, 90), (g.AmmoIn, g.Clip, g.AmmoPack));
		Play.Clean();
	}

	[Fact]
	public void zoom_and_the_radial_slider_set_both_cameras_fov_and_hold_the_finger_until_released()
	{
		Gun g = Spot();
		Transform fp = Host.Find("first_person").transform;
		Play.Do("press gun_1 Zoom", "frames 1");
		Assert.True(Gun.Zooming && Play.Active("zoom_panel") && !Play.Active("non_zoom_panel"));
		Assert.True(g.GetComponent<Animator>().GetBool("zooming"));
		Vector3 look = fp.eulerAngles;
		// With the radial slider pressed, a second finger dragged from y 400 to 200 gives a fill
		// of 0.2153 and a field of view of 25 on both cameras, while the look angles stay put.
		Play.Do("press zoom_slider OnPointerDown", "touch 1 Began 100 400", "frames 1", "touch 1 Moved 100 200", "frames 2");
		Assert.Equal(0.2153f, Play.Get<Image>("zoom_bar").fillAmount, 3);
		Assert.Equal(25f, Play.Get<Camera>("fp_camera").fieldOfView);
		Assert.Equal(25f, Play.Get<Camera>("enemy_cam").fieldOfView);
		Assert.Equal(look, fp.eulerAngles);
		// After that finger lifts, a new touch moving 100 to the right turns the view, so the
		// slider holds the finger only until it is released.
		Play.Do("touch 1 Ended 100 200", "frames 1", "touch 1 Began 100 200", "frames 1", "touch 1 Moved 200 200", "frames 1");
		Assert.NotEqual(look, fp.eulerAngles);
		Play.Do("press gun_1 Zoom", "frames 1");
		Assert.False(Gun.Zooming || Play.Active("zoom_panel") || g.GetComponent<Animator>().GetBool("zooming"));
		Assert.True(Play.Active("non_zoom_panel"));
		Play.Clean();
	}

	[Fact]
	public void holding_f_spins_the_machine_gun_barrels_up_at_once_and_they_wind_down_in_a_second()
	{
		Spot(2);
		rotate r = Play.Get<rotate>("gun_2_barrels");
		// Holding F brings the barrels to 500 within 2 frames. 15 frames after release they are
		// between 200 and 300, and after 35 they are at 0.
		Play.Do("key F down", "frames 2");
		Assert.Equal(500, r.speed);
		Play.Do("key F up", "frames 15");
		Assert.InRange(r.speed, 200, 300);
		Play.Do("frames 20");
		Assert.Equal(0, r.speed);
		Play.Clean();
	}

	[Fact]
	public void the_machine_gun_refuses_shots_inside_its_fire_rate_and_does_its_25_damage()
	{
		Gun g = Spot(2);
		// Each round presses Shoot twice in one frame and waits 10 frames. Three rounds leave the
		// clip at 97, so only one shot per round is taken.
		string[] shot = { "aim tower_soldier_1(Clone)", "press gun_2 Shoot", "press gun_2 Shoot", "frames 10" };
		Play.Do(shot);
		Play.Do(shot);
		Play.Do(shot);
		Assert.Equal(97, g.Clip);
		// At 25 damage a hit, three hits (75) leave the soldier alive and the fourth (100) kills
		// it.
		Assert.False(Dead("tower_soldier_1"));
		Play.Do(shot);
		Assert.True(Dead("tower_soldier_1"));
		Play.Clean();
	}

	[Fact]
	public void the_rocket_launcher_fires_its_loaded_rocket_reloads_from_rocket_count_then_reports_none_left()
	{
		Gun g = Spot(3);
		Assert.Equal(("1", "1"), (Play.Text("rocket_text"), Play.Text("rocket_value_text")));
		// Within 30 frames the rocket destroys barrel_1 and takes rocket_count from 1 to 0. After
		// 70 more frames a rocket is loaded and the pack is empty.
		Play.Do("aim barrel_1", "press gun_3 Shoot", "frames 30");
		Assert.False(Play.Active("gun_3_rocket"));
		Assert.Equal(0, PlayerPrefs.GetInt("rocket_count"));
		Assert.Equal("0", Play.Text("rocket_text"));
		Assert.Null(Host.Find("barrel_1"));
		Play.Do("frames 70");
		Assert.True(Play.Active("gun_3_rocket"));
		Assert.Equal((1, 0, "0"), (g.AmmoIn, g.AmmoPack, Play.Text("rocket_value_text")));
		// With none left, Shoot shows rockets_finished, and 100 frames on it still fires no
		// rocket.
		Play.Do("press gun_3 Shoot", "frames 1");
		Assert.True(Play.Active("rockets_finished"));
		Play.Do("frames 100", "press gun_3 Shoot", "frames 1");
		Assert.Null(Host.Find("player_rocket(Clone)"));
		Play.Clean();
	}

	[Fact]
	public void the_shot_at_the_last_soldier_is_the_golden_bullet_that_pauses_the_level_and_kills_it()
	{
		Spot();
		// Killing tower_soldier_2 first leaves tower_soldier_1 as the last soldier, so the next
		// shot is a golden bullet and no player bullet.
		Play.Do("aim tower_soldier_2_head", "press gun_1 Shoot", "frames 110", "aim tower_soldier_1(Clone)", "press gun_1 Shoot", "frames 1");
		string time = Play.Text("time_text");
		Vector3 at = Host.Find("tower_soldier_1(Clone)").transform.position;
		Assert.True(golden_effect_controller.is_golden_bullet && Play.Active("golden_bullet(Clone)"));
		Assert.Null(Host.Find("player_bullet(Clone)"));
		// For 20 frames the timer text and the target's position stay fixed and the target lives.
		// 50 frames later the flag is cleared, the target is dead and the timer has moved.
		Play.Do("frames 20");
		Assert.Equal((time, at), (Play.Text("time_text"), Host.Find("tower_soldier_1(Clone)").transform.position));
		Assert.False(Dead("tower_soldier_1"));
		Play.Do("frames 50");
		Assert.False(golden_effect_controller.is_golden_bullet);
		Assert.True(Dead("tower_soldier_1"));
		Assert.NotEqual(time, Play.Text("time_text"));
		Play.Clean();
	}

	[Fact]
	public void the_hud_shows_time_kills_and_item_counts_and_the_gun_turns_its_panel_off_and_on()
	{
		Spot();
		InGameGUI gui = Play.Get<InGameGUI>("ingamegui");
		// Air strike, medic, shield and rocket counts start at 1, 1, 0 and 1.
		Assert.Equal(("1", "1", "0", "1"), (Play.Text("air_strike_text"), Play.Text("medic_text"), Play.Text("shield_text"), Play.Text("rocket_text")));
		string time = Play.Text("time_text");
		Play.Do("aim tower_soldier_1_head", "press gun_1 Shoot", "frames 30");
		Assert.Equal("1", Play.Text("soldier_killed_text"));
		// The 30 frames after the shot cost exactly one timer step.
		Assert.Equal(int.Parse(time) - 1, int.Parse(Play.Text("time_text")));
		Assert.Equal(UIMode.Game, gui.Mode);
		// run hides ingame_panel and active_panel shows it again, while the mode stays Game.
		Play.Do("press gun_1 run");
		Assert.False(Play.Active("ingame_panel"));
		Play.Do("press gun_1 active_panel");
		Assert.True(Play.Active("ingame_panel"));
		Play.Clean();
	}

	[Fact]
	public void two_misses_in_a_row_once_alarmed_cost_a_bolt_sniper_12_health_6_from_level_8_a_machine_gun_none()
	{
		// Each case plays the same sequence: two misses before any alarm, a head shot that alarms,
		// a miss, a shot at the radar, then a final miss. Health stays at 100 until that last
		// miss, which leaves 88 for the sniper on level 1, 94 for it on level 8 and 100 for the
		// machine gun.
		foreach ((int gun, int level, float left) in new[] { (1, 1, 88f), (1, 8, 94f), (2, 1, 100f) })
		{
			Spot(gun, level);
			string[] miss = { "aim blocker_wall", "press gun_" + gun + " Shoot", "frames 110" };
			Play.Do(miss);
			Play.Do(miss);
			Assert.Equal(100, Health());
			Play.Do("aim tower_soldier_1_head", "press gun_" + gun + " Shoot", "frames 110");
			Play.Do(miss);
			Play.Do("aim radar", "press gun_" + gun + " Shoot", "frames 110");
			Assert.Equal(100, Health());
			Play.Do(miss);
			Assert.Equal(left, Health());
			Play.Clean();
		}
	}

	[Fact]
	public void run_parks_the_gun_and_drops_zoom_stop_restarts_a_broken_reload_and_setactive_false_resets_the_fov()
	{
		Gun g = Spot();
		// While running, zoom is dropped, the panel is hidden and the Shoot press fires nothing,
		// so AmmoIn stays at 1.
		Play.Do("press gun_1 Zoom", "press gun_1 run", "press gun_1 Shoot");
		Assert.False(Gun.Zooming || Play.Active("ingame_panel"));
		Assert.Equal(1, g.AmmoIn);
		// Running 40 frames into the reload that follows two shots leaves (0, 0) after 100 more
		// frames. stop then restarts the reload, and 90 frames bring AmmoIn back to 1.
		Play.Do("press gun_1 stop", "press gun_1 Shoot", "frames 60", "press gun_1 Shoot", "frames 40", "press gun_1 run", "frames 100");
		Assert.Equal((0, 0), (g.AmmoIn, g.Clip));
		Play.Do("press gun_1 stop", "frames 90");
		Assert.Equal(1, g.AmmoIn);
		// Zoomed with the slider at 50, the normal camera sits at 25. Deactivating the gun
		// restores 40 and ends zoom.
		Play.Do("press gun_1 Zoom", "press gun_1 fov_radial_slider_value 50", "frames 1");
		Assert.Equal(25f, g.NormalCamera.fieldOfView);
		Play.Do("press gun_1 SetActive false");
		Assert.Equal(40f, g.NormalCamera.fieldOfView);
		Assert.False(Gun.Zooming || Play.Active("zoom_panel") || Play.Active("gun_1"));
		Play.Clean();
	}

	[Fact]
	public void without_infinite_ammo_a_reload_draws_a_full_clip_from_the_pack_or_what_is_left_and_none_waits()
	{
		Gun g = Spot();
		g.InfinityAmmo = false;
		g.ClipSize = 30;
		// Each case empties the gun and lets a reload run for 80 frames, with a clip size of 30. A
		// pack of 40 gives a Clip of 29 and keeps 10 (40 - 30). A pack of 20 gives 19 and empties
		// the pack. A pack of 0 gives nothing, so the shoot button stays hidden.
		foreach ((int pack, int clip, int left) in new[] { (40, 29, 10), (20, 19, 0), (0, 0, 0) })
		{
			g.AmmoPack = pack;
			g.AmmoIn = g.Clip = 0;
			Play.Do("frames 80");
			Assert.Equal((clip, left), (g.Clip, g.AmmoPack));
		}
		Assert.False(Play.Active("shoot_btn"));
		Play.Clean();
	}

	[Fact]
	public void zoom_delta_steps_within_the_fov_list_which_sets_the_zoomed_sensitivity()
	{
		Spot();
		FPSController fps = Play.Get<FPSController>("first_person");
		// Three steps up stop at index 2 and three down stop at 0, and the zoomed x sensitivity
		// goes with them, from 0.32 to 0.64.
		Play.Do("press gun_1 Zoom", "press gun_1 ZoomDelta 1", "press gun_1 ZoomDelta 1", "press gun_1 ZoomDelta 1", "frames 2");
		Assert.Equal(2, Gun.IndexZoom);
		Assert.Equal(0.32f, fps.sensitivityXMult, 3);
		Play.Do("press gun_1 ZoomDelta -1", "press gun_1 ZoomDelta -1", "press gun_1 ZoomDelta -1", "frames 2");
		Assert.Equal(0, Gun.IndexZoom);
		Assert.Equal(0.64f, fps.sensitivityXMult, 3);
		Play.Clean();
	}
}
