using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Text;
using System.Threading;

/// <summary>
/// Runs the built host as a player does: a script of commands on its standard input, in a data folder of
/// its own (which is also its working folder), returning what it prints. A line "#sleep S" is not sent:
/// the script waits S real seconds there, once the host has run what came before.
/// </summary>
public static class GameRun
{
    public const string FreshStart = null;

    public static string NewFolder(string prefs = null)
    {
        string folder = Directory.CreateTempSubdirectory("game").FullName;
        if (prefs != null)
        {
            File.WriteAllText(Path.Combine(folder, "PlayerPrefs.json"), prefs);
        }
        return folder;
    }

    public static string Play(string prefs, params string[] script)
    {
        return PlayIn(NewFolder(prefs), null, script);
    }

    public static string PlayIn(string folder, Dictionary<string, string> environment, params string[] script)
    {
        ProcessStartInfo start = new ProcessStartInfo("dotnet")
        {
            RedirectStandardInput = true,
            RedirectStandardOutput = true,
            WorkingDirectory = folder,
        };
        start.ArgumentList.Add(Path.Combine(AppContext.BaseDirectory, "Example.dll"));
        start.Environment["PERSISTENT_DATA_PATH"] = folder;
        start.Environment["LANG"] = "en_US.UTF-8";
        start.Environment.Remove("HTTP_PROXY");
        start.Environment.Remove("http_proxy");
        if (environment != null)
        {
            foreach (KeyValuePair<string, string> pair in environment)
            {
                start.Environment[pair.Key] = pair.Value;
            }
        }
        using (Process host = Process.Start(start))
        {
            StringBuilder output = new StringBuilder();
            int echoed = 0;
            int sent = 0;
            Thread reader = new Thread(() =>
            {
                string line;
                while ((line = host.StandardOutput.ReadLine()) != null)
                {
                    lock (output)
                    {
                        output.Append(line).Append('\n');
                        echoed += line.StartsWith("> ") ? 1 : 0;
                    }
                }
            });
            reader.Start();
            foreach (string line in script)
            {
                if (line.StartsWith("#sleep "))
                {
                    // The real seconds count from when the host has run every command sent so far.
                    while (Volatile.Read(ref echoed) < sent && reader.IsAlive)
                    {
                        Thread.Sleep(20);
                    }
                    Thread.Sleep(TimeSpan.FromSeconds(double.Parse(line.Substring(7))));
                }
                else
                {
                    host.StandardInput.WriteLine(line);
                    host.StandardInput.Flush();
                    sent++;
                }
            }
            host.StandardInput.Close();
            reader.Join();
            host.WaitForExit();
            return output.ToString();
        }
    }

    // What each "look" printed, in order.
    public static List<string> Looks(string output)
    {
        List<string> looks = new List<string>();
        foreach (string block in output.Split("\n> "))
        {
            if (block.StartsWith("look"))
            {
                looks.Add(block.TrimEnd('\n'));
            }
        }
        return looks;
    }

    // The swipes of a level's line in answer.txt.
    public static string[] Answer(int level)
    {
        string line = File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "Resources", "answer.txt")).Split('#')[level - 1];
        return Array.ConvertAll(line.TrimEnd(';').Split(';'), move => "swipe " + Swipes[move]);
    }

    private static readonly Dictionary<string, string> Swipes = new Dictionary<string, string>
    {
        { "R", "right" }, { "L", "left" }, { "U", "up" }, { "D", "down" },
    };

    public static string[] Join(params object[] parts)
    {
        List<string> lines = new List<string>();
        foreach (object part in parts)
        {
            if (part is string[])
            {
                lines.AddRange((string[])part);
            }
            else
            {
                lines.Add((string)part);
            }
        }
        return lines.ToArray();
    }
}
