/*
 * Keeps the player's progress in PlayerPrefs under string keys: the coin total, the equipped
 * element for each slash part and the death particle, the death slot and each purchase. Every
 * setter saves at once, and only a Coin write fires the coin-changed event to its listeners.
 */
using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// The player's coins, purchases and equipped elements live in PlayerPrefs. Score counts the
/// current run only.
/// </summary>
public class Player
{
    UnityEvent onCoinChanged = new UnityEvent();

    public int Score { get; set; }

    public int Coin
    {
        get { return PlayerPrefs.GetInt("Coin", 0); }
        // Each write calls PlayerPrefs.Save, then invokes the listeners, so a listener that reads
        // Coin sees the new value.
        set
        {
            PlayerPrefs.SetInt("Coin", value);
            PlayerPrefs.Save();
            onCoinChanged.Invoke();
        }
    }

    public void OnCoinChangedAddListener( UnityAction call ) {
        onCoinChanged.AddListener(call);
    }

    public void OnCoinChangedRemoveListener( UnityAction call ) {
        onCoinChanged.RemoveListener(call);
    }

    public SlashElement Slash { get { return GetElement("Slash"); } set { SetElement("Slash", value); } }

    public SlashElement Sparks { get { return GetElement("Sparks"); } set { SetElement("Sparks", value); } }

    public SlashElement Linger { get { return GetElement("Linger"); } set { SetElement("Linger", value); } }

    public SlashElement DeathParticle { get { return GetElement("DeathParticle"); } set { SetElement("DeathParticle", value); } }

    public bool IsDeathSlotBought
    {
        get { return PlayerPrefs.GetInt("DeathSlot", 0) == 1; }
        set
        {
            PlayerPrefs.SetInt("DeathSlot", value ? 1 : 0);
            PlayerPrefs.Save();
        }
    }

    public void BuySlash( SlashElement slashElement, SlashPart slashPart ) {
        // Keys join the part and the element, so buying Fire sparks sets "BoughtSparksFire" to 1.
        SetBought("Bought" + slashPart + slashElement);
    }

    public bool IsSlashBought( SlashElement slashElement, SlashPart slashPart ) {
        return IsBought("Bought" + slashPart + slashElement, slashElement);
    }

    public void BuyDeathParticle( SlashElement slashElement ) {
        SetBought("BoughtDeath" + slashElement);
    }

    public bool IsDeathParticleBought( SlashElement slashElement ) {
        return IsBought("BoughtDeath" + slashElement, slashElement);
    }

    // The first element is owned from the start, without a purchase.
    bool IsBought( string key, SlashElement slashElement ) {
        return slashElement == SlashElement.Normal || PlayerPrefs.GetInt(key, 0) == 1;
    }

    void SetBought( string key ) {
        PlayerPrefs.SetInt(key, 1);
        PlayerPrefs.Save();
    }

    SlashElement GetElement( string key ) {
        // The stored int is cast back to SlashElement, and a missing key gives Normal, so a new
        // player has every part set to Normal.
        return (SlashElement)PlayerPrefs.GetInt(key, (int)SlashElement.Normal);
    }

    void SetElement( string key, SlashElement slashElement ) {
        PlayerPrefs.SetInt(key, (int)slashElement);
        PlayerPrefs.Save();
    }
}
