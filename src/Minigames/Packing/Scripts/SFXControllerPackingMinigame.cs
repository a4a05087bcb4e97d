using UnityEngine;

namespace Minigames.Packing.Scripts
{

    /// <summary>
    /// Plays the matching sound whenever the win or error UI state is published, which includes the
    /// error published on timeout.
    /// </summary>
    public class SFXControllerPackingMinigame : MonoBehaviour
    {
        /// <summary>
        /// Sound in case of correct item placement.
        /// </summary>
        [SerializeField] private AudioSource correct;
        /// <summary>
        /// Sound in case of incorrect item placement.
        /// </summary>
        [SerializeField] private AudioSource incorrect;
        /// <summary>
        /// Sets event listeners
        /// </summary>
        void Start()
        {
            Events.changeUIToWinState.Add(PlayCorrect);
            Events.changeUIToErrorState.Add(PlayIncorrect);
        }

        void OnDestroy()
        {
            // Unsubscribe from the static events so they do not call this object after it is
            // destroyed.
            Events.changeUIToWinState.Remove(PlayCorrect);
            Events.changeUIToErrorState.Remove(PlayIncorrect);
        }

        /// <summary>
        /// Play sound
        /// </summary>
        private void PlayCorrect()
        {
            this.correct.Play();
        }
        /// <summary>
        /// Play sound
        /// </summary>
        private void PlayIncorrect()
        {
            this.incorrect.Play();
        }
    }
}
