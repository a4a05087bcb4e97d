using UnityEngine;
using UnityEngine.UI;
using TMPro;

namespace Minigames.Packing.Scripts
{
    /// <summary>
    /// Class for the game timer.
    /// </summary>
    public class TimerScriptPacking : MonoBehaviour
    {
        /// <summary>
        /// Variable that determines how much time is left.
        /// </summary>
        [SerializeField] private float timeLeft;

        /// <summary>
        /// Variable that determines if the timer is turned on or off.
        /// </summary>
        private bool _timerOn;

        /// <summary>
        /// Variable that links the TMP with time in scene.
        /// </summary>
        [SerializeField] private TextMeshProUGUI timerTxt;

        /// <summary>
        /// Every frame checks if the timer is not at 0 or not.
        /// Updates the timer.
        /// </summary>
		void Update()
        {
            // Nothing counts down until SetTimerOn(true) is called.
            if (_timerOn)
            {
                if (timeLeft > 0)
                {
                    timeLeft -= Time.deltaTime;
                    updateTimer(timeLeft);
                }
                else
                {
                    // Clamp to zero and switch off so the timeout events are published only once.
                    timeLeft = 0;
                    _timerOn = false;
                    // Error UI and sound come first, then the timeout runs the end check and the
                    // exit to the main board.
                    Events.changeUIToErrorState?.Publish();
                    Events.onTimerTimedOut?.Publish();
                }
            }
        }

        /// <summary>
        /// Updates the timer's visual and its time.
        /// </summary>
		void updateTimer(float currentTime)
        {
            // Adding one second rounds the display up: 59.3 s left shows 01:00, and 0.4 s shows
            // 00:01.
            currentTime += 1;
            float minutes = Mathf.FloorToInt(currentTime / 60);
            float seconds = Mathf.FloorToInt(currentTime % 60);

            timerTxt.text = "Timer: " + string.Format("{0:00}:{1:00}", minutes, seconds);
        }

        /// <summary>
        /// Turns the timer on or off from other scripts.
        /// </summary>
		/// <param name="value">Whether the timer is on.</param>
        public void SetTimerOn(bool value)
        {
            _timerOn = value;
        }

    }
}
