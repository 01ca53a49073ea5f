using System;
using UnityEngine;

/// <summary>
/// The start: `dotnet run --project host [SCENE]` loads Welcome (or SCENE) and reads commands
/// from standard input until quit or the end of input.
/// </summary>
public static class Program
{
	public static int Main (string[] args)
	{
		Shell.Start (args.Length > 0 ? args [0] : "Welcome");
		string line;
		while (!Engine.QuitRequested && (line = Console.ReadLine ()) != null) {
			if (!Shell.Run (line)) {
				break;
			}
		}
		return 0;
	}
}
