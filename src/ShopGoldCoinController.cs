/*
 * Shows the player's coin count in a UI text. It refreshes when enabled and on each coin-change
 * notification, and removes that subscription in OnDestroy.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;
using UnityEngine.Events;

public class ShopGoldCoinController : MonoBehaviour
{
    public Text goldCoinText;


    void OnEnable()
    {
        UpdateGoldCoinText();
    }

    void Start()
    {
        GameCore.Player.OnCoinChangedAddListener(UpdateGoldCoinText);
    }

    void OnDestroy()
    {
        GameCore.Player.OnCoinChangedRemoveListener(UpdateGoldCoinText);
    }

    void UpdateGoldCoinText()
    {
        goldCoinText.text = string.Format( "{0}", GameCore.Player.Coin );
    }
}
