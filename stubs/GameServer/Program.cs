// Stand-in for the game server: the command line.
//   dotnet run --project stubs/GameServer -- <port> [accounts.json]
// Without a path it reads the accounts.json copied next to the program. Runs until Ctrl+C.
using System;
using System.IO;
using System.Threading;

public partial class GameServer
{
	public static int Main(string[] args)
	{
		int port;
		if (args.Length < 1 || int.TryParse(args[0], out port) == false || port <= 0 || port > 65535)
		{
			Console.Error.WriteLine("usage: GameServer <port> [accounts.json]");
			return 2;
		}
		string accountsPath = args.Length > 1 ? args[1] : Path.Combine(AppContext.BaseDirectory, "accounts.json");

		ManualResetEvent stopped = new ManualResetEvent(false);
		Console.CancelKeyPress += (sender, e) =>
		{
			e.Cancel = true;
			stopped.Set();
		};
		AppDomain.CurrentDomain.ProcessExit += (sender, e) => stopped.Set();

		using (GameServer server = new GameServer(port, accountsPath))
		{
			server.Start();
			Console.WriteLine("[GameServer] answering " + string.Join(" ", server.Paths));
			stopped.WaitOne();
		}
		return 0;
	}
}
