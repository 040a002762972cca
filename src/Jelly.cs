/*
 * Layered jelly: clearing it removes this object and, if layers remain, puts a jelly with one
 * layer fewer in the same cell.
 */
using UnityEngine;

public class Jelly : AbstractJelly {
	int layers;

	public virtual void ManualStart(Cell cell1, int layers1) {
		layers = layers1;
		base.ManualStart(cell1);
	}	

	public override void OnCandyKilled() {
		ClearContent();
	}

	public override void ClearContent ()
	{
		Kill();
		// Kill has already set cell.content to null; e.g. 3 layers leaves a 2-layer jelly.
		if (layers > 1) cell.AddJelly(layers - 1);
		The.gameLogic.CheckJelly();
	}

	public override int GetEstimatedScore() {
		return 200;
	}

	public override int GetNeighbourEstimatedScore() {
		return 0;
	}

	public override bool CanMove() {
		return true;
	}

	public override void OnNeighbourKilled (int comboId) {}

	public override CellKind GetCellKind() {
		return CellKind.Jelly1;
	}
}
