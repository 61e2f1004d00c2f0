/*
 * Drives one death-effect tile in the shop. It fetches its price from ShopManager, finds its price
 * label among its children, and shows the lock icon and price until the effect is owned. It checks
 * ownership again whenever the buy prompt reports a purchase. A click on a locked tile opens that
 * prompt with the death-particle category.
 */
using UnityEngine;
using DG.Tweening;

public class DeathItem : MonoBehaviour
{
    public SlashElement slashElement;
    public int goldCost;
    private UILabel priceLabel;
    public GameObject lockIcon;

    void Start()
    {
        BuyPopupController.Instance.onBoughtItem.AddListener(UpdateItem);

        // Overwrites any inspector value; an element with no price entry gets 0.
        goldCost = ShopManager.Instance.GetDeathItemPrice(slashElement);

        priceLabel = GetPriceLabel();
        UpdateItem();
    }

    public void UpdateItem()
    {
        if( GameCore.Player.IsDeathParticleBought(slashElement) ) {
            lockIcon.SetActive(false);
            priceLabel.gameObject.SetActive(false);
        } else {
            lockIcon.SetActive(true);
            priceLabel.gameObject.SetActive(true);
            priceLabel.text = string.Format( "{0}", goldCost );
        }
    }

    public UILabel GetPriceLabel()
    {
        // Only direct children are searched, and the first one carrying a UILabel wins.
        foreach( Transform go in transform ) {
            if( go.GetComponent<UILabel>() != null ) {
                return go.GetComponent<UILabel>();
            }
        }
        return null;
    }

    public void OnClickedItem()
    {
        ClickTweenEffect();

        if(!GameCore.Player.IsDeathParticleBought(slashElement))
        {
            BuyPopupController.Instance.Show(slashElement, goldCost, BuyCategory.DeathParticle);
        }
    }

    void ClickTweenEffect()
    {
        transform.DOKill(true);
        Vector3 currentScale = transform.localScale;
        transform.localScale = new Vector3(currentScale.x * .96f, currentScale.y * .96f, currentScale.z);
        transform.DOScale(currentScale, .35f);
    }

}
