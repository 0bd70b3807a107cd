/*
 * Flies one plane: Update counts down its timers, eases addspeed, turns the heading by move_dir
 * and moves along it; each weapon casts a ray along the heading and takes damage from the plane
 * whose collider it hits first within range.
 */
using UnityEngine;
public class plane_sys : MonoBehaviour {
	public Vector2 move_dir;
	public float speed = 40;
	public float addspeed;
	public float hp = 100;
	public float yanjingshe_time;
	public float machinegun_firetime;
	public bool sniper_sys;
	public virtual void Update() {
		if (yanjingshe_time > 0) {
			yanjingshe_time -= Time.deltaTime;
			move_dir.y = 3;
		}
		// addspeed decays toward minus half the speed while yanjingshe_time runs, and toward zero
		// otherwise: at speed 40, addspeed 0 and a 0.02 s frame, it drops by 0.4.
		addspeed -= (addspeed + (yanjingshe_time > 0 ? speed / 2 : 0)) * Time.deltaTime;
		if (machinegun_firetime > 0) {
			machinegun_firetime -= Time.deltaTime;
			fire(150, 1);
		}
		transform.forward += (transform.right * move_dir.x + transform.up * move_dir.y) * Time.deltaTime;
		transform.position += transform.forward * ((speed + addspeed) * Time.deltaTime);
	}
	public virtual void do_addspeed(float add) {
		addspeed += add * speed;
	}
	public virtual void sniper_fire() {
		fire(500, 30);
	}
	public virtual void shootgun_fire() {
		fire(80, 10);
	}
	public virtual void fire(float range, float damage) {
		var target = Physics.Raycast(transform.position, transform.forward, out RaycastHit hit, range) ? (plane_sys)hit.collider.gameObject.GetComponent("plane_sys") : null;
		if (target) {
			target.hp -= damage;
		}
	}
}
