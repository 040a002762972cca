using UnityEngine;

/// <summary>
/// Pixels are boolean, so the indexer reports only whether a pixel is set.
/// </summary>
public interface IBitmap {
	/// <summary>
	/// Width of the bitmap
	/// </summary>
	int Width { get; }
	/// <summary>
	/// Height of the bitmap
	/// </summary>
	int Height { get; }
	/// <summary>
	/// Retrieves a pixel from the bitmap.
	/// </summary>
	bool this[int x, int y] { get; }
}
