using UnityEngine;

/// <summary>
/// Slides the fridge out or back in through the animator's "isOut" bool.
/// </summary>
public class FridgeAnimation : MonoBehaviour
{
    [SerializeField] private Animator fridgeAnimator;

    public void SlideFridge()
    {
        fridgeAnimator.SetBool("isOut", !fridgeAnimator.GetBool("isOut"));
    }
}
