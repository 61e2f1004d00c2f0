/// <summary>
/// The stored sound settings, on by default.
/// </summary>
public interface IGameSettings
{
    bool SFX { get; set; }

    bool Music { get; set; }
}
