/*
 * Board turn UI singleton: shows the arrival screen when the player's piece stops, and toggles the
 * end-turn button together with the inventory button event. On arriving in Slovakia it first moves
 * bought magnets to the fridge and, once the acquired count equals the global magnet number,
 * publishes victory instead of showing the screen. End-turn elements hide on victory or loss
 * through handlers added in Start and removed in OnDestroy.
 */
using UnityEngine;
using UnityEngine.UI;


public class TurnController : MonoBehaviour
{
    public static TurnController Instance;

    public MoveToWaypoint player;
    public GameObject arrivalScreen;
    public Text currentCountry;
    public Button endTurnButton;
    public Button magnetButton;
    [SerializeField]
    private FridgeMagnetsManager boyFridge;

    void Awake(){
        Instance = this;
    }

    void Start(){
        arrivalScreen.SetActive(false);

        endTurnButton.gameObject.SetActive(false);
        EventsTurns.onPlayerVictory.Add(HideEndTurnUIElements);
        EventsTurns.onPlayerLose.Add(HideEndTurnUIElements);
    }

    void OnDestroy(){
        EventsTurns.onPlayerVictory.Remove(HideEndTurnUIElements);
        EventsTurns.onPlayerLose.Remove(HideEndTurnUIElements);
    }

    public void OnEventChosen()
    {
        HideArrivalScreen();
        EventController.instance.StartEvent();
    }

    public void ShowArrivalScreen()
    {
        if (player.currentCountry == "Slovakia")
        {
            boyFridge.AddBoughtMagnets();
            boyFridge.transform.Find("Button").GetComponent<FridgeAnimation>().SlideFridge();
            
            if(boyFridge.acquiredMagents.Count == GlobalGameValues.Instance.magnetNumber){
                EventsTurns.onPlayerVictory.Publish();
                return;
            }
        }
        currentCountry.text = player.currentCountry;
        arrivalScreen.SetActive(true);
        // The buy button shows only when this country's magnet is neither acquired nor already
        // bought and the coins cover the magnet cost.
        if (boyFridge.acquiredMagents.ContainsKey(player.currentCountry) 
            || boyFridge.boughtMagnets.Contains(player.currentCountry)
            || CoinsController.instance.EnoughCoins(GlobalGameValues.Instance.magnetCost) == false)
        {
            
            arrivalScreen.transform.Find("Buy magnet button").gameObject.SetActive(false);
        }
        else
        {
            arrivalScreen.transform.Find("Buy magnet button").gameObject.SetActive(true);
        }
    }

    public void HideArrivalScreen()
    {
        arrivalScreen.SetActive(false);
    }
    public void EnableMagnetButton()
    {     
       // Enables the Button component only; the GameObject's active state is untouched.
       magnetButton.enabled = true;
    }

    public void ShowEndTurnUIElements()
    {
        endTurnButton.gameObject.SetActive(true);
         EventsTurns.onSettingInventoryButton.Publish(true);
    }

    public void HideEndTurnUIElements()
    {
        endTurnButton.gameObject.SetActive(false);
        EventsTurns.onSettingInventoryButton.Publish(false);
    }
}
