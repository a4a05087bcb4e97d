/*
 * Plays the enemy's turn as a coroutine. It rolls 1 to 6 and unlocks the countries it can reach,
 * then waits 2 real seconds and moves to a tile. After that it buys a magnet, takes a random event
 * reward, or wins or loses a minigame. Its results are sent out as turn events for the fridge and
 * the report panel. _enemyMoney starts at 0 and changes only through event rewards and magnet
 * buys.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class EnemyMoveController : MonoBehaviour
{
    [SerializeField] private FridgeMagnetsManager enemyFridge;
    
    private MoveToWaypoint _moveScript;
    private int _enemyMoney;
    
    private EventResolution[] _allEventsResolutions;
    
    void Start()
    {
        _moveScript = gameObject.GetComponent<MoveToWaypoint>();
        _allEventsResolutions = Resources.LoadAll<EventResolution>("EventCards/");
    }

    public void SimulateTurn()
    {
        StartCoroutine(EnemyTurnSequence());
    }

    private IEnumerator EnemyTurnSequence()
    {
        // Roll dice
        int rolledNumber = Random.Range(1, 7);
        // Random.Range with int arguments excludes the maximum, so the roll is 1 to 6.
        _moveScript.UnlockCountriesToMove(rolledNumber);

        // Move
        MoveToCountryTileHandler leftCountry = _moveScript.countryClickHandlerLeft;
        MoveToCountryTileHandler rightCountry = _moveScript.countryClickHandlerRight;
        string chosenCountryName = "";
        yield return new WaitForSecondsRealtime(2);
        // The left tile is picked when its country is missing from either acquiredMagents or
        // boughtMagnets. Otherwise the right tile is tested the same way, and a coin flip is used
        // if both pass.
        if (!enemyFridge.acquiredMagents.ContainsKey(leftCountry.gameObject.name) 
                || !enemyFridge.boughtMagnets.Contains(leftCountry.gameObject.name)) {
            leftCountry.MoveToCountryTile();
            chosenCountryName = leftCountry.name;
        } else if (!enemyFridge.acquiredMagents.ContainsKey(rightCountry.gameObject.name)
                    || !enemyFridge.boughtMagnets.Contains(rightCountry.gameObject.name)) {
            rightCountry.MoveToCountryTile();
            chosenCountryName = rightCountry.name;
        } else {
            MoveToCountryTileHandler randomMove = Random.Range(0, 100) >= 50 ? leftCountry : rightCountry;
            randomMove.MoveToCountryTile();
            chosenCountryName = randomMove.name;
        }
        
        if (chosenCountryName == "Slovakia") {
            enemyFridge.AddBoughtMagnets();
        }
        
        // Decide whether to get item or resolve event:
        if (!enemyFridge.acquiredMagents.ContainsKey(chosenCountryName) && _enemyMoney >= GlobalGameValues.Instance.magnetCost) {
            // Buy magnet
            _enemyMoney -= GlobalGameValues.Instance.magnetCost;
            
            // A country is bought only when it is not yet acquired and the money covers
            // magnetCost. Otherwise a flip (50–99 out of 0–99) picks an event, and a second flip
            // picks a won or lost minigame, so each minigame outcome has a 25% chance. A loss
            // publishes an empty item name, which the report shows as a lost minigame.
            EventsTurns.onEnemyBuyMagnet.Publish(chosenCountryName);
            
        } else if ((Random.Range(0, 100) >= 50 ? "Event" : "Minigame") == "Event") {
            // The reward comes from a random EventResolution loaded from the event cards folder,
            // so that folder needs at least one.
            int randomEventResolution = Random.Range(0, _allEventsResolutions.Length);
            EventResolution rewardedEvent = _allEventsResolutions[randomEventResolution];
            
            _enemyMoney += rewardedEvent.reward;
            
            EventsTurns.onEnemyResolvedEvent.Publish(rewardedEvent.reward);
            
            
        } else if (Random.Range(0,100) >= 50) {
            // Solves MiniGame
            yield return new WaitForSecondsRealtime(1);
            // Polls once per second until the move has finished traveling, and only then reports
            // the win.
            while (_moveScript.traveling) {
                yield return new WaitForSecondsRealtime(1);
            }
            
            EventsTurns.onEnemyWonMiniGame.Publish();
        } else {
            // Loses MiniGame
            EventsTurns.onEnemyAquireItem.Publish("");
        }

        // The player loses when the enemy ends on Slovakia holding exactly magnetNumber acquired
        // magnets.
        if (chosenCountryName == "Slovakia" && enemyFridge.acquiredMagents.Count == GlobalGameValues.Instance.magnetNumber) {
            EventsTurns.onPlayerLose.Publish();
        }
    }
    
}
