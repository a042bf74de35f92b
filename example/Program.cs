using System;

public static class Program
{
	/// <summary>dotnet run --project example [Room]: plays from the first room, or from Room; one command a line.</summary>
	public static void Main(string[] args)
	{
		var player = new ConsolePlayer(args.Length > 0 ? args[0] : null, Console.WriteLine);
		string line;
		while (!player.Ended && (line = Console.ReadLine()) != null)
		{
			player.Run(line);
		}
	}
}
