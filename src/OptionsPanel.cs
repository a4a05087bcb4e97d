using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows the current event card's options on the option buttons, one button each. Button i is
/// wired to ChooseOption(i).
/// </summary>
public class OptionsPanel : MonoBehaviour
{
    [SerializeField] private Button[] optionButtons;
    [SerializeField] private Text[] optionTexts;

    private EventOption[] _options = new EventOption[0];

    public void UpdateOptions()
    {
        _options = ((EventCard)EventController.instance.GetCurrentEvent()).options;
        for (int i = 0; i < optionButtons.Length; i++)
        {
            optionButtons[i].gameObject.SetActive(i < _options.Length);
            optionTexts[i].text = i < _options.Length ? _options[i].description + " (" + _options[i].cost + " coins)" : "";
        }
    }

    public void ChooseOption(int index)
    {
        EventController.instance.SelectOption(_options[index]);
    }

    /// <summary>
    /// Clears the options and the choice, so the next card starts with Choose disabled.
    /// </summary>
    public void ResetOptions()
    {
        _options = new EventOption[0];
        foreach (var text in optionTexts)
        {
            text.text = "";
        }
        EventController.instance.selectedOption = null;
        EventController.instance.DisableChooseButton();
    }
}
