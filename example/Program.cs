using System;
using System.IO;

namespace Example
{
	/// <summary>
	/// The start: dotnet run --project example [-- commands.txt]. Commands come from the file or, without
	/// one, from standard input. GAME_PREFS names the file that keeps the saved prefs (default game.prefs.json).
	/// </summary>
	public static class Program
	{
		public static int Main(string[] args)
		{
			string prefs = Environment.GetEnvironmentVariable("GAME_PREFS") ?? "game.prefs.json";
			TextReader input = args.Length > 0 ? new StreamReader(args[0]) : Console.In;
			var host = new Host(prefs, Console.Out);
			string line;
			while ((line = input.ReadLine()) != null)
			{
				try { host.Run(line); }
				catch (Exception e)
				{
					Exception inner = e is System.Reflection.TargetInvocationException t ? t.InnerException : e;
					Console.WriteLine("error: " + inner.GetType().Name + ": " + inner.Message);
				}
			}
			return 0;
		}
	}
}
