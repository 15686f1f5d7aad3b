using ExitGames.Client.Photon;
using System.Collections;
using Hashtable = ExitGames.Client.Photon.Hashtable;
using SupportClass = ExitGames.Client.Photon.SupportClass;


/// <summary>Options for authentication providers. Currently based on RPC args. See class AuthenticationValues.</summary>
public enum CustomAuthenticationType : byte
{
    /// <summary>Use a custom authentification service. Currently the only implemented option.</summary>
    Custom = (byte)0,
    
    /// <summary>Authenticates users by their Steam Account. Set auth values accordingly!</summary>
    Steam = (byte)1,
    
    /// <summary>Authenticates users by their Facebook Account. Set auth values accordingly!</summary>
    Facebook = (byte)2,
    
    /// <summary>Disables custom authentification. Same as not providing any AuthenticationValues for connect (more precisely for: OpAuthenticate).</summary>
    None = (byte)255
}
