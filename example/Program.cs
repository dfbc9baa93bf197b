// The start: does the Unity host's part for the game's two scenes and reads the player's
// commands from standard input, one a line (see README.md).
using System;
using UnityEngine;

static class Program
{
	static int Main()
	{
		Session session = new Session(Environment.TickCount);
		string line;
		// The loop stops when the host has quit or standard input ends.
		while (!Host.HasQuit && (line = Console.ReadLine()) != null)
		{
			try
			{
				string screen = session.Execute(line);
				if (screen != null) Console.Write(screen);
			}
			catch (Exception e) when (e is ArgumentException || e is FormatException)
			{
				Console.WriteLine(e.Message);
			}
		}
		return 0;
	}
}
