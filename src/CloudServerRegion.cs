using System;
using ExitGames.Client.Photon;


/// <summary>Available server (cluster) regions as (HashTable) Enum for PUN.</summary>
public enum CloudServerRegion
{
    /// <summary>
    /// Member order sets the underlying integer values, so reordering changes what other code
    /// reads.
    /// </summary>
    EU,
    US,
    Asia,
    Japan
}
