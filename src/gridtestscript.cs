/*
 * Test grid behaviour that colours the pointy-hex grid's origin cell black.
 */
using UnityEngine;
using Gamelogic.Grids;

public class gridtestscript : GridBehaviour<PointyHexPoint> {

	public override void InitGrid () {
			Grid[PointyHexPoint.Zero].Color= Color.black;
	}
}
