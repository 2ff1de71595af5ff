/*
 * Awake publishes the instance as Static, and it shows the coin award message on request.
 */
using UnityEngine;

public class UIControl : MonoBehaviour {

	public static UIControl Static;
	public static bool isBrakesOn;
	public GameObject CoinAwardMessage;

	void Awake () {
		Static = this;
	}

	public void showCoinAwardMessage () {
		CoinAwardMessage.SetActive(true);
	}
}
