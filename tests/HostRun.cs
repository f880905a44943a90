/*
 * Plays a scene in a separate `dotnet` process running Host.dll, feeds it commands on standard
 * input and returns everything it wrote to output and error. Each run gets its own persistent data
 * folder unless the caller passes one in. Where turns the lines printed by a `where` command back
 * into vectors.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;

namespace Tests
{
    /// <summary>
    /// Plays a scene through host/ in its own process (the games keep static state, one scene a
    /// process as in Unity) and returns what it printed.
    /// </summary>
    public static class HostRun
    {
        public static string NewDataPath()
        {
            // The GUID in "N" form gives each call a new folder, so runs never read each other's
            // saved data.
            string path = Path.Combine(Path.GetTempPath(), "games-tests", Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(path);
            return path;
        }

        /// <summary>The answers to `where NAME` in the output, in order: [0] world, [1] screen position.</summary>
        public static List<Vector3[]> Where(string output, string name)
        {
            // Parsed with the invariant culture, so the printed decimal points read the same on
            // every machine locale.
            Func<Match, int, float> f = (m, i) => float.Parse(m.Groups[i].Value, CultureInfo.InvariantCulture);
            return Regex.Matches(output, Regex.Escape(name) + @" at \((.*?), (.*?), (.*?)\) screen \((.*?), (.*?), (.*?)\)")
                .Select(m => new[] { new Vector3(f(m, 1), f(m, 2), f(m, 3)), new Vector3(f(m, 4), f(m, 5), f(m, 6)) }).ToList();
        }

        public static string Play(string scene, string commands, string dataPath = null)
        {
            var info = new ProcessStartInfo("dotnet")
            {
                RedirectStandardInput = true,
                RedirectStandardOutput = true,
                RedirectStandardError = true,
                UseShellExecute = false,
            };
            info.ArgumentList.Add(Path.Combine(AppContext.BaseDirectory, "Host.dll"));
            info.ArgumentList.Add(scene);
            info.Environment["PERSISTENT_DATA_PATH"] = dataPath ?? NewDataPath();
            using (Process process = Process.Start(info))
            {
                // Standard error is drained in the background while stdout is read, so the child
                // cannot block on a full error pipe while the test waits for its output.
                var error = process.StandardError.ReadToEndAsync();
                // Semicolons become newlines, so each command is one line; closing stdin ends the
                // input.
                process.StandardInput.Write(commands.Replace(";", "\n"));
                process.StandardInput.Close();
                string output = process.StandardOutput.ReadToEnd();
                // This waits up to two minutes after stdout closes, kills the process if it is
                // still running, and still returns what was read.
                if (!process.WaitForExit(120000))
                {
                    process.Kill();
                }
                return output + error.Result;
            }
        }
    }
}
