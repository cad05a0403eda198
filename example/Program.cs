// The start: builds the first scene (Title, or the one named on the command line), then reads one
// command a line until the input ends.
using System;

public static class Program
{
	public static void Main(string[] args)
	{
		Host.Start(args.Length > 0 ? args[0] : "Title");
		while (true)
		{
			Console.Write("> ");
			string line = Console.ReadLine();
			if (line == null) break;
			Host.Execute(line);
		}
		Console.WriteLine();
	}
}
