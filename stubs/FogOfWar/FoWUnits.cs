// Stand-in for the fog-of-war asset's unit markers and tile: a player unit sees the tiles around
// it, a non-player unit is shown or hidden by the state of the tile it stands on.
using UnityEngine;

public class FoWPlayerUnit : MonoBehaviour
{
	public byte ViewRadiusInTiles = 8;
}

public class FoWNonPlayerUnit : MonoBehaviour
{
	// The state of its tile when the manager last looked; Unknown before the first look.
	public FoWTileState State;
	internal GameObject ghost;
}

public class FoWTile
{
	public FoWTileState State;
	public bool IsVisible => State == FoWTileState.Visible;
}
