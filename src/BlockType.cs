/// <summary>
/// Broad material groups for blocks, with implicit values 0 through 3.
/// </summary>
public enum BlockType
{
    #region Names

    Wood,
    Stone,
    Soil,
    Other

    #endregion Names
}
