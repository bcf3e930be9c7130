/*
 * Keeps the current board number in a static field shared by all code; it starts at -1.
 */
using UnityEngine;

public class GameboardStatus : MonoBehaviour {
	public static int currentGameboard = -1;
}
