/*
 * Frame time scaled by _gameSpeed: at 0.5, a 0.02 s frame yields 0.01 s.
 */
using UnityEngine;

public class GameTime {

	public static float _masterSpeed = 1;
	public static float _gameSpeed = 1;

	public static float gameDeltaTime {
		get { return Time.deltaTime*_gameSpeed; }
	}
}
