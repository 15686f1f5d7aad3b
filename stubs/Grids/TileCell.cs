// Stand-in for Gamelogic.Grids' TileCell: the cell component of a grid, holding its colour.
using UnityEngine;

namespace Gamelogic.Grids
{
	public class TileCell : MonoBehaviour, IColorableCell
	{
		// The colour the cell is shown in; no renderer colours here, so the cell keeps it.
		public Color Color { get; set; } = Color.white;
	}
}
