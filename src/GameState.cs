/// <summary>
/// Game phases: Ready, Playing, Pause and Win.
/// </summary>
public enum GameState
{
    Ready,
    Playing,
    Pause,
    Win
}
