/*
 * Shows the time until the next life as mm:ss on the UILabel on the same object, refreshed every
 * frame, or FULL when lives are at maximum.
 */
using UnityEngine;

public class LivesTimerUpdater : MonoBehaviour
{
    private UILabel timerLabel;
    // Use this for initialization
    private void Start()
    {
        timerLabel = gameObject.GetComponent<UILabel>();
    }

    // Update is called once per frame
    private void Update()
    {
        if (timerLabel)
        {
            long seconds = LivesController.GetTimeToNextLifeInSeconds();
            if (seconds >= 0L)
            {
                // Integer division gives whole minutes, so 125 seconds gives 2 minutes and 125 -
                // 120 = 5 seconds, which reads 02:05.
                int minutes = Mathf.FloorToInt((float) (seconds/60L));
                int sec = (int) seconds;
                sec -= minutes*60;
                timerLabel.text = minutes.ToString("00") + ":" + sec.ToString("00");
            }
            if (SaveGameData.iLives == PersistentData.iMaxLives)
            {
                timerLabel.text = "FULL";
            }
        }
    }
}
