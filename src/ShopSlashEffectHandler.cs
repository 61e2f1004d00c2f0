using UnityEngine;

/// <summary>
/// Scene singleton. The last one to wake becomes Instance.
/// </summary>
public class ShopSlashEffectHandler : MonoBehaviour {
    static ShopSlashEffectHandler instance = null;
    public static ShopSlashEffectHandler Instance{ get{ return instance; } }

    public ParticleSystem SlashParticle;


    public float DelayTime;

    void Awake() {
        instance = this;
        DelayTime = 0.3f;
    }
    
    public void PlaySlashEffect(Transform SlashPosition)
    {
        SlashParticle.gameObject.SetActive(true);
        // Stopping, then moving, then playing restarts the burst at the new position instead of
        // continuing the old one.
        SlashParticle.Stop();
        SlashParticle.transform.position = SlashPosition.position;
        SlashParticle.Play();

        MAController.PlaySFX(SFXList.sfx_swordswing1);
        MAController.PlaySFX(SFXList.sfx_swordswing2);
        MAController.PlaySFX(SFXList.sfx_swordswing3);

        // The object is disabled 0.4 s after the last call. A call made inside that window cancels
        // the earlier pending Invoke.
        CancelInvoke("DisableSlashEffect");
        Invoke("DisableSlashEffect", .4f);
    }

    void DisableSlashEffect()
    {
        SlashParticle.gameObject.SetActive(false);
    }
}
