/*
 * Chooses a corner piece for each grid vertex from the four cells around it. For each of the
 * (numberOfColumns+1) × (numberOfRows+1) vertices, it asks isAvailable about four neighbouring
 * cells. It packs the answers into a 4-bit mask that indexes corners, picks a variant at random or
 * by position, and passes the piece to the result callback. Because the loops are inclusive and
 * the neighbours step back by one, isAvailable receives -1 and the full column and row counts as
 * indices.
 */
using System;
using System.Collections.Generic;
using Random = UnityEngine.Random;

[Serializable]
public class Corner
{
	public UnityEngine.GameObject[] variants;
}

[Serializable]
public class Corners
{
	public CornerFillKind fillKind;
	public Corner[] corners;

	public void FillCorners(int numberOfColumns, int numberOfRows, Func<int, int, bool> isAvailable, Action<int, int, UnityEngine.GameObject> result, bool invert = false)
	{
		for (int i = 0; i <= numberOfColumns; i++)
		{
			for (int j = 0; j <= numberOfRows; j++)
			{
				bool leftUp = isAvailable(i, j - 1);
				bool rightUp = isAvailable(i, j);
				bool leftDown = isAvailable(i - 1, j);
				bool rightDown = isAvailable(i - 1, j - 1);
				// Invert swaps filled and empty cells, which maps each mask m to 15 - m.
				if (invert)
				{
					leftUp = !leftUp;
					rightUp = !rightUp;
					leftDown = !leftDown;
					rightDown = !rightDown;
				}
				
				// Example: only leftUp and leftDown true give 1 + 4 = 5. All 16 masks need an
				// entry in corners.
				int cornerIndex =
					(leftUp ? 1 : 0) +
					(rightUp ? 2 : 0) +
					(leftDown ? 4 : 0) +
					(rightDown ? 8 : 0);
				// A missing entry or an empty variant list logs an error and skips that vertex,
				// with no callback.
				if (cornerIndex >= corners.Length)
				{
					UnityEngine.Debug.LogError("Not corner with index " + cornerIndex);
					continue;
				}

				Corner corner = corners[cornerIndex];
				if (corner.variants.Length == 0)
				{
					UnityEngine.Debug.LogError("Not corner with index " + cornerIndex);
					continue;
				}

				int variant = 0;
				switch (fillKind)
				{
					case CornerFillKind.Random:
						variant = Random.Range(0, corner.variants.Length);
						break;
					case CornerFillKind.Default:
					case CornerFillKind.Anternation:
						// The variant alternates with the parity of i+j. With two variants, an
						// even sum picks 0. For the masks listed below, that choice is flipped
						// when there are exactly two variants.
						variant = (i + j) % corner.variants.Length;

						List<int> anternationIndexes = new List<int>
						{
							2, 
							4, 
							7, 
							9, 
							11, 
							13,
							14
						};
						
						if (anternationIndexes.Contains(cornerIndex) && corner.variants.Length == 2)
						{
							variant = 1 - variant;
						}
						break;
				}

				result(i, j, Utils.GetArrayElement(corner.variants, variant, true));
			}
		}
	}
}
