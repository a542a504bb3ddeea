using System;
using System.IO;
using System.Linq;
using Xunit;

// The stand-in engine's state is static.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

static class Typing
{
    static StringWriter output;

    /// <summary>
    /// Starts the program afresh and types the lines; returns what the screen shows after each.
    /// </summary>
    public static string[] Type(params string[] lines)
    {
        output = new StringWriter();
        Console.SetOut(output);
        Program.Start();
        return lines.Select(Program.Step).ToArray();
    }

    /// <summary>
    /// The lines the game printed (sounds and log) since the program started.
    /// </summary>
    public static string[] Printed
    {
        get { return output.ToString().Split(Environment.NewLine, StringSplitOptions.RemoveEmptyEntries); }
    }
}
