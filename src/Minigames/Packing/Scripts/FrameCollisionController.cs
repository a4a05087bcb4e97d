using UnityEngine;

namespace Minigames.Packing.Scripts
{
	/// <summary>
	/// Shows red and reports the frame locked while anything touches it, and shows green and
	/// reports it unlocked when a contact ends.
	/// </summary>
	public class FrameCollisionController : MonoBehaviour
	{
		/// <summary>
		/// Sprite with green (empty) frame.
		/// </summary>
		[SerializeField] private Sprite greenFrame;

		/// <summary>
		/// Sprite with red (occupied) frame.
		/// </summary>
		[SerializeField] private Sprite redFrame;

		/// <summary>
		/// Sprite renderer of this frame.
		/// </summary>
		private SpriteRenderer _frameSprite;

		/// <summary>
		/// Boolean value that indicates collision detection on this frame.
		/// </summary>
		public bool CollisionDetected { get; set; }

        // Start is called before the first frame update
        void Start()
        {
            _frameSprite = gameObject.GetComponent<SpriteRenderer>();
        }

		/// <summary>
		/// Change frame to red and give confirmation about locked frame.
		/// </summary>
		/// <param name="other">Object of colliding item.</param>
		private void OnCollisionStay2D(Collision2D other)
		{
			// Runs every physics step during contact, so the locked state is published again each
			// step.
			_frameSprite.sprite = redFrame;
			Events.FrameLocking?.Publish(true);
		}

		/// <summary>
		/// Set CollisionDetected to true.
		/// </summary>
		/// <param name="other">Object of colliding item.</param>
		public void OnCollisionEnter2D(Collision2D other)
		{
			// This class only ever sets the flag to true and never resets it.
			CollisionDetected = true;
		}
		
		/// <summary>
		/// Change frame to green and give confirmation about unlocked frame.
		/// </summary>
		/// <param name="other">Object of colliding item.</param>
		private void OnCollisionExit2D(Collision2D other)
		{
			// Any single exit resets to green and unlocked, even if another contact continues;
			// that contact's next stay step turns it red again.
			_frameSprite.sprite = greenFrame;
			Events.FrameLocking.Publish(false);
		}
	}
}
