using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The magnets of one fridge. Its children are the magnets, named by country: a bought magnet
/// shows faded until it is brought home to Slovakia.
/// </summary>
public class FridgeMagnetsManager : MonoBehaviour
{
    /// <summary>
    /// The magnets on the fridge.
    /// </summary>
    public Dictionary<string, bool> acquiredMagents = new Dictionary<string, bool>();
    /// <summary>
    /// Bought abroad and not yet brought home.
    /// </summary>
    public List<string> boughtMagnets = new List<string>();
    [SerializeField] private Color boughtColor = new Color(1f, 1f, 1f, 0.5f);

    public void ShowMagnet(string country)
    {
        SetMagnet(country, Color.white);
    }

    public void ShowMagnetBought(string country)
    {
        boughtMagnets.Add(country);
        SetMagnet(country, boughtColor);
    }

    public void AddBoughtMagnets()
    {
        foreach (var country in boughtMagnets)
        {
            acquiredMagents[country] = true;
            ShowMagnet(country);
        }
        boughtMagnets.Clear();
    }

    private void SetMagnet(string country, Color color)
    {
        var magnet = transform.Find(country).gameObject;
        magnet.GetComponent<Image>().color = color;
        magnet.SetActive(true);
    }
}
