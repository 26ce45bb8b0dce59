// Scene "1" played from the menu: the walk, the sniping spots, the waves, the win, the tank, night
// vision, the stab, the timer, the level tutorial and the weapon pickup.
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Play;

public class LevelTests
{
	// Waits at the stab point for the hostage clip's stab, walks on to the next spot.
	static void Stab()
	{
		Until(() => Active("first_person"));
	}

	// What a menu or replay button does: load the scene, then its first frame.
	static void Load(string scene)
	{
		UnityEngine.SceneManagement.SceneManager.LoadScene(scene);
		Do("frames 1");
	}

	/// <summary>
	/// Fails, printing the vector, when it is 0.01 or more from (x, y, z).
	/// </summary>
	static void Near(float x, float y, float z, Vector3 v) => Assert.True(Vector3.Distance(new Vector3(x, y, z), v) < 0.01f, v.ToString());

	[Fact]
	public void walk_changes_chunk_behind_a_fade_slows_for_the_stab_walk_and_takes_the_hostage()
	{
		Level();
		SmoothPlayerMovement_FN walk = Get<SmoothPlayerMovement_FN>("Player");
		// 40 frames in, the walk runs at speed 10 with the fade image and chunk_0 showing; after
		// 40 more, chunk_1 is the only chunk active.
		Do("frames 40");
		Assert.Equal(10, walk.speed);
		Assert.True(Active("Image_of_fade") && Active("chunk_0"));
		Do("frames 40");
		Assert.False(Active("chunk_0") || Active("chunk_2"));
		Assert.True(Active("chunk_1"));
		Until(() => Active("first_person"));
		// 60 frames after first person comes on, the fade is gone and the walk speed has dropped
		// to 5.
		Do("frames 60");
		Assert.False(Active("Image_of_fade"));
		Assert.Equal(5, walk.speed);
		// Leaving the spot brings the slow stab walk at speed 1 within 80 frames; 100 more frames
		// take the hostage within 1 of (5, 0, 55).
		Do("press breath switch_to_3rd_person", "frames 80");
		Assert.Equal(1, walk.speed);
		Assert.True(Get<Animator>("Player").GetBool("stab_walk"));
		Do("frames 100");
		Assert.True(Get<Animator>("Player").GetBool("hostage") && Get<Animator>("hostage_model").GetBool("taken"));
		Assert.True(Vector3.Distance(walk.transform.position, new Vector3(5, 0, 55)) <= 1);
		Play.Clean();
	}

	[Fact]
	public void a_sniping_spot_hands_over_to_first_person_with_its_limits_and_a_new_target_wave()
	{
		Spot();
		Transform fp = Host.Find("first_person").transform;
		Near(0, 3, 40, fp.position);
		Assert.False(Active("cam_3rd") || Active("Player") || Active("tank_fire_btn"));
		Assert.True(Active("ingame_panel") && Active("shoot_btn"));
		// A drag of 2000 to the right and 1100 down leaves the first-person view at (30, 45, 0).
		Do("touch 0 began 100 100", "frames 1", "touch 0 moved 2100 -1000", "frames 1", "touch 0 ended 2100 -1000");
		Near(30, 45, 0, fp.localEulerAngles);
		target_manager targets = Get<target_manager>("target_manager_for_enemy");
		// Successive calls give different transforms: the first is first_person and the next is
		// one within pos's hierarchy.
		Assert.Equal(fp, targets.give_me_pos_to_shoot());
		Assert.Contains(targets.give_me_pos_to_shoot(), Host.Find("pos").GetComponentsInChildren<Transform>());
		Transform pos = Host.Find("pos").transform;
		// After the switch, pos is a child of first_person. Once the stab walk brings first person
		// back, pos is unparented at (8, 3, 65) and the call gives first_person again.
		Do("press breath switch_to_3rd_person");
		Assert.Equal(fp, pos.parent);
		Stab();
		Assert.Null(pos.parent);
		Near(8, 3, 65, pos.position);
		Assert.Equal(fp, targets.give_me_pos_to_shoot());
		Play.Clean();
	}

	[Fact]
	public void on_level_4_a_free_air_strike_clears_the_spot_and_the_next_wave_comes_with_vehicles()
	{
		Spot(4);
		// On level 4 the free air strike keeps ingame_panel hidden and leaves air_strike_count at
		// 1.
		Assert.False(Active("ingame_panel"));
		Assert.Equal(1, PlayerPrefs.GetInt("air_strike_count"));
		Vector3[] slots = Get<Wave_manager>("env").tower_pos.Select(t => t.position).ToArray();
		// Tower soldiers take consecutive slots of tower_pos, wrapping round: with tower_soldier_1
		// at slot 2, tower_soldier_2 sits at slot 0.
		int a = System.Array.IndexOf(slots, Host.Find("tower_soldier_1(Clone)").transform.position);
		Assert.Equal(slots[(a + 1) % 3], Host.Find("tower_soldier_2(Clone)").transform.position);
		Do("frames 60");
		Assert.True(Active("wave_1"));
		// Reads the private my_spawn_id_is by reflection: w1_s1, w1_s2 and w1_s3 get ids 0, 1 and
		// 2.
		for (int i = 0; i < 3; i++)
			Assert.Equal(i, typeof(enemy_movement2).GetField("my_spawn_id_is", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(Get<enemy_movement2>("w1_s" + (i + 1))));
		// The wave brings one helicopter, on a point of player_path, and one humvee; 60 frames
		// later the player walks on in third person.
		GameObject heli = Assert.Single(All("helicopter(Clone)"));
		Assert.Contains(heli.transform.position, Get<class_of_trans>("player_path").trasn.Select(t => t.position));
		Assert.Single(All("humvee(Clone)"));
		Do("frames 60");
		Assert.True(Active("Player"));
		Assert.False(Active("first_person"));
		Play.Clean();
	}

	[Fact]
	public void killing_the_last_wave_plays_the_win_and_opens_level_2()
	{
		Launch();
		Do("frames 1", "press menu level_btn_pressed 1", "frames 40");
		Until(() => Active("first_person"));
		Do("frames 30");
		Shoot("tower_soldier_1_head", "tower_soldier_2_head", "paratrooper");
		Until(() => !Active("first_person"));
		Stab();
		Do("frames 100");
		Shoot("w1_s1_head", "w1_s2_head", "w1_s3_head");
		Until(() => !Active("first_person"));
		Until(() => Active("first_person"));
		Do("frames 100");
		Assert.False(Active("win_anim_cam"));
		// The win camera stays off until wave 2 and parked_heli are shot. Then it comes on with
		// the win animation, the victory sound and levels_unlocked at 2.
		Shoot("w2_s1_head", "w2_s2_head", "w2_s3_head", "parked_heli");
		Assert.True(GameManager.waves_completed);
		Assert.True(Active("win_anim_cam"));
		Assert.True(Active("Player"));
		Assert.False(Active("first_person"));
		Assert.True(Get<Animator>("Player").GetCurrentAnimatorStateInfo(0).IsName("win_anim"));
		Assert.Equal("victory", Get<AudioSource>("interactive_sound").played.Last().name);
		Assert.Equal(2, PlayerPrefs.GetInt("levels_unlocked"));
		Play.Clean();
		// The menu is pressed after Play.Clean. It offers level 2 with its tutorial, and picking
		// level 2 starts it with tower_soldier_1 already attacking.
		Do("press ingamegui menu_btn_pressed", "frames 1");
		Assert.True(Active("level_selection_panel") && Active("level_2") && Active("tut_level_two"));
		Assert.False(Active("level_2_locked") || Active("level_3"));
		Do("press menu level_btn_pressed 2", "frames 40");
		Assert.Equal(2, GameManager.level_no);
		Assert.True(Get<enemy_attacking_1>("tower_soldier_1(Clone)").enabled);
		Play.Clean();
	}

	[Fact]
	public void the_last_level_the_menu_offers_loads_its_waves_and_vehicles()
	{
		// Passes when level 20 loads without an exception; nothing else is checked.
		Level(20);
		Play.Clean();
	}

	[Fact]
	public void the_tank_point_puts_the_player_in_the_tank_for_good_and_a_later_wave_drives_it()
	{
		Spot();
		// The 30 degrees about y given to heli_dest_pos_0 is the value tank_camera's value_to_add
		// must show, to 3 decimals.
		Host.Find("heli_dest_pos_0").transform.rotation = Quaternion.Euler(0, 30, 0);
		Do("press breath switch_to_3rd_person");
		Stab();
		Do("press breath switch_to_3rd_person");
		Until(() => Active("first_person"));
		// The third switch out of first person brings up the tank at (10, 0, 88); a fourth switch
		// leaves the player and cam_3rd off.
		Do("press breath switch_to_3rd_person");
		Until(() => Active("tank"));
		Transform tank = Host.Find("tank").transform;
		Near(10, 0, 88, tank.position);
		Do("frames 1");
		Assert.Equal(30, Get<RTCCamera>("tank_camera").value_to_add, 3);
		Assert.True(Active("tank_camera") && Active("ingame_panel") && Active("tank_fire_btn"));
		Assert.False(Active("shoot_btn") || Active("cam_3rd"));
		Do("press breath switch_to_3rd_person", "frames 5");
		Assert.False(Active("Player") || Active("cam_3rd"));
		// The tank's gun takes the spot's soldiers out.
		Do("aim tower_soldier_1(Clone)", "press tank Fire", "aim tower_soldier_2(Clone)", "press tank Fire", "aim paratrooper", "press tank Fire", "frames 10");
		// With the spot cleared, wave_1 shows and the tank's value_to_move is 0.1.
		Assert.True(Active("wave_1"));
		Assert.Equal(0.1f, RTCTankController.value_to_move);
		Play.Clean();
	}

	[Fact]
	public void night_vision_lights_every_soldier_and_turns_the_filter_on_until_off()
	{
		Spot();
		Behaviour filter = Get<CameraFilterPack_Oculus_NightVision3>("fp_camera");
		// on turns on both the filter and tower_soldier_2's emission; after off, they are both off
		// a frame later.
		Do("press breath on");
		Assert.True(filter.enabled && Get<off_on_emission>("tower_soldier_2_body").is_on);
		Do("press breath off", "frames 1");
		Assert.False(filter.enabled || Get<off_on_emission>("tower_soldier_2_body").is_on);
		Play.Clean();
	}

	[Fact]
	public void the_hostage_clip_shows_the_knife_cuts_kills_the_hostage_and_a_second_later_sets_the_stab_pose()
	{
		Spot();
		Do("press breath switch_to_3rd_person");
		Until(() => Get<Animator>("Player").GetCurrentAnimatorStateInfo(0).IsName("hostage"));
		AudioSource sound = Get<AudioSource>("Player");
		Assert.False(Active("knife"));
		Until(() => Active("knife"));
		// man_screaming is the only sound once the knife shows, knife_cutting is added when the
		// hostage dies, and the count is still two at the end.
		Assert.Equal("man_screaming", Assert.Single(sound.played).name);
		Until(() => Get<Animator>("hostage_model").GetBool("die"));
		Assert.Equal("knife_cutting", sound.played.Last().name);
		Assert.True(Get<destroy_after>("hostage").enabled);
		Assert.False(Get<Animator>("Player").GetBool("stab_walk") || Get<Animator>("Player").GetBool("stab"));
		// The hostage bool stays set 29 frames after the kill and clears on the 30th, when the
		// stab state starts; 31 frames later the hostage object is gone.
		Do("frames 29");
		Assert.True(Get<Animator>("Player").GetBool("hostage"));
		Do("frames 1");
		Assert.False(Get<Animator>("Player").GetBool("hostage"));
		Assert.True(Get<Animator>("Player").GetCurrentAnimatorStateInfo(0).IsName("stab"));
		Do("frames 31");
		Assert.Null(Host.Find("hostage"));
		Until(() => Active("first_person"));
		Near(8, 3, 65, Host.Find("first_person").transform.position);
		Assert.Equal(2, sound.played.Count);
		Play.Clean();
	}

	[Fact]
	public void the_timer_counts_down_each_second_and_at_0_the_soldiers_attack_and_the_hostage_is_warned()
	{
		Spot();
		Text time = Get<Text>("time_text");
		enemy_attacking_1 attack = Get<enemy_attacking_1>("tower_soldier_1(Clone)");
		Do("press time_controller add_time 5");
		Assert.Equal("119", time.text);
		// 118 steps from 119 down to 1 in 3555 frames fits one step every 30 frames (118 × 30 =
		// 3540), and 30 more frames reach 0.
		Do("frames 3555");
		Assert.Equal("1", time.text);
		Assert.False(attack.enabled);
		Do("frames 30");
		Assert.Equal("0", time.text);
		// At 0 the tower soldier's attack starts, and the hostage is scared 60 frames later.
		Assert.True(attack.enabled);
		Assert.False(Get<Animator>("hostage_model").GetBool("scared"));
		Do("frames 60");
		Assert.True(Get<Animator>("hostage_model").GetBool("scared"));
		Play.Clean();
	}

	[Fact]
	public void the_level_tutorial_runs_its_steps_and_hides_when_done()
	{
		Spot();
		Assert.True(Active("camera_move"));
		Do("press tutorial camera_move_tut_complete");
		Assert.True(Active("zoom_btn_tut"));
		Do("press tutorial zoom_btn_tut_complete", "press zoom_slider OnPointerDown", "touch 1 began 300 400", "frames 1", "touch 1 moved 300 150", "frames 1", "touch 1 ended 300 150");
		// The saved tut value advances with the steps: 4 after the zoom drag, and 5 on aiming at a
		// head, which also turns MouseLook off.
		Assert.Equal(4, PlayerPrefs.GetInt("tut"));
		Assert.True(Active("aim_to_soldier"));
		Do("aim tower_soldier_1_head", "frames 1");
		Assert.Equal(5, PlayerPrefs.GetInt("tut"));
		Assert.True(Active("shoot_btn_tut"));
		Assert.False(Get<MouseLook>("first_person").enabled);
		Do("press tutorial shoot_btn_complte");
		Assert.False(Active("tutorial"));
		Play.Clean();
		// After Play.Clean the scene is reloaded with tut at 7. The air strike step and leaving
		// the spot take it to 8, the medic step takes it to 9, and the next load shows no
		// tutorial.
		Load("1");
		Assert.Equal(7, PlayerPrefs.GetInt("tut"));
		Until(() => Active("first_person"));
		Do("press tutorial airstrike_tut_complete", "press breath switch_to_3rd_person");
		Assert.Equal(8, PlayerPrefs.GetInt("tut"));
		Stab();
		Assert.True(Active("medic_tut"));
		Do("press tutorial medic_btn_complte");
		Assert.Equal(9, PlayerPrefs.GetInt("tut"));
		Assert.False(Active("tutorial"));
		Load("1");
		Assert.False(Active("tutorial"));
	}

	[Fact]
	public void walking_through_the_glow_weapon_picks_it_for_first_person()
	{
		Spot();
		Do("press breath switch_to_3rd_person", "frames 25");
		// 25 frames into the walk weapon_sel_1 is 2 while glow_weapon still exists; it is gone 15
		// frames later, and after a reload the saved choice puts gun_2 in first person.
		Assert.Equal(2, PlayerPrefs.GetInt("weapon_sel_1"));
		Assert.NotNull(Host.Find("glow_weapon"));
		Do("frames 15");
		Assert.Null(Host.Find("glow_weapon"));
		Play.Clean();
		Load("1");
		Assert.Equal("gun_2", Get<player_health>("first_person").gun_obj.name);
	}

	// Faults in the rules the jobs rest on

	[Fact]
	public void the_level_ends_only_after_the_last_wave_and_never_lowers_the_levels_unlocked()
	{
		Spot();
		// With levels_unlocked at 5, two enable_next_wave presses reach wave_2 without a win; the
		// third brings the win camera and leaves the value at 5.
		PlayerPrefs.SetInt("levels_unlocked", 5);
		Do("press env enable_next_wave", "press env enable_next_wave", "frames 1");
		Assert.True(Active("wave_2"));
		Assert.False(GameManager.waves_completed || Active("win_anim_cam"));
		Do("press env enable_next_wave", "frames 1");
		Assert.True(Active("win_anim_cam"));
		Assert.Equal(5, PlayerPrefs.GetInt("levels_unlocked"));
		Play.Clean();
	}

	[Fact]
	public void the_free_air_strike_of_level_7_comes_on_the_first_spot_only()
	{
		Spot(7);
		// The jet comes on level 7's first spot; after the stab the next spot shows the panel with
		// no jet, and air_strike_count stays at 1.
		Assert.NotNull(Host.Find("jet(Clone)"));
		Until(() => !Active("first_person"));
		Stab();
		Assert.True(Active("ingame_panel"));
		Assert.Null(Host.Find("jet(Clone)"));
		Assert.Equal(1, PlayerPrefs.GetInt("air_strike_count"));
		Play.Clean();
	}

	[Fact]
	public void the_walk_waits_while_the_player_is_in_the_air_and_turns_back_past_its_last_waypoint()
	{
		Level();
		Transform p = Host.Find("Player").transform;
		Vector3 at = p.position;
		var cc = Get<Invector.CharacterController.vThirdPersonController>("Player");
		// While not grounded the player stays put for 30 frames; once grounded again it moves more
		// than 4 in z.
		cc.isGrounded = false;
		Do("frames 30");
		Assert.Equal(at, p.position);
		cc.isGrounded = true;
		Do("frames 30");
		Assert.True(p.position.z > at.z + 4);
		// Nine give_next_pos presses step the walk until its waypoint list starts with
		// player_path, tank_point and spot_3.
		for (int i = 0; i < 9; i++)
			Do("press Player give_next_pos");
		Transform[] path = Get<SmoothPlayerMovement_FN>("Player").pos_to_move;
		Assert.Equal(new[] { "player_path", "tank_point", "spot_3" }, path.Take(3).Select(t => t.name));
		Do("frames 30");
		// On to spot_3 (2 up), not back to tank_point (on the ground) or the holder.
		Assert.True(p.position.z > at.z + 9 && p.position.y > 0);
	}
}
