// The start: plays the engine's part for one scene. It builds the scene's objects, activates them,
// runs the frame loop and turns each line of standard input into the engine's input events.
using System;

public static class Program
{
	public static int Main(string[] args)
	{
		if (args.Length != 1 || Session.SceneType(args[0]) == null)
		{
			Console.Error.WriteLine("usage: dotnet run --project example -- SCENE   (scenes: " + string.Join(", ", Session.SceneNames()) + ")");
			return 2;
		}
		var session = new Session(args[0], Console.Out);
		string line;
		while (!session.Quit && (line = Console.ReadLine()) != null)
			session.Do(line);
		return 0;
	}
}
