/*
 * Runs the end of a run: a short flash at the player's death, then a panel that shows the score
 * and the run's coins and adds those coins to the player's saved total. Hide closes the panel and
 * asks GameplayManager to reset everything for the next run.
 */
using UnityEngine;

/// <summary>
/// The flash at the player's death and the game-over panel, which banks the run's coins.
/// </summary>
public class GameOverController : MonoBehaviour
{
    static GameOverController instance = null;
    public static GameOverController Instance{ get{ return instance; } }

    public GameObject holder;

    public GameObject flash;

    public UILabel scoreLabel;

    public UILabel coinLabel;

    public float flashTime = 0.1f;

    private void Awake()
    {
        instance = this;
    }

    public void FlashEffectShow()
    {
        flash.SetActive(true);

        // Invoke finds FlashEffectHide by its name and calls it flashTime seconds later, so
        // renaming that method stops the flash from hiding, with no compile error.
        Invoke("FlashEffectHide", flashTime);
    }

    void FlashEffectHide()
    {
        flash.SetActive(false);
    }

    public void Show()
    {
        holder.SetActive(true);

        scoreLabel.text = string.Format("{0}", GameCore.Player.Score);

        coinLabel.text = string.Format("{0}", GameplayManager.GameCoin);

        // Player.Coin saves to PlayerPrefs and fires its coin-changed event, so the banked total
        // lasts after the program closes.
        GameCore.Player.Coin += GameplayManager.GameCoin;
    }

    public void Hide()
    {
        holder.SetActive(false);

        GameplayManager.Instance.ResetAll();
    }
}
