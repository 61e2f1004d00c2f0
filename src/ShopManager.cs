/*
 * Holds the shop's price tables, set in the inspector, and answers price lookups.
 * GetSlashStorePrice picks the table for the requested part (Slash, Sparks or Linger) and returns
 * the first entry whose element matches. GetDeathItemPrice does the same over the death-item
 * table. Both return 0 when nothing matches.
 */
using UnityEngine;

public class ShopManager : MonoBehaviour
{
    /// <summary>
    /// Each table has its own entry type with the same two fields; lookups compare only
    /// slashElement.
    /// </summary>
    [System.Serializable]
    public class SlashPrices
    {
        public SlashElement slashElement;
        public int	goldCost;
    }

    [System.Serializable]
    public class SparksPrices
    {
        public SlashElement slashElement;
        public int	goldCost;
    }


	[System.Serializable]
	public class LingerPrices
	{
		public SlashElement slashElement;
		public int	goldCost;
	}

    [System.Serializable]
    public class DeathItemPrices
    {
        public SlashElement slashElement;
        public int	goldCost;
    }

    public SlashPrices[]     slashPrices;
    public SparksPrices[] sparksPrices;
    public LingerPrices[] lingerPrices;
    public DeathItemPrices[] deathItemPrices;


    static ShopManager instance = null;
    public static ShopManager Instance{ get{ return instance; } }

    void Awake() {
        instance = this;
    }

    public int GetSlashStorePrice( SlashElement slashElement, SlashPart slashPart )
    {
        switch( slashPart ) {

            case SlashPart.Slash:
                foreach( SlashPrices prices in slashPrices ) {
                    // The first match wins, so a duplicated element keeps the earlier price.
                    if( prices.slashElement == slashElement ) {
                        return prices.goldCost;
                    }
                }
                break;

            case SlashPart.Sparks:
                foreach( SparksPrices prices in sparksPrices ) {
                    if( prices.slashElement == slashElement ) {
                        return prices.goldCost;
                    }
                }
                break;

            case SlashPart.Linger:
                foreach( LingerPrices prices in lingerPrices ) {
                    if( prices.slashElement == slashElement ) {
                        return prices.goldCost;
                    }
                }
                break;
        }

        // Reached for an unmatched element or for a part other than the three handled; SlashItem
        // then shows 0 as the price.
        return 0;
    }

    public int GetDeathItemPrice( SlashElement slashElement ) {
        foreach( DeathItemPrices prices in deathItemPrices ) {
            if( prices.slashElement == slashElement ) {
                return prices.goldCost;
            }
        }
        return 0;
    }
}
