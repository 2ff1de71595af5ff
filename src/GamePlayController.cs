/*
 * Ends the game: it sets a static flag and shows the end menu.
 */
using UnityEngine;

public class GamePlayController : MonoBehaviour {

	public static bool isGameEnded;
	public GameObject GameEndMenu;

	public void gameEndMenuActive () {
		isGameEnded = true;
		GameEndMenu.SetActive(true);
	}
}
