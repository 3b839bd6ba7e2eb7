using System;

/// <summary>
/// The start: does the host's part of the engine. It loads scene 0, or the scene named on the
/// command line, then runs the typed commands until quit, the end of input or the game's own Quit.
/// </summary>
public static class Program
{
	public static void Main(string[] args)
	{
		Scenes.Start(args.Length > 0 ? int.Parse(args[0]) : 0);
		string line;
		while ((line = Console.ReadLine()) != null && Commands.Run(line))
		{
		}
	}
}
