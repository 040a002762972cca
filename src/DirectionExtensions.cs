/*
 * Grid helpers for a gravity direction: unit step offsets, remapping loop indices so one scan
 * works along any direction, the two diagonal cells a falling item may slide into, axis and
 * opposite tests, and a fixed priority order. GetDiagonalFallOffset and FitsDiagonalFall build on
 * GetOffset, and HasPriorityOver on GetPriority. Every method throws ArgumentOutOfRangeException
 * for a value outside the four cases.
 */
using System;
using UnityEngine;

public static class DirectionExtensions
{
	/// <summary>
	/// Down is +1 in y, so y grows downward in this grid; Up is -1.
	/// </summary>
	public static void GetOffset( this GravityDirection dir, out int dx, out int dy )
	{
		switch ( dir )
		{
			case GravityDirection.Down:
				dx = 0;
				dy = 1;
				break;
			case GravityDirection.Up:
				dx = 0;
				dy = -1;
				break;
			case GravityDirection.Left:
				dx = -1;
				dy = 0;
				break;
			case GravityDirection.Right:
				dx = 1;
				dy = 0;
				break;
			default:
				throw new ArgumentOutOfRangeException( "Invalid direction: " + dir );
		}
	}

	/// <summary>
	/// Turns i (across the direction) and j (along it) into cell x,y, clamped to [0,width] and
	/// [heightStart,heightEnd]; Mathf.Clamp is inclusive, so width and heightEnd act as last valid
	/// indices. Example: Up with heightEnd 8 turns j=0 into y=8, so the scan starts at the far end.
	/// </summary>
	public static void TransposeIndeces( this GravityDirection dir, int i, int j, int width, int heightStart, int heightEnd, out int x, out int y )
	{
		switch ( dir )
		{
			case GravityDirection.Down:
				x = Mathf.Clamp( i, 0, width );
				y = Mathf.Clamp( j, heightStart, heightEnd );
				break;
			case GravityDirection.Up:
				x = Mathf.Clamp( i, 0, width );
				y = Mathf.Clamp( heightEnd - j, heightStart, heightEnd );
				break;
			case GravityDirection.Right:
				x = Mathf.Clamp( j, 0, width );
				y = Mathf.Clamp( i, heightStart, heightEnd );
				break;
			case GravityDirection.Left:
				x = Mathf.Clamp( width - j, 0, width );
				y = Mathf.Clamp( i, heightStart, heightEnd );
				break;
			default:
				throw new ArgumentOutOfRangeException( "Invalid direction: " + dir );
		}
	}

	/// <summary>
	/// For vertical gravity both diagonals keep dy and take dx +1 and -1; for horizontal they keep
	/// dx and take dy +1 and -1. Example: Down gives (1,1) and (-1,1).
	/// </summary>
	public static void GetDiagonalFallOffset( this GravityDirection dir, out int dx1, out int dy1, out int dx2, out int dy2 )
	{
		int dx, dy;
		dir.GetOffset( out dx, out dy );

		if ( dx == 0 )
		{
			dy1 = dy2 = dy;
			dx1 = 1;
			dx2 = -1;
		}
		else
		{
			dx1 = dx2 = dx;
			dy1 = 1;
			dy2 = -1;
		}
	}

	/// <summary>
	/// True only when (dx,dy) equals one of the two diagonal offsets for this direction.
	/// </summary>
	public static bool FitsDiagonalFall( this GravityDirection dir, int dx, int dy )
	{
		int dx1, dy1, dx2, dy2;
		dir.GetDiagonalFallOffset( out dx1, out dy1, out dx2, out dy2 );

		return ( dx == dx1 && dy == dy1 ) || ( dx == dx2 && dy == dy2 );
	}

	public static bool Vertical( this GravityDirection dir )
	{
		switch ( dir )
		{
			case GravityDirection.Up:
			case GravityDirection.Down:
				return true;
			case GravityDirection.Left:
			case GravityDirection.Right:
				return false;
			default:
				throw new ArgumentOutOfRangeException( "Invalid direction: " + dir );
		}
	}

	public static bool HasPriorityOver( this GravityDirection dir, GravityDirection other )
	{
		return dir.GetPriority() > other.GetPriority();
	}

	/// <summary>
	/// Fixed order Up &gt; Down &gt; Right &gt; Left; HasPriorityOver is strict, so a direction
	/// never outranks itself.
	/// </summary>
	private static int GetPriority( this GravityDirection dir )
	{
		switch ( dir )
		{
			case GravityDirection.Up:
				return 3;
			case GravityDirection.Down:
				return 2;
			case GravityDirection.Right:
				return 1;
			case GravityDirection.Left:
				return 0;
			default:
				throw new ArgumentOutOfRangeException( "Invalid direction: " + dir );
		}
	}

	public static bool IsOpposite( this GravityDirection dir, GravityDirection other )
	{
		switch ( dir )
		{
			case GravityDirection.Up:
				return other == GravityDirection.Down;
			case GravityDirection.Down:
				return other == GravityDirection.Up;
			case GravityDirection.Right:
				return other == GravityDirection.Left;
			case GravityDirection.Left:
				return other == GravityDirection.Right;
			default:
				throw new ArgumentOutOfRangeException( "Invalid direction: " + dir );
		}
	}
}
