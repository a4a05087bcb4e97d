using UnityEngine;

namespace Minigames.Packing.Scripts
{
	/// <summary>
	/// Reports items unlocked while touching anything, tints orange when the contact is not the
	/// suitcase, and reports items locked when a contact ends.
	/// </summary>
	public class ObjectCollisionController : MonoBehaviour
	{
		/// <summary>
		/// Collider of the current suitcase.
		/// </summary>
		public BoxCollider2D suitcaseCollider;
		
		/// <summary>
		/// Renderer of this item.
		/// </summary>
		private SpriteRenderer _spriteRenderer;

		/// <summary>
		/// Indicator of collision detection on this item.
		/// </summary>
		public bool CollisionDetected { get; set; }

        // Start is called before the first frame update
        void Start()
        {
            _spriteRenderer = gameObject.GetComponent<SpriteRenderer>();
            // Each item counts itself at Start, so PlacementController must already be subscribed
            // for the total to include it.
            Events.IncreaseItemsCount?.Publish();
        }

		/// <summary>
		/// Set default item color and give confirmation about locked items.
		/// </summary>
		/// <param name="other">Collider of the item sitting on this item.</param>
		private void OnCollisionExit2D(Collision2D other)
		{
			_spriteRenderer.color = Color.white;
			// Any exit locks the shared flag until the next stay step of any contact unlocks it
			// again.
			Events.ItemsLocking.Publish(true);
		}

		/// <summary>
		/// Set CollisionDetected to true.
		/// </summary>
		/// <param name="other">Collider of the item sitting on this item.</param>
		public void OnCollisionEnter2D(Collision2D other)
		{
			CollisionDetected = true;
		}
		
		/// <summary>
		/// Change item color if it blocks another item that doesn't sit on a suitcase.
		/// Gives confirmation about unlocked items.
		/// </summary>
		/// <param name="other">Collider of the item sitting on this item.</param>
		private void OnCollisionStay2D(Collision2D other)
		{
			// Every item publishes here each physics step, so the last item to report decides the
			// shared flag.
			Events.ItemsLocking.Publish(false);

			if (other.collider != suitcaseCollider)
				_spriteRenderer.color = new Color(1f, 0.5f, 0f, 1f);
		}
	}
}
