/// <summary>
/// Lost conditions implicitly numbered from TimeOut 0 to NoPossibleHarvest 4.
/// </summary>
public enum LostCondition {
	TimeOut,
	MovesOut,
    ManualLost,
    NoPossibleMoves,
    NoPossibleHarvest
}
