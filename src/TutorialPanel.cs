using UnityEngine;

/// <summary>
/// One page of the main menu's tutorial.
/// </summary>
[System.Serializable]
public class TutorialPanel
{
    public Sprite image;
    public string title;
    public string desc;
}
