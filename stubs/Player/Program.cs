// Stand-in for the engine's player, the host of the program: it creates a GameObject carrying the
// MonoBehaviour named on the command line, from GarveTec.dll, and runs its frames as the engine
// would (Awake, OnEnable, Start, then Update/LateUpdate and coroutines each frame), printing the
// program's Debug log.
//
//   Player <MonoBehaviour class> [frames] [player arguments...]
//
// The arguments after the class (and the frame count, when given) are the player's own command
// line: the program reads them with Environment.GetCommandLineArgs(), where index 0 is the
// player's path. So that it finds them there, the Player starts itself again with just those
// arguments and the class in the environment.
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using UnityEngine;

static class Program
{
    const string ClassVariable = "GARVETEC_PLAYER_CLASS";
    const string FramesVariable = "GARVETEC_PLAYER_FRAMES";

    static int Main(string[] args)
    {
        string className = Environment.GetEnvironmentVariable(ClassVariable);
        int frames = 5;
        string[] playerArgs = args;
        if (className == null)
        {
            if (args.Length == 0)
            {
                Console.Error.WriteLine("usage: Player <MonoBehaviour class> [frames] [player arguments...]");
                return 2;
            }
            className = args[0];
            playerArgs = args.Skip(1).ToArray();
            if (playerArgs.Length > 0 && int.TryParse(playerArgs[0], out int n) && n >= 0)
            {
                frames = n;
                playerArgs = playerArgs.Skip(1).ToArray();
            }
            if (playerArgs.Length > 0) return Relaunch(className, frames, playerArgs);
        }
        else
        {
            frames = int.Parse(Environment.GetEnvironmentVariable(FramesVariable) ?? "5");
        }

        Type type = Type.GetType(className + ", GarveTec");
        if (type == null || !typeof(MonoBehaviour).IsAssignableFrom(type))
        {
            Console.Error.WriteLine("no MonoBehaviour class '" + className + "' in GarveTec.dll");
            return 2;
        }
        Console.WriteLine("Player: " + className + ", " + frames + " frames");
        new GameObject(className, type);
        for (int i = 0; i < frames; i++) Scheduler.RunFrame();
        Console.WriteLine("Player: active scene '" + UnityEngine.SceneManagement.SceneManager.GetActiveScene().name + "'");
        return 0;
    }

    static int Relaunch(string className, int frames, string[] playerArgs)
    {
        var start = new ProcessStartInfo(Environment.ProcessPath);
        string self = typeof(Program).Assembly.Location;
        if (Path.GetFileNameWithoutExtension(Environment.ProcessPath) == "dotnet") start.ArgumentList.Add(self);
        foreach (string a in playerArgs) start.ArgumentList.Add(a);
        start.Environment[ClassVariable] = className;
        start.Environment[FramesVariable] = frames.ToString();
        using (Process p = Process.Start(start))
        {
            p.WaitForExit();
            return p.ExitCode;
        }
    }
}
