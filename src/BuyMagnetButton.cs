/*
 * Records magnet purchases on both fridges. The player's purchase comes from a direct call and is
 * then broadcast as onPlayerBuysMagnet, which CoinsController uses to charge the player. The
 * enemy's purchase arrives through onEnemyBuyMagnet along with a country name. The handler is
 * added in Start and removed in OnDestroy.
 */
using System.Collections.Generic;
using UnityEngine;

public class BuyMagnetButton : MonoBehaviour
{
    [SerializeField] private FridgeMagnetsManager boyFridge; // For the player's fridge
    [SerializeField] private FridgeMagnetsManager girlFridge; // For the enemy's fridge
    [SerializeField] public  MoveToWaypoint player;

    void Start()
    {
        EventsTurns.onEnemyBuyMagnet.Add(BuyMagnetEnemy);
    }

    private void OnDestroy()
    {
        EventsTurns.onEnemyBuyMagnet.Remove(BuyMagnetEnemy);
    }
    public void BuyMagnetPlayer()
    {
        // "Slovakia" is shown as a magnet and stored in acquiredMagents; every other country goes
        // through ShowMagnetBought instead.
        if (player.currentCountry == "Slovakia") {
            boyFridge.ShowMagnet(player.currentCountry);
            boyFridge.acquiredMagents.Add(player.currentCountry, true);
        } else {
            boyFridge.ShowMagnetBought(player.currentCountry);
        }
        // Publishing here lets CoinsController subtract magnetCost, so the payment happens after
        // the fridge has been updated.
        EventsTurns.onPlayerBuysMagnet.Publish();
    }

    public void BuyMagnetEnemy(string currentCountry)
    {
        if (currentCountry == "Slovakia") {
            girlFridge.ShowMagnet(currentCountry);
            girlFridge.acquiredMagents.Add(currentCountry, true);
        } else {
            girlFridge.ShowMagnetBought(currentCountry);
        }
    }
}
