/*
 * Spawns a copy of its projectile at this object's position and rotation.
 */
using UnityEngine;

public class WeaponController : MonoBehaviour {

	public GameObject Projectile;

	public void LaunchWeapon () {
		Instantiate(Projectile, transform.position, transform.rotation);
	}
}
