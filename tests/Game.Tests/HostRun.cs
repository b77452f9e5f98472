/*
 * Launches the built host.dll as a dotnet child process, writes a script of newline-separated
 * commands to its standard input and returns what it printed once it exits. Each run gets a fresh
 * temporary GAME_DATA directory unless the caller passes one. GAME_SERVER is removed from the
 * inherited environment, so only callers that supply it in env reach a server.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using Xunit;

/// <summary>Runs the start (host) as a child process on the given commands, as a person would type them.</summary>
public static class HostRun
{
    /// <summary>Game time from the start to the menu.</summary>
    public const string Boot = "wait 6\n";

    public sealed class Result
    {
        public string Out, Err;
    }

    public static string NewDataDir()
    {
        string dir = Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(dir);
        return dir;
    }

    public static Result Run(string commands, string dataDir = null, Dictionary<string, string> env = null)
    {
        var start = new ProcessStartInfo("dotnet", Path.Combine(AppContext.BaseDirectory, "host.dll"))
        {
            RedirectStandardInput = true,
            RedirectStandardOutput = true,
            RedirectStandardError = true,
        };
        start.Environment["GAME_DATA"] = dataDir ?? NewDataDir();
        start.Environment.Remove("GAME_SERVER");
        if (env != null) foreach (var pair in env) start.Environment[pair.Key] = pair.Value;
        using var host = Process.Start(start);
        // Both streams are drained asynchronously before any input is written, so a host filling
        // its output pipe cannot block the write or the wait.
        var err = host.StandardError.ReadToEndAsync();
        var output = host.StandardOutput.ReadToEndAsync();
        host.StandardInput.Write(commands.Replace("\r", ""));
        host.StandardInput.Close();
        Assert.True(host.WaitForExit(180000), "host did not end");
        return new Result { Out = output.Result, Err = err.Result };
    }
}
