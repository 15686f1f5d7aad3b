/// <summary>Receiver groups of an RPC call.</summary>
public enum PhotonTargets
{
    /// <summary>
    /// Buffered entries are kept for players who join later.
    /// </summary>
    All,
    Others,
    MasterClient,
    AllBuffered,
    OthersBuffered
}
