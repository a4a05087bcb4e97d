/*
 * Pages through tutorialPanels, copying the current panel's image, title and text into the UI.
 * Previous and Next only move the index; ChangeTutorialPanel hides the back button on the first
 * panel and the next button on the last, which keeps the index in range, and hides both when there
 * is one panel.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class TutorialController : MonoBehaviour
{
    [SerializeField] private Image tutorialImage;
    [SerializeField] private TMP_Text tutorialTitle;
    [SerializeField] private TMP_Text tutorialDesc;
    [SerializeField] private GameObject prevButton;
    [SerializeField] private GameObject nextButton;
    [SerializeField] private TutorialPanel[] tutorialPanels;

    private int currentTutorialPanelIndex;

    private void Start()
    {
        ChangeTutorialPanel();
    }

    public void Previous()
    {
        currentTutorialPanelIndex--;
        ChangeTutorialPanel();
    }

    public void Next()
    {
        currentTutorialPanelIndex++;
        ChangeTutorialPanel();
    }

    public void ChangeTutorialPanel()
    {
        tutorialImage.sprite = tutorialPanels[currentTutorialPanelIndex].image;
        tutorialTitle.text = tutorialPanels[currentTutorialPanelIndex].title;
        tutorialDesc.text = tutorialPanels[currentTutorialPanelIndex].desc;

        if (currentTutorialPanelIndex == 0)
        {
            prevButton.SetActive(false);
        } else {
            prevButton.SetActive(true);
        }

        if (currentTutorialPanelIndex == tutorialPanels.Length - 1)
        {
            nextButton.SetActive(false);
        } else {
            nextButton.SetActive(true);
        }

    }
}
