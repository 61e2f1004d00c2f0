/*
 * Shows one shared purchase prompt and completes the purchase when its buy button is pressed. Each
 * Show overload turns on the holder, writes the prompt text and records the cost and category,
 * plus the part and element where they apply. It also colours the button text by whether the
 * player can afford the item. OnClickBuy later reads those recorded fields, grants the item,
 * deducts coins, fires onBoughtItem so shop tiles refresh, and hides the prompt.
 */
using UnityEngine;
using UnityEngine.Events;

public class BuyPopupController : MonoBehaviour {
    public GameObject       holder;
    public UILabel          description;
    public UILabel          buyButtonText;

    SlashPart slashPart;
    SlashElement slashElement;
    int cost;
    public UnityEvent onBoughtItem;
    BuyCategory buyCategory;

    /// <summary>
    /// Set in Awake, so each new controller that wakes replaces the one callers reach through
    /// Instance.
    /// </summary>
    static BuyPopupController instance = null;
    public static BuyPopupController Instance{ get{ return instance; } }

    void Awake() {
        instance = this;
    }

    void Start() {
        if( onBoughtItem == null ) {
            onBoughtItem    = new UnityEvent();
        }
    }

    public void Show( SlashPart slashPart, SlashElement slashElement, int cost, BuyCategory buyCategory ) {
        holder.SetActive(true);

        description.text = string.Format( "Would you like to buy {0} for {1} coins?", slashPart, cost );
        // Linger is shown to the player under the word Trail; other parts print their enum name.
        if (slashPart == SlashPart.Linger) {
            description.text = string.Format( "Would you like to buy {0} for {1} coins?", "Trail", cost );
        }
        this.slashPart      = slashPart;
        this.slashElement   = slashElement;
        this.cost           = cost;
        this.buyCategory    = buyCategory;

        // The colour is only a hint: the button stays clickable and OnClickBuy repeats the coin
        // check.
        if( GameCore.Player.Coin < cost ) {
            buyButtonText.color = Color.red;
        } else {
            buyButtonText.color = Color.white;
        }

    }

    /// <summary>
    /// slashPart keeps whatever an earlier call stored, which OnClickBuy does not read for this
    /// category.
    /// </summary>
    public void Show( SlashElement slashElement, int cost, BuyCategory buyCategory ) {
        holder.SetActive(true);

        description.text = string.Format( "Would you like to buy Enemy Death Effect for {0} coins?", cost );

        this.slashElement   = slashElement;
        this.cost           = cost;
        this.buyCategory    = buyCategory;

        if( GameCore.Player.Coin < cost ) {
            buyButtonText.color = Color.red;
        } else {
            buyButtonText.color = Color.white;
        }
    }

    public void Show( int cost, BuyCategory buyCategory ) {
        holder.SetActive(true);

        description.text = string.Format( "Would you like to buy Slot for {0} coins?", cost );
        this.cost = cost;
        this.buyCategory    = buyCategory;

        if( GameCore.Player.Coin < cost ) {
            buyButtonText.color = Color.red;
        } else {
            buyButtonText.color = Color.white;
        }
    }

    public void Hide() {
        holder.SetActive(false);
    }

    public void OnClickBuy() {
        // Coins are checked again at click time; if they fall short nothing happens and the prompt
        // stays open.
        if( GameCore.Player.Coin >= cost ) {
            if(buyCategory == BuyCategory.SlashParticle) {
                GameCore.Player.BuySlash(slashElement, slashPart);
            }
            else if( buyCategory == BuyCategory.DeathParticle ) {
                GameCore.Player.BuyDeathParticle(slashElement);
            }
            else if( buyCategory == BuyCategory.DeathSlot ) {
                GameCore.Player.IsDeathSlotBought = true;
            }
            // play buy sfx
            MAController.PlaySFX(SFXList.sfx_buybuttontap);

            // Coins are deducted before onBoughtItem fires, so listeners see the new balance and
            // owned state.
            GameCore.Player.Coin -= cost;
            onBoughtItem.Invoke();
            Hide();
        }
    }

}
