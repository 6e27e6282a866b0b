using System;

/// <summary>
/// dotnet run --project example -- &lt;level id&gt;: plays that level, one typed command a line.
/// </summary>
public static class Program
{
    public static int Main(string[] args)
    {
        if (args.Length != 1 || !int.TryParse(args[0], out int levelId))
        {
            Console.Error.WriteLine("usage: dotnet run --project example -- <level id>");
            return 1;
        }
        GameScene scene = new GameScene(levelId);
        Console.WriteLine(scene.Status());
        string line;
        while ((line = Console.ReadLine()) != null && line.Trim() != "quit")
        {
            Console.WriteLine(scene.Command(line));
        }
        return 0;
    }
}
