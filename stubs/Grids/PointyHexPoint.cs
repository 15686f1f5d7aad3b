// Stand-in for Gamelogic.Grids' PointyHexPoint: an axial hex coordinate (X, Y) with the six
// neighbour directions, vector arithmetic, equality, hex distance and the neighbours.
using System.Collections.Generic;

namespace Gamelogic.Grids
{
	public struct PointyHexPoint : IGridPoint<PointyHexPoint>
	{
		public static readonly PointyHexPoint Zero = new PointyHexPoint(0, 0);
		public static readonly PointyHexPoint East = new PointyHexPoint(1, 0);
		public static readonly PointyHexPoint West = new PointyHexPoint(-1, 0);
		public static readonly PointyHexPoint NorthEast = new PointyHexPoint(0, 1);
		public static readonly PointyHexPoint NorthWest = new PointyHexPoint(-1, 1);
		public static readonly PointyHexPoint SouthEast = new PointyHexPoint(1, -1);
		public static readonly PointyHexPoint SouthWest = new PointyHexPoint(0, -1);
		static readonly PointyHexPoint[] directions = { East, NorthEast, NorthWest, West, SouthWest, SouthEast };

		public int X { get; }
		public int Y { get; }
		public PointyHexPoint(int x, int y) { X = x; Y = y; }

		public int SpliceIndex => 0;
		public int SpliceCount => 1;

		// Steps between the two cells: the third axial coordinate is -(X + Y).
		public int DistanceFrom(PointyHexPoint other)
		{
			int dx = X - other.X, dy = Y - other.Y;
			return (System.Math.Abs(dx) + System.Math.Abs(dy) + System.Math.Abs(dx + dy)) / 2;
		}

		public IEnumerable<PointyHexPoint> GetNeighbors()
		{
			foreach (PointyHexPoint d in directions) yield return this + d;
		}

		public static PointyHexPoint operator +(PointyHexPoint a, PointyHexPoint b) => new PointyHexPoint(a.X + b.X, a.Y + b.Y);
		public static PointyHexPoint operator -(PointyHexPoint a, PointyHexPoint b) => new PointyHexPoint(a.X - b.X, a.Y - b.Y);
		public static bool operator ==(PointyHexPoint a, PointyHexPoint b) => a.X == b.X && a.Y == b.Y;
		public static bool operator !=(PointyHexPoint a, PointyHexPoint b) => !(a == b);
		public bool Equals(PointyHexPoint other) => this == other;
		public override bool Equals(object o) => o is PointyHexPoint p && p == this;
		public override int GetHashCode() => X * 7919 + Y;
		public override string ToString() => "(" + X + ", " + Y + ")";
	}
}
