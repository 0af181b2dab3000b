using System;
using System.Linq;

/// <summary>
/// The start: `store` opens the lion store; otherwise the level opens, in the input mode named
/// (touch, tilt or keys; touch if none) and the episode and level given (1 1 if none). Input
/// lines come from stdin; after each, one status line. The engine's log goes to stderr.
/// </summary>
public static class Program {

	public static void Main (string[] args) {
		int[] numbers = args.Select (a => int.TryParse (a, out int n) ? n : 0).Where (n => n > 0).ToArray ();
		string mode = args.FirstOrDefault (a => a == "touch" || a == "tilt" || a == "keys") ?? "touch";
		bool isStore = args.Contains ("store");
		int episode = numbers.Length > 0 ? numbers [0] : 1;
		int level = numbers.Length > 1 ? numbers [1] : 1;
		// The game's food table, and its menus, hold 3 episodes of 6 levels.
		if (!isStore && (episode > 3 || level > 6)) {
			Console.Error.WriteLine ("takes: store | [touch|tilt|keys] [EPISODE 1-3] [LEVEL 1-6]");
			Environment.Exit (1);
		}
		Host host = isStore ? Host.Store () : Host.Level (mode, episode, level);
		Console.WriteLine (Host.Lines);
		Console.WriteLine (host.Status ());
		for (string line = Console.ReadLine (); line != null; line = Console.ReadLine ()) {
			Console.WriteLine (host.Do (line));
		}
	}
}
