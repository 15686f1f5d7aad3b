/// <summary>How a client enters a room.</summary>
internal enum JoinType
{
    /// <summary>
    /// Internal, so it is visible only inside this assembly.
    /// </summary>
    CreateGame,
    JoinGame,
    JoinRandomGame,
    JoinOrCreateOnDemand
}
