/*
 * Restores the saved volume into the slider in Awake, defaulting to 1, copies the slider to the
 * global listener volume every frame, and stores it only when SaveVolume is called.
 */
using UnityEngine;
using UnityEngine.UI;

public class VolumeController : MonoBehaviour
{
    [SerializeField]
    private Slider volumeSlider;

    private void Awake()
    {
        var volumeValue = 1.0f;
        if (PlayerPrefs.HasKey("VolumeValue"))
        {
            volumeValue = PlayerPrefs.GetFloat("VolumeValue");
        }
        volumeSlider.value = volumeValue;
    }

    void Update()
    {
        AudioListener.volume = volumeSlider.value;
    }

    public void SaveVolume()
    {
        PlayerPrefs.SetFloat("VolumeValue", volumeSlider.value);
    }
}
