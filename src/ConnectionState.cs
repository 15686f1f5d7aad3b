using System;
using Hashtable = ExitGames.Client.Photon.Hashtable;


/// <summary>
/// Enum for connection state between client and Photon Server. 
/// </summary>
/// <remarks>
/// PUN handles these state changes internally in PhotonNetwork.networkingPeer. Check out PhotonNetwork.connectionState.
/// </remarks>
public enum ConnectionState
{
    /// <summary>Default connection state when not connected to a Photon server.</summary>
    Disconnected,
    /// <summary>While connecting to a server client lib will set this state. You can ignore it.</summary>
    Connecting,
    /// <summary>PUN will set this state when the connection is established. It is ready for calls. Photon callbacks are called.</summary>
    Connected,
    /// <summary>Client disconnects (from any state). PUN sets this state immediately.</summary>
    Disconnecting,
    /// <summary>Low level connection state, while the client library connects "on UDP" to a Master Server. In this state, some Photon calls are ignored (e.g. creating or joining rooms). Ignoring it will get noticed soon enough.</summary>
    InitializingApplication,
}
