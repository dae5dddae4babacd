/// <summary>
/// Whether the game is paused; the pad takes no aim or shot while it is.
/// </summary>
public static class Pause
{
    public static bool isPaused;
}
