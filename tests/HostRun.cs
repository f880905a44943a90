using System;
using System.Diagnostics;
using System.IO;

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
            string path = Path.Combine(Path.GetTempPath(), "games-tests", Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(path);
            return path;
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
                var error = process.StandardError.ReadToEndAsync();
                process.StandardInput.Write(commands.Replace(";", "\n"));
                process.StandardInput.Close();
                string output = process.StandardOutput.ReadToEnd();
                if (!process.WaitForExit(120000))
                {
                    process.Kill();
                }
                return output + error.Result;
            }
        }
    }
}
