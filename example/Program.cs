/*
 * Runs the game from text commands. Main loads the scenes with a data folder, and a background
 * thread copies each standard input line into a blocking queue. The main thread advances the host
 * by a fixed 1/30 second per frame and sleeps to follow a Stopwatch. While no wait is pending,
 * queued commands are taken one after another with no frame between them and applied by Execute.
 * The loop ends when the host requests quit, on the quit command, or when input has closed with no
 * wait left.
 */
using System;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Threading;
using UnityEngine;

// The start: builds the game's scenes on the engine stand-in and plays them, paced to the wall clock,
// taking one command a line from standard input.
public static class Program
{
    /// <summary>
    /// Each Host.Frame advances 1/30 s, about 0.0333 s.
    /// </summary>
    private const float FrameTime = 1f / 30f;

    public static void Main(string[] args)
    {
        // A relative path resolves against the working directory. CreateDirectory does nothing if
        // the folder already exists.
        string dataFolder = Path.GetFullPath(args.Length > 0 ? args[0] : "data");
        Directory.CreateDirectory(dataFolder);
        Scenes.Load(dataFolder);
        var commands = new BlockingCollection<string>();
        // A background thread, so a ReadLine blocked on input cannot keep the process alive after
        // Main returns. CompleteAdding at end of input lets IsCompleted turn true once the queue
        // is drained.
        new Thread(() =>
        {
            for (string line; (line = Console.ReadLine()) != null;) commands.Add(line);
            commands.CompleteAdding();
        }) { IsBackground = true }.Start();

        var clock = Stopwatch.StartNew();
        double nextFrame = 0, waitUntil = 0;
        while (!Host.QuitRequested)
        {
            // While a wait is active no command is taken, but frames keep running. For example,
            // "wait 2" lets about 60 frames pass.
            if (clock.Elapsed.TotalSeconds >= waitUntil && commands.TryTake(out string command))
            {
                // Empty entries are removed, so "  click 10  20 " becomes click, 10, 20. Execute
                // returns false only for quit.
                if (!Execute(command.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries), ref waitUntil, clock.Elapsed.TotalSeconds)) break;
                continue;
            }
            // Without this check, finished input would leave the loop running frames until the
            // host requested quit.
            if (commands.IsCompleted && clock.Elapsed.TotalSeconds >= waitUntil) break;
            Host.Frame(FrameTime);
            // nextFrame advances by the fixed step, not by measured time. After a slow stretch the
            // sleep comes out negative, and frames run back to back until the schedule catches up.
            // For example, nextFrame 1.0 with 0.99 s elapsed sleeps 10 ms.
            nextFrame += FrameTime;
            int sleep = (int)((nextFrame - clock.Elapsed.TotalSeconds) * 1000);
            if (sleep > 0) Thread.Sleep(sleep);
        }
    }

    /// <summary>
    /// Invariant culture makes "0.5" parse the same under any locale. Text that is not a number
    /// throws FormatException, which Execute catches.
    /// </summary>
    private static float Number(string text) => float.Parse(text, CultureInfo.InvariantCulture);

    /// <summary>
    /// Returns false only for quit. An empty or blank line is ignored.
    /// </summary>
    private static bool Execute(string[] words, ref double waitUntil, double now)
    {
        if (words.Length == 0) return true;
        try
        {
            switch (words[0])
            {
                // The wait counts from now, the elapsed time when the command was read. "wait 2"
                // read at 5.0 s sets waitUntil to 7.0.
                case "wait": waitUntil = now + Number(words[1]); break;
                case "press": Host.Press(words[1]); break;
                case "hold": Host.Hold(words[1]); break;
                case "release": Host.Release(words[1]); break;
                case "axis": Host.Axis(words[1], Number(words[2])); break;
                case "mouse": Host.Mouse(Number(words[1]), Number(words[2])); break;
                case "click":
                    Host.Mouse(Number(words[1]), Number(words[2]));
                    // The cursor moves first, then the button is pressed. A fourth word "right"
                    // chooses Mouse1; anything else chooses Mouse0.
                    Host.Press(words.Length > 3 && words[3] == "right" ? "Mouse1" : "Mouse0");
                    break;
                case "send": Host.Send(words[1], words[2], words.Length > 3 ? words[3] : null); break;
                case "look": Console.WriteLine(Host.Screen()); break;
                case "quit": return false;
                default: Console.WriteLine("Unknown command: " + words[0]); break;
            }
        }
        catch (Exception e) when (e is IndexOutOfRangeException || e is FormatException)
        {
            // Only missing arguments and unparsable numbers land here. Any other exception thrown
            // by the host leaves Execute.
            Console.WriteLine("Usage: wait S | press NAME | hold NAME | release NAME | axis NAME V | mouse X Y | click X Y [right] | send OBJECT METHOD [ARG] | look | quit");
        }
        return true;
    }
}
