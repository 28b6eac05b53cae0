// The host's part of the start, standing in for Unity and the platform: it creates GameMain with its
// start canvas, lets the engine stand-in call Awake, sends StartGame with the platform named on the
// command line (default Internal), then runs 30 frames a second and reads commands from standard input,
// standing in for screen, mouse and keyboard (see ExampleHost).
using System;
using System.Collections.Concurrent;
using System.Threading;
using UnityEngine;

public static class Program
{
    public static int Main(string[] args)
    {
        GameObject main = ExampleHost.Start(args.Length > 0 ? args[0] : "Internal");
        BlockingCollection<string> lines = new BlockingCollection<string>();
        Thread reader = new Thread(() =>
        {
            string line;
            while ((line = Console.ReadLine()) != null) lines.Add(line);
            lines.CompleteAdding();
        });
        reader.IsBackground = true;
        reader.Start();

        while (true)
        {
            EngineLoop.RunFrame();
            string command;
            if (lines.TryTake(out command, (int)(EngineLoop.FrameTime * 1000)))
            {
                if (!ExampleHost.Run(command)) break;
            }
            else if (lines.IsCompleted) break;
        }
        main.SendMessage("OnApplicationQuit", SendMessageOptions.DontRequireReceiver);
        return 0;
    }
}
