/*
 * Moves one shared slash particle to a given transform, restarts it, plays three sword-swing
 * sounds, and hides it again 0.4 s later.
 */
using UnityEngine;
using DG.Tweening;

public class SlashEffectHandler : MonoBehaviour {
    static SlashEffectHandler instance = null;
    public static SlashEffectHandler Instance{ get{ return instance; } }

    public ParticleSystem SlashParticle;

    public float DelayTime;

    void Awake() {
        instance = this;
        // DelayTime is forced to 0.3 here, replacing any inspector value; the hide delay below is
        // 0.4 s and does not read it.
        DelayTime = 0.3f;
    }

    public void PlaySlashEffect(Transform SlashPosition)
    {
        SlashParticle.gameObject.SetActive(true);
        // Stopping before Play restarts the effect from its beginning on every call.
        SlashParticle.Stop();

        SlashParticle.transform.position = SlashPosition.position;

        SlashParticle.Play();

        MAController.PlaySFX(SFXList.sfx_swordswing1);
        MAController.PlaySFX(SFXList.sfx_swordswing2);
        MAController.PlaySFX(SFXList.sfx_swordswing3);

        // Hidden 0.4 s after the last call. An earlier pending Invoke is cancelled, so the effect is
        // not cut short.
        CancelInvoke("DisableSlashEffect");
        Invoke("DisableSlashEffect", .4f);
    }

    void DisableSlashEffect()
    {
        SlashParticle.gameObject.SetActive(false);
    }
}
