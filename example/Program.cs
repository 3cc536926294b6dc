using System;
using UnityEngine;

/**
 * Starts Zeroes in the menu and reads a player's commands, one a line, from standard input.
 * Options: --android (touch input), --prefs FILE (where PlayerPrefs are kept, playerprefs.txt by default).
 */
public static class Program
{
	public static void Main(string[] args)
	{
		int prefsOption = Array.IndexOf(args, "--prefs");
		string prefs = prefsOption >= 0 && prefsOption + 1 < args.Length ? args[prefsOption + 1] : "playerprefs.txt";
		Player player = new Player(Array.IndexOf(args, "--android") >= 0);
		PlayerPrefs.LoadFile(prefs);
		Player.Boot("menu");
		string line;
		while ((line = Console.ReadLine()) != null)
		{
			if (Console.IsInputRedirected)
				Console.WriteLine("> " + line);
			bool goOn;
			try
			{
				goOn = player.Run(line);
			}
			catch (ArgumentException e)
			{
				Console.WriteLine(e.Message);
				goOn = true;
			}
			if (!goOn)
				break;
		}
		PlayerPrefs.SaveFile(prefs);
	}
}
