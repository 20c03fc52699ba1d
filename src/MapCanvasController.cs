using UnityEngine;

/// <summary>
/// Minimap; playerTransform is the form it follows, set by GamePlayController.
/// </summary>
public class MapCanvasController : MonoBehaviour {
	public Transform playerTransform;
}
