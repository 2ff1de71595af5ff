/*
 * Turns three on-screen buttons into held states that drive a bike's speed, engine sound and
 * nitrous meter. Button press and release events set the race and brake flags, and also the static
 * brake and nitrous flags on UIControl and NitrousIndicator. Update looks up the Player-tagged
 * bike each frame and starts the Race coroutine the first time one is found. Race then restarts
 * itself after each pass. Update also silences the engine while the game is ended or time is
 * paused.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class BikeInput : MonoBehaviour {

	public GameObject _RaceButton;
	public GameObject _BrakeButton;
	public GameObject _N2OButton;
	public playerBIKEControl _bikescript;
	
	public bool race;
	public bool brake;
	public bool Onceplease;
	public AudioSource CarEnginSound;
	

	//Start is called before the first frame update
	void Start () {
		// All three buttons share one handler, which tells them apart by comparing GameObject
		// names, so the buttons need distinct names.
		UIEventListener.Get(_RaceButton).onPress += myclik;
		UIEventListener.Get(_BrakeButton).onPress += myclik;
		UIEventListener.Get(_N2OButton).onPress += myclik;
		
		CarEnginSound = gameObject.GetComponent<AudioSource>();
		
	}
	//Event Click
	public void myclik(GameObject btn, bool Ispressed){
		
		if(Ispressed == true){			
			if(btn.gameObject.name == _RaceButton.name){
				race = true;
				
				if(CarEnginSound.isPlaying == false){
					CarEnginSound.Play();
				}
				
			}else
			if(btn.gameObject.name == _BrakeButton.name){
				brake = true;
				UIControl.isBrakesOn = true;
				
			}
			else if(btn.gameObject.name == _N2OButton.name){
				// Nitrous turns on only when the stored count is above 1. Releasing the button
				// always turns it off and resets the speed multiplier to 1.
				if(NitrousIndicator.NitrousCount > 1f){
				NitrousIndicator.Static.isNitrousOn = true;
				}
			}
			
		}else if(Ispressed == false){
			if(btn.gameObject.name == _RaceButton.name){
				race = false;
				
			} else
			if(btn.gameObject.name == _BrakeButton.name){
				brake = false;
				UIControl.isBrakesOn = false;
			}			
			else if(btn.gameObject.name == _N2OButton.name){
				NitrousIndicator.Static.isNitrousOn = false;
				playerBIKEControl.isDoubleSpeed = 1f;
			}
			
		}
		
		
	}
	
	void Update(){
		// This lookup is repeated every frame, so Race always works on the current Player bike.
		// Onceplease keeps the coroutine from being started more than once.
		_bikescript = GameObject.FindGameObjectWithTag("Player")?.GetComponent<playerBIKEControl>();
		
		if(_bikescript != null){
			if(Onceplease == false){
			Onceplease = true;
		StartCoroutine (Race ());
		}
		}
		

    
		if (GamePlayController.isGameEnded == true || Time.timeScale == 0) {
            Debug.Log("Game End true");
            CarEnginSound.volume = 0;
        }


        if (GamePlayController.isGameEnded == false && Time.timeScale != 0)
        {
            CarEnginSound.volume = 0.5f;
        }

	}
	
	IEnumerator Race (){
		if(GamePlayController.isGameEnded == false){
			// Each throttle pass adds 1 to speed, 0.3 to nitrous and 0.02 to pitch over half a
			// second. Acceleration stops once speed reaches 25, so from a speed of 10 that takes
			// 15 passes.
			if(race == true&& _bikescript.carSpeed < 25&&brake == false){
				NitrousIndicator.NitrousCount += 0.15f;
				NitrousIndicator.Static.UpdateNitrousDisplay();
				_bikescript.carSpeed +=0.5f;
				CarEnginSound.pitch += 0.01f; 
				yield return new WaitForSeconds (0.5f);
				CarEnginSound.pitch += 0.01f; 
				_bikescript.carSpeed +=0.5f;
				NitrousIndicator.NitrousCount += 0.15f;
				NitrousIndicator.Static.UpdateNitrousDisplay();
			}else
			if(race == false&& _bikescript.carSpeed > 10){
				if(brake == false){
					_bikescript.carSpeed -=3f;
					yield return new WaitForSeconds (0.5f);
					_bikescript.carSpeed -=3f;
					if(CarEnginSound.pitch > 0.2){
					CarEnginSound.pitch -= 0.1f; 
					yield return new WaitForSeconds (0.05f);
					CarEnginSound.pitch -= 0.1f; 
					}
				}else
				if(brake == true){
					_bikescript.carSpeed--;
					yield return new WaitForSeconds (0.05f);
					_bikescript.carSpeed--;
				}
			}else
			if(race == false && _bikescript.carSpeed == 6){
				if(brake == false){
					_bikescript.carSpeed = _bikescript.carSpeed;
					yield return new WaitForSeconds (0.5f);
					_bikescript.carSpeed = _bikescript.carSpeed;
				}else
				if(brake == true){
					_bikescript.carSpeed = _bikescript.carSpeed;
					yield return new WaitForSeconds (0.05f);
					_bikescript.carSpeed = _bikescript.carSpeed;
				}
			}
			
		}else{
			StopCoroutine (Race ());
		}
		yield return new WaitForSeconds(0);
		// Race restarts itself after each pass, so it runs as a loop, one pass at a time.
		StartCoroutine(Race());
		
	}
}
