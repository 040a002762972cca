/*
 * Abstract base for anything placed in a grid cell, tying each instance to its cell and leaving
 * scoring, movement and reaction rules to subclasses.
 */
using System;
using UnityEngine;

public abstract class CellContent : MonoBehaviour {
	internal Cell cell;

	protected int ignoreCombo = 0;
	static int nameIndex;

	public virtual void ManualStart(Cell cell1) {
		// The static counter makes each name unique across instances, e.g. "Jelly (3x5)12".
		name= string.Format("{0} ({1}x{2}){3}", GetType().Name, cell1.column, cell1.row, nameIndex++);
		cell = cell1;
	}

	public abstract void OnCandyKilled();
	public abstract bool CanMove();
	public abstract void OnNeighbourKilled(int comboId);
	public abstract void ClearContent();
	public abstract int GetEstimatedScore();
	public abstract int GetNeighbourEstimatedScore();
	public abstract CellKind GetCellKind();

	public virtual void Kill() {
		cell.content = null;
		UnityEngine.Object.Destroy(this.gameObject);
	}

	public void IgnoreCombo(int comboId) { ignoreCombo = comboId; }
}
