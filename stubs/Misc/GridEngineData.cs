// Stand-in for the grid engine's data namespace, which actionaoe and checkbuff import and nothing
// of which they use.
namespace GridEngineData
{
	internal static class GridEngineDataNamespace { }
}
