/*
 * Plays board sound effects on request: each public method calls Play on one AudioSource taken
 * from the serialized SFX group.
 */
using UnityEngine;

public class BoardSFXController : MonoBehaviour
{
    [System.Serializable]
    public class SFX
    {
        public AudioSource click;
        public AudioSource watchSpin;
        public AudioSource boyStep;
        public AudioSource girlStep;
        public AudioSource uiSlide;
        public AudioSource destroyItem;
        public AudioSource taxiCoupon;
        public AudioSource planeTicket;
        public AudioSource identitySwitch;
    }

    [SerializeField] SFX sfx;

    public void Click()
    {
        sfx.click.Play();   
    }

    public void WatchSpin()
    {
        sfx.watchSpin.Play();
    }

    /// <summary>
    /// Only the exact name "Player" gets the boy's step; any other name, including null or an empty
    /// string, plays the girl's step.
    /// </summary>
    public void Step(string charName)
    {
        if(charName == "Player"){
            sfx.boyStep.Play();
        } else{
            sfx.girlStep.Play(); 
        }
    }

    public void UISlide()
    {
        sfx.uiSlide.Play();
    }

    public void DestroyItem()
    {
        sfx.destroyItem.Play();
    }

    public void TaxiCoupon()
    {
        sfx.taxiCoupon.Play();
    }

    public void PlaneTicket()
    {
        sfx.planeTicket.Play();
    }

    public void IdentitySwitch()
    {
        sfx.identitySwitch.Play();
    }

}
