public enum TestCellResult
{
    /// <summary>
    /// Values are explicit; new results should continue after TornadoSkipMoves = 8.
    /// </summary>
    None = 0,
    Killed = 1,
    Alive = 2,
	AssertFieldObject = 3,
	CakeLives = 4,
	// Means list of items has hierarcy high item that is not placed on the field.
	AssertCellContent = 5,
	AssertCage = 6,
	AssertMovingJelly = 7,
	TornadoSkipMoves = 8
}
