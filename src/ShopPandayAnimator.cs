/*
 * Plays the shop hero's attack animations. SetAnimation fires the Attack trigger and sets
 * AttackNumber, then calls PlaySlashParticle, which starts a coroutine that waits
 * slashParticleDelay seconds. AttackNumber is 1 to 3, with Slam reusing 3 and also restarting the
 * slam particle.
 */
using UnityEngine;
using System.Collections;

public class ShopPandayAnimator : MonoBehaviour
{
    static ShopPandayAnimator instance = null;
    public static ShopPandayAnimator Instance{ get{ return instance; } }

    public Animator animator;
    public GameObject slamParticle;
    public ParticleSystem slashParticle;
    public ParticleSystem slashParticle2;
    public ParticleSystem slashParticle3;
    /// <summary>
    /// Seconds PlaySlashParticleWithDelay waits before running its switch.
    /// </summary>
    public float slashParticleDelay;

    void Awake() {
        instance = this;
    }

    public void SetAnimation( HeroAnimationType heroAnimationType )
    {
        // An animation type not listed below still fires the trigger, with AttackNumber left at
        // its previous value.
        animator.SetTrigger("Attack");

        switch( heroAnimationType ) {

            case HeroAnimationType.Attack1:
                animator.SetInteger("AttackNumber", 1);
                PlaySlashParticle(1);
                break;

            case HeroAnimationType.Attack2:
                animator.SetInteger("AttackNumber", 2);
                PlaySlashParticle(2);
                break;

            case HeroAnimationType.Attack3:
                animator.SetInteger("AttackNumber", 3);
                PlaySlashParticle(3);
                break;

            // Slam shares animation number 3 with Attack3 and adds the slam burst.
            case HeroAnimationType.Slam:
                animator.SetInteger("AttackNumber", 3);
                PlaySlashParticle(3);
                CreateSlamEffect();
                break;
        }
    }

    public void CreateSlamEffect()
    {
        // Stopping, activating and then playing restarts the burst from the start, even if it was
        // still running.
        slamParticle.GetComponent<ParticleSystem>().Stop();
        slamParticle.SetActive(true);
        slamParticle.GetComponent<ParticleSystem>().Play();
    }

    IEnumerator PlaySlashParticleWithDelay( float delay, int slashNumber )
    {
        yield return new WaitForSeconds(delay);
        switch(slashNumber)
        {
        case 1:
            break;
            
        case 2:
            break;

        case 3:
            break;
        }
    }

    void PlaySlashParticle( int slashNumber )
    {
        switch(slashNumber)
        {
        case 1:
            break;

        case 2:
            break;

        case 3:
            break;
        }

        StartCoroutine( PlaySlashParticleWithDelay(slashParticleDelay, slashNumber ) );
    }

}
