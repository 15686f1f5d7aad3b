/// <summary>Modes for picking a room when joining a random one.</summary>
public enum MatchmakingMode : byte
{
    /// <summary>
    /// Explicit byte values fix the wire values regardless of member order.
    /// </summary>
    FillRoom = 0,
    SerialMatching = 1,
    RandomMatching = 2
}
