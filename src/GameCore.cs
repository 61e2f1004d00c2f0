/// <summary>
/// Shared for the whole run of the program: the one Player, the sound settings, made on first use,
/// and the power-up's slow motion flag.
/// </summary>
public static class GameCore
{
    static Player player = new Player();
    public static Player Player{ get{ return player; } }

    static IGameSettings gameSettings = null;
    public static IGameSettings GameSettings
    {
        get
        {
            // The constructor applies the stored settings to the audio.
            if( gameSettings == null ) {
                gameSettings = new GameSettings();
            }
            return gameSettings;
        }
    }

    public static bool IsSlowMotion { get; set; }
}
