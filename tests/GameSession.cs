using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// The game as host/ starts it, in an empty world with its own persistent folder; commands as a user types them.
/// </summary>
public sealed class GameSession : IDisposable
{
    public readonly string Dir = Directory.CreateTempSubdirectory("game").FullName;
    private readonly TextWriter original = Console.Out;
    private readonly StringWriter output = new StringWriter();

    public GameSession()
    {
        Environment.SetEnvironmentVariable("PERSISTENT_DATA_PATH", Dir);
        ConstantData.A_SEC = 1f;
        Console.SetOut(output);
        GameWorld.Start();
    }

    public static PlayerData Player
    {
        get { return Singleton<PlayerData>.Instance; }
    }

    /// <summary>What the game printed while the commands ran.</summary>
    public string Run(params string[] lines)
    {
        int start = output.GetStringBuilder().Length;
        foreach (string line in lines)
        {
            Commands.Run(line);
        }
        return output.ToString().Substring(start);
    }

    public void Restart()
    {
        GameWorld.Start();
    }

    public string NewGame(string name = "Lily")
    {
        return Run("call DialogManager.ShowCreateFile", "type inputName \"" + name + "\"", "click btnConfirm", "wait 0.5");
    }

    public string File(string name)
    {
        return System.IO.File.ReadAllText(Path.Combine(Dir, name));
    }

    public void Dispose()
    {
        Console.SetOut(original);
        Directory.Delete(Dir, true);
    }
}
