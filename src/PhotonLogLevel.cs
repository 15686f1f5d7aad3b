/// <summary>How much logging is done.</summary>
public enum PhotonLogLevel
{
    ErrorsOnly,
    Informational,
    Full
}
