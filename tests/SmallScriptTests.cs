// The small scripts on the example's scenes: motion, lifetime, looks, the slow-motion kill effect, debug helpers.
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

/// <summary>
/// Each test loads level 1 of the game scene through Play.Level and checks its small scripts frame
/// by frame.
/// </summary>
public class SmallScriptTests
{
	static Transform T(string name) => Host.Find(name).transform;

	/// <summary>
	/// The expected rotation is before followed by the euler turn in local axes; it must match t to
	/// within 0.1 degrees.
	/// </summary>
	static void Turned(Quaternion before, Vector3 euler, Transform t) => Assert.True(Quaternion.Angle(before * Quaternion.Euler(euler), t.rotation) < 0.1f);


	[Fact]
	public void scenery_turns_and_swings_the_hostage_watches_the_player_and_the_camera_follows()
	{
		Play.Level();
		Transform radar = T("radar"), flag = T("flag"), mill = T("windmill"), host = T("hostage"), player = T("Player");
		Quaternion r = radar.rotation, m = mill.rotation, h = host.rotation;
		Play.Do("frames 1");
		// In one frame the radar turns 100 degrees about y and the windmill turns 2.
		Turned(r, new Vector3(0, 100, 0), radar);
		Turned(m, new Vector3(0, 2, 0), mill);
		Quaternion want = Quaternion.LookRotation(player.position - host.position);
		// In one frame the hostage closes a tenth of its angle to the player, so 0.9 of that angle
		// remains.
		Assert.Equal(0.9f * Quaternion.Angle(h, want), Quaternion.Angle(host.rotation, want), 1);
		float min = 99, max = 0;
		for (int i = 0; i < 40; i++) // the flag swings between x - 3 and x + 3 at 10/s
		{
			Play.Do("frames 1");
			min = Mathf.Min(min, flag.position.x);
			max = Mathf.Max(max, flag.position.x);
		}
		// The swing's extremes, 17 and 23, put the flag's centre at x = 20.
		Assert.Equal(17f, min);
		Assert.Equal(23f, max);
		sky_box_rotation sky = Play.Get<sky_box_rotation>("sky");
		Assert.InRange(sky.speed, -3.5f, 3.5f);

		Play.Do("press radar disallow_rotate", "press flag disallow_vib"); // then the camera settles behind the still player
		r = radar.rotation;
		float x = flag.position.x;
		Play.Do("frames 250");
		Assert.Equal(r, radar.rotation);
		Assert.Equal(x, flag.position.x);
		Transform rig = T("cam_rig");
		// The rig ends up at the player's local point (0, 3, -3) and faces the player.
		Assert.True(Vector3.Distance(player.TransformPoint(0, 3, -3), rig.position) < 0.01f);
		Assert.True(Vector3.Distance(rig.forward, (player.position - rig.position).normalized) < 0.009f);
		Play.Clean();
	}

	[Fact]
	public void rotate_turns_x_and_z_by_speed_a_second_y_by_speed_a_frame_and_nothing_else()
	{
		Play.Level();
		rotate mill = Play.Get<rotate>("windmill");
		// On x and z the turn is speed times the frame time, so 30 per second gives 1 degree in a
		// 1/30 s frame. On -y the full 30 is applied each frame. "Y" matches no case and does not
		// turn.
		mill.speed = 30;
		foreach (var (along, euler) in new[] { ("x", Vector3.right), ("-x", Vector3.left), ("z", Vector3.forward), ("-z", new Vector3(0, 0, -1)),
			("-y", new Vector3(0, -30, 0)), ("Y", Vector3.zero) })
		{
			mill.rotate_along = along;
			Quaternion before = mill.transform.rotation;
			Play.Do("frames 1");
			Turned(before, euler, mill.transform);
		}
	}

	[Fact]
	public void custom_start_sends_a_hint_from_the_camera_to_each_soldier_on_levels_1_to_3()
	{
		Play.Level();
		Vector3 cam = Camera.main.transform.position;
		Transform t1 = T("tower_soldier_1(Clone)"), t2 = T("tower_soldier_2(Clone)");
		Play.Do("press tut_manager custom_start");
		GameObject[] hints = Play.All("enemy_hint(Clone)");
		Assert.Equal(2, hints.Length);
		// Both hints start at the camera, one for each soldier.
		Assert.All(hints, g => Assert.Equal(cam, g.transform.position));
		Play.Do("frames 1");
		// One frame moves the hint 25/30 of a unit toward its soldier (25 units a second) and
		// turns it 100/30 degrees about x.
		Assert.Equal(Vector3.Distance(cam, t1.position) - 25 / 30f, Vector3.Distance(hints[0].transform.position, t1.position), 3);
		Turned(Quaternion.identity, new Vector3(100 / 30f, 0, 0), hints[0].transform);

		Object.Destroy(t1.gameObject); // its hint goes; the other flies on to its soldier and goes on arrival
		Play.Do("frames 2");
		Assert.True(hints[0] == null);
		// n is the number of frames needed to cover the distance at 25/30 of a unit a frame; for
		// example, 50 units gives ceil(60) = 60. The hint survives n - 1 frames and is gone on the
		// n-th.
		int n = (int)System.Math.Ceiling(Vector3.Distance(hints[1].transform.position, t2.position) * 30 / 25);
		Play.Do("frames " + (n - 1));
		Assert.True(hints[1] != null);
		Play.Do("frames 1");
		Assert.True(hints[1] == null);

		// From level 4 on, custom_start sends no hints.
		GameManager.level_no = 4;
		Play.Do("press tut_manager custom_start", "frames 1");
		Assert.Empty(Play.All("enemy_hint(Clone)"));
		Play.Clean();
	}

	[Fact]
	public void crates_pile_up_every_3_s_effects_go_after_their_time_and_a_shown_wave_leaves_its_parent()
	{
		Play.Level();
		int c = Play.All("crate(Clone)").Length;
		// Ninety frames are 3 s at 30 frames a second, so exactly one crate is added.
		Play.Do("frames 90");
		GameObject[] crates = Play.All("crate(Clone)");
		Assert.Equal(c + 1, crates.Length);
		Vector3 at = T("crate_spawner").position;
		for (int i = 0; i < crates.Length; i++)
			Assert.Equal(new Vector3(at.x, -1.39f + i, at.z), crates[i].transform.position);

		Play.Do("press paratrooper die_with_air_strike", "frames 30");
		GameObject blood = Play.All("blood(Clone)").Single(), fire = Play.All("explosion(Clone)").Single();
		Play.Do("frames 1");
		Assert.True(blood == null);
		// The blood goes right after the first 30 frames, but the explosion lasts 60 frames more.
		Play.Do("frames 59");
		Assert.True(fire != null);
		Play.Do("frames 1");
		Assert.True(fire == null);

		// Killing both tower soldiers shows w1_s1 within ten frames. A frame later it has left its
		// parent and stands near (-8, 0, 97).
		Play.Do("press tower_soldier_1(Clone) die_with_air_strike", "press tower_soldier_2(Clone) die_with_air_strike");
		for (int i = 0; i < 10 && !Play.Active("w1_s1"); i++)
			Play.Do("frames 1");
		Play.Do("frames 1");
		Transform s = T("w1_s1");
		Assert.Null(s.parent);
		Assert.True(Vector3.Distance(new Vector3(-8, 0, 97), s.position) < 0.1f);
		Play.Clean();
	}

	[Fact]
	public void a_shot_ejects_a_pushed_shell_and_the_head_shot_blip_hides_1_5_s_after_each_show()
	{
		Play.Level();
		Play.Do("frames 160", "aim tower_soldier_1_head", "press gun_1 Shoot");
		Assert.True(Play.Active("head_shot"));
		Rigidbody shell = Host.Find("shell(Clone)").GetComponent<Rigidbody>();
		Play.Do("frames 2");
		Vector3 f = shell.force;
		Play.Do("frames 1");
		// Between two frames the shell's force grows by 7 along its own right axis.
		Assert.True(Vector3.Distance(7 * shell.transform.right, shell.force - f) < 0.001f);
		// The blip stays through 44 frames after the shot and goes on the 45th, which is 1.5 s at
		// 30 frames a second.
		Play.Do("frames 41");
		Assert.True(Play.Active("head_shot"));
		Play.Do("frames 1");
		Assert.False(Play.Active("head_shot"));
		Play.Do("frames 73");
		Assert.False(shell.isKinematic);
		Play.Do("frames 7"); // 4 s after it was ejected
		Assert.True(shell.isKinematic);

		// A second shot shows the blip again for the full 44 frames, so the timer restarts at each
		// show.
		Play.Do("aim tower_soldier_2_head", "press gun_1 Shoot", "frames 44");
		Assert.True(Play.Active("head_shot"));
		Play.Do("frames 1");
		Assert.False(Play.Active("head_shot"));
		Play.Clean();
	}

	[Fact]
	public void soldiers_wear_the_skin_they_record_the_mission_label_fades_and_only_the_walk_fills_its_points()
	{
		Play.Level();
		foreach (string n in new[] { "tower_soldier_1", "tower_soldier_2" })
		{
			GameObject s = Host.Find(n + "(Clone)");
			change_textures skin = s.transform.Find(n + "_body").GetComponent<change_textures>();
			// The body's texture is the entry of textures at the soldier's text_no, and texture_is
			// swaps it.
			Assert.Same(skin.textures[s.GetComponent<enemy_damage>().text_no], skin.GetComponent<SkinnedMeshRenderer>().material.mainTexture);
			Play.Do("press " + n + "(Clone) texture_is 0");
			Assert.Same(skin.textures[0], skin.GetComponent<SkinnedMeshRenderer>().material.mainTexture);
		}

		Animation label = Play.Get<Animation>("mission_label");
		Play.Do("press mission_label fade_in", "frames 58");
		// mission_fade is still playing at 58 frames and has stopped by 61.
		Assert.True(label.IsPlaying("mission_fade"));
		Play.Do("frames 3");
		Assert.False(label.IsPlaying("mission_fade"));

		Transform path = T("player_path");
		// GetComponentsInChildren includes player_path's own transform, so trasn holds the parent
		// too.
		Assert.Equal(path.gameObject.GetComponentsInChildren<Transform>(), Play.Get<class_of_trans>("player_path").trasn);
		Assert.Equal(2, Play.Get<class_of_trans>("humvee_spawn_pos").trasn.Length);
		Play.Clean();
	}

	[Fact]
	public void the_kill_effect_turns_the_player_in_slow_motion_then_the_enemy_fires_and_the_gun_hides()
	{
		Play.Level();
		Transform player = T("Player"), para = T("paratrooper");
		Play.Do("press effect_controller start_the_effect @paratrooper");
		// The effect turns the player to face the paratrooper, disables mouse look and sets the
		// time scale to 0.2.
		Assert.True(Vector3.Distance(player.forward, (para.position - player.position).normalized) < 0.0002f);
		Assert.False(Play.Get<MouseLook>("Player").enabled);
		Assert.Equal(0.2f, Time.timeScale);
		Play.Do("frames 148"); // the fade's step climbs 1/150 a frame at time scale 0.2
		// At 148 frames the fade has not yet finished, so the rifle still shows. By 152, at 1/150
		// a frame, it has: the alpha is 0, the rifle is hidden, and the enemy fires a single
		// bullet.
		Assert.True(Play.Active("rifle"));
		Assert.False(para.GetComponent<Animation>().IsPlaying("fire"));
		Play.Do("frames 4");
		Assert.Equal(0f, Play.Get<UnityEngine.UI.Image>("kill_fade").color.a);
		Assert.False(Play.Active("rifle"));
		Assert.True(para.GetComponent<Animation>().IsPlaying("fire"));
		Assert.Single(Play.All("enemy_bullet(Clone)"));
		Play.Clean();
	}

	[Fact]
	public void gizmos_draw_only_when_the_editor_asks()
	{
		Play.Level();
		Gizmos.color = new Color(0, 0, 0, 0);
		Play.Do("frames 1");
		// Running a frame leaves Gizmos.color alone, and only a direct OnDrawGizmos call sets it
		// to white.
		Assert.Equal(new Color(0, 0, 0, 0), Gizmos.color);
		Play.Do("press attack_pos_0 OnDrawGizmos");
		Assert.Equal(Color.white, Gizmos.color);
		Play.Clean();
	}

	[Fact]
	public void the_weapon_test_buttons_open_the_weapon_menu_and_ask_for_scenes_the_game_lacks()
	{
		Play.Launch();
		Play.Do("frames 1");
		Host.Log.Clear();
		// The selection button is pressed while is_weapon_selection is true, and after the flag is
		// cleared the panel is still not shown.
		weapon_selection.is_weapon_selection = true;
		Play.Do("gui select_weapon_selection", "frames 1");
		weapon_selection.is_weapon_selection = false;
		Play.Do("frames 1");
		Assert.False(Play.Active("Weapon_Selection"));
		// With the flag false, the same button opens the weapon selection.
		Play.Do("gui select_weapon_selection", "frames 1");
		Assert.True(Play.Active("Weapon_Selection"));
		Play.Do("gui load_prev scene", "frames 1", "gui next scene", "frames 1");
		// Neither scene button moves away from main_menu, and nothing is logged as failing.
		Assert.Equal("main_menu", SceneManager.GetActiveScene().name);
		Play.Clean();
	}
}
