/*
 * Shows the win or lose board when the turn events announce victory or defeat. It also hides the
 * end-turn and inventory buttons so that no more turns can be played. Handlers are added in Start
 * and removed in OnDestroy.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class EndGameController : MonoBehaviour
{
    [SerializeField] GameObject winBoard;
    [SerializeField] GameObject loseBoard;
    [SerializeField] GameObject endTurnButton;
    [SerializeField] GameObject inventoryButton;

    void Start()
    {
        EventsTurns.onPlayerLose.Add(UIDeclareDefeat);
        EventsTurns.onPlayerVictory.Add(UIDeclareVictory);
    }

    private void OnDestroy()
    {
        EventsTurns.onPlayerLose.Remove(UIDeclareDefeat);
        EventsTurns.onPlayerVictory.Remove(UIDeclareVictory);
    }

    private void UIDeclareVictory()
    {
        winBoard.SetActive(true);
        LockButtons();
    }

    private void UIDeclareDefeat()
    {
        loseBoard.SetActive(true);
        LockButtons();
    }

    private void LockButtons()
    {
        endTurnButton.SetActive(false);
        inventoryButton.SetActive(false);
    }

}
