using System;
using System.Collections.Concurrent;
using System.Threading;
using UnityEngine;

/// <summary>
/// The start: does the host's part of Unity. It loads the main menu, then runs frames at a fixed
/// step while it reads commands, one a line, from the keyboard or a piped file.
/// </summary>
public static class Program
{
    public static void Main(string[] args)
    {
        int seed = args.Length == 2 && args[0] == "--seed" ? int.Parse(args[1]) : Environment.TickCount;
        AudioSource.played += source => Console.WriteLine("sound: " + source.name);
        Host.Start(seed);
        Console.WriteLine("Main menu. Commands: click NAME, drag NAME X Y, drag X1 Y1 X2 Y2, scroll AMOUNT, slide NAME VALUE, wait SECONDS, show, show NAME, quit");
        var lines = new BlockingCollection<string>();
        new Thread(() =>
        {
            for (string line; (line = Console.ReadLine()) != null;) lines.Add(line);
            lines.CompleteAdding();
        }) { IsBackground = true }.Start();
        // Typed at the keyboard, frames run in real time between commands; a piped file runs only
        // the frames its commands ask for, so that a seeded run repeats.
        int timeout = Console.IsInputRedirected ? -1 : (int)(Host.Step * 1000);
        while (!Host.quit && !lines.IsCompleted)
        {
            if (lines.TryTake(out var line, timeout)) Host.Run(line);
            else if (timeout > 0) Engine.Frame(Host.Step);
        }
    }
}
