using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Mirrors watchHidden into the animator's "isHidden" bool, which drives the slide in or out.
/// </summary>
public class WatchAnimation : MonoBehaviour
{
    [SerializeField] public Animator watchAnimator;
    [SerializeField] public bool watchHidden;
    [SerializeField] private BoardSFXController sfxController;

    // Start is called before the first frame update
    void Start()
    {
        // Registered in Start and removed in OnDestroy, so a destroyed panel is never called by
        // onWatchRoll.
        EventsTurns.onWatchRoll.Add(SetHiddenState);
    }

    void OnDestroy()
    {
        EventsTurns.onWatchRoll.Remove(SetHiddenState);
    }

    // Update is called once per frame
    void Update()
    {
        watchAnimator.SetBool("isHidden",watchHidden);
    }

    public void SetHiddenState(bool state)
    {
        watchHidden = state;
        // The slide sound plays on every call, even when state is unchanged.
        sfxController.UISlide();
    }
}
