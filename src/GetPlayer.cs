using UnityEngine;

/// <summary>
/// Empty component that marks the player's forms, so enemies can find the active one.
/// </summary>
public class GetPlayer : MonoBehaviour {
}
