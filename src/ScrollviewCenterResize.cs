/*
 * Reacts to the centred item of a scroll list. When UICenterOnChild reports a new centre, every
 * child is scaled back to 1 with its button disabled. The centred child then grows to 1.1 with its
 * button enabled and is handed to whichever equip component sits on the same object.
 * CenterOnEquippedItem goes the other way, centring the list on the player's equipped slash item.
 */
using UnityEngine;
using DG.Tweening;
using System.Collections;

public class ScrollviewCenterResize : MonoBehaviour 
{
	public UICenterOnChild centerChild;
	private GameObject previousCenteredItem;
	public GameObject centereObj;

	void Start()
	{
		centerChild = GetComponent<UICenterOnChild> ();
		// Replaces any earlier onCenter handler, so centring events go only to ChangeSize.
		centerChild.onCenter = ChangeSize;
	}

	public IEnumerator DelayEquip()
    {
        yield return new WaitForSeconds( .001f );

        CenterOnEquippedItem();
    }

    void ChangeSize( GameObject centeredItem ) {
		// Repeated reports for the same item are ignored, so tweens and equip calls are not
		// restarted.
		if( previousCenteredItem == centeredItem ) {
			return;
		}

		previousCenteredItem = centeredItem;
		ScaleDownAllItems();

		centeredItem.transform.DOScale(1.1f,0.35f);
		centeredItem.GetComponent<UIButton> ().enabled = true;
		centereObj = centeredItem;

		// Without a slash-slot component, the death-slot component must be present on this object.
		if(GetComponent<ShopEquipCenterSlashSlot>() != null)
		{
			GetComponent<ShopEquipCenterSlashSlot>().EquipCenteredItem(centeredItem);
		}
		else
		{
			GetComponent<ShopEquipCenterDeathSlot>().EquipCenteredItem(centeredItem);
		}
	}

	void ScaleDownAllItems() {
		foreach(Transform item in this.transform)
		{
			Vector3 scale = item.localScale;
			if (scale.x != 1)
			{
				item.DOScale (1f,0.35f);
			}
			item.GetComponent<UISprite>().color = new Color(100f,100f,100f);
			item.GetComponent<UIButton>().enabled = false;
		}
	}

	public void CenterOnEquippedItem()
	{
		foreach(Transform item in this.transform)
		{
			if(item.GetComponent<SlashItem>().slashElement == GameCore.Player.Slash && GetComponent<ShopEquipCenterSlashSlot>().slashPart == SlashPart.Slash)
			{
				centerChild.CenterOn(item);
			}
			else if (item.GetComponent<SlashItem>().slashElement == GameCore.Player.Sparks && GetComponent<ShopEquipCenterSlashSlot>().slashPart == SlashPart.Sparks)
			{
				centerChild.CenterOn(item);
			}
			else if (item.GetComponent<SlashItem>().slashElement == GameCore.Player.Linger && GetComponent<ShopEquipCenterSlashSlot>().slashPart == SlashPart.Linger)
			{
				centerChild.CenterOn(item);
			}
		}
	}
}
