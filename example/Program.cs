using System;

// The start: dotnet run --project example -- [SCENE] [--seed N], then commands on standard input.
public static class Program
{
	public static int Main(string[] args)
	{
		string scene = "main";
		int? seed = null;
		for (int i = 0; i < args.Length; i++)
		{
			if (args[i] == "--seed" && i + 1 < args.Length) seed = int.Parse(args[++i]);
			else scene = args[i];
		}
		Host host = new Host(scene, seed);
		string line;
		while ((line = Console.ReadLine()) != null)
			host.Do(line);
		return host.Quit();
	}
}
