// Local stand-in for the game's remote services: console start, `dotnet run --project stubs/Server -- <port>`.
using System;
using System.Threading;

namespace GameServer
{
	static class Program
	{
		static void Main(string[] args)
		{
			LocalServer.Start(int.Parse(args[0]));
			Console.WriteLine("Listening on http://127.0.0.1:" + args[0] + "/");
			Thread.Sleep(Timeout.Infinite);
		}
	}
}
