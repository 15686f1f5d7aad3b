using UnityEngine;
using System;
using System.Collections.Generic;

public interface IShortestPath<State,Action>
{
	IEnumerable<Action> Expand (State state);
	
	// Actions must know how to apply themselves to a state and return the resulting state
	State ApplyAction(State state, Action action);
	
	// Must be admissible for A*
	float Heuristic(State from, State to);
	
	// The cost of taking an action in a state
	float ActualCost(State state, Action action);
}

/// <summary>
/// A* search that returns the actions from fromState to toState in order. It returns an empty list
/// when the two states are equal and null when the frontier runs dry.
/// </summary>
public class ShortestPathGraphSearch<State, Action>
{
	private IShortestPath<State,Action> info;	
	
	public ShortestPathGraphSearch(IShortestPath<State, Action> info) { this.info = info; }
	
	public List<Action> GetShortestPath(State fromState, State toState)
	{
		var frontier = new PriorityQueue<float, SearchNode<State, Action>>();
		var explored = new HashSet<State>();
		
		// Hash states to search nodes to avoid having to search the frontier collection linearly
		// This is an optimization
		var statesToSearchNodesInFrontier = new Dictionary<State, SearchNode<State,Action>>();
		
		// The root has g = 0 and carries default(Action), which BuildSolution leaves out of the
		// plan.
		SearchNode<State, Action> root = new SearchNode<State, Action>(null, 0, 0, fromState, default(Action));
		frontier.Enqueue(root, 0);
		statesToSearchNodesInFrontier.Add(fromState, root);
		
		// The goal is tested when a node is dequeued, not when it is generated, so a cheaper path
		// found later can still win.
		while(!frontier.IsEmpty)
		{
			// Take the highest priority (lowest f value) node on the frontier
			var node = frontier.Dequeue();
			// This keeps the map holding exactly the nodes still queued, so the lookup below
			// matches the frontier.
			statesToSearchNodesInFrontier.Remove(node.state);

			// goal test
			if(node.state.Equals(toState))
				return BuildSolution(node);
			
			// Mark this node as explored
			explored.Add(node.state);
			
			foreach (var action in info.Expand (node.state)) 
			{
				var childState = info.ApplyAction(node.state, action);
				SearchNode<State, Action> foundSearchNode = null;
				var nodeInFrontier = statesToSearchNodesInFrontier.TryGetValue(childState, out foundSearchNode);
				
				// Explored states are never reopened, even if a cheaper path to them turns up
				// later.
				if(!explored.Contains(childState) &&
					!nodeInFrontier)
				{					
					// The node isn't in the frontier or the explored set
					// create a new search node and add it to the frontier
					var childNode = CreateSearchNode(node, action, childState, toState);
					frontier.Enqueue(childNode, childNode.f);
					statesToSearchNodesInFrontier.Add(childState, childNode);
				}
				else if(nodeInFrontier)
				{
					// This node is already in the frontier, see if we have found a new better path to it
					// If so, lower the priority of the node in the frontier and take the new path
					var childNode = CreateSearchNode(node, action, childState, toState);
					// Only a strictly lower f changes the queued entry; on a tie the first path
					// found is kept.
					if(foundSearchNode.f > childNode.f)
					{						
						frontier.Replace(foundSearchNode, foundSearchNode.f, childNode.f);
						foundSearchNode.parent = node; foundSearchNode.g = childNode.g; foundSearchNode.f = childNode.f; foundSearchNode.action = action;
					}
				}
			}
		}
		
		// Didn't find one, return null
		return null;
	}
	
	private SearchNode<State, Action> CreateSearchNode(SearchNode<State, Action> node, Action action, State child, State toState)
	{
		float actualCost = info.ActualCost(node.state, action);				
		var heuristicCost = info.Heuristic(child, toState);
		// f = g + h. For example, a parent g of 3, a step cost of 2 and a heuristic of 4 give g 5
		// and f 9.
		return new SearchNode<State, Action>(node, node.g + actualCost, node.g + actualCost + heuristicCost, child, action);
	}
	
	private List<Action> BuildSolution(SearchNode<State,Action> searchNode)
	{
		var plan = new List<Action>();
		
		while(searchNode != null)
		{
			// Any step whose action equals default(Action) is left out of the plan, not just the
			// root's.
			if(searchNode.action != null && !searchNode.action.Equals(default(Action)))					
				plan.Insert(0, searchNode.action);
			searchNode = searchNode.parent;
		}
		
		return plan;
	}
	
	// Can't use floats as priority queue keys, so make a non-primitive type wrapper
	// that does implement IComparable
	private class Float : IComparable<Float>
	{		
		public readonly float f;
		
		public Float(float f)
		{
			this.f = f;
		}
		
		public int CompareTo (Float other)
		{
			return f.CompareTo(other.f);
		}
		
		public override bool Equals (object obj)
		{
			if(obj == null) return false;
			Float p = obj as Float;
			if (p == null) return false;
			return f == p.f;
		}
		
		public bool Equals (Float p)
		{
			if(p == null) return false;
			return f == p.f;
		}
		
		public override int GetHashCode()
		{
			return f.GetHashCode();
		}
	}
}
