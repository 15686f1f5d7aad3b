// Stand-in for the fog-of-war asset's callbacks component: the hooks a scene's script fills in,
// which the manager asks for line of sight and tells of tiles and non-player units changing state.
using System;
using UnityEngine;

public class FoWCallbacks : MonoBehaviour
{
	// Can a viewer on tile (fromX, fromZ) see tile (toX, toZ)? Unset: every tile in range is seen.
	public Func<int, int, int, int, bool> VisibilityTest;
	public Action<int, int> OnTileBecomesVisible;
	public Action<int, int> OnTileBecomesExplored;
	public Action<int, int> OnTileBecomesHidden;
	public Action<GameObject> OnNonPlayerUnitBecomesVisible;
	public Action<GameObject> OnNonPlayerUnitBecomesExplored;
	public Action<GameObject> OnNonPlayerUnitBecomesHidden;
	// A seen unit passed out of sight: returns the ghost left at its last seen place, or null.
	public Func<GameObject, GameObject> OnAddGhost;
	// The unit is seen again: called with it and its ghost.
	public Action<GameObject, GameObject> OnRemoveGhost;
}
