/// <summary>
/// Holds the puzzle countdown length in seconds, used when the timer starts.
/// </summary>
public class BallPuzzleConstants
{
    public const float PUZZLE_TIME = 60f;
}
