/*
 * Runs board events. StartEvent draws either a minigame or a choice card, using
 * minigameProbability as a percentage. It shows the matching button and the postcard. Choice cards
 * use SelectOption to allow the choose button only when the cost can be paid, and
 * SetEventResolution to draw a result and change coins. Minigames load their scene additively, and
 * the result comes back through onMinigameResolution. Both card arrays come from the same
 * Resources folder.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class EventController : MonoBehaviour
{
    public static EventController instance;
    public GameObject eventPostcard;
    public Button chooseButton;
    public Button playButton;
    public BasicCard currentEvent;
    public EventOption selectedOption;
    [SerializeField] EventCardDisplay eventDisplay;
    [SerializeField] EventResolutionDisplay resolutionDisplay;
    [SerializeField] OptionsPanel optionsPanel;

    [SerializeField] private int minigameProbability = 50;

    public EventCard[] allEvents;
    [SerializeField] private MinigameCard[] allMinigames;
    [SerializeField] private ItemsManager itemsManager;

    private void Awake()
    {
        // The instance is set in Awake so that EventCardDisplay and other scripts can read it from
        // Start onward.
        instance = this;
        allEvents = Resources.LoadAll<EventCard>("EventCards/");
        allMinigames = Resources.LoadAll<MinigameCard>("EventCards/");
    }

    void Start()
    {
        eventPostcard.SetActive(false);
        chooseButton.enabled = false;
        EventsResolutions.onMinigameResolution.Add(SetMinigameResolution);
    }

    void OnDestroy()
    {
        EventsResolutions.onMinigameResolution.Remove(SetMinigameResolution);
    }

    public void StartEvent()
    {
        // flip the board 
        if (!GetComponent<FlipCard>().isFirstRectangleActive) { 
            GetComponent<FlipCard>().StartFlipAnimation();
        }
        
        chooseButton.gameObject.SetActive(false);
        playButton.gameObject.SetActive(false);

        // Random.Range(0, 100) gives 0–99, so a value of 50 means 0–49 picks a minigame, a 50%
        // chance. A value of 0 never picks one and 100 always does.
        if (Random.Range(0, 100) < minigameProbability) {
            currentEvent = currentEvent as MinigameCard;
            optionsPanel.gameObject.SetActive(false);
            // An empty minigame array makes the chosen index 0 out of range, so at least one
            // minigame card is needed.
            SetRandomMinigame();
            playButton.gameObject.SetActive(true);
        } else {
            currentEvent = currentEvent as EventCard;
            optionsPanel.gameObject.SetActive(true);
            SetRandomProbabilityEvent();
            chooseButton.gameObject.SetActive(true);
        }

        // The postcard is filled only after currentEvent has been set, because the display reads
        // it through GetCurrentEvent.
        ShowEventPostcard();
    }

    public void EndEvent()
    {
        // flip the board 
        if (!GetComponent<FlipCard>().isFirstRectangleActive) { 
            GetComponent<FlipCard>().StartFlipAnimation();
        }
        // The flip starts here but the flag changes only when it ends. So HideEventPostcard's own
        // check calls StartFlipAnimation again, which only hides the text once more.
        HideEventPostcard();
        optionsPanel.ResetOptions();
    }

    public void SetRandomMinigame()
    {
        int randomEventIndex = Random.Range(0, allMinigames.Length);
        currentEvent = allMinigames[randomEventIndex];
    }

    public void SetRandomProbabilityEvent()
    {
        int randomEventIndex = Random.Range(0, allEvents.Length);
        currentEvent = allEvents[randomEventIndex];
        // The options panel is refreshed after currentEvent has been set to the new card.
        optionsPanel.UpdateOptions();
    }

    public void ShowEventPostcard()
    {
        eventDisplay.UpdatePostcard();
        eventPostcard.SetActive(true);
    }

    public void HideEventPostcard()
    {
        eventPostcard.SetActive(false);
        if (!GetComponent<FlipCard>().isFirstRectangleActive) { 
            GetComponent<FlipCard>().StartFlipAnimation();
        }
    }

    public BasicCard GetCurrentEvent()
    {
        return currentEvent;
    }

    public void SelectOption(EventOption option)
    {
        selectedOption = option;
        // The choose button is enabled only when the option's cost is at most the current coins.
        if (CoinsController.instance.EnoughCoins(option.cost)) {
            EnableChooseButton();
        } else {
            DisableChooseButton();
        }
    }

    public void EnableChooseButton()
    {
        chooseButton.enabled = true;
    }

    public void DisableChooseButton()
    {
        chooseButton.enabled = false;
    }

    public void SetEventResolution() 
    {
        // Randomly select resolution between one of the given
        EventResolution randomResolution = selectedOption.resolutions[Random.Range(0, selectedOption.resolutions.Length)];

        // When we set resolution. It means, that we already picked the option, so no way back
        // Option selected, reward and resolution descrption are set to the option, set the other option to disabled
        if (currentEvent != null) {

            // This has to run while currentEvent holds an EventCard, because a MinigameCard makes
            // this cast throw.
            EventCard eventCard = (EventCard)currentEvent;

            eventCard.resolution = randomResolution;

            // If the option costs something, take it
            if(selectedOption.cost != 0 // if the cost is 0, we don't have enough money, or it is set to 0 (e.g. dummy option for free loss), we don't have to take coins
                        && CoinsController.instance.EnoughCoins(selectedOption.cost)) {
                CoinsController.instance.SubtractCoins(selectedOption.cost);
            }

            // Example with 30 coins, a cost of 10 and a reward of 25: 30 goes to 20 and then to
            // 45, showing -10 and +25. Because the cost comes off first, 10 coins against a cost
            // of 10 reaches 0 and publishes onPlayerLose before the reward is added.
            CoinsController.instance.AddCoins(randomResolution.reward);


            resolutionDisplay.UpdateResolution(eventCard.resolution.description);
            
            currentEvent = eventCard;
        }
    }
    
    public void loadMinigame() {

        MinigameCard minigameCard = (MinigameCard)currentEvent;

        // Additive loading keeps the board scene loaded under the minigame, and the leaving event
        // is published after the load request.
        SceneManager.LoadScene(minigameCard.sceneName, LoadSceneMode.Additive);
        EventsResolutions.onLeavingMainBoard.Publish();
    }

    private void SetMinigameResolution(bool isSuccessful)
    {
        MinigameCard minigameCard = (MinigameCard)currentEvent;
        string resolutionString;

        if (isSuccessful) {
            // successful --> player gets an item
            itemsManager.AddPlayerItem();
            // On success the player gets an item from itemsManager, and the card's positive text
            // is shown between the success header and the backpack hint.
            resolutionString = "You have succeeded!" + System.Environment.NewLine + System.Environment.NewLine
                                + minigameCard.positiveResolution + System.Environment.NewLine + System.Environment.NewLine
                                + "You received a new item. Check your backpack."; 
            resolutionDisplay.UpdateResolution(resolutionString);

        } else {
            // unsuccessful --> player gets no item
            resolutionString = "You failed..." + System.Environment.NewLine + System.Environment.NewLine
                                + minigameCard.negativeResolution + System.Environment.NewLine + System.Environment.NewLine;

            // On failure no item is given, and the card's negative text follows the failure
            // header.
            resolutionDisplay.UpdateResolution(resolutionString);
        }
    }
}
