/*
 * Flips a two-sided card over flipDuration seconds by turning both rects about Y between 0° and
 * 180°. It swaps the active rect at the halfway point. When the flip ends it toggles
 * isFirstRectangleActive and turns the back text by 180° in local space so it reads the right way
 * round.
 */
using UnityEngine;
using UnityEngine.UI;


public class FlipCard : MonoBehaviour
{
    public RectTransform rectTransform1;
    public RectTransform rectTransform2;
    public Text textOnSecondRect;
    public float flipDuration = 1f;
    
    public bool isFirstRectangleActive = true;
    private bool isFlipping = false;
    private bool switchInProgress = false;
    private float flipTimer = 0f;

    void Update()
    {
        if (isFlipping)
        {
            flipTimer += Time.deltaTime;

            // The panels swap at half the turn, where the card is edge-on.
            if (flipTimer >= flipDuration * 0.5f && !switchInProgress)
            {
                // switchInProgress makes sure the rects are swapped only once per flip.
                switchInProgress = true;
                SwitchRectangles();
            }

            // Example with a 1 s duration: at 0.5 s t is 0.5, so the card is at 90°. On the last
            // frame t can go above 1, and Quaternion.Lerp clamps it.
            float t = flipTimer / flipDuration;
            // The side flag changes only when the flip ends, so the start and end rotations stay
            // the same for the whole turn.
            Quaternion startRotation = isFirstRectangleActive ? Quaternion.identity : Quaternion.Euler(0f, 180f, 0f);
            Quaternion endRotation = isFirstRectangleActive ? Quaternion.Euler(0f, 180f, 0f) : Quaternion.identity;
            
            Quaternion rotation = Quaternion.Lerp(startRotation, endRotation, t);
            rectTransform1.rotation = rotation;
            rectTransform2.rotation = rotation;

            if (flipTimer >= flipDuration)
            {
                isFlipping = false;
                flipTimer = 0f;
                switchInProgress = false;
                isFirstRectangleActive = !isFirstRectangleActive;
                if (!isFirstRectangleActive) {
                    // The back text is shown again only on the back side. Returning to the front
                    // just resets its rotation, and the text stays hidden.
                    textOnSecondRect.GetComponent<RectTransform>().localRotation = Quaternion.Euler(0f, 180f, 0f);
                    textOnSecondRect.gameObject.SetActive(true);
                } else {
                    textOnSecondRect.GetComponent<RectTransform>().localRotation = Quaternion.identity;
                }
            }
        }
    }

    public void StartFlipAnimation()
    {
        // The text is hidden on every call, but a flip that is already running is not restarted.
        textOnSecondRect.gameObject.SetActive(false);
        if (!isFlipping)
        {
            isFlipping = true;
        }
    }


    private void SwitchRectangles()
    {
        if (isFirstRectangleActive)
        {
            rectTransform1.gameObject.SetActive(false);
            rectTransform2.gameObject.SetActive(true);
        }
        else
        {
            rectTransform2.gameObject.SetActive(false);
            rectTransform1.gameObject.SetActive(true);
        }
    }

}
