/*
 * Keeps one slash-part scroll list and the player's equipped element for that part in step. On
 * enable it waits a moment, then centres the list on the equipped item. When an item is centred,
 * it waits about 0.01 s and writes the item's element into the Slash, Sparks or Linger slot chosen
 * by the item's own part.
 */
using UnityEngine;
using System.Collections;

public class ShopEquipCenterSlashSlot : MonoBehaviour {

	/// <summary>
	/// Chooses which equipped slot CenterOnEquippedItem compares against; ScrollviewCenterResize
	/// reads it too.
	/// </summary>
	public SlashPart slashPart;
	private GameObject previousCenteredItem;

    void OnEnable() {
        StartCoroutine( DelayEquip() );
    }

	public IEnumerator DelayEquip(GameObject centeredItem)
    {
        yield return new WaitForSeconds( .01f );
        
        SlashItem slashItem = centeredItem.GetComponent<SlashItem>();

		// The part comes from the centred item, not from this component's slashPart.
		if (slashItem.slashPart == SlashPart.Slash) {
			GameCore.Player.Slash = slashItem.slashElement;
		} else if (slashItem.slashPart == SlashPart.Sparks) {
			GameCore.Player.Sparks = slashItem.slashElement;
		} else if (slashItem.slashPart == SlashPart.Linger) {
			GameCore.Player.Linger = slashItem.slashElement;
		}
    }

	public void EquipCenteredItem(GameObject centeredItem) {
		StartCoroutine( DelayEquip (centeredItem));
	}

    public IEnumerator DelayEquip()
    {
        yield return new WaitForSeconds( .001f );
        CenterOnEquippedItem();
    }

	public void CenterOnEquippedItem()
	{
		UICenterOnChild centerChild = GetComponent<UICenterOnChild> ();
		foreach(Transform item in this.transform)
		{
			if(item.GetComponent<SlashItem>().slashElement == GameCore.Player.Slash && slashPart == SlashPart.Slash)
			{
				centerChild.CenterOn(item);
			}
			else if (item.GetComponent<SlashItem>().slashElement == GameCore.Player.Sparks && slashPart == SlashPart.Sparks)
			{
				centerChild.CenterOn(item);
			}
			else if (item.GetComponent<SlashItem>().slashElement == GameCore.Player.Linger && slashPart == SlashPart.Linger)
			{
				centerChild.CenterOn(item);
			}
		}
	}
}
