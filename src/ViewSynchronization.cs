/// <summary>How a networked view sends its updates.</summary>
public enum ViewSynchronization
{
    /// <summary>
    /// Off sends no updates for the view.
    /// </summary>
    Off,
    ReliableDeltaCompressed,
    Unreliable,
    UnreliableOnChange
}
