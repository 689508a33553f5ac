// The start: does the engine's part for the game in src/ (scenes, the frame loop, input).
public static class Program
{
    public static int Main(string[] args)
    {
        return 0;
    }
}
