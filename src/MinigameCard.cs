using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// A card that launches a minigame scene, with texts for winning and losing.
/// </summary>
[CreateAssetMenu(fileName = "New Minigame Card", menuName = "Minigame Card")]
public class MinigameCard : BasicCard
{
    public string objective;
    /// <summary>
    /// Must match a scene name in the build so LoadScene can find it.
    /// </summary>
    public string sceneName;
    public string positiveResolution;
    public string negativeResolution;
}
