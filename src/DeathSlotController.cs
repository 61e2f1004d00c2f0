/*
 * Hides its holder once the death slot is owned and shows it otherwise, refreshing on enable and
 * after any purchase. A click opens the buy prompt for the slot at goldCost.
 */
using UnityEngine;

public class DeathSlotController : MonoBehaviour
{
    public GameObject holder;
    public int goldCost;

    void Start()
    {
        BuyPopupController.Instance.onBoughtItem.AddListener(UpdateController);
    }

    void OnEnable()
    {
        UpdateController();
    }

    void UpdateController() {
        if( GameCore.Player.IsDeathSlotBought ) {
            holder.SetActive(false);
        }
        else
        {
            holder.SetActive(true);
        }
    }

    public void OnClickBuyDeathSlot() {
        BuyPopupController.Instance.Show(goldCost, BuyCategory.DeathSlot);
    }
}
