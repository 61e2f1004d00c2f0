using DarkTonic.MasterAudio;

/// <summary>
/// Plays the sound effects through MasterAudio. Muting here covers the sound effects only; the
/// playlist follows GameSettings' Music apart.
/// </summary>
public static class MAController
{
    public static void PlaySFX( SFXList sfx ) {
        MasterAudio.PlaySound(sfx.ToString());
    }

    public static void MuteSounds() {
        MasterAudio.soundsMuted = true;
    }

    public static void UnMuteSounds() {
        MasterAudio.soundsMuted = false;
    }
}
