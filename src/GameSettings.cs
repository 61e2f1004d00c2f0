using UnityEngine;

/// <summary>
/// Values live in PlayerPrefs. The fields are overwritten on every read and hold nothing between
/// calls.
/// </summary>
public class GameSettings : IGameSettings
{
    // Sound Effects is Enabled value(0 or 1): This serves as Boolean 'True' or False'
    private int sfx;
    public bool SFX 
    {
        get 
        {
            // Defaults to 1, so sound is on before anything is stored. Any stored value other than
            // 1 reads as off.
            sfx = PlayerPrefs.GetInt("SFX",1);
            if(sfx == 1)
                return true;
            return false;
        }
        set 
        {
            if(value)
            {
                PlayerPrefs.SetInt("SFX", 1);
                // EnvironmentController.Instance must exist whenever SFX is set.
                EnvironmentController.Instance.rainAudio.enabled = true;
            }
            else
            {
                PlayerPrefs.SetInt("SFX", 0);
                EnvironmentController.Instance.rainAudio.enabled = false; // rain audio source -> disabled
            }
                
            
            // Written to disk immediately rather than left to a later save.
            PlayerPrefs.Save();
            UpdateSFX();
        }
    }   
    // Sound is Enabled value(0 or 1): This serves as Boolean 'True' or False'
    private int music;
    public bool Music 
    {
        get 
        {
            music = PlayerPrefs.GetInt("Music",1);
            if(music == 1)
                return true;
            return false;
        }
        set 
        {
            if(value)
            {
                PlayerPrefs.SetInt("Music", 1);
            }
            else
            {
                PlayerPrefs.SetInt("Music", 0);

            }
            
            PlayerPrefs.Save();
            UpdateBGM();
        }
    }
    //  UPDATE AUDIO SOURCE ENABLED STATE
    private void UpdateSFX()
    {
        if(SFX) //Check SFX state
        {
            MAController.UnMuteSounds();
        }
        else
        {
            MAController.MuteSounds();
        }

    }
    private void UpdateBGM()
    {
        if(Music) //Check Music state
        {
            DarkTonic.MasterAudio.MasterAudio.UnmutePlaylist();
        }
        else
        {
            DarkTonic.MasterAudio.MasterAudio.MutePlaylist();
        }
    }
    /// <summary>
    /// Applies the stored settings to the audio as soon as an instance is created.
    /// </summary>
    public GameSettings()
    {
        UpdateSFX();
        UpdateBGM();
    }    
}
