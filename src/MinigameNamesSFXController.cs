/*
 * Plays the correct or incorrect click sound for the names minigame.
 */
using UnityEngine;

public class MinigameNamesSFXController : MonoBehaviour
{
    [SerializeField]
    private AudioSource clickCorrect;
    [SerializeField]
    private AudioSource clickIncorrect;

    public void Correct()
    { 
        clickCorrect.Play();
    }

    public void Incorrect()
    { 
        clickIncorrect.Play();
    }
}
