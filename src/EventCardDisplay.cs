/*
 * Fills the postcard texts from EventController's current card and the player's current country. A
 * minigame card also gets its objective added after a blank line.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class EventCardDisplay : MonoBehaviour
{
    public BasicCard eventCard; 
    public Text nameText;
    public Text descriptionText;
    public Text locationText;
    
    public MoveToWaypoint player;

    /// <summary>
    /// Uses EventController.instance, which is set in Awake and therefore ready by this Start.
    /// </summary>
    void Start()
    {
        UpdatePostcard();
    }

    public void UpdatePostcard()
    {
        eventCard = EventController.instance.GetCurrentEvent();
        nameText.text = eventCard.name;
        descriptionText.text = eventCard.description;
        locationText.text = player.currentCountry;
        
        // Plain event cards stop here. A minigame card is bound to minigameCard so its objective
        // can be added.
        if (eventCard is not MinigameCard minigameCard)
        {
            return;
        }

        descriptionText.text = minigameCard.description + Environment.NewLine + Environment.NewLine + minigameCard.objective;

    }
}
