// Stand-in for NGUI: the listener that its touch buttons call, and its progress bar.
using System;
using UnityEngine;

public class UIEventListener : MonoBehaviour {
	public Action<GameObject, bool> onPress;
	public static UIEventListener Get (GameObject go) => go.GetComponent<UIEventListener>() ?? go.AddComponent<UIEventListener>();
}

public class UIProgressBar : MonoBehaviour {
	public float value;
}
