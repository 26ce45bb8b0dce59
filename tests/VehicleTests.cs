// Vehicles, vehicle weapons, store items, the air strike and explosions, played in scene "1".
using System.Linq;
using UnityEngine;
using UnityEngine.AI;
using Xunit;

/// <summary>
/// Each test starts play at a spot or a level through Play and checks scene objects, GameManager
/// counters and PlayerPrefs. Play.Clean resets between runs, so the building test can start a
/// second level after cleaning the first.
/// </summary>
public class VehicleTests
{
	// Level 4: its free air strike at spot_1 brings wave 1, a humvee and a helicopter; then the stab, and on
	// to spot_2.
	void Spot2()
	{
		// Waiting first for first_person to go inactive and then for it to return makes the second
		// wait catch the return. Without the first wait, a first_person that is active already
		// would end it at once.
		Play.Spot(4);
		Play.Until(() => !Play.Active("first_person"));
		Play.Until(() => Play.Active("first_person"));
	}

	/// <summary>
	/// World position of the object Host.Find returns for the name.
	/// </summary>
	static Vector3 At(string name) => Host.Find(name).transform.position;
	/// <summary>
	/// Names of the clips recorded in the played list of the named object's AudioSource.
	/// </summary>
	static string[] Played(string name) => Host.Find(name).GetComponent<AudioSource>().played.Select(c => c.name).ToArray();

	[Fact]
	public void humvee_drives_to_the_end_point_of_its_spawn_point_stops_short_and_explodes_once()
	{
		Play.Spot(3);
		Play.Do("press store_item_controller bombard_enemies");
		Play.Until(() => Host.Find("humvee(Clone)"));
		// Any position other than spawn 0 is taken as spawn 1. The exact-position check that
		// follows then fails for a humvee standing at neither spawn point.
		int id = At("humvee(Clone)") == At("humvee_spawn_pos_0") ? 0 : 1;
		Assert.Equal(At("humvee_spawn_pos_" + id), At("humvee(Clone)"));
		NavMeshAgent agent = Play.Get<NavMeshAgent>("humvee(Clone)");
		// One frame passes before speed is read, so the check sees the agent after a frame of
		// play.
		Play.Do("frames 1");
		Assert.InRange(agent.speed, 7, 9);
		Play.Until(() => agent.isStopped, 300);
		// Stopping anywhere from 3 to 14 units from the matching end point counts as stopping
		// short of it.
		Assert.InRange(Vector3.Distance(agent.transform.position, At("humvee_end_pos_" + id)), 3, 14);

		// Two explosions and a 500-point hit land before the frame ends, yet the counter must read
		// 1 and a single wreck must exist, so repeated kills count once.
		Play.Do("press humvee(Clone) explode", "press humvee(Clone) explode", "press humvee(Clone) damage 500", "frames 1");
		Assert.Null(Host.Find("humvee(Clone)"));
		Assert.Equal(1, GameManager.humvee_destroyed);
		Assert.Single(Play.All("humvee_wreck(Clone)"));
		Play.Clean();
	}

	[Fact]
	public void vehicles_turn_to_the_player_and_fire_and_a_humvee_falls_to_the_second_sniper_shot()
	{
		Spot2();
		Vector3 me = At("first_person");
		int shots = 0;
		bool humvee = false;
		for (int i = 0; i < 90; i++)
		{
			Play.Do("frames 1");
			// The flag stays true once set, so a humvee gunshot sound or enemy rocket in any one
			// of the 90 frames is enough.
			humvee |= Played("humvee_gun").Length > 0 || Play.All("enemy_rocket(Clone)").Length > 0;
			// Only bullets sitting exactly at the gun tip are counted, which picks the ones fired
			// in this frame.
			foreach (GameObject b in Play.All("enemy_bullet(Clone)").Where(g => g.transform.position == At("heli_gun_tip")))
			{
				shots++;
				Vector3 d = b.GetComponent<enemy_bullet_mover>().target - me;
				// The aim point is offset from the player only in x and y, each by a whole number
				// from 0 to 3.
				Assert.True(d.z == 0 && new[] { d.x, d.y }.All(v => v == (int)v && v >= 0 && v <= 3), d.ToString());
			}
		}
		// Nine or ten shots in 90 frames is about one every 9 to 10 frames.
		Assert.InRange(shots, 9, 10);
		// For unit vectors, a distance under 0.0175 means the gun points within about one degree
		// of the player.
		Assert.True(Vector3.Distance(Host.Find("heli_gun").transform.forward, (me - At("heli_gun")).normalized) < 0.0175f);
		Assert.True(humvee);

		// The first sniper shot must leave the humvee standing. The second, fired 100 frames
		// later, must destroy it.
		Play.Do("frames 20", "aim humvee_gun", "press gun_1 Shoot", "frames 10");
		Assert.True(Host.Find("humvee(Clone)"));
		Play.Do("frames 100", "aim humvee_gun", "press gun_1 Shoot", "frames 10");
		Assert.Null(Host.Find("humvee(Clone)"));
		Assert.Equal(1, GameManager.humvee_destroyed);
		Assert.Single(Play.All("humvee_wreck(Clone)"));
		Assert.NotEmpty(Play.All("explosion(Clone)"));
		Play.Clean();
	}

	[Fact]
	public void helicopter_dies_once_below_zero_health_with_its_crew_and_the_blast()
	{
		Play.Spot(3);
		Play.Do("press store_item_controller bombard_enemies");
		Play.Until(() => Host.Find("heli_body"));
		// A single 999 hit leaves the helicopter alive, still tagged Enemy, with no kill counted.
		Play.Do("frames 1", "press heli_body damage_is 999");
		Assert.Equal("Enemy", Host.Find("heli_body").tag);
		Assert.Equal(0, GameManager.heli_destroyed);

		// After two further 200 hits the counter reads 1, not 2, so the death is counted once.
		Play.Do("press heli_body damage_is 200", "press heli_body damage_is 200");
		Assert.Equal(1, GameManager.heli_destroyed);
		Assert.Equal("Untagged", Host.Find("heli_body").tag);
		Assert.Equal("dead_soldier", Host.Find("heli_crew").tag);
		Assert.Contains("building_blast", Played("interactive_sound"));
		// Tags change on the killing hit, but the helicopter objects are gone only after one more
		// frame.
		Play.Do("frames 1");
		Assert.Null(Host.Find("helicopter(Clone)"));
		Assert.Null(Host.Find("heli_wander"));

		// The parked helicopter of wave 2 (heli_controller) dies the same way and takes its pad.
		Play.Do("press env enable_next_wave", "press env enable_next_wave", "press parked_heli damage_is 50");
		// A 50 hit leaves the parked helicopter alive; one more point of damage then kills it.
		Assert.Equal("Enemy", Host.Find("parked_heli").tag);
		Play.Do("press parked_heli damage_is 1", "frames 1");
		Assert.Equal(2, GameManager.heli_destroyed);
		Assert.Null(Host.Find("heli_pad"));
		Play.Clean();
	}

	[Fact]
	public void shots_on_a_helicopter_wear_its_body_down_to_its_death_steps()
	{
		Spot2();
		heli_controller_1 heli = Play.Get<heli_controller_1>("heli_body");
		Play.Shoot("heli_body");
		// One shot leaves 899 health, and nine more shots bring the helicopter down.
		Assert.Equal(899, heli.total_health);
		Play.Shoot(Enumerable.Repeat("heli_body", 9).ToArray());
		Assert.Null(Host.Find("helicopter(Clone)"));
		Assert.Equal(1, GameManager.heli_destroyed);
		Assert.Contains("building_blast", Played("interactive_sound"));
		Play.Clean();
	}

	// Level 4's third wave takes the walk from spot_3 to the tank point, and is shot from the tank to the win.
	[Fact]
	public void on_level_4_the_third_wave_walks_the_player_to_the_tank_whose_gun_wins_the_level()
	{
		Spot2();
		// The air strike clears wave 1 here, and 300 frames let it play out before waiting for the
		// return to first person.
		Play.Do("press store_item_controller bombard_enemies", "frames 300");
		Play.Until(() => Play.Active("first_person"));
		Play.Do("frames 100");
		// Killing wave 2's three soldiers and the parked helicopter is what brings wave 3.
		Play.Shoot("w2_s1_head", "w2_s2_head", "w2_s3_head", "parked_heli");
		Assert.True(Play.Active("wave_3"));
		Play.Until(() => Play.Active("tank"));
		Assert.True(player_switcher.tank_action_started && Play.Active("tank_fire_btn"));
		// Setting the stored unlock to 4 makes the rise to 5 on the win visible.
		PlayerPrefs.SetInt("levels_unlocked", 4);
		Play.Do("aim w3_s1", "press tank Fire", "frames 1");
		Assert.Equal("dead_soldier", Host.Find("w3_s1").tag);
		// One dead soldier of three does not complete the waves.
		Assert.False(GameManager.waves_completed);
		Play.Do("aim w3_s2_head", "press tank Fire", "aim w3_s3", "press tank Fire", "frames 10");
		Assert.True(GameManager.waves_completed);
		Assert.Equal(5, PlayerPrefs.GetInt("levels_unlocked"));
		Play.Clean();
	}

	[Fact]
	public void store_items_come_from_prefs_show_on_the_hud_and_are_spent_once()
	{
		Play.Spot(1);
		// Two presses produce only one jet and leave the count at 0, so a strike is spent only
		// while one is stored.
		Play.Do("press store_item_controller bombard_enemies", "press store_item_controller bombard_enemies", "frames 1");
		Assert.Single(Play.All("jet(Clone)"));
		Assert.Equal(0, PlayerPrefs.GetInt("air_strike_count"));

		player_health health = Play.Get<player_health>("first_person");
		Play.Do("press first_person make_damage 30", "press store_item_controller use_medic_kit");
		// The first kit heals the 30 damage back to 100. The second press finds no kit and leaves
		// health at 70.
		Assert.Equal(100, health.health);
		Play.Do("press first_person make_damage 30", "press store_item_controller use_medic_kit");
		Assert.Equal(70, health.health);
		Assert.Equal(0, PlayerPrefs.GetInt("medic_pack_count"));

		Play.Do("press store_item_controller consume_rocket", "press store_item_controller consume_rocket");
		Assert.Equal(0, PlayerPrefs.GetInt("rocket_count"));
		// All three HUD counters show 0 once their items are spent.
		Assert.Equal(new[] { "0", "0", "0" }, new[] { "air_strike", "medic", "rocket" }.Select(n => Play.Text(n + "_text")));
		Play.Clean();
	}

	[Fact]
	public void air_strike_flies_past_the_player_kills_vehicles_then_soldiers_and_silences_their_guns()
	{
		Spot2();
		Play.Do("press store_item_controller bombard_enemies", "frames 1");
		Vector3 me = At("first_person"), start = At("jet(Clone)");
		// The xUnit precision argument counts decimal places: the jet starts 50 units from the
		// player to three decimals.
		Assert.Equal(50, Vector3.Distance(start, me), 3);
		Assert.Contains("request_air_support", Played("interactive_sound"));
		int fired = Played("heli_gun").Length;

		// For 45 frames the jet stays put, both vehicles live and the helicopter gun adds no
		// sound.
		Play.Do("frames 45");
		Assert.Equal(start, At("jet(Clone)"));
		Assert.True(Host.Find("humvee(Clone)") && Host.Find("helicopter(Clone)"));
		Assert.Equal(fired, Played("heli_gun").Length);

		// On the 46th frame both vehicles die, and each counter rises by one.
		Play.Do("frames 1");
		Assert.Null(Host.Find("humvee(Clone)"));
		Assert.Null(Host.Find("helicopter(Clone)"));
		Assert.Equal(new[] { 1, 1 }, new[] { GameManager.humvee_destroyed, GameManager.heli_destroyed });
		string[] wave = { "w1_s1", "w1_s2", "w1_s3" };
		Play.Do("frames 2");
		// Two frames later exactly one soldier of wave 1 is dead; four frames after that, all
		// three are.
		Assert.Single(wave, s => Host.Find(s).tag == "dead_soldier");
		Play.Do("frames 4");
		Assert.All(wave, s => Assert.Equal("dead_soldier", Host.Find(s).tag));

		Play.Do("frames 50");
		// After 50 more frames the jet is 150 units from the player.
		Assert.Equal(150, Vector3.Distance(At("jet(Clone)"), me), 3);
		Play.Do("frames 137");
		Assert.True(Host.Find("jet(Clone)"));
		Play.Do("frames 1");
		// The jet survives 137 more frames and is gone on the next one.
		Assert.Null(Host.Find("jet(Clone)"));
		Play.Clean();
	}

	[Fact]
	public void an_air_strike_called_in_third_person_is_spent_but_kills_nobody()
	{
		Play.Level(1);
		// The strike is called from the level's start, where no first-person player exists.
		Play.Do("frames 10", "press store_item_controller bombard_enemies", "frames 60");
		Assert.Equal(0, PlayerPrefs.GetInt("air_strike_count"));
		// The jet stays at its start point, and the log reports that no player was found.
		Assert.Equal(new Vector3(-10, -2, 0), At("jet(Clone)"));
		Assert.True(Play.Logged("Player not found"));
		Assert.Equal("enemy_soldier", Host.Find("tower_soldier_1(Clone)").tag);
		Play.Clean();
	}

	[Fact]
	public void a_shot_barrel_kills_the_soldiers_within_6_alarms_and_is_gone()
	{
		Play.Spot(3);
		Play.Do("press store_item_controller bombard_enemies");
		// Waiting, for up to 100 frames, until w1_s1 is within 5.5 units of the barrel puts that
		// soldier inside the blast.
		Play.Until(() => Host.Find("w1_s1") && Vector3.Distance(At("w1_s1"), At("barrel_1")) < 5.5f, 100);
		Play.Do("aim barrel_1", "press gun_1 Shoot", "frames 10");
		Assert.Null(Host.Find("barrel_1"));
		Assert.Single(Play.All("barrel_explosion(Clone)"));
		Assert.Single(Play.All("smoke(Clone)"));
		Assert.Equal("dead_soldier", Host.Find("w1_s1").tag);
		// Only w1_s1 dies; w1_s2 is still alive after the blast.
		Assert.Equal("enemy_soldier", Host.Find("w1_s2").tag);
		Assert.Contains("barrel_shot", Played("interactive_sound"));
		// The blast also switches the in-game music to the alarm clip.
		Assert.Equal("alarm_music", Host.Find("ingame_music").GetComponent<AudioSource>().clip.name);
		Play.Clean();
	}

	[Fact]
	public void a_building_falls_to_the_15th_hit_or_one_rocket()
	{
		Play.Spot(1);
		Play.Do("aim building", "press gun_1 Shoot", "frames 10");
		// One gun shot plus 13 barrel hits make 14 hits, which the building must survive without
		// an explosion.
		for (int i = 0; i < 13; i++)
			Play.Do("press building explode_barrel");
		Play.Do("frames 2");
		Assert.True(Host.Find("building"));
		Assert.Empty(Play.All("explosion(Clone)"));

		// The 15th hit brings the building down with a single explosion.
		Play.Do("press building explode_barrel", "frames 2");
		Assert.Null(Host.Find("building"));
		Assert.Single(Play.All("explosion(Clone)"));
		Assert.Contains("building_blast", Played("interactive_sound"));
		Play.Clean();

		// A fresh level gives an undamaged building, which one rocket hit destroys.
		Play.Level(1);
		Play.Do("press building explode_barrel_rocket", "frames 2");
		Assert.Null(Host.Find("building"));
	}
}
