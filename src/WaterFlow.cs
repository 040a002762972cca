/*
 * Simulates water spreading across the board on a grid refined into 6×6 subcells per logical cell,
 * with padding cells around the field. ManualStart must run first to size the arrays, and Add then
 * seeds sources. ManualUpdate is called each frame by the owner: it raises subcell levels from the
 * neighbours that game logic allows, reports fills to abstract hooks that subclasses draw with,
 * and floods a logical cell once all 36 of its subcells are full. The front array limits the work
 * to cells that the water has reached.
 */
using UnityEngine;
using System;

public abstract class WaterFlow : MonoBehaviour {

	/// <summary>
	/// The highest field row flooded so far. It starts far below any real row so that the first
	/// flood sets it.
	/// </summary>
	internal int maxYfilled;
	protected const int scale = 6;
	const float sourceLimit = 0;
	const float floodScale = 10.5f;
	// The logical size
	protected int width;
	protected int height;
	// The visual size
	protected int widthScaled;
	protected int heightScaled;
	// The flow
	float[,] flow;
	// The flow after update
	float[,] flow2;
	// Filled cells
	bool[,] fullFilled;
	// Front of flow
	bool[,] front;
	// Check wether the cell belongs to the game field
	Func<int, int, bool> isAvailable;
	/// <summary>
	/// True after a frame in which no subcell rose. The change between frames starts or stops the
	/// water sound.
	/// </summary>
	internal bool isReady = true;
	bool isReadyPrev;
	int beforey = 1;
	int beforex = 1;
	AudioSource audioSource;

	protected abstract void FillCellFull(int x, int y);
	protected abstract void FillCellPartially(int x, int y, float t);
	protected abstract void OnFilledBigCell(int i, int j);

	/// <summary>
	/// Example: width1 8 with 1 padding cell on each side gives a width of 10 and a widthScaled of
	/// 60. The arrays are indexed as [row, column].
	/// </summary>
	public virtual void ManualStart(int width1, int height1, int beforex1, int beforey1, int afterx1, int aftery1, Func<int, int, bool> isAvailableCallback) {
		beforex = beforex1;
		beforey = beforey1;
		width = beforex + width1 + afterx1;
		height = beforey + height1 + aftery1;
		widthScaled = width * scale;
		heightScaled = height * scale;
		isAvailable = isAvailableCallback;
		flow = new float[heightScaled, widthScaled];
		flow2 = new float[heightScaled, widthScaled];
		fullFilled = new bool[height, width];
		front = new bool[height, width];
		maxYfilled = -2147482648;
	}

	// Adds a water source at the given cell side
	public void Add(int x, int y, GateSide side) {
		x += beforex;
		y += beforey;
		front[y, x] = true;
		if (side == GateSide.Center) {
			for (var j1 = 0; j1 < scale; j1++) {
				for (var i1 = 0; i1 < scale; i1++) {
					flow[y * scale + j1, x * scale + i1] = 1f;
				}
			}
			return;
		}
		int sourceX = 0;
		int sourceY = 0;
		switch (side) {
			case GateSide.Up:
				sourceX = 3;
				sourceY = 0;
				break;
			case GateSide.Right:
				sourceY = 3;
				sourceX = 5;
				break;
			case GateSide.Down:
				sourceX = 3;
				sourceY = 5;
				break;
			case GateSide.Left:
				sourceY = 3;
				sourceX = 0;
				break;
		}
		flow[y * scale + sourceY, x * scale + sourceX] = 1f;
	}

	/// <summary>
	/// Takes field coordinates.
	/// </summary>
	public bool IsFlooded(int x, int y) {
		return fullFilled[y + beforey, x + beforex];
	}

	public virtual void ManualUpdate() {

		isReadyPrev = isReady;
		isReady = true;

		for (var i = 0; i < width; i++) {
			for (var j = 0; j < height; j++) {
				var x = i - beforex;
				var y = j - beforey;
				// Skips cells the water has not reached, cells already flooded and cells outside
				// the playable field.
				if (front[j, i] && !fullFilled[j, i] && isAvailable(x, y)) {
					bool full = true;
					bool changed = false;
					for (var i1 = 0; i1 < scale; i1++) {
						for (var j1 = 0; j1 < scale; j1++) {
							var i2 = i * scale + i1;
							var j2 = j * scale + j1;

							// A speed factor between 0.35 and 1.35 that varies by subcell position
							// and over time, so the water front looks uneven.
							float noise = Math.Abs(Mathf.Sin(i2 * 0.2f + j2 * 0.3f + Time.time)) + 0.35f;
							float scaleFlowSpeed = noise * floodScale * Time.deltaTime;

							float f = flow[j2, i2];

							// Permission is checked for the whole logical cell, and subcell
							// indices are global. A subcell on a cell edge therefore pulls from
							// the adjacent cell when the direction allows it; Right, for example,
							// takes from the subcell to the left.
							var right = The.gameLogic.IsAllowedWaterFlow(x, y, GravityDirection.Right);
							if (i2 > 0 && right) {
								float neighbourFlow = flow[j2, i2 - 1];
								if (neighbourFlow >= 0)
									f += neighbourFlow * scaleFlowSpeed;
							}
							var down = The.gameLogic.IsAllowedWaterFlow(x, y, GravityDirection.Down);
							if (j2 > 0 && down) {
								float neighbourFlow = flow[j2 - 1, i2];
								if (neighbourFlow >= 0)
									f += neighbourFlow * scaleFlowSpeed;
							}
							var left = The.gameLogic.IsAllowedWaterFlow(x, y, GravityDirection.Left);
							if (i2 + 1 < widthScaled && left) {
								float neighbourFlow = flow[j2, i2 + 1];
								if (neighbourFlow >= 0)
									f += neighbourFlow * scaleFlowSpeed;
							}
							var up = The.gameLogic.IsAllowedWaterFlow(x, y, GravityDirection.Up);
							if (j2 + 1 < heightScaled && up) {
								float neighbourFlow = flow[j2 + 1, i2];
								if (neighbourFlow > 0)
									f += neighbourFlow * scaleFlowSpeed;
							}

							// A diagonal source counts only when exactly one of its two axis
							// directions is allowed.
							if (The.gameLogic.waterFlowRule == WaterFlowRule.GravityDiagonal) {
								if (j2 > 0 && i2 + 1 < widthScaled && down != left) {
									float neighbourFlow = flow[j2 - 1, i2 + 1];
									if (neighbourFlow >= 0)
										f += neighbourFlow * scaleFlowSpeed;
								}
								if (j2 > 0 && i2 > 0 && down != right) {
									float neighbourFlow = flow[j2 - 1, i2 - 1];
									if (neighbourFlow >= 0)
										f += neighbourFlow * scaleFlowSpeed;
								}
								if (j2 + 1 < heightScaled && i2 + 1 < widthScaled && up != left) {
									float neighbourFlow = flow[j2 + 1, i2 + 1];
									if (neighbourFlow >= 0)
										f += neighbourFlow * scaleFlowSpeed;
								}
								if (j2 + 1 < heightScaled && i2 > 0 && up != right) {
									float neighbourFlow = flow[j2 + 1, i2 - 1];
									if (neighbourFlow >= 0)
										f += neighbourFlow * scaleFlowSpeed;
								}
							}

                            // new amount of liquid in 6x6 cells
							f = Mathf.Clamp01(f);
							// flow2 only ever rises, and only by more than 0.0001. FillCellFull
							// fires once, when a subcell crosses 0.9999, and smaller rises above
							// 0.0001 report the partial level.
							if (flow2[j2, i2] + 0.0001f < f) {
								changed = true;
								isReady = false;
								float prev = flow2[j2, i2];
								flow2[j2, i2] = f;
								const float eps = 0.9999f;
								if (prev < eps && f >= eps) {
									FillCellFull(i2, j2);
								} else if (f > 0.0001f) {
									FillCellPartially(i2, j2, f);
								}
							}
							// if one of 36 cells
							if (f < 0.9999f) {
								full = false;
							}
						}
					}
                    // if big cell 6x6 filled
					if (full && !fullFilled[j, i]) {
						// change the current bool value to true
						fullFilled[j, i] = true;
						// Game logic and maxYfilled receive field coordinates, while
						// OnFilledBigCell receives padded indices.
						The.gameLogic.OnWaterFlood(i - beforex, y);
						OnFilledBigCell(i, j);
						maxYfilled = Mathf.Max(maxYfilled, y);
					}
					// Any rise extends the front to the 4 neighbours, padding included. Neighbours
					// that are not available are filtered out again by the check at the top of the
					// loop.
					if (changed) {
						if (j > 0)
							front[j - 1, i] = true;
						if (i > 0)
							front[j, i - 1] = true;
						if (j + 1 < height)
							front[j + 1, i] = true;
						if (i + 1 < width)
							front[j, i + 1] = true;
					}
				}
			}
		}
		for (var i = 0; i < widthScaled; i++) {
			for (var j = 0; j < heightScaled; j++) {
				flow[j, i] = flow2[j, i];
			}
		}

		// The audio source is created lazily on the first update.
		if (audioSource == null)
			audioSource = gameObject.AddComponent<AudioSource>();
		if (!isReady && isReadyPrev) {
			SoundUtils.PlaySoundLoop(audioSource, SoundFxManager.instance.waterStartToFlow, 1f);
		} else if (isReady && !isReadyPrev) {
			audioSource.loop = false;
			StartCoroutine(SoundUtils.FadeOutStopLoop(audioSource, 0.7f));
		}
    }
}
