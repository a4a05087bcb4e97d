using System.Collections.Generic;
using UnityEngine;

namespace Minigames.Packing.Scripts
{
	/// <summary>
	/// Collects three lock flags from events and, on a check or a timeout, publishes a win only
	/// when none of them is locked.
	/// </summary>
	public class GameEndStateController : MonoBehaviour
	{
		/// <summary>
		/// Boolean value of the frame (locked or not).
		/// </summary>
		private bool _isFrameLocked;
		
		/// <summary>
		/// Boolean value of the items (locked or not).
		/// </summary>
		private bool _areItemsLocked;
		
		/// <summary>
		/// Boolean value of the suitcase (locked or not).
		/// </summary>
		private bool _isSuitcaseLocked;
		
		/// <summary>
		/// Checks if win condition and send out the information about.
		/// </summary>
		public void IsEndGameConditionFulfilled()
		{
			// All flags start false, so the check passes unless some lock event has set one of
			// them.
			if (!_isFrameLocked && !_areItemsLocked && !_isSuitcaseLocked)
			{
				Events.changeUIToWinState?.Publish();
				EventsResolutions.onMinigameResolution.Publish(true);
			}
			else
			{
				Events.changeUIToErrorState?.Publish();
				EventsResolutions.onMinigameResolution.Publish(false);
			}
		}

		/// <summary>
		/// Sets event listeners and resolution base state at the start for minigame and game, in
		/// Awake so that the other scripts' Start publishes reach them.
		/// </summary>
		private void Awake()
		{
			// Start the resolution as failure, so leaving without a passing check reports a loss.
			EventsResolutions.onMinigameResolution.Publish(false);
			Events.FrameLocking?.Add(SetLockingFrame);
			Events.ItemsLocking?.Add(SetLockingItems);
			Events.SuitcaseLocking?.Add(SetLockingSuitcase);
			Events.IsEndGameConditionFulfilled?.Add(IsEndGameConditionFulfilled);
			// A timeout runs the same check, so a valid packing at time-out still publishes a true
			// resolution.
			Events.onTimerTimedOut?.Add(IsEndGameConditionFulfilled);
		}

		private void OnDestroy()
		{
			Events.FrameLocking?.Remove(SetLockingFrame);
			Events.ItemsLocking?.Remove(SetLockingItems);
			Events.SuitcaseLocking?.Remove(SetLockingSuitcase);
			Events.IsEndGameConditionFulfilled?.Remove(IsEndGameConditionFulfilled);
			Events.onTimerTimedOut?.Remove(IsEndGameConditionFulfilled);
		}

		/// <summary>
		/// Catches the information about suitcase lock state.
		/// </summary>
		/// <param name="isLocked">Boolean value of the suitcase.</param>
		private void SetLockingSuitcase(bool isLocked)
		{
			_isSuitcaseLocked = isLocked;
		}

		/// <summary>
		/// Catches the information about items lock state.
		/// </summary>
		/// <param name="isLocked">Boolean value of the items.</param>
		private void SetLockingItems(bool isLocked)
		{
			_areItemsLocked = isLocked;
		}

		/// <summary>
		/// Catches the information about frame lock state.
		/// </summary>
		/// <param name="isLocked">Boolean value of the frame.</param>
		private void SetLockingFrame(bool isLocked)
		{
			_isFrameLocked = isLocked;
		}
	}
}
