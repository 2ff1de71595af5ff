using UnityEngine;

public class TankMover  : MonoBehaviour  {
	public GameObject WeaponHead;
	public WeaponController weapon;
	public GameObject Shooter;
	
	public float Speed = 20.0f;
	public float TurnSpeed = 100.0f;
	// Use this for initialization
	void  Start (){
		// The weapon may be on this object or on any of its children.
		weapon = transform.GetComponentInChildren(typeof(WeaponController))?.GetComponent<WeaponController>();
	
		
	}
	
	// Update is called once per frame
	  void  Update (){
		// -- FIRING WEAPONS --
		// To fire, just call the controller's main function.
		if(CFInput.GetButton("Fire1") )
		{
			if(weapon)
			weapon.LaunchWeapon();
			// Fire and Idle are set as opposites every frame, even when there is no weapon.
			Shooter.GetComponent<Animator>().SetBool("Fire",true);
			Shooter.GetComponent<Animator>().SetBool("Idle",false);
		}
		else
		{
			Shooter.GetComponent<Animator>().SetBool("Fire",false);
			Shooter.GetComponent<Animator>().SetBool("Idle",true);
		}
		
	}
}
