using UnityEngine;

namespace Minigames.Packing.Scripts
{
	public class RotationController : MonoBehaviour
	{
		/// <summary>
		/// Main camera.
		/// </summary>
		private Camera myCam;
		
		/// <summary>
		/// Screen position of the item.
		/// </summary>
		private Vector3 screenPos;

		/// <summary>
		/// Offset between angle of rotation of the item and mouse pointer.
		/// </summary>
		private float angleOffset;
		
		/// <summary>
		/// Collider of item.
		/// </summary>
		private Collider2D col;
		
		/// <summary>
		/// Cache assignment of main camera and collider of this item.
		/// </summary>
		void Start()
		{
			myCam = Camera.main;
			col = GetComponent<Collider2D>();
		}

		// Update is called once per frame
		/// <summary>
		/// Rotates this item around z-axis on the same angle as the item has been rotated by mouse.
		/// </summary>
		void Update()
		{
			var worldMousePos = myCam.ScreenToWorldPoint(Input.mousePosition);

			//get my position relative to the screen and calculate the offset angle
			if (Input.GetMouseButtonDown(0) && col == Physics2D.OverlapPoint(worldMousePos))
			{
				screenPos = myCam.WorldToScreenPoint(transform.position);

				var mousePos = Input.mousePosition - screenPos;

				// Store the gap between the item's facing and the pointer direction so the item
				// does not snap to the pointer; facing 90° with the pointer at 30° gives 60°.
				float mouseAngle = Mathf.Atan2(transform.right.y, transform.right.x) - Mathf.Atan2(mousePos.y, mousePos.x);
				angleOffset = mouseAngle * Mathf.Rad2Deg;
			}

			// Rotation only continues while the pointer stays over this collider.
			if (Input.GetMouseButton(0) && col == Physics2D.OverlapPoint(worldMousePos))
			{
				var mousePos = Input.mousePosition - screenPos;

				//rotate my game object to face the mouse
				float jumpAngle = Mathf.Atan2(mousePos.y, mousePos.x) * Mathf.Rad2Deg;
				// Adding the stored offset keeps the pointer-to-item angle fixed while dragging;
				// moving the pointer to 40° sets 100°.
				transform.eulerAngles = new Vector3(0f, 0f, jumpAngle + angleOffset);
			}
		}
	}

}
