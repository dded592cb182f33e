// The start: does the host's (Unity's) part for the adventure scene and plays the game.
public static class Program
{
    public static int Main()
    {
        System.Console.WriteLine("The adventure scene is not built yet (see README).");
        return 0;
    }
}
