/*
 * Counts the shopping minigame down from timeLeft, shows minutes and seconds, and calls
 * TriggerLose once when it reaches zero.
 */
using UnityEngine;
using TMPro;

public class TimerScript : MonoBehaviour
{
    [SerializeField] private float timeLeft;
    private bool _timerOn;
    [SerializeField] private TextMeshProUGUI timerTxt;

    void Start()
    {
        _timerOn= true;
    }

    void Update()
    {
        if (_timerOn)
        {
            if (timeLeft > 0)
            {
                timeLeft -= Time.deltaTime;
                updateTimer(timeLeft);
            }
            else
            {
                timeLeft = 0;
                _timerOn = false;
                ShoppingController.Instance.TriggerLose();
            }
        }
    }

    private void updateTimer(float currentTime)
    {
        // Adding a second rounds the display up: 59.3 s shows 01:00 and 0.4 s shows 00:01, so
        // 00:00 never shows while time remains.
        currentTime += 1;
 
        var minutes = Mathf.FloorToInt(currentTime / 60);
        var seconds = Mathf.FloorToInt(currentTime % 60);

        timerTxt.text = "Timer: " + string.Format("{0:00}:{1:00}", minutes, seconds);
    }
}
