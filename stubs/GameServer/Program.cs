// Stands in for the game's server: starts the GameServer on 127.0.0.1 until the process is stopped.
// Usage: dotnet run --project stubs/GameServer -- [port] [data folder]
using System;
using System.Threading;

namespace GameServer
{
	public static class Program
	{
		public static void Main(string[] args)
		{
			int port = args.Length > 0 ? int.Parse(args[0]) : 5170;
			string dataPath = args.Length > 1 ? args[1] : "server-data";
			Server server = new Server(port, dataPath);
			server.Start();
			Console.WriteLine("GameServer on " + server.Url + " data " + server.DataPath);
			Thread.Sleep(Timeout.Infinite);
		}
	}
}
