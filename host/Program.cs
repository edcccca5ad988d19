/*
 * Boots a Session from the command-line scene, data folder and seed, then feeds it standard input
 * one line at a time until input ends, a command returns false or the game quits.
 */
using System;
using System.Globalization;

namespace Host
{
	// dotnet run --project host -- [SCENE] [--data DIR] [--seed N], then commands on standard input.
	public static class Program
	{
		public static int Main(string[] args)
		{
			CultureInfo.DefaultThreadCurrentCulture = CultureInfo.InvariantCulture;
			CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
			string scene = "First_Screen", data = "data";
			int seed = 1;
			// Any argument that is not --data or --seed followed by a value becomes the scene, so
			// the last such argument wins.
			for (int i = 0; i < args.Length; i++)
			{
				if (args[i] == "--data" && i + 1 < args.Length) data = args[++i];
				else if (args[i] == "--seed" && i + 1 < args.Length) seed = int.Parse(args[++i]);
				else scene = args[i];
			}
			Session.Boot(scene, data, seed);
			string line;
			while (!Session.Quit && (line = Console.ReadLine()) != null)
				if (!Session.Run(line)) break;
			return 0;
		}
	}
}
