/*
 * Builds a two-plane scene and flies it for up to 30 simulated seconds, printing the enemy AI's
 * action and distance each second; the tests reuse build_scene.
 */
using UnityEngine;
public class dog_fight {
	public static plane_sys player;
	static plane_sys plane(string tag, float z) {
		var plane = new GameObject { tag = tag };
		plane.AddComponent<BoxCollider>().size = new Vector3(10, 4, 10);
		plane.transform.position = new Vector3(0, 100, z);
		return plane.AddComponent<plane_sys>();
	}
	public static ai_sys build_scene() {
		// Each new GameObject adds itself to the static scene list, so clearing first keeps planes
		// from an earlier build from still being updated and hit.
		GameObject.scene.Clear();
		new GameObject { tag = "ground" }.AddComponent<BoxCollider>().size = new Vector3(9999, 0, 9999);
		player = plane("Player", 0);
		player.transform.forward = new Vector3(1, 0, 0);
		player.speed = 25;
		var enemy = plane("", -300);
		enemy.sniper_sys = true;
		return enemy.gameObject.AddComponent<ai_sys>();
	}
	static void Main(string[] args) {
		PlayerPrefs.SetInt("mission", int.Parse(args[0]));
		// The assignment sits inside the condition, so acefight is true exactly when a second
		// argument is given.
		if (loading.acefight = args.Length > 1) PlayerPrefs.SetInt("ace", int.Parse(args[1]));
		var ai = build_scene();
		for (var frame = 1; frame <= 1500 && player.hp > 0; frame++) {
			MonoBehaviour.frame(0.02f);
			if (frame % 50 == 0) System.Console.WriteLine($"{frame / 50} s: action {ai.action}, distance {ai.enemy_dis:0}, hp {player.hp}");
		}
		if (player.hp <= 0) System.Console.WriteLine("player shot down");
	}
}
