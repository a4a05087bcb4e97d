using UnityEngine;
using UnityEngine.UI;

namespace Minigames.Packing.Scripts
{

    /// <summary>
    /// Changes the leave button's sprite for the result, disables checking after a win, and leaves
    /// for the main board on timeout.
    /// </summary>
    public class UIController : MonoBehaviour
    {
        /// <summary>
        /// Image of the leave button.
        /// </summary>
        [SerializeField] private Image buttonImage;
        /// <summary>
        /// Sprite for stop button in case of incorrect item placement.
        /// </summary>
        [SerializeField] private Sprite stopSign;
        /// <summary>
        /// Sprite for go button in case of correct item placement.
        /// </summary>
        [SerializeField] private Sprite letsGoSign;
        /// <summary>
		/// Button that checks the packing state.
		/// </summary>
        [SerializeField] private Button checkButton;


        // Start is called before the first frame update
        /// <summary>
        /// Sets event listeners
        /// </summary>
        void Start()
        {
            Events.changeUIToWinState.Add(changeUIToWinState);
            Events.changeUIToErrorState.Add(changeUIToErrorState);
            // Only a timeout calls ExitToMainGame from this class; any other exit must call it
            // from outside.
            Events.onTimerTimedOut.Add(ExitToMainGame);
        }

        void OnDestroy()
        {
            Events.changeUIToWinState.Remove(changeUIToWinState);
            Events.changeUIToErrorState.Remove(changeUIToErrorState);
            Events.onTimerTimedOut.Remove(ExitToMainGame);
        }

        /// <summary>
        /// Button check listener - used for publishing event for checking if items placed correctly.
        /// </summary>
        public void CheckPackingState()
        {
            Events.IsEndGameConditionFulfilled.Publish();
        }
        
        /// <summary>
        /// Destroys the items to pack and changes scene to the main board.
        /// </summary>
        public void ExitToMainGame()
        {
            // Items are found by tag, so the item prefab needs this tag or its items are not
            // destroyed here.
            foreach (var go in GameObject.FindGameObjectsWithTag("ObjectToPackIntoTheSuitcase"))
            {
                Destroy(go);
            }
            
            EventsResolutions.onEnteringMainBoard.Publish("MinigamePackingScene");
        }

        /// <summary>
		/// Changes UI in case of correct items placement.
		/// </summary>
        private void changeUIToWinState()
        {
            buttonImage.sprite = letsGoSign;
            // Disabling the check after a win stops a later check from publishing a failed
            // resolution over it.
            checkButton.interactable = false;
        }

        /// <summary>
        /// Changes UI in case of incorrect items placement.
        /// </summary>
        private void changeUIToErrorState()
        {
            // The check button stays interactable after an error, so the player can rearrange the
            // items and check again.
            buttonImage.sprite = stopSign;
        }


    }
}
