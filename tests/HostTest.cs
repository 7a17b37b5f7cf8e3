using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts a fresh host, as `dotnet run --project example` does, and types its commands.
public abstract class HostTest
{
    protected readonly StringWriter output = new StringWriter();

    protected HostTest()
    {
        Engine.Reset();
        PlayerPrefs.DeleteAll();
        Console.SetOut(output);
        Scenes.Boot();
    }

    protected static void Run(params string[] lines)
    {
        foreach (string line in lines)
            Host.Run(line);
    }

    protected static T Find<T>() where T : class => Engine.objects.Select(g => g.GetComponent<T>()).FirstOrDefault(c => c != null);

    // Opens level num from the map; a teaching level's pages are tapped through.
    protected static void OpenLevel(int num)
    {
        Run($"tap {4 * (num - 1)} 0", "wait 1.1");
        if (num == 1)
            Run("wait 1", "tap 0 0", "wait 1", "tap 0 0");
    }

    // Row y of the board as the host prints it, one token a square.
    protected static string Row(int y) => string.Join(" ", Host.Board().Split('\n')[y - 1].Split(' ', StringSplitOptions.RemoveEmptyEntries));
}
