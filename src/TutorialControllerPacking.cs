/*
 * Pages through the packing tutorial. _currentPage is 1-based, so the page shown is
 * pages[_currentPage - 1]. Going past the last page or before the first indexes outside the array,
 * because nothing checks the limits.
 */
using UnityEngine;

public class TutorialControllerPacking : MonoBehaviour
{
    [SerializeField] GameObject[] pages;
    private int _currentPage = 1;

    public void CloseTutorial()
    {
        gameObject.SetActive(false);
    }

    public void LoadNextPage()
    {
        pages[_currentPage - 1].SetActive(false);
        pages[_currentPage].SetActive(true);
        _currentPage = _currentPage + 1;
    }

    public void LoadPrevPage()
    {
        pages[_currentPage - 1].SetActive(false);
        pages[_currentPage - 2].SetActive(true);
        _currentPage -= 1;
    }
    
}
