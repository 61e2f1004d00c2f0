/*
 * Counts the seconds of a run each frame while counting is on and writes them as minutes and
 * seconds on its label. StartCounting sets the count back to zero, and StopCounting freezes the
 * label at its last value.
 */
using UnityEngine;

/// <summary>
/// Counts the run's seconds on its label.
/// </summary>
public class Timer : MonoBehaviour
{
    static Timer instance = null;
    public static Timer Instance{ get{ return instance; } }

    public UILabel timeLabel;

    private float seconds;

    private bool isCounting;

    private void Awake()
    {
        instance = this;
    }

    private void Update()
    {
        if (!isCounting)
            return;

        seconds += Time.deltaTime;

        // For 125.7 seconds the int cast gives 125, so the label shows 02:05.
        timeLabel.text = string.Format("{0:00}:{1:00}", (int) seconds / 60, (int) seconds % 60);
    }

    public void StartCounting()
    {
        seconds = 0;

        isCounting = true;
    }

    public void StopCounting()
    {
        isCounting = false;
    }
}
