using System;

/// <summary>
/// The start: boots the game, then runs one command per line of standard input.
/// </summary>
public static class Program
{
	public static void Main(string[] args)
	{
		GameHost host = new GameHost();
		host.Boot();
		string line;
		while (null != (line = Console.ReadLine()))
		{
			Console.WriteLine("> " + line);
			Console.Write(host.Execute(line));
		}
		GameServer.StandInServer.Stop();
	}
}
