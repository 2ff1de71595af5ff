using UnityEngine;

/// <summary>
/// Spawns Num debris pieces once, at start. Each piece gets a random offset, spin and push.
/// </summary>
public class ExplosionObject : MonoBehaviour {
		
	
	public Vector3 Force;//Power vector explotion.
	
	public GameObject Prefab;//Object will spawn explode.
	public int Num ;//Number Objects will spawn.
	public  AudioClip [] Sounds;
	public  bool RandomScale ;//If false, the object will be the same size.
	
	/// <summary>
	/// This is also the exclusive upper bound for random sizes, so 20 gives 1 to 19.
	/// </summary>
	public int Scale  = 20;//To change size Objects, only if RandomScale is false.
	
	public float LifeTimeObject = 2.0f; //Lifetime

	// Use this for initialization
	void Start () {
	
			
	if(Prefab){

		// A Num of zero or less spawns nothing.
		for(int i =  0; i < Num; i++)
			{
				
				//Distances of the object will spawn.
				Vector3 distancia = new Vector3(Random.Range(-10, 10), Random.Range(-10, 20), Random.Range(-10, 10))/10;
				
				//Create object
				GameObject obj = Instantiate(Prefab,  transform.position + distancia,Random.rotation);
				
				//Destroy object after its lifetime.
				Destroy(obj, LifeTimeObject);
			
				// If it is RandomScale, size will be random.
				int escala = Scale;
				if(RandomScale)
				    escala = Random.Range(1, Scale);
				
				//Change size
				if(escala > 0){
				   // A size of zero or less keeps the prefab's own scale.
				   obj.transform.localScale = new Vector3(escala, escala, escala);
				}
				 
				 
				//If object has rigidbody, give force.	
				if(obj.GetComponent<Rigidbody>()){
				
					//Object Power.
					Vector3 fuerza = new Vector3(Random.Range(-Force.x, Force.x), Random.Range(-Force.y, Force.y), Random.Range(-Force.z, Force.z));
			
					//to propel object.
				    obj.GetComponent<Rigidbody>().AddForce(fuerza);
					
				}
			}
	
	}
		
	}

  }
