/// <summary>
/// Sound groups for blocks. None comes last, after Unknown, with value 9.
/// </summary>
public enum SoundType
{
    #region Names

    Stone,
    Grass,
    Gravel,
    Wood,
    Slime,
    Water,
    Snow,
    Sand,
    Unknown,

    None

    #endregion
}
