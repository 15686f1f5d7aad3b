// Stand-in for Photon Unity Networking's namespaces, which scripts import but whose members they
// never use: PUN's Photon.MonoBehaviour and the client library's Hashtable and SupportClass.
// PUN's enums are declared in src/ itself.
using System.Collections.Generic;

namespace Photon
{
	// PUN's base for networked scripts; a plain engine script here.
	public class MonoBehaviour : UnityEngine.MonoBehaviour { }
}

namespace ExitGames.Client.Photon
{
	// The client library's Hashtable: a dictionary with object keys and values.
	public class Hashtable : Dictionary<object, object> { }

	// The client library's helper class; nothing of it is used.
	public class SupportClass { }
}
