// Stand-in for Gamelogic.Grids' GridBehaviour<TPoint> together with the grid builder's start:
// the Grid made from the child TileCells, named "(x, y)", then InitGrid. Pointy hex grids only.
using UnityEngine;

namespace Gamelogic.Grids
{
	public class GridBehaviour<TPoint> : MonoBehaviour where TPoint : IGridPoint<TPoint>
	{
		public IGrid<TileCell, TPoint> Grid { get; private set; }

		public virtual void InitGrid() { }

		// On waking, before any Start: cells read the grid from their own Start.
		void OnEnable()
		{
			var grid = new PointyHexGrid<TileCell>();
			foreach (Transform child in transform)
			{
				TileCell cell = child.GetComponent<TileCell>();
				if (cell == null) continue;
				string[] xy = child.name.Trim('(', ')').Split(',');
				grid[new PointyHexPoint(int.Parse(xy[0]), int.Parse(xy[1]))] = cell;
			}
			Grid = (IGrid<TileCell, TPoint>)(object)grid;
			InitGrid();
		}
	}
}
