/*
 * Cycles this Image through its sprites after a pointer release, slowing over three phases, then
 * passes a random 1–6 result to the player's MoveToWaypoint. OnPointerUp picks the number and sets
 * spin to 1, and Update then calls Spin each frame with the current phase's duration. Spin counts
 * full sprite cycles in spin and stops on the matching sprite in the last cycle, setting spin back
 * to 0 so another release can roll.
 */
using System;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Random = UnityEngine.Random;

[RequireComponent(typeof(Image))]
public class WatchSpin : MonoBehaviour,IPointerUpHandler, IPointerDownHandler
{
    /// <summary>
    /// Full sprite cycles per phase; their sum is the final value of spin.
    /// </summary>
    [SerializeField] public int fastSpins;
    [SerializeField] public int slowSpins;
    [SerializeField] public int slowestSpins;
    /// <summary>
    /// Seconds for one full cycle of sprites in that phase.
    /// </summary>
    [SerializeField] public float fastSpinDuration;
    [SerializeField] public float slowSpinDuration;
    [SerializeField] public float slowestSpinDuration;
    [SerializeField] private Sprite[] sprites;
    [SerializeField] public GameObject player;
    private Image image;
    private int index;
    private float timer;
    private int cycledImages;
    private int spin;

    private int generatedNumber;

    private MoveToWaypoint _moveToWaypointScript;
    [SerializeField] private BoardSFXController sfxController;
    // Start is called before the first frame update
    void Start()
    {
        image = GetComponent<Image>();
        _moveToWaypointScript = player.GetComponent<MoveToWaypoint>();
    }

    // Update is called once per frame
    void Update()
    {
        // A spin of 0 means idle; counting starts at 1.
        if (spin == 0)
        {
            return;
        }
        
       
        // With fastSpins 2 and slowSpins 1, spins 1–2 run fast and spin 3 runs slow.
        if (spin <= fastSpins)
        {
            Spin(fastSpinDuration);
        }
        else if (spin <= slowSpins + fastSpins)
        {
            Spin(slowSpinDuration);
        }
        else if (spin <= slowestSpins + slowSpins + fastSpins)
        {
            Spin(slowestSpinDuration);
        }
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        // Releases during a running roll are ignored.
        if (spin == 0)
        {
            // Random.Range with ints excludes the upper bound, so the result is 1 to 6.
            generatedNumber = Random.Range(1, 7);
            spin = 1;
        }
    }

    private void Spin(float spinDuration)
    {
        timer += Time.deltaTime;
        
        // Each sprite shows for spinDuration / sprites.Length seconds, for example 0.6 s over 6
        // sprites is 0.1 s each.
        if (timer >= spinDuration / sprites.Length)
        {
            timer = 0;
            image.sprite = sprites[index];
            
            sfxController.WatchSpin();
            index = (index + 1) % sprites.Length;
            cycledImages++;

            // With 6 sprites and a number of 3, sprites[2] is shown, index becomes 3 and the roll
            // stops.
            if (IsSpinEnd())
            {
                 cycledImages = 0;
                 spin = 0;
                 _moveToWaypointScript.UnlockCountriesToMove(generatedNumber);
            }

            // A full pass through the sprites moves on to the next spin.
            if (cycledImages == sprites.Length)
            {
                cycledImages = 0;
                spin++;
            }
        }
    }

    /// <summary>
    /// Stops only in the last counted spin once the sprite numbered generatedNumber is shown, when
    /// index has wrapped to generatedNumber % sprites.Length.
    /// </summary>
    private bool IsSpinEnd() => spin == fastSpins + slowSpins + slowestSpins && index == generatedNumber % sprites.Length;
}
