// Stand-in for the fog-of-war asset's manager: a grid of tiles over a world rectangle, the tiles
// each player unit sees, tile and non-player unit states, and the FoWCallbacks that tell of them.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class FoWManager : MonoBehaviour
{
	// The rectangle: from WorldMin, _numTilesX by _numTilesZ tiles of WorldUnitsPerTileSide (set by the scene).
	public Vector3 WorldMin;
	public float WorldUnitsPerTileSide = 1f;
	public int _numTilesX, _numTilesZ;
	// Made at Start; null before.
	public FoWTile[,] _tiles;
	public FoWCallbacks callbacks;
	List<int> lastviewers;

	void Start()
	{
		_tiles = new FoWTile[_numTilesX, _numTilesZ];
		for (int x = 0; x < _numTilesX; x++)
			for (int z = 0; z < _numTilesZ; z++)
				_tiles[x, z] = new FoWTile();
		if (!callbacks) callbacks = FindObjectOfType<FoWCallbacks>();
	}

	// After the frame's coroutines, so a blocker grid built in one is there for VisibilityTest.
	void LateUpdate() => UpdateViewers(false);

	// Positions outside the rectangle give its edge tiles.
	public void GetTileCoordinatesFromWorldPosition(Vector3 pos, out int x, out int z)
	{
		x = Mathf.Clamp(Mathf.FloorToInt((pos.x - WorldMin.x) / WorldUnitsPerTileSide), 0, _numTilesX - 1);
		z = Mathf.Clamp(Mathf.FloorToInt((pos.z - WorldMin.z) / WorldUnitsPerTileSide), 0, _numTilesZ - 1);
	}

	public FoWTile GetTileFromWorldPosition(Vector3 pos)
	{
		GetTileCoordinatesFromWorldPosition(pos, out int x, out int z);
		return _tiles[x, z];
	}

	// Works sight out again when forced or when a player unit changed tile or radius, then
	// brings the non-player units in line with their tiles.
	public void UpdateViewers(bool force)
	{
		if (_tiles == null) return;
		var viewers = new List<int>();
		foreach (FoWPlayerUnit unit in FindObjectsOfType<FoWPlayerUnit>())
		{
			GetTileCoordinatesFromWorldPosition(unit.transform.position, out int x, out int z);
			viewers.AddRange(new[] { x, z, unit.ViewRadiusInTiles });
		}
		if (force || lastviewers == null || !viewers.SequenceEqual(lastviewers))
		{
			lastviewers = viewers;
			UpdateTiles(viewers);
		}
		UpdateUnits();
	}

	void UpdateTiles(List<int> viewers)
	{
		var seen = new bool[_numTilesX, _numTilesZ];
		for (int i = 0; i < viewers.Count; i += 3)
		{
			int vx = viewers[i], vz = viewers[i + 1], r = viewers[i + 2];
			for (int x = Mathf.Max(0, vx - r); x <= Mathf.Min(_numTilesX - 1, vx + r); x++)
				for (int z = Mathf.Max(0, vz - r); z <= Mathf.Min(_numTilesZ - 1, vz + r); z++)
					if (!seen[x, z] && (x - vx) * (x - vx) + (z - vz) * (z - vz) <= r * r
						&& (!callbacks || callbacks.VisibilityTest == null || callbacks.VisibilityTest(vx, vz, x, z)))
						seen[x, z] = true;
		}
		for (int x = 0; x < _numTilesX; x++)
			for (int z = 0; z < _numTilesZ; z++)
			{
				FoWTile tile = _tiles[x, z];
				// A tile once seen stays explored; one never seen is hidden.
				FoWTileState now = seen[x, z] ? FoWTileState.Visible
					: tile.State >= FoWTileState.Explored ? FoWTileState.Explored : FoWTileState.Hidden;
				if (now == tile.State) continue;
				tile.State = now;
				if (!callbacks) continue;
				if (now == FoWTileState.Visible) callbacks.OnTileBecomesVisible?.Invoke(x, z);
				else if (now == FoWTileState.Explored) callbacks.OnTileBecomesExplored?.Invoke(x, z);
				else callbacks.OnTileBecomesHidden?.Invoke(x, z);
			}
	}

	// A non-player unit takes its tile's state; one leaving sight may leave a ghost, removed when it is seen again.
	void UpdateUnits()
	{
		foreach (FoWNonPlayerUnit unit in FindObjectsOfType<FoWNonPlayerUnit>())
		{
			FoWTileState now = GetTileFromWorldPosition(unit.transform.position).State;
			if (now == unit.State) continue;
			FoWTileState was = unit.State;
			unit.State = now;
			if (!callbacks) continue;
			GameObject go = unit.gameObject;
			if (now == FoWTileState.Visible)
			{
				callbacks.OnNonPlayerUnitBecomesVisible?.Invoke(go);
				if (unit.ghost) callbacks.OnRemoveGhost?.Invoke(go, unit.ghost);
				unit.ghost = null;
				continue;
			}
			if (was == FoWTileState.Visible && callbacks.OnAddGhost != null) unit.ghost = callbacks.OnAddGhost(go);
			if (now == FoWTileState.Explored) callbacks.OnNonPlayerUnitBecomesExplored?.Invoke(go);
			else callbacks.OnNonPlayerUnitBecomesHidden?.Invoke(go);
		}
	}
}
