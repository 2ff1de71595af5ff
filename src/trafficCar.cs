/*
 * Holds one speed value for a traffic car.
 */
using UnityEngine;

public class trafficCar : MonoBehaviour {

	public float speed;
}
