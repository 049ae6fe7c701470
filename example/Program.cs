// Starts scene SCENE (build index or name, 0 by default) and reads commands, one a line, until input
// ends or the game quits. PlayerPrefs are kept in the file that PLAYERPREFS_FILE names, else in
// playerprefs.txt in the working folder.
using System;
using System.IO;
using UnityEngine;

public static class Program
{
	public static void Main(string[] args)
	{
		string prefs = Environment.GetEnvironmentVariable("PLAYERPREFS_FILE") ?? Path.GetFullPath("playerprefs.txt");
		Session session = new Session(Console.Out, args.Length > 0 ? args[0] : "0", prefs);
		string line;
		while (!session.Ended && (line = Console.ReadLine()) != null)
		{
			try
			{
				session.Run(line);
			}
			catch (Exception e)
			{
				session.Flush();
				Console.WriteLine("cannot do \"" + line + "\": " + e.Message);
			}
		}
		session.Flush();
		PlayerPrefs.Save();
	}
}
