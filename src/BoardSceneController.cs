using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Hides the board while a scene runs over it, and unloads that scene and shows the board again
/// when it is left.
/// </summary>
public class BoardSceneController : MonoBehaviour
{
    [SerializeField] private GameObject board;

    void Start()
    {
        EventsResolutions.onLeavingMainBoard.Add(HideBoard);
        EventsResolutions.onEnteringMainBoard.Add(ShowBoard);
    }

    private void OnDestroy()
    {
        EventsResolutions.onLeavingMainBoard.Remove(HideBoard);
        EventsResolutions.onEnteringMainBoard.Remove(ShowBoard);
    }

    private void HideBoard()
    {
        board.SetActive(false);
    }

    private void ShowBoard(string sceneName)
    {
        SceneManager.UnloadSceneAsync(sceneName);
        board.SetActive(true);
    }
}
