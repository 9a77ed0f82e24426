// Stand-in for an in-game console script that can't be had here: it keeps and prints logged
// lines, and runs a typed line (a command name, then space-separated arguments) by calling the
// handler registered under that name.
using System;
using System.Collections.Generic;
using System.Linq;

public delegate void DebugCommand(string[] args);

public static class DebugConsole
{
	public static List<string> lines = new List<string>();
	static Dictionary<string, DebugCommand> commands = new Dictionary<string, DebugCommand>();

	public static void Log(string line)
	{
		lines.Add(line);
		Console.WriteLine(line);
	}

	public static void RegisterCommand(string name, DebugCommand command)
	{
		commands[name] = command;
	}

	// The console's input: runs one typed line, such as "setSpeed 20".
	public static void Run(string line)
	{
		string[] words = line.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0)
			return;
		DebugCommand command;
		if (commands.TryGetValue(words[0], out command))
			command(words.Skip(1).ToArray());
		else
			Log("Unknown command: " + words[0]);
	}

	internal static void Clear()
	{
		lines.Clear();
		commands.Clear();
	}
}
