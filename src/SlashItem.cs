/*
 * Drives one slash, sparks or trail tile in the shop. Its price comes from ShopManager for its
 * element and part, and a child UILabel shows it. The lock icon and price stay visible until that
 * element is owned for that part. The tile refreshes after any purchase through the buy prompt,
 * and a click on a locked tile opens the prompt with the slash-particle category.
 */
using UnityEngine;
using DG.Tweening;

public class SlashItem : MonoBehaviour
{
    public SlashElement slashElement;
    public SlashPart slashPart;
    public int goldCost;
    private UILabel priceLabel;
    public GameObject lockIcon;

    void Start()
    {
        BuyPopupController.Instance.onBoughtItem.AddListener(UpdateItem);

        // The price is looked up by element and part; an entry missing from the table yields 0.
        goldCost = ShopManager.Instance.GetSlashStorePrice(slashElement, slashPart);
        priceLabel = GetPriceLabel();
        UpdateItem();
    }

    public void UpdateItem()
    {
        if( GameCore.Player.IsSlashBought(slashElement, slashPart) ) {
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

        if (!GameCore.Player.IsSlashBought(slashElement, slashPart))
        {
            BuyPopupController.Instance.Show(slashPart, slashElement, goldCost, BuyCategory.SlashParticle);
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
