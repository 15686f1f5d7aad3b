/// <summary>
/// Byte-backed; values run from 0 for Down up to 2 for Up.
/// </summary>
public enum DemoTileType : byte
{
    /// <summary>
    /// Tiles that are positioned on top of a flat tile ("Down").
    /// </summary>
    Down,

    /// <summary>
    /// Tiles at the same "height" of a flat tile ("Flat").
    /// </summary>
    Flat,

    /// <summary>
    /// Tiles with hight greater than a flat one ("Up").
    /// </summary>
    Up
}
