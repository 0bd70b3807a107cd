/*
 * Steers a computer-controlled plane by writing into the plane_sys component on the same object.
 * Main schedules three repeating timers: find_near_enemy picks a target among objects tagged
 * Player, ai picks an action code and a steering vector, and attack fires weapons when the nose
 * lines up with a foe. Update then moves plane_sys.move_dir toward the chosen vector every frame.
 * These methods share action, move_dir, trackspeed and enemy_dis. ai_level, built from saved
 * progress, skews the random choices toward tracking and firing.
 */
using UnityEngine;
[System.Serializable]
public class ai_sys : MonoBehaviour {
	public GameObject enemy;
	public GameObject enemy_bad;
	public plane_sys plane_sys;
	public string enemytag;
	public GameObject[] enemy_all;
	public float enemy_dis;
	public float enemy_bad_dis;
	public float now_dis;
	public float trackspeed;
	public float dotvector;
	/// <summary>
	/// Action codes: 0 wander, 1 track the target, 2 climb, 3 descend. Code 4 blocks ai, no_crash
	/// and attack, but nothing in this class assigns it.
	/// </summary>
	public int action;
	public Vector2 move_dir;
	public Vector3 enemy_dir;
	public float next_runaway;
	public bool attacked;
	public float ai_level;

	public virtual void Start() {
		// The timers first fire after 1 s or more, so the values set below are in place before any
		// of them runs.
		Main();
		attacked = false;
		plane_sys = (plane_sys)gameObject.GetComponent("plane_sys");
		enemytag = "Player";
		find_near_enemy();
		ai();
		next_runaway = 0;
		// Example: mission 6 gives 0.7 + 6/6.1 ≈ 1.68. The cap below stops it at 7.
		ai_level = 0.7f + PlayerPrefs.GetInt("mission") / 6.1f;
		if (loading.acefight) {
			ai_level = 3.5f + PlayerPrefs.GetInt("ace") / 3.1f;
		}
		if (ai_level > 7) {
			ai_level = 7;
		}
	}

	public virtual void find_near_enemy() {
		enemy_dis = 9999;
		enemy_all = GameObject.FindGameObjectsWithTag(enemytag);
		for (var i = 0; i < enemy_all.Length; i++) {
			// Objects under this plane's own root are dropped, so the plane never targets itself.
			if (enemy_all[i].transform.root == transform.root) {
				enemy_all[i] = null;
			}
		}
		enemy = null;
		enemy_bad = null;
		foreach(GameObject foe in enemy_all) {
			if (foe) {
				now_dis = Vector3.Distance(transform.position, foe.transform.position);
				if (check_aim(0.1f, foe)) {
					if (enemy_dis > now_dis) {
						enemy_dis = now_dis;
						enemy = foe;
					}
				} else if (enemy_dis > now_dis) {
					enemy_bad_dis = now_dis;
					enemy_bad = foe;
				}
			}
		}
		// If no foe is in front of the nose, the plane falls back to the foe kept in enemy_bad.
		if (!enemy) {
			enemy = enemy_bad;
			enemy_dis = enemy_bad_dis;
		}
	}

	public virtual void ai() {
		if (action != 4) {
			if (enemy_dis > 100) {
				trackspeed = Random.value * 2.5f + 1;
				action = 1;
			} else if (enemy_dis <= 50) {
				// The odds of wandering drop as the level rises. At level 0.7 the threshold is
				// 0.9·3.7/8.1 ≈ 0.41, so the plane wanders about 59% of the time. At level 7 it is
				// about 1.11, which Random.value never exceeds, so the plane always tracks.
				if (Random.value > 0.9f * ((ai_level + 3) / 8.1f)) {
					rot();
					action = 0;
				} else {
					trackspeed = Random.value * 2 * ((ai_level + 3) / 8.1f) + 2;
					action = 1;
				}
			} else if (Random.value > 0.7f * ((ai_level + 3) / 8.1f)) {
				rot();
				action = 0;
			} else {
				trackspeed = Random.value * 2 * ((ai_level + 3) / 8.1f) + 2;
				action = 1;
			}
			// Runs after the choice above, so the altitude rule overrides it: above a random
			// height of 200–300 the plane descends.
			if (transform.position.y > Random.Range(200, 300)) {
				go_lower();
				action = 3;
			}
			no_crash();
		}
	}

	public virtual void no_crash() {
		if (action != 4) {
			// no_crash runs last in ai, so its climb order wins over every earlier choice.
			Physics.Raycast(transform.position, transform.forward, out RaycastHit hit, 500);
			if (hit.collider && (hit.collider.tag == "ground") && (hit.distance < 25)) {
				go_higher();
				action = 2;
			}
		}
	}

	public virtual void rot() {
		move_dir = new Vector2(Random.Range(-0.99f, 0.99f), Random.Range(-0.05f, 0.05f));
	}

	public virtual void turn_around() {
		if (Random.value > 0.5f) {
			move_dir = new Vector2(1, Random.Range(-0.05f, 0.05f));
		} else {
			move_dir = new Vector2(-1, Random.Range(-0.05f, 0.05f));
		}
	}

	public virtual void go_higher() {
		move_dir = new Vector2(Random.Range(-0.99f, 0.99f), Random.Range(0.2f, 0.5f));
	}

	public virtual void go_lower() {
		move_dir = new Vector2(Random.Range(-0.99f, 0.99f), Random.Range(-0.8f, -0.2f));
	}

	public virtual void run_away() {
		if (next_runaway <= 0) {
			if (Random.value > 0.5f * ((ai_level + 3) / 8)) {
				turn_around();
				action = 0;
			} else {
				trackspeed = Random.value + 3;
				action = 1;
			}
			next_runaway = 2;
		}
		if (Random.value > 0.15f * ((ai_level + 3) / 8)) {
			plane_sys.do_addspeed(Random.Range(0.2f, 1.5f));
		} else {
			plane_sys.yanjingshe_time = 1.2f;
		}
	}

	/// <summary>
	/// Returns true when the cosine between the nose and the direction to the foe is above acc.
	/// </summary>
	public virtual bool check_aim(float acc, GameObject enemy_in) {
		dotvector = Vector3.Dot(transform.forward, (enemy_in.transform.position - transform.position).normalized);
		if (dotvector > acc) {
			return true;
		}
		if (dotvector > 0.85f) {
			trackspeed = Random.value + 4;
			if (transform.position.y < 300) {
				action = 1;
			}
		}
		return false;
	}

	public virtual void attack() {
		foreach(GameObject foe in enemy_all) {
			if ((action != 4) && foe) {
				// The sniper chance grows with level. At level 7 the threshold is 0.99 − 7/15.4 ≈
				// 0.535, so about 46% of checks fire.
				if (check_aim(0.95f, foe) && plane_sys.sniper_sys && (Random.value > 0.99f - (ai_level / 15.4f))) {
					plane_sys.sniper_fire();
					if (enemy && (enemy_dis < 80)) {
						plane_sys.shootgun_fire();
					}
				} else if (check_aim(0.9f, foe)) {
					if (enemy && (enemy_dis < 80)) {
						plane_sys.shootgun_fire();
					}
					plane_sys.machinegun_firetime = 0.5f;
				}
			}
		}
	}

	public virtual void Update() {
		if (next_runaway > 0) {
			next_runaway -= Time.deltaTime;
		}
		if (action == 0) {
			plane_sys.move_dir = Vector2.Lerp(plane_sys.move_dir, move_dir, Time.deltaTime * 5);
		} else if (action == 1) {
			if (enemy) {
				// If there is no target, enemy_dir keeps its last value and the plane keeps
				// steering that way.
				enemy_dir = transform.InverseTransformDirection((enemy.transform.position - transform.position).normalized);
			}
			move_dir = new Vector2(enemy_dir.x, enemy_dir.y) * trackspeed;
			// Tracking changes the vector at a constant rate of 10 per second, while the other
			// actions blend it at 5·deltaTime each frame.
			plane_sys.move_dir = Vector2.MoveTowards(plane_sys.move_dir, move_dir, Time.deltaTime * 10);
		} else {
			if (action == 2) {
				plane_sys.move_dir = Vector2.Lerp(plane_sys.move_dir, move_dir, Time.deltaTime * 5);
			} else if (action == 3) {
				plane_sys.move_dir = Vector2.Lerp(plane_sys.move_dir, move_dir, Time.deltaTime * 5);
			}
		}
	}

	public virtual void Main() {
		// Each interval has a random part so that planes do not all decide on the same frame.
		InvokeRepeating("find_near_enemy", 1, 0.3f + Random.value);
		InvokeRepeating("ai", 1, 0.3f + Random.value * 0.5f);
		InvokeRepeating("attack", 5, 0.2f + Random.value * 0.3f);
	}
}
