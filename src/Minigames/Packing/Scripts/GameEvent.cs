/*
 * Wraps delegate events in small publish/subscribe objects, with and without a parameter, and
 * holds shared static instances that the packing scripts subscribe to in Awake or Start and
 * unsubscribe from in OnDestroy.
 */
using System;

namespace Minigames.Packing.Scripts
{
	public class GameEvent
	{
		/// <summary>
		/// Starts with an empty handler, so it is not null before any Add; the generic event starts
		/// null until its first Add.
		/// </summary>
		private event Action action = () => { };

		public void Publish()
		{
			action?.Invoke();
		}

		public void Add(Action subscriber)
		{
			action += subscriber;
		}

		public void Remove(Action subscriber)
		{
			action -= subscriber;
		}
	}

	public class GameEvent<T>
	{
		private event Action<T> action;

		public void Publish(T param)
		{
			action?.Invoke(param);
		}

		public void Add(Action<T> subscriber)
		{
			action += subscriber;
		}

		public void Remove(Action<T> subscriber)
		{
			action -= subscriber;
		}
	}

	/// <summary>
	/// Static and never replaced, so handlers stay registered across scenes until removed.
	/// </summary>
	public static class Events
	{
		public static readonly GameEvent IsEndGameConditionFulfilled = new GameEvent();
		public static readonly GameEvent changeUIToWinState = new GameEvent();
		public static readonly GameEvent changeUIToErrorState = new GameEvent();
		public static readonly GameEvent<bool> SuitcaseLocking = new GameEvent<bool>();
		public static readonly GameEvent<bool> ItemsLocking = new GameEvent<bool>();
		public static readonly GameEvent<bool> FrameLocking = new GameEvent<bool>();
		public static readonly GameEvent IncreaseItemsCount = new GameEvent();
		public static readonly GameEvent onTimerTimedOut = new GameEvent();
	}
}
