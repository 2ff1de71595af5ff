/*
 * Holds the bike's speed and a shared speed factor that starts at 1.
 */
using UnityEngine;

public class playerBIKEControl : MonoBehaviour {

	public float carSpeed;
	public static float isDoubleSpeed = 1f;
}
