/*
 * Tests ai_sys in the dog-fight scene with 0.02 s frames. xUnit makes a new instance per test, so
 * each test starts from a freshly built scene advanced one frame, then moves planes, calls ai_sys
 * methods directly and checks its state and the player's hp.
 */
using UnityEngine;
using Xunit;
public class ai_sys_tests {
	ai_sys ai = dog_fight.build_scene();
	plane_sys player = dog_fight.player;
	public ai_sys_tests() {
		run(0.02f);
	}
	void run(float seconds) {
		for (var t = 0f; t < seconds; t += 0.02f) MonoBehaviour.frame(0.02f);
	}
	[Fact]
	public void start_closes_in_and_hits() {
		run(5);
		Assert.True(ai.enemy_dis < 200);
		run(15);
		Assert.True(player.hp < 100);
	}
	[Fact]
	public void target_choice() {
		// This decoy is tagged Player and sits 10 units behind the enemy's start, far nearer than
		// the real player. The test expects the player first, then the decoy once the player is
		// parented under the enemy.
		var behind = new GameObject { tag = "Player" };
		behind.transform.position = new Vector3(0, 100, -310);
		ai.find_near_enemy();
		Assert.Equal(player.gameObject, ai.enemy);
		player.transform.parent = ai.transform;
		ai.find_near_enemy();
		Assert.Equal(behind, ai.enemy);
		// This tag matches no object; the checks below expect attack to leave enemy false.
		ai.enemytag = "none";
		ai.find_near_enemy();
		ai.ai();
		run(0.02f);
		ai.attack();
		Assert.False(ai.enemy);
	}
	[Fact]
	public void manoeuvre_choice() {
		Assert.Equal(1, ai.action);
		ai.transform.position = new Vector3(0, 10, 0);
		ai.transform.forward = new Vector3(0, -1, 1);
		ai.ai();
		Assert.True(ai.action == 2 && ai.move_dir.y > 0);
		ai.transform.position = new Vector3(0, 400, 0);
		ai.ai();
		Assert.Equal(3, ai.action);
	}
	[Fact]
	public void chase_steers_toward_the_player() {
		player.transform.position = new Vector3(300, 100, -300);
		run(0.5f);
		Assert.True(ai.plane_sys.move_dir.x > 0);
	}
	[Fact]
	public void attack_fires_the_machine_gun() {
		// About 60 units ahead along +z from the enemy's start, inside the machine gun's range of
		// 150.
		player.transform.position = new Vector3(0, 100, -240);
		ai.plane_sys.sniper_sys = false;
		ai.attack();
		run(0.1f);
		Assert.True(ai.plane_sys.machinegun_firetime > 0 && player.hp < 100);
	}
	[Fact]
	public void run_away() {
		ai.run_away();
		Assert.True(ai.next_runaway == 2 && (ai.plane_sys.addspeed > 0 || ai.plane_sys.yanjingshe_time == 1.2f));
		run(0.5f);
		ai.run_away();
		Assert.True(ai.next_runaway < 2);
	}
	[Fact]
	public void skill_level() {
		PlayerPrefs.SetInt("mission", 3);
		ai.Start();
		Assert.Equal(0.7f + 3 / 6.1f, ai.ai_level);
		PlayerPrefs.SetInt("ace", 31);
		loading.acefight = true;
		ai.Start();
		Assert.Equal(7, ai.ai_level);
	}
}
