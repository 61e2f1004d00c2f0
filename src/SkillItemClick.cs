/*
 * A skill button that plays the shop hero's attack and slash effect. The shrink tween runs on
 * every press, but the flag blocks new attacks until delayClick seconds after the last accepted
 * one.
 */
using UnityEngine;
using DG.Tweening;
using System.Collections;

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
        // DOKill(true) completes any running tween first, so currentScale is the full size and
        // rapid clicks do not keep shrinking the button.
        transform.DOKill(true);
        Vector3 currentScale = transform.localScale;
        transform.localScale = new Vector3(currentScale.x * .96f, currentScale.y * .96f, currentScale.z);
        transform.DOScale(currentScale, .35f);
    }

}
