using System;
using System.Collections.Generic;
using Gamelogic.Grids;

// the grid's path searches with our own checks bolted on
public static class algomod
{
	// astar from start to goal, start included, or null if theres no way there in maxmoves or less
	// isAccessible gets (this, next, goal, path so far), checkaccessbypath gets (start, this, next, path so far),
	// path so far being the points after start up to this one, both have to say yes to take the step
	public static IEnumerable<TPoint> AStar<TCell, TPoint>(IGrid<TCell, TPoint> grid, TPoint start, TPoint goal,
		Func<TPoint, TPoint, float> heuristicCostEstimate, Func<TPoint, TPoint, TPoint, TPoint[], bool> isAccessible,
		Func<TPoint, TPoint, TPoint, TPoint[], bool> checkaccessbypath, Func<TPoint, TPoint, float> neighborToNeighborCost, int maxmoves)
		where TPoint : IGridPoint<TPoint>
	{
		PriorityQueue<float, TPoint> openset = new PriorityQueue<float, TPoint>();
		HashSet<TPoint> closedset = new HashSet<TPoint>();
		Dictionary<TPoint, TPoint> camefrom = new Dictionary<TPoint, TPoint>();
		Dictionary<TPoint, float> gscore = new Dictionary<TPoint, float>();
		Dictionary<TPoint, float> fscore = new Dictionary<TPoint, float>();
		gscore[start] = 0;
		fscore[start] = heuristicCostEstimate(start, goal);
		openset.Enqueue(start, fscore[start]);
		while (!openset.IsEmpty)
		{
			TPoint current = openset.Dequeue();
			List<TPoint> path = new List<TPoint>();
			for (TPoint p = current; !p.Equals(start); p = camefrom[p])
			{
				path.Insert(0, p);
			}
			if (current.Equals(goal))
			{
				path.Insert(0, start);
				return path;
			}
			closedset.Add(current);
			TPoint[] pathsofar = path.ToArray();
			foreach (TPoint next in grid.GetAllNeighbors(current))
			{
				float fnextcost = gscore[current] + neighborToNeighborCost(current, next);
				// too far, been there, or already on the list for less
				if (fnextcost > maxmoves || closedset.Contains(next) || (gscore.ContainsKey(next) && gscore[next] <= fnextcost))
				{
					continue;
				}
				if (!isAccessible(current, next, goal, pathsofar) || !checkaccessbypath(start, current, next, pathsofar))
				{
					continue;
				}
				float fnextguess = fnextcost + heuristicCostEstimate(next, goal);
				if (gscore.ContainsKey(next))
				{
					openset.Replace(next, fscore[next], fnextguess);
				}
				else
				{
					openset.Enqueue(next, fnextguess);
				}
				camefrom[next] = current;
				gscore[next] = fnextcost;
				fscore[next] = fnextguess;
			}
		}
		return null;
	}

	// every point the mover can get to from start within moveRange, start included
	// a step goes only where isAccessible says yes and stackcheck (handed the points as objects) says no
	public static IEnumerable<TPoint> GetPointsInRange<TCell, TPoint>(IGrid<TCell, TPoint> grid, TPoint start,
		Func<TCell, TCell, bool> isAccessible, Func<object, object, bool> stackcheck, Func<TPoint, TPoint, int> getCellMoveCost, int moveRange)
		where TPoint : IGridPoint<TPoint>
	{
		PriorityQueue<int, TPoint> openset = new PriorityQueue<int, TPoint>();
		Dictionary<TPoint, int> costsofar = new Dictionary<TPoint, int>();
		costsofar[start] = 0;
		openset.Enqueue(start, 0);
		while (!openset.IsEmpty)
		{
			TPoint current = openset.Dequeue();
			foreach (TPoint next in grid.GetAllNeighbors(current))
			{
				int inextcost = costsofar[current] + getCellMoveCost(current, next);
				if (inextcost > moveRange || (costsofar.ContainsKey(next) && costsofar[next] <= inextcost))
				{
					continue;
				}
				if (!isAccessible(grid[current], grid[next]) || stackcheck(current, next))
				{
					continue;
				}
				if (costsofar.ContainsKey(next))
				{
					openset.Replace(next, costsofar[next], inextcost);
				}
				else
				{
					openset.Enqueue(next, inextcost);
				}
				costsofar[next] = inextcost;
			}
		}
		return costsofar.Keys;
	}
}
