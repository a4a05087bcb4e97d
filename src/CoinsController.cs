/*
 * Keeps the player's coin total and shows it on screen. It adds a "+n" or "-n" label that hides
 * itself 5 seconds later. A total that drops to zero or below publishes onPlayerLose. Buying a
 * magnet costs GlobalGameValues magnetCost through the onPlayerBuysMagnet event.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class CoinsController : MonoBehaviour
{
    public static CoinsController instance;
    public int coins =50;
    public Text coinsText;
    public Text coinsChangeTextPositive;
    public Text coinsChangeTextNegative;

    private void Awake()
    {
        // The instance is set in Awake so that other scripts can reach it from their Start or
        // later calls.
        instance = this;
    }

    void Start()
    {
        coinsText.text = coins.ToString();
        coinsChangeTextPositive.text = "";
        coinsChangeTextNegative.text = "";
        coinsChangeTextPositive.enabled = false;
        coinsChangeTextNegative.enabled = false;
        EventsTurns.onPlayerBuysMagnet.Add(BuyMagnetForMoney);
    }

    private void OnDestroy()
    {
        EventsTurns.onPlayerBuysMagnet.Remove(BuyMagnetForMoney);
    }

    public void AddCoins(int amount)
    {
        coins += amount;
        coinsText.text = coins.ToString();

        ShowCoinsChangePositive(amount);
    }


    public void SubtractCoins(int amount)
    {
        coins -= amount;
        coinsText.text = coins.ToString();
        ShowCoinsChangeNegative(amount);

        // A total of exactly zero also loses: 30 coins minus 30 gives 0, and onPlayerLose is
        // published.
        if(coins <= 0) {
            EventsTurns.onPlayerLose.Publish();
        }
    }
    
    public bool EnoughCoins(int amount)
    {
        // An equal amount counts as enough: with 20 coins and a cost of 20 this returns true.
        if(amount > coins){
            return false;
        } else {
            return true;
        }
    }

    private void ShowCoinsChangePositive(int amount){
        // A zero or negative amount still updates the total but shows no label.
        if(amount > 0){
            coinsChangeTextPositive.text = "+" + amount.ToString();
            coinsChangeTextPositive.enabled = true;
            // A new label's hide replaces the pending one, so the label shows for a full 5 s.
            CancelInvoke("HideCoinsChangePositive");
            Invoke("HideCoinsChangePositive", 5f);
        }
    }

    private void HideCoinsChangePositive()
    {
        coinsChangeTextPositive.enabled = false;
    }

    private void ShowCoinsChangeNegative(int amount)
    {
        if (amount > 0){
            coinsChangeTextNegative.text = "-" + amount.ToString();
            coinsChangeTextNegative.enabled = true;
            // The same restart of the 5 s hide as the positive label.
            CancelInvoke("HideCoinsChangeNegative");
            Invoke("HideCoinsChangeNegative", 5f);
        }   
    }

    private void HideCoinsChangeNegative()
    {
        coinsChangeTextNegative.enabled = false;
    }

    private void BuyMagnetForMoney() {
        SubtractCoins(GlobalGameValues.Instance.magnetCost);
    }

}
