// Stand-in for the Gamelogic.Grids interfaces that src/Gamelogic/MirrorGameObject2D.cs names but
// does not declare; only their names are used.
namespace Gamelogic.Grids
{
	public interface IGridPoint { }
	public interface IVectorPoint<TPoint> { }
	public interface ISplicedVectorPoint<TPoint, TBasePoint> { }
	public interface ICell { }
	public interface IGridBuilderBase { }
	public interface IMap<TPoint> { }
}
