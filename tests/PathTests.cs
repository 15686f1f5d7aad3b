/*
 * Tests algomod's A* and range search on a 6 by 6 pointy hex grid of TileCell objects with a
 * mutable blocked set, and ShortestPathGraphSearch on a small weighted graph.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Gamelogic.Grids;
using UnityEngine;
using Xunit;

public class PathTests
{
	static PointyHexPoint P(int x, int y) => new PointyHexPoint(x, y);

	[Fact]
	public void AlgomodGoesRoundObstaclesWithinItsMovesAndFindsThePointsInRange()
	{
		EngineLoop.Reset();
		var grid = new PointyHexGrid<TileCell>();
		for (int x = 0; x < 6; x++)
			for (int y = 0; y < 6; y++)
				grid[P(x, y)] = new GameObject("(" + x + ", " + y + ")").AddComponent<TileCell>();
		var blocked = new HashSet<PointyHexPoint> { P(2, 0), P(2, 1), P(2, 2), P(1, 3) };
		// Accepts a step only when its destination is not in blocked; the other arguments are
		// ignored.
		Func<PointyHexPoint, PointyHexPoint, PointyHexPoint, PointyHexPoint[], bool> open = (a, b, goal, path) => !blocked.Contains(b);
		Func<PointyHexPoint, PointyHexPoint, PointyHexPoint, PointyHexPoint[], bool> any = (s, a, b, path) => true;
		IEnumerable<PointyHexPoint> Path(PointyHexPoint goal, int moves) =>
			algomod.AStar<TileCell, PointyHexPoint>(grid, P(0, 1), goal, (p, q) => p.DistanceFrom(q), open, any, (p, q) => 1f, moves);

		// Eight points include start and goal, so the detour takes seven moves; with six moves no
		// path is returned.
		PointyHexPoint[] round = Path(P(4, 1), 7).ToArray();
		Assert.Equal(8, round.Length);
		Assert.Equal(P(0, 1), round[0]);
		Assert.Equal(P(4, 1), round[7]);
		Assert.DoesNotContain(round, blocked.Contains);
		Assert.Null(Path(P(4, 1), 6));
		// Blocking the whole x = 3 column cuts the start off from (4, 1), so even 99 moves give
		// null.
		blocked.UnionWith(Enumerable.Range(0, 6).Select(y => P(3, y)));
		Assert.Null(Path(P(4, 1), 99));

		var inrange = algomod.GetPointsInRange<TileCell, PointyHexPoint>(grid, P(0, 0), (a, b) => b.name != "(1, 0)",
			(a, b) => (PointyHexPoint)b == P(1, 1), (p, q) => 1, 2).ToList();
		// Compared after sorting by string so the order of GetPointsInRange's output does not
		// matter; (1, 0) and (1, 1) are expected to be absent.
		Assert.Equal(new[] { P(0, 0), P(0, 1), P(0, 2) }.OrderBy(p => p.ToString()), inrange.OrderBy(p => p.ToString()));
	}

	// A graph of numbered nodes; the actions are the target nodes.
	class Graph : IShortestPath<int, int>
	{
		/// <summary>
		/// Directed edges keyed by (from, to) with their cost; Expand lists each edge leaving a
		/// node.
		/// </summary>
		public Dictionary<(int, int), float> edges = new Dictionary<(int, int), float>();
		public IEnumerable<int> Expand(int state) => edges.Keys.Where(e => e.Item1 == state).Select(e => e.Item2);
		public int ApplyAction(int state, int action) => action;
		/// <summary>
		/// A zero heuristic turns the search into plain cheapest-first.
		/// </summary>
		public float Heuristic(int from, int to) => 0;
		public float ActualCost(int state, int action) => edges[(state, action)];
	}

	[Fact]
	public void ShortestPathGraphSearchPlansTheCheapestRoute()
	{
		var graph = new Graph();
		// Going direct 1→4 costs 5, going 1→2→3→4 costs 3; node 5 has only an edge into 1, so it
		// cannot be reached from 1.
		graph.edges[(1, 4)] = 5; graph.edges[(1, 2)] = 1; graph.edges[(2, 3)] = 1; graph.edges[(3, 4)] = 1; graph.edges[(5, 1)] = 1;
		var search = new ShortestPathGraphSearch<int, int>(graph);
		// The result lists the actions taken, which are the nodes entered, not the start.
		Assert.Equal(new[] { 2, 3, 4 }, search.GetShortestPath(1, 4));
		// Same start and goal gives an empty path; an unreachable goal gives null.
		Assert.Empty(search.GetShortestPath(4, 4));
		Assert.Null(search.GetShortestPath(1, 5));
	}
}
