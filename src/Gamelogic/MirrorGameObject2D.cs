using UnityEngine;

using System.Collections.Generic;
using System.Collections;
using System;
namespace Gamelogic
{ 
	/// <summary>
	/// Receives whole-second ticks and a final call when time runs out.
	/// </summary>
	public interface IClockListener
	{
		void OnSecondsChanged(int seconds);
		void OnTimeOut();
	}

	/// <summary>
	/// Covariant in T, so a generator of a derived type can be used as one of its base type.
	/// </summary>
	public interface IGenerator<out T>
	{
		T Next();
	}
}
namespace Gamelogic.Grids
{
		/// <summary>
		/// A cell that has a color.
		/// </summary>
		public interface IColorableCell : ICell
		{
			/// <summary>
			/// Readable and writable so grid code can recolour a cell in place.
			/// </summary>
			Color Color { get; set; }
		}

				/// <summary>
		/// An IEdge is a Vertex-type point located on the edge of a face of an EdgeFormType grid. 
		/// For example, each square in a SquareFormType square grid has four adjecent IEdges.
		/// (IAdjacentVertices returns the IEdges corresponding to a SquareFormType square grid).  A
		/// </summary>
		/// <typeparam name="TPoint">A point of a grid located at the center of a face.</typeparam>
		public interface IEdge<TPoint>
		{
			/// <summary>
			/// Returns the faces adjacent to this edge.
			/// </summary>
			/// <returns>Returns the faces adjacent to this edge.</returns>
			IEnumerable<TPoint> GetEdgeFaces();
		}
		
		/// <summary>
		/// Even grids are grids that work like vector points - they can be combined like vectors and are
		/// invariant under translation. This means that an arrow pointing from one grid point to the other does not
		/// depend on the actual grid point, but only on how the two grid points are related by their index, i.e.
		/// (4, 5, 7) - (3, 3, 1) == (1, 4,7) - (0, 2, 1) == (1, 2, 6)
		/// 
		/// A couple of useful things stem from this idea:
		/// (1) Instead of writing duplicate copies of code, we write one copy, but provide it with different
		///      grid points (e.g. neighbor directions).
		/// 
		/// (2) The types Grid{Point} and GridPoint are allowed to differ, which gives us a tremendous flexibility
		///      - we can choose a more complicated type for display and wrap which a simpler type for computations
		///      (like HexPoint -> of OffsetPoint or CubePoint).
		/// </summary>
		public interface IEvenGrid<TCell, TPoint, TBasePoint> : IVectorGrid<TCell, TPoint, TBasePoint>
		where TPoint : ISplicedVectorPoint<TPoint, TBasePoint>, IGridPoint<TPoint>
		where TBasePoint : IVectorPoint<TBasePoint>, IGridPoint<TBasePoint>
		{
			/// <summary>
			/// Returns the principle neighbor directions. These are the most common neighbor directions - the
			/// 4 principle directions in a square grid, or the core 6 neighbor directions in a hex grid
			/// and the "mirror image" in the case of cube points. Some people use the below diagram for
			/// create hex grids with adjancy rule in either north-south or east-west directions.
			/// </summary>
			/// <returns></returns>
			IEnumerable<TPoint> GetPrincipleNeighborDirections();
		}
		
			/// <summary>
			/// Convenience interface.
			/// </summary>
			public interface IGLScriptableObject
			{
				/// <summary>
				/// The double underscore marks a hook for refreshing presentation; forceUpdate asks
				/// for a redraw even without changes.
				/// </summary>
				void __UpdatePresentation(bool forceUpdate);
			}
		
		/// <summary>
		/// A generic equatable grid point that wraps has index values that do not practically serve as
		/// array indices. For example, an HexPoint may have i or j indices that are nagative or exceed 
		/// the size of the grid. This is not a practical problem because hex related code tends to not
		/// use grids. Nevertheless it is effectively possible to create a Dictionary of hex points
		/// that can then be offset to 0.
		/// </summary>
		public interface IGridPoint<TPoint> : IGridPoint, IEquatable<TPoint>
		where TPoint : IGridPoint<TPoint>
		{
			/// <summary>
			/// Returns the distance, in graph terms, to another grid point.
			/// </summary>
			/// <param name="other">The other grid point.</param>
			/// <returns></returns>
			int DistanceFrom(TPoint other);
			
	/// <summary>
	/// A value of the grid referred to by this instance. 
	/// </summary>
	int SpliceIndex { get; }
	
	
	/// <summary>
	/// An upper bound on the value of SpliceValue.
	/// </summary>
	int SpliceCount { get; }
			
		}
		
		/// <summary>
		/// A type implementing this interface represents a set of points in 2D coordinate space ℤ2.
		/// </summary>
		/// <typeparam name="TPoint">The type of point. A type safe enum is useful here.</typeparam>
		public interface IGridSpace<TPoint> : IEnumerable<TPoint>
		where TPoint : IGridPoint<TPoint>
		{
			/// <summary>
			/// Returns true if the space contains the given point.
			/// </summary>
			/// <param name="point">The point to check.</param>
			/// <returns>True if the space contains the point</returns>
			bool Contains(TPoint point);
		}
		
		/// <summary>
		/// A GridPointMap is a dictionary that maps a grid point to a Vector. Currently not checked
		/// is that the grid points are generated by the same type of GridSpace, for example, a map for
		/// a hex grid will likely not work for a square grid. It is ensured, however, that the  number
		/// points maps is diciated by the number of points of the GridSpace.
		/// 
		/// The point is to generalize the idea of how a GridPoint (such as CubePoint) gets translated to
		/// a concrete screen position.
		/// </summary>
		/// <remarks>
		/// This would be lot nicer if we had Getter or covariance / contravariance.
		/// </remarks>
		/// <typeparam name="TPoint">The grid point type for the point in a grid - for example a CubePoint</typeparam>
		public interface IGridToWorldMap<TPoint> where TPoint : IGridPoint<TPoint>
		{
			/// <summary>
			/// Read-only mapping from a grid point to a 2D world position.
			/// </summary>
			Vector2 this[TPoint point] { get; }
		}
		
		/// <summary>
		/// A type implementing this interface represents a grid in 2D coordinate space ℤ2.
		/// </summary>
		/// <typeparam name="TPoint">The type of point. A type safe enum is useful here.</typeparam>
		public interface IGrid<TPoint> : IGridSpace<TPoint> where TPoint : IGridPoint<TPoint>
		{
			/// <summary>
			/// The value for each valid index. Accessing data here is O(1).
			/// </summary>
			object this[TPoint point] { get; set; }
			
			
			/// <summary>
			/// Gets all neighbors of the point, i.e. neighboring values.
			/// </summary>
			/// <param name="point">The index of the point for which to get 
			/// the neighbors. If this point does not exist, and exception is thrown.</param>
			/// <returns>The neighbors of the given point.</returns>
			/// <exception cref="ArgumentException">Throw when the given index is not
			/// is not "contained" in this collection.</exception>
			IEnumerable<TPoint> GetAllNeighbors(TPoint point);
			
			/// <summary>
			/// Clones the structural information only.
			/// </summary>
			/// <typeparam name="TNewCell">The new point generator.</typeparam>
			/// <returns>A clone with the same topology, but filled with elements
			/// generated by the given generator.</returns>
			IGrid<TNewCell, TPoint> CloneStructure<TNewCell>();
			
	/// <summary>
	/// Gets at least n points. More points may be returned. Use this to generate
	/// a map on which to place your larger features like mountains or cities.
	/// </summary>
	/// <param name="n">The minimum number of points to return.</param>
	/// <returns>At least n points from this grid.</returns>
	IEnumerable<TPoint> GetLargeSet(int n);
	
	/// <summary>
	/// Gets a subset of values suitable for placing storage houses and other large structures.
	/// To get a larger set of samples use GetLargeSet.
	/// 
	/// For example, in a hex grid map, this method may return a hexagonal subset of the map that does
	/// not include the boundary.
	/// </summary>
	/// <returns>All storage points for this grid.</returns>
	IEnumerable<TPoint> GetStoragePoints();
	
			
			/// <inheritdoc/>
			IEnumerable Values { get; }
		}
		
		/// <summary>
		/// A type implementing this interface represents a grid in 2D coordinate space ℤ2.
		/// </summary>
		/// <typeparam name="TCell">The type of element in the grid.</typeparam>
		/// <typeparam name="TPoint">The type of point. A type safe enum is useful here.</typeparam>
		public interface IGrid<TCell, TPoint> : IGrid<TPoint>, IEnumerable, IGridSpace<TPoint>
		where TPoint : IGridPoint<TPoint>
		{
			/// <inheritdoc/>
			new TCell this[TPoint point] { get; set; }		
			
			/// <inheritdoc/>
			new IEnumerable<TCell> Values { get; }
		}
		
		/// <summary>
		/// Maps both ways between grid points and 3D positions, and can drop to a 2D map.
		/// </summary>
		public interface IMap3D<TPoint> where TPoint : IGridPoint<TPoint>
		{
			/// <summary>
			/// Grid point to world position.
			/// </summary>
			Vector3 this[TPoint point] { get; }
			/// <summary>
			/// World position back to a grid point.
			/// </summary>
			TPoint this[Vector3 point] { get; }
			
			IMap<TPoint> To2D();
		}
		
		/// <summary>
		/// Returns the point brought back into range, for grids whose edges wrap.
		/// </summary>
		public interface IPointWrapper<TPoint> where TPoint : IGridPoint<TPoint>
		{
			TPoint Wrap(TPoint point);
		}
		
		/// <summary>
		/// A type implementing this interface represents a shape in 2D coordinate space ℤ2.
		/// </summary>
		/// <typeparam name="TPoint">The type of point. A type safe enum is useful here.</typeparam>
		public interface IShape<TPoint> : IEnumerable<TPoint>
		where TPoint : IGridPoint<TPoint>
		{
			/// <summary>
			/// True if the shape contains the point.
			/// </summary>
			/// <param name="point">The point to check.</param>
			/// <returns>True if the points is on the shape.</returns>
			bool Contains(TPoint point);
		}
		
		/// <summary>
		/// Indicates that a grid point (such as a square point) can be used to create an EdgeGrid.
		/// </summary>
		/// <typeparam name="TPoint">The grid point that represents a point on the edge of a regular polygon.</typeparam>
		public interface ISupportsEdgeGrid<TPoint> where TPoint : IGridPoint<TPoint>
		{
			/// <summary>
			/// The new grid keeps this point type but holds TNewCell values.
			/// </summary>
			IGrid<TNewCell, TPoint> MakeEdgeGrid<TNewCell>();
		}
		
		/// <summary>
		/// Indicates that a shape implements a method that return all the edges on the shape.
		/// </summary>
		/// <typeparam name="TVertexPoint">A grid point type that represents the corners of polygon
		/// (which may be truncated - the vertices - or transformed back to the actual points).</typeparam>
		public interface ISupportsEdges<TVertexPoint>
		{
			/// <summary>
			/// Gets a list of points located at the edges of polygons.
			/// </summary>
			/// <returns>All edges on this shape.</returns>
			IEnumerable<TVertexPoint> GetEdges();
		}
		
		/// <summary>
		/// Indicates that a grid point (such as a square point) can be used to create a VertexGrid.
		/// </summary>
		/// <typeparam name="TPoint">The grid point that represents the corner of a regular polygon.</typeparam>
		public interface ISupportsVertexGrid<TPoint> where TPoint : IGridPoint<TPoint>
		{
			/// <summary>
			/// As with edge grids, only the cell type changes.
			/// </summary>
			IGrid<TNewCell, TPoint> MakeVertexGrid<TNewCell>();
		}
		
		/// <summary>
		/// Indicates that a shape implements a method that return all the vertices on the shape.
		/// </summary>
		/// <typeparam name="TVertexPoint">A grid point type that represents the vertices of polygon
		/// (which may be truncated to correspond (more or less precisely) with the actual points).</typeparam>
		public interface ISupportsVertices<TVertexPoint>
		{
			/// <summary>
			/// Gets a list of points located at the vertices of polygons.
			/// </summary>
			/// <returns>All edges on this shape.</returns>
			IEnumerable<TVertexPoint> GetVertices();
		}
		
		/// <summary>
		/// Tiles are like terrian height maps (IMap2Ds) in that they have a height (low, flat and up).
		/// Tiles are defines as grids that are flat on the bottom for all cell values they are defined for
		/// but may have landmasses (walls) in 3D space that are considered part of the shape of the grid.
		/// Note the ITile is a grid, not an actual tile.
		/// </summary>
		/// <typeparam name="TPoint">The type point used to reference each 2D map value.</typeparam>
		public interface ITileGrid<TPoint> : IGridBuilderBase
		{
			/// <summary>
			/// Same presentation hook as IGLScriptableObject, declared here separately.
			/// </summary>
			void __UpdatePresentation(bool forceUpdate);
		}
		
		/// <summary>
		/// A grid that uses points as vectors.
		/// </summary>
		/// <typeparam name="TPoint">The type of point to use. The point is required to define addition and negation,
		/// to allow creation of vectors, and equality testing.</typeparam>
		/// <typeparam name="TCell">The value for each cell in the grid.</typeparam>
		public interface IVectorGrid<TCell, TPoint, TBasePoint> : IGrid<TCell, TPoint>
		where TPoint : ISplicedVectorPoint<TPoint, TBasePoint>, IGridPoint<TPoint>
		where TBasePoint : IVectorPoint<TBasePoint>, IGridPoint<TBasePoint>
		{
			/// <summary>
			/// Returns a collection of neighbor directions for a given grid cell.
			/// 
			/// The directions returned by this method are stil wrapped, so their cycle may be adjusted
			/// based on the position.
			/// </summary>
			/// <param name="cellIndex">The index of the grid cell.</param>
			/// <returns>The possible neighbor directions for a given point as grid points.</returns>
			IEnumerable<TPoint> GetNeighborDirections(int cellIndex);
		}
		
		/// <summary>
		/// A Vertex is a Vertex-type point corresponding to a corner of a grid. For example, since a
		/// square has four corners, each SquareFormType squre grid face has four Vertices.
		/// (IAdjacentVertices returns the vertices available for this shape via the GetAdjacentVertices method).
		/// </summary>
		/// <typeparam name="TPoint">A point of a grid located at the center of a face.</typeparam>
		public interface IVertex<TPoint>
		{
			/// <summary>
			/// Returns the faces adjacent to this vertex.
			/// </summary>
			/// <returns>The faces of this grid adjacent to this vertex.</returns>
			IEnumerable<TPoint> GetVertexFaces();
		}
		
		/// <summary>
		/// The plane on a 2D grid that a position is mapped to when translated to 3D.
		/// </summary>
		[System.Serializable]
		public enum MapPlane
		{
			/// <summary>
			/// The xy-plane.
			/// </summary>
			XY,
			
			/// <summary>
			/// The xz-plane.
			/// </summary>
			XZ
		}
}
