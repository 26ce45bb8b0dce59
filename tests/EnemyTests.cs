// Enemy jobs in scene "1": soldiers wander, are hit, alarmed, attack and fire; the paratrooper, the towers.
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class EnemyTests
{
	/// <summary>
	/// Tower soldiers are looked up by the names of their instantiated copies, which carry Unity's
	/// "(Clone)" suffix.
	/// </summary>
	const string T1 = "tower_soldier_1(Clone)", T2 = "tower_soldier_2(Clone)";
	static readonly string[] W1 = { "w1_s1", "w1_s2", "w1_s3" };

	/// <summary>
	/// True when layer 0 of the soldier's Animator is in the named state; a transition into that
	/// state does not yet count.
	/// </summary>
	static bool In(string soldier, string state) => Play.Get<Animator>(soldier).GetCurrentAnimatorStateInfo(0).IsName(state);
	/// <summary>
	/// A static count that is not reset here; the waits below for 1 and then 11 shots take it to
	/// start each test at zero.
	/// </summary>
	static int Shots => enemy_alarm_manager.bullets_count_enemy;

	// The start enemies killed at spot_1: wave_1 shows.
	static void Wave()
	{
		Play.Spot();
		Play.Do("press " + T1 + " die_with_air_strike", "press " + T2 + " die_with_air_strike", "press paratrooper damage", "frames 10");
	}

	/// <summary>
	/// Reads the private attacking_free_poses array of dest_wand's position_distributor by
	/// reflection. The tests count its true entries as held spots: 3 while all of wave 1 fires, 2
	/// once one of them is killed. A renamed field makes GetField return null and this throws.
	/// </summary>
	static bool[] Spots() => (bool[])typeof(position_distributor).GetField("attacking_free_poses", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(Play.Get<position_distributor>("dest_wand"));

	[Fact]
	public void a_wave_soldier_walks_its_route_idling_at_each_point_and_wraps()
	{
		Wave();
		Transform s = Host.Find("w1_s1").transform;
		string seen = "";
		int at = -1;
		bool idle = In("w1_s1", "idle_state");
		for (int f = 0; f < 600 && seen.Length < 8; f++)
		{
			Play.Do("frames 1");
			for (int i = 0; i < 3; i++)
				if (Vector3.Distance(s.position, Host.Find("route_0_" + i).transform.position) <= 0.2f && at != i)
					seen += at = i;
			if (In("w1_s1", "idle_state") && !idle)
				seen += "I";
			idle = In("w1_s1", "idle_state");
		}
		Assert.Equal("0I1I2I0I", seen);
		Play.Clean();
	}

	[Fact]
	public void the_first_hit_alarms_everyone_and_a_kill_plays_dead_counts_and_sets_the_others_off()
	{
		Play.Spot();
		// 40 damage does not kill, because the tag stays enemy_soldier, yet alarm music already
		// plays, T2 is alarmed and both tower soldiers count as alarmed.
		Play.Do("press " + T1 + " damage_is 40");
		Assert.Equal("alarm_music", Play.Get<AudioSource>("ingame_music").clip.name);
		Assert.True(Play.Get<enemy_attacking_1>(T2).i_am_alarmed);
		Assert.Equal(2, enemy_alarm_manager.enemy_alarmed);
		Assert.Equal("enemy_soldier", Host.Find(T1).tag);
		Assert.NotNull(Host.Find("blood(Clone)"));

		// 60 more brings the total to 100 and kills: the alarmed count drops from 2 to 1 and the
		// kill count becomes 1.
		Play.Do("press " + T1 + " damage_is 60", "frames 1");
		Assert.Equal("dead_soldier", Host.Find(T1).tag);
		Assert.True(In(T1, "Dead2"));
		Assert.Equal(1, GameManager.soldier_killed);
		Assert.Equal(1, enemy_alarm_manager.enemy_alarmed);
		Assert.Equal("enemy_hit", Play.Get<AudioSource>("interactive_sound").played.Last().name);
		// Checked to one decimal place.
		Assert.Equal(90, Host.Find("tower_soldier_1_chute").transform.eulerAngles.z, 1);
		Assert.True(Play.Get<gangster_firing_script>(T2).enabled);
		// The body is still there 145 frames after the kill and gone 8 frames later, so its
		// removal falls in that window.
		Play.Do("frames 145");
		Assert.NotNull(Host.Find(T1));
		Play.Do("frames 8");
		Assert.Null(Host.Find(T1));
		Play.Clean();
	}

	[Fact]
	public void a_hit_soldier_reacts_runs_to_a_free_attacking_spot_and_fires_pausing_for_the_golden_bullet()
	{
		Wave();
		// Waits for first_person to go off and come back on, then for w1_s1 to walk with
		// mover_speed above 0.15, so the hit lands while it moves.
		Play.Until(() => !Play.Active("first_person"));
		Play.Until(() => Play.Active("first_person"));
		Play.Until(() => Play.Get<Animator>("w1_s1").GetFloat("mover_speed") > 0.15f);
		Play.Do("press w1_s1 damage_is 40");
		Play.Until(() => In("w1_s1", "hit_state"));
		Play.Until(() => In("w1_s1", "first_reaction_state"));
		Play.Until(() => Play.Get<enemy_attacking_1>("w1_s1").enabled);
		Assert.False(Play.Get<enemy_movement2>("w1_s1").enabled);

		Vector3 at = Host.Find("w1_s1").transform.position;
		// The flag is static, so it is set only around this call and cleared again. While it is
		// set, golden_shot_stop_navmesh_agent must hold the soldier still for 10 frames.
		golden_effect_controller.is_golden_bullet = true;
		Play.Do("press w1_s1 golden_shot_stop_navmesh_agent", "frames 10");
		Assert.Equal(at, Host.Find("w1_s1").transform.position);
		golden_effect_controller.is_golden_bullet = false;

		Play.Until(() => W1.All(s => Play.Get<gangster_firing_script>(s).enabled));
		// With all three firing, each holds a spot and w1_s1 stands within 0.2 of one of
		// dest_pos's points. Killing it after its first shot frees a spot, from 3 down to 2.
		Assert.Equal(3, Spots().Count(b => b));
		Assert.Contains(Play.Get<dest_positions>("dest_pos").dest_pos, p => Vector3.Distance(p.position, Host.Find("w1_s1").transform.position) <= 0.2f);
		Play.Until(() => Shots > 0, 120);
		Play.Do("press w1_s1 damage_is 100");
		Assert.Equal(2, Spots().Count(b => b));
		Play.Clean();
	}

	[Fact]
	public void a_firing_soldier_shoots_bursts_of_bullets_2_above_its_target_that_are_gone_on_arrival()
	{
		Play.Spot();
		Play.Do("press " + T1 + " start_shooting");
		// The first shot must come within 120 frames and bring the muzzle flash, the enemy_fire
		// sound and alarm music.
		Play.Until(() => Shots == 1, 120);
		Assert.True(Play.Active("tower_soldier_1_muzzle"));
		Assert.Equal("enemy_fire", Play.Get<AudioSource>("interactive_sound").played.Last().name);
		Assert.Equal("alarm_music", Play.Get<AudioSource>("ingame_music").clip.name);
		Vector3 aim = Host.Find("first_person").transform.position + Vector3.up * 2;
		// Picks the newest bullet aimed 2 above the player, the point that the final distance
		// check uses.
		enemy_bullet_mover b = Play.All("enemy_bullet(Clone)").Select(o => o.GetComponent<enemy_bullet_mover>()).Last(m => m.target == aim);

		// Shots reaching 11 and still being 11 a frame later, with shoot cleared, ends the burst;
		// the next shot within 40 frames starts another.
		Play.Until(() => Shots == 11, 30);
		Play.Do("frames 1");
		Assert.Equal(11, Shots);
		Assert.False(Play.Get<Animator>(T1).GetBool("shoot"));
		Play.Until(() => Shots > 11, 40);
		Vector3 last = b.transform.position;
		// Follows the bullet until Unity's Object bool conversion turns false on its destruction,
		// keeping its last position. It must vanish within 60 frames and within 2.7 of the aim
		// point.
		Play.Until(() => { if (b) last = b.transform.position; return !b; }, 60);
		Assert.InRange(Vector3.Distance(last, aim), 0, 2.7f);
		Play.Clean();
	}

	[Fact]
	public void the_paratrooper_lands_fires_a_bullet_a_loop_and_dies_once_from_its_damage()
	{
		Play.Level(1);
		Transform p = Host.Find("paratrooper").transform;
		// Starts 40 to 50 up, loses the parachute within 300 frames and lands at -0.3.
		Assert.InRange(p.position.y, 40, 50);
		Play.Until(() => !Play.Active("parachute"), 300);
		Assert.Equal(-0.3f, p.position.y, 3);
		var targets = new List<Vector3>();
		var seen = new HashSet<GameObject>();
		// One bullet a loop of the fire clip, spread around the third-person camera; the fifth at the player's
		// position at Start (the origin).
		Transform cam = Host.Find("cam_3rd").transform;
		Play.Until(() =>
		{
			// HashSet.Add returns false for bullets already seen, so each bullet's target is
			// recorded once, relative to the camera.
			foreach (GameObject b in Play.All("enemy_bullet(Clone)").Where(seen.Add))
				targets.Add(b.GetComponent<enemy_bullet_mover>().target - cam.position);
			return targets.Count == 5;
		}, 120);
		Assert.Equal(Vector3.zero - cam.position, targets[4]);
		Assert.All(targets.Take(4), t => Assert.True(t.x >= -2 && t.x <= 1 && t.y >= -1.5f && t.y <= 0.5f && t.z == 0, t.ToString()));

		Host.Log.Clear();
		Image bar = Play.Get<Image>("para_health_bar");
		Play.Do("press paratrooper damage_is 30");
		// 30 damage leaves the bar at 0.7 and the gun_1 bullet takes a further 0.1. A blast 16
		// away changes nothing, while one 14 away kills.
		Assert.Equal(0.7f, bar.fillAmount, 3);
		// The kit's Damage bullet reaching it, then blasts 16 and 14 away (press takes no Vector3).
		UnityEngine.Object.Instantiate(Play.Get<Gun>("gun_1").Bullets, p.position + Vector3.up, Quaternion.identity);
		Play.Do("frames 1");
		Assert.Equal(0.6f, bar.fillAmount, 3);
		p.SendMessage("explode", p.position + Vector3.forward * 16);
		Assert.Equal(0.6f, bar.fillAmount, 3);
		p.SendMessage("explode", p.position + Vector3.forward * 14);
		Assert.Equal("dead_soldier", p.tag);
		// Damage and an air strike after death leave the kill count and its text at 1. The body
		// stays for 115 frames and is gone 10 frames later.
		Play.Do("press paratrooper damage", "press paratrooper die_with_air_strike");
		Assert.Equal(1, GameManager.soldier_killed);
		Assert.Equal("1", Play.Get<Text>("soldier_killed_text").text);
		Play.Do("frames 115");
		Assert.NotNull(Host.Find("paratrooper"));
		Play.Do("frames 10");
		Assert.Null(Host.Find("paratrooper"));
		Play.Clean();
	}

	[Fact]
	public void start_shooting_turns_a_tower_soldier_to_its_attack_and_it_fires()
	{
		Play.Spot();
		Play.Do("press " + T1 + " start_shooting");
		// start_shooting swaps the movement script for the attack script, enables firing and hides
		// the chute.
		Assert.False(Play.Get<enemy_movement_tower>(T1).enabled);
		Assert.True(Play.Get<enemy_attacking_tower>(T1).enabled);
		Assert.True(Play.Get<gangster_firing_script>(T1).enabled);
		Assert.False(Play.Active("tower_soldier_1_chute"));
		// A tower paratrooper (is_para) ignores enemy_damage's call: no start_attack, no fire.
		Play.Get<enemy_movement_tower>(T2).is_para = true;
		Play.Do("press " + T2 + " start_shooting");
		Assert.True(Play.Get<enemy_movement_tower>(T2).enabled);
		Assert.False(Play.Get<gangster_firing_script>(T2).enabled);
		Play.Clean();
	}

	[Fact]
	public void hit_idling_a_soldier_skips_the_first_reaction_alarmed_idlers_run_at_once_and_attackers_flinch()
	{
		Wave();
		Play.Until(() => W1.All(s => Play.Get<Animator>(s).GetFloat("mover_speed") == 0.1f && In(s, "idle_state")));
		Play.Do("press w1_s1 damage_is 40");
		Assert.True(Play.Get<enemy_attacking_1>("w1_s2").enabled);
		Assert.True(Play.Get<Animator>("w1_s2").GetBool("running"));
		Assert.True(Play.Get<enemy_movement2>("w1_s1").enabled);
		Play.Until(() => In("w1_s1", "hit_state_2"));
		Play.Until(() => !In("w1_s1", "first_reaction_state") && Play.Get<enemy_attacking_1>("w1_s1").enabled, 30);
		Play.Do("press w1_s2 damage_is 10");
		Play.Until(() => In("w1_s2", "hit_state"));
		Play.Do("frames 1");
		Assert.False(Play.Get<Animator>("w1_s2").GetBool("being_hit"));
		Play.Clean();
	}

	[Fact]
	public void outright_kills_vehicles_and_the_test_enemy_take_their_own_branch()
	{
		Play.Spot(3);
		// Each outright kill lowers the alarmed count by one, from 2 to 1 to 0, and both count as
		// soldier kills.
		Play.Do("press " + T1 + " die_with_building");
		Assert.Equal(1, enemy_alarm_manager.enemy_alarmed);
		Play.Do("press " + T2 + " die_with_barrel_explosion");
		Assert.Equal(0, enemy_alarm_manager.enemy_alarmed);
		Assert.Equal(2, GameManager.soldier_killed);
		// The helicopter survives 60 damage and is destroyed by 50 more, 110 in all. The humvee
		// dies from 150 and is gone within a frame.
		Play.Do("press paratrooper damage", "frames 10", "press helicopter(Clone) damage_is 60");
		Assert.NotNull(Host.Find("helicopter(Clone)"));
		Play.Do("press helicopter(Clone) damage_is 50", "press humvee(Clone) damage_is 150", "frames 1");
		Assert.Equal(1, GameManager.heli_destroyed);
		Assert.Equal(1, GameManager.humvee_destroyed);
		Assert.Null(Host.Find("humvee(Clone)"));
		Play.Do("press w1_s1 die_with_air_strike");
		Assert.Equal("dead_soldier", Host.Find("w1_s1").tag);
		Assert.NotNull(Host.Find("explosion(Clone)"));

		// The test enemy spawns no ragdoll at 60 damage and spawns one at 110 in all, yet it is
		// still not marked dead.
		Play.Do("press test_enemy damage_is 60");
		Assert.Null(Host.Find("ragdoll(Clone)"));
		Play.Do("press test_enemy damage_is 50");
		Assert.NotNull(Host.Find("ragdoll(Clone)"));
		Assert.False(Play.Get<enemy_damage>("test_enemy").is_dead);
		Play.Clean();
	}
}
