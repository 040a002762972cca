// a negative candy stays in its cell and goes when a match beside it or a special candy hits it (see Obstacle)
public class NegativeCandy : Obstacle
{
}
