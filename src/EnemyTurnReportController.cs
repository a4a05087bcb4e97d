/*
 * Shows a panel that reports the enemy's turn. Each enemy turn event fills in and turns on its own
 * section and the panel itself. Sections add up within a turn because the handlers only ever
 * enable things. DisableAllReportPanels clears everything and publishes onWatchRoll(false).
 */
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.U2D;
using UnityEngine.UI;

public class EnemyTurnReportController : MonoBehaviour
{
    [SerializeField] private TextMeshProUGUI reportTextMagnet;
    [SerializeField] private TextMeshProUGUI reportTextMoney;
    [SerializeField] private TextMeshProUGUI reportTextItem;
    [SerializeField] private Image imageMagnet;
    [SerializeField] private Image imageItem;
    [SerializeField] private SpriteAtlas atlasItems;
    [SerializeField] private SpriteAtlas atlasMagnets;
   
    void Start()
    {
        EventsTurns.onEnemyBuyMagnet.Add(SetMagnetReport);
        EventsTurns.onEnemyAquireItem.Add(SetItemReport);
        EventsTurns.onEnemyResolvedEvent.Add(SetEventResolutionReport);
        
        // Calling this from Start hides the panel at launch, and it also publishes
        // onWatchRoll(false) once.
        DisableAllReportPanels();
    }
    private void OnDestroy()
    {
        EventsTurns.onEnemyBuyMagnet.Remove(SetMagnetReport);
        EventsTurns.onEnemyAquireItem.Remove(SetItemReport);
        EventsTurns.onEnemyResolvedEvent.Remove(SetEventResolutionReport);
    }

    public void DisableAllReportPanels()
    {
        reportTextMagnet.gameObject.SetActive(false);
        reportTextMoney.gameObject.SetActive(false);
        reportTextItem.gameObject.SetActive(false);
        imageMagnet.gameObject.SetActive(false);
        imageItem.gameObject.SetActive(false);
        imageMagnet.transform.parent.gameObject.SetActive(false);
        imageItem.transform.parent.gameObject.SetActive(false);
        reportTextMoney.gameObject.SetActive(false);

        gameObject.SetActive(false);

        // The watch-roll flag is published on every close, including the first one from Start.
        EventsTurns.onWatchRoll.Publish(false);    
    }

    private void SetMagnetReport(string countryName)
    {
        // The sprite is looked up by the country name, so names in the magnet atlas have to match
        // the country names.
        imageMagnet.sprite = atlasMagnets.GetSprite(countryName);
        reportTextMagnet.text = "Enemy acquired " + countryName + " magnet";
        imageMagnet.gameObject.SetActive(true);
        reportTextMagnet.gameObject.SetActive(true);
        imageMagnet.transform.parent.gameObject.SetActive(true);
        
        gameObject.SetActive(true);
    }
    
    private void SetItemReport(string itemName)
    {
        // An empty name means a lost minigame. The item image stays hidden, but its parent is
        // still shown together with the text.
        if (itemName != "") {
            imageItem.sprite = atlasItems.GetSprite(itemName);
            imageItem.gameObject.SetActive(true);
            reportTextItem.text = "Enemy acquired " + itemName + " item";
        } else {
            reportTextItem.text = "Enemy lost mini-game :(";
        }
        
        reportTextItem.gameObject.SetActive(true);
        imageItem.transform.parent.gameObject.SetActive(true);
        gameObject.SetActive(true);
    }

    private void SetEventResolutionReport(int resolution)
    {
        reportTextMoney.text = "Enemy resolved event with " + resolution.ToString() + " coins as a result";
        reportTextMoney.gameObject.SetActive(true);
        
        gameObject.SetActive(true);
    }
    
}
