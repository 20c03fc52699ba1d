using UnityEngine;

/// <summary>
/// Holds the level being played, 0 to 9; static so it survives the scene loads between level
/// selection and the level.
/// </summary>
public class PlayerPositionManager : MonoBehaviour {
	public static int currentLevel;
}
