/*
 * Keeps the death-effect scroll list and the equipped death particle in step. On enable it waits
 * briefly, then centres the list on the equipped item. When an item is centred, it waits about
 * 0.01 s and equips that item's element.
 */
using UnityEngine;
using System.Collections;

public class ShopEquipCenterDeathSlot : MonoBehaviour {

	private GameObject previousCenteredItem;

    void OnEnable() {
        StartCoroutine( DelayEquip() );
    }

    public IEnumerator DelayEquip(GameObject centeredItem)
    {
        yield return new WaitForSeconds( .01f );
		DeathItem deathItem = centeredItem.GetComponent<DeathItem>();

		GameCore.Player.DeathParticle = deathItem.slashElement;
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
			if(item.GetComponent<DeathItem>().slashElement == GameCore.Player.DeathParticle)
			{
				centerChild.CenterOn(item);
			}
		}
	}
}
