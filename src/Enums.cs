/// <summary>
/// The parts of a slash effect, bought and equipped one by one in the shop.
/// </summary>
public enum SlashPart { Slash, Sparks, Linger }

/// <summary>
/// The first element is the one a new player starts with, equipped and owned.
/// </summary>
public enum SlashElement { Normal, Fire, Ice, Lightning }

public enum BuyCategory { SlashParticle, DeathParticle, DeathSlot }

public enum HeroAnimationType { Attack1, Attack2, Attack3, Slam }

public enum SFXList
{
    sfx_buybuttontap, sfx_coinappear,
    sfx_swordswing1, sfx_swordswing2, sfx_swordswing3,
    sfx_enemydead1, sfx_enemydead2, sfx_enemydead3, sfx_enemydead4, sfx_enemydead5,
    sfx_fleshcut1, sfx_fleshcut2, sfx_fleshcut3, sfx_fleshcut4, sfx_fleshcut5, sfx_fleshcut6, sfx_fleshcut7, sfx_fleshcut8
}

/// <summary>
/// The side an enemy comes from. GameplayManager parses its names into SwipeDirection, so the two
/// keep the same names.
/// </summary>
public enum CharacterDirection { LEFT, RIGHT, UP, DOWN }

public enum SwipeDirection { LEFT, RIGHT, UP, DOWN }

public enum GameEnvironment { Desert, Vigan, Urban, Kubo }
