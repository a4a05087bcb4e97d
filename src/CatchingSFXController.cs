/*
 * Plays catching-minigame sounds for good and bad catches, a win and a loss, with each method
 * starting one serialized AudioSource.
 */
using UnityEngine;

public class CatchingSFXController : MonoBehaviour
{
    
    [System.Serializable]
    public class SFX
    {
        public AudioSource collectGood;
        public AudioSource collectBad;
        public AudioSource win;
        public AudioSource loose;

    }

    [SerializeField] SFX sfx;

    public void CollectGood()
    {
        sfx.collectGood.Play();   
    }

    public void CollectBad()
    {
        sfx.collectBad.Play();
    }

    public void Win()
    {
        sfx.win.Play();
    }

    public void Lose()
    {
        sfx.loose.Play();
    }
    
}
