/*
 * While the left mouse button is held, pans the object along world X, scaled by dragSpeed and kept
 * between outerLeft and outerRight.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class CameraDragMove : MonoBehaviour
{
	private Vector3 dragOrigin;
	public float dragSpeed = 2f;
	public bool cameraDragging = true;
	public float outerLeft = -10f;
	public float outerRight = 10f;

	void Update()
	{
		Vector2 mousePos = new Vector2(Input.mousePosition.x, Input.mousePosition.y);

		float outerBoundaryLeft = Screen.width * 0.2f; 
		float outerBoundaryRight = Screen.width - Screen.width * 0.2f; 

		if(mousePos.x < outerBoundaryLeft)
		{
			
			cameraDragging = true;
		}

		else if(mousePos.x > outerBoundaryRight)
		{
			cameraDragging = true;
			
		}


		if (cameraDragging)
		{
			if (Input.GetMouseButtonDown(0))
			{
				dragOrigin = Input.mousePosition;
				return;
			}

			if (!Input.GetMouseButton(0)) return;

			// The offset is measured from where the button went down, not from the last frame.
			// Holding the mouse still away from that point keeps moving the object every frame.
			Vector3 pos = Camera.main.ScreenToViewportPoint(Input.mousePosition - dragOrigin);

			Vector3 move = new Vector3 (pos.x * dragSpeed, 0, 0);

			// The limit is checked before moving, so one step can carry x past the bound. The next
			// step in that direction is then refused.
			if (move.x > 0) {

				if(transform.position.x < outerRight)
				{
					transform.Translate (move, Space.World);
				}
			} 
			else if(transform.position.x > outerLeft)
			{
				transform.Translate (move, Space.World);
			}

		}

	}
}
