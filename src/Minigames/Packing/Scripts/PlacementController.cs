using UnityEngine;

namespace Minigames.Packing.Scripts
{
	/// <summary>
	/// Counts contacts with the suitcase and unlocks it only when that count equals the number of
	/// spawned items.
	/// </summary>
	public class PlacementController : MonoBehaviour
	{
		/// <summary>
		/// Counter for items sitting inside suitcase.
		/// </summary>
		private int _currentItemsCount;
		
		/// <summary>
		/// Counter of all items that were spawned.
		/// </summary>
		private int _fullItemsCount;
		
		/// <summary>
		/// Sets event listener for increase current items spawning counter.
		/// Gives confirmation about locked suitcase.
		/// </summary>
		public void Start()
		{
			Events.IncreaseItemsCount?.Add(IncreaseFullItemsCount);
			// Start locked so that an empty or partly filled suitcase fails the check.
			Events.SuitcaseLocking.Publish(true);
		}

		public void OnDestroy()
		{
			Events.IncreaseItemsCount?.Remove(IncreaseFullItemsCount);
		}

		/// <summary>
		/// Increase current items spawning counter.
		/// </summary>
		private void IncreaseFullItemsCount()
		{
			_fullItemsCount++;
		}

		/// <summary>
		/// Increases the counter of items sitting inside the suitcase.
		/// Gives confirmation about unlocked suitcase if current items count is equal to full items count.
		/// </summary>
		/// <param name="other">Colliding object.</param>
		private void OnCollisionEnter2D(Collision2D other)
		{
			_currentItemsCount++;

			// Example: with three items spawned, the third entry gives 3 == 3 and unlocks; one
			// item leaving drops the count to 2 and locks again.
			if (_currentItemsCount == _fullItemsCount)
				Events.SuitcaseLocking.Publish(false);
		}

		/// <summary>
		/// Decreases the counter of items sitting inside the suitcase.
		/// Gives confirmation about locked suitcase.
		/// </summary>
		/// <param name="other">Colliding object.</param>
		private void OnCollisionExit2D(Collision2D other)
		{
			// Any exit relocks the suitcase, since the count is now below the total.
			_currentItemsCount--;
			Events.SuitcaseLocking.Publish(true);
		}
	}
}
