// Stand-in for Gamelogic.Grids' PointyHexGrid<TCell>: a hex grid whose shape is the set of points
// it holds, each with its cell. A point outside the shape reads as no cell.
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Gamelogic.Grids
{
	public class PointyHexGrid<TCell> : IGrid<TCell, PointyHexPoint>
	{
		readonly Dictionary<PointyHexPoint, TCell> cells = new Dictionary<PointyHexPoint, TCell>();

		public TCell this[PointyHexPoint point]
		{
			get => cells.TryGetValue(point, out TCell cell) ? cell : default(TCell);
			set => cells[point] = value;
		}
		object IGrid<PointyHexPoint>.this[PointyHexPoint point] { get => this[point]; set => this[point] = (TCell)value; }

		public bool Contains(PointyHexPoint point) => cells.ContainsKey(point);
		public IEnumerator<PointyHexPoint> GetEnumerator() => cells.Keys.GetEnumerator();
		IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();

		public IEnumerable<PointyHexPoint> GetAllNeighbors(PointyHexPoint point) => point.GetNeighbors().Where(Contains);
		public IEnumerable<TCell> Values => cells.Values;
		IEnumerable IGrid<PointyHexPoint>.Values => Values;

		// Same points, empty cells.
		public IGrid<TNewCell, PointyHexPoint> CloneStructure<TNewCell>()
		{
			var clone = new PointyHexGrid<TNewCell>();
			foreach (PointyHexPoint p in this) clone[p] = default(TNewCell);
			return clone;
		}

		// The inner points, those with all six neighbours in the grid.
		public IEnumerable<PointyHexPoint> GetStoragePoints() => this.Where(p => GetAllNeighbors(p).Count() == 6).ToList();

		// The storage points when there are n of them, else every point.
		public IEnumerable<PointyHexPoint> GetLargeSet(int n)
		{
			List<PointyHexPoint> inner = GetStoragePoints().ToList();
			return inner.Count >= n ? inner : this.ToList();
		}
	}
}
