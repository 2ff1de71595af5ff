/*
 * Tracks hit points for this object and reacts when they run out, with behaviour chosen by its
 * tag. Start caches the health bar and game controller only for "Player"; other objects return
 * early and leave those fields unset. ApplyDamage plays a random hit sound, subtracts damage,
 * updates the player's bar and calls Dead once HP reaches zero or below. Dead wrecks enemies or
 * ends the game for the player.
 */
using UnityEngine;

public class DamageManager  : MonoBehaviour  {
	public AudioClip[] HitSound;
	public GameObject Effect;
	public GameObject[] SoldierEnemy;
	
	public Transform PlayerHealthObject;

	public UIProgressBar PlayerHealthBar ;//UIProgressBar


	public float  HP  = 100;
	public GamePlayController _GameController;

	public bool playerisdead;

	public  GameObject FireObject;
	// Use this for initialization
	void  Start (){
		
		     if( this.gameObject.tag == "Player" ){

 				PlayerHealthObject = GameObject.FindGameObjectWithTag("Healthbar").transform;
				PlayerHealthBar =   (UIProgressBar)FindObjectOfType(typeof(UIProgressBar));
			          
			}else{
			     return;
			}

              _GameController = GameObject.FindGameObjectWithTag("GameController").GetComponent<GamePlayController>();
	}

	  public void  ApplyDamage ( int damage  ){
		//If already dead, ignore further damage.
		if(HP  <=  0)
			return;
		
		//Sound of hit.
		
		if(HitSound.Length  >  0)
		AudioSource.PlayClipAtPoint(HitSound[Random.Range(0, HitSound.Length)], transform.position);
		
		//Subtract life.
		HP -= damage;
		//If this is the player, update the health bar.
		
        if( this.gameObject.tag == "Player" && PlayerHealthBar != null ){
			
			// The bar shows HP divided by 750, so 375 HP gives a half-full bar.
			PlayerHealthBar.value = HP/750;
			          
			}
		
		
		
		if(HP  <=  0)
		      Dead();
	}
	
	void  Dead (){

	    if( this.gameObject.tag == "Enemy" ){
			//Some enemy points.
			UIControl.Static.showCoinAwardMessage();
			 
			foreach(GameObject sp_SoldierEnemy in SoldierEnemy ){
			         if( sp_SoldierEnemy != null ){
					    sp_SoldierEnemy.SendMessage("RagDollReplace",SendMessageOptions.DontRequireReceiver);}else{
					       // An unassigned entry is skipped.
					       continue;
					  }
			}
			   
			 // Physics.gravity is global, so this changes gravity for every rigidbody in the
			 // scene.
			 Physics.gravity = new Vector3(0,250,550);
			 gameObject.GetComponent<Rigidbody>().useGravity = true;
			 gameObject.GetComponent<trafficCar>().speed = 100;
			 GetComponent<Rigidbody>().isKinematic = false;
			 gameObject.GetComponent<Rigidbody>().mass=0.0f;
			 
            if(Effect ){

					 Instantiate(Effect, transform.position+new Vector3(0,7,0), transform.rotation);
			          
					  // ExplosionMethod is scheduled 0.7 seconds later to spawn FireObject at this
					  // object's position.
					  Invoke("ExplosionMethod" , 0.7f);
						
					
				Destroy(gameObject, 0.7f);
			}
			 
			 
		}

        if( this.gameObject.tag == "Player" && !playerisdead ){
			          
              // The flag is set first so a repeated Dead call cannot open the end menu twice.
              playerisdead = true;
			  _GameController.gameEndMenuActive();

          
            if(Effect ){
		    Instantiate(Effect, transform.position+new Vector3(0,7,0), transform.rotation);
			}

              gameObject.GetComponent<playerBIKEControl>().carSpeed = 0;
              Destroy(gameObject, 0.5f);
		 }
	     

		     // Runs for both tags; DontRequireReceiver avoids an error when no script handles
		     // OnDead.
		     SendMessage("OnDead",SendMessageOptions.DontRequireReceiver);// This will execute the script with this code name
			 
		     return;
	}

 void ExplosionMethod(){

			if(FireObject ){
			Instantiate(FireObject, transform.position, transform.rotation);

			}
	 
	}

}
