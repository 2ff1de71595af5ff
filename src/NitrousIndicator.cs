/*
 * Shows a static nitrous count to one decimal place, and Awake publishes the latest instance as
 * Static.
 */
using UnityEngine;
using UnityEngine.UI;

public class NitrousIndicator : MonoBehaviour {

	public static NitrousIndicator Static;
	public static float NitrousCount;
	public bool isNitrousOn;
	public Text NitrousText;

	void Awake () {
		Static = this;
	}

	public void UpdateNitrousDisplay () {
		NitrousText.text = NitrousCount.ToString("F1");
	}
}
