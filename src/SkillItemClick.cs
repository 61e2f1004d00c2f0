using UnityEngine;
using DG.Tweening;
using System.Collections;

/// <summary>
/// A click always plays the press tween. The cooldown only gates repeat clicks for delayClick
/// seconds.
/// </summary>
public class SkillItemClick : MonoBehaviour
{
    public HeroAnimationType heroAnimationType;
    private bool isOkToClick = true;
    public float delayClick;

    public void OnClickedItem()
    {
        ClickTweenEffect();
    
        if(!isOkToClick)
            return;

        isOkToClick = false;
        ShopPandayAnimator.Instance.SetAnimation(heroAnimationType);
        ShopSlashEffectHandler.Instance.PlaySlashEffect(ShopPandayAnimator.Instance.transform);
        StartCoroutine( DelayClick() );
    }

    IEnumerator DelayClick() {
        yield return new WaitForSeconds( delayClick );
        isOkToClick = true;
    }

    void ClickTweenEffect()
    {
        Vector2 currentScale = transform.localScale;
        // The y scale comes from x, so this assumes a uniform scale.
        transform.localScale = new Vector2(currentScale.x * .96f, currentScale.x * .96f);
        transform.DOScale(currentScale, .35f);
    }

}
