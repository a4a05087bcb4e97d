/*
 * Puts a resolution text into the result label on the postcard.
 */
using UnityEngine;
using UnityEngine.UI;

public class EventResolutionDisplay : MonoBehaviour
{
    public Text resolutionText;

    public void UpdateResolution(string resol)
    {
        resolutionText.text = resol;
    }
}
