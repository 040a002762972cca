/*
 * Serializable pairing of an item kind and color with the UI movement target for that combination.
 */
using UnityEngine;
using System;

[Serializable]
public class CandyItemColorEntry {
	public ItemKind		itemKind;
	public ColorKind	colorKind;
	public CandyMovementTarget	uiMovementTarget;
}
