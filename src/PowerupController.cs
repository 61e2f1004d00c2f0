using System.Collections;
using UnityEngine;

/// <summary>
/// The power meter. Each kill fills it one step; a full meter turns slow motion on for
/// slowMotionTime seconds, and the meter starts again from empty.
/// </summary>
public class PowerupController : MonoBehaviour
{
    static PowerupController instance = null;
    public static PowerupController Instance{ get{ return instance; } }

    public UILabel powerLabel;

    public int maxPower;

    public float slowMotionTime;

    private int power;

    private void Awake()
    {
        instance = this;
    }

    public void IncreasePower()
    {
        // The meter stays full while slow motion lasts.
        if (GameCore.IsSlowMotion)
            return;

        power++;

        UpdateLabel();

        if (power >= maxPower)
            StartCoroutine(SlowMotion());
    }

    IEnumerator SlowMotion()
    {
        GameCore.IsSlowMotion = true;

        yield return new WaitForSeconds(slowMotionTime);

        GameCore.IsSlowMotion = false;

        power = 0;

        UpdateLabel();
    }

    private void UpdateLabel()
    {
        powerLabel.text = string.Format("{0}/{1}", power, maxPower);
    }
}
