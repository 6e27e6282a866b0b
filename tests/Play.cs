using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Xunit;

// The engine stand-in is static, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Plays a level in the example's scene as a player would, keeping what the game printed and the
/// messages it sent.
/// </summary>
public sealed class Play : IDisposable
{
    public readonly GameScene Scene;
    public readonly List<DuumMessage> Messages = new List<DuumMessage>();
    private readonly StringWriter output = new StringWriter();
    private readonly TextWriter console = Console.Out;
    private readonly TextWriter errors = Console.Error;

    public Play(int levelId)
    {
        Console.SetOut(output);
        Console.SetError(output);
        foreach (DuumMessageType type in Enum.GetValues<DuumMessageType>())
        {
            DuumEventManager.Instance.AddListener(type, Messages.Add);
        }
        Scene = new GameScene(levelId);
    }

    public string Output { get { return output.ToString(); } }

    /// <summary>
    /// Runs the commands and answers the last status line.
    /// </summary>
    public string Do(params string[] commands)
    {
        string status = null;
        foreach (string command in commands)
        {
            status = Scene.Command(command);
        }
        return status;
    }

    public int[] Last(DuumMessageType type)
    {
        return Messages.Last(m => m.Type == type).Data;
    }

    /// <summary>
    /// The engine logs a script's exception and goes on, so a logged one fails the test here.
    /// </summary>
    public void Dispose()
    {
        Console.SetOut(console);
        Console.SetError(errors);
        Assert.DoesNotContain("Exception:", Output);
    }
}
