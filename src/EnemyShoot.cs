using UnityEngine;

/// <summary>
/// An enemy; getPlayer is its target, cleared and given back by GamePlayController.setTarget.
/// </summary>
public class EnemyShoot : MonoBehaviour {
	public Transform getPlayer;
}
