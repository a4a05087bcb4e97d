/*
 * Scene switching for buttons: BoardScene is reached by publishing the board-entry event, other
 * scenes load on top of the current one with a leaving event, and the plain load replaces all
 * loaded scenes.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
public class SceneLoader : MonoBehaviour
{
    public void LoadScene(string sceneName)
    {
        if (sceneName == "BoardScene")
        {
            EventsResolutions.onEnteringMainBoard.Publish("InGameOptionsScene");
        }
        else
        {
            SceneManager.LoadScene(sceneName, LoadSceneMode.Additive);
            EventsResolutions.onLeavingMainBoard.Publish();
        }
    }

    public void LoadSceneWithoutACommitment(string sceneName)
    {
        SceneManager.LoadScene(sceneName);
    }

    public void DoExitGame()
    {
        Application.Quit();
    }
}
