using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using UnityEngine;
using Xunit;

// The game runs as the Host joins it, against the server stand-in in this process; the game tests
// share the one engine, so they run one at a time.
[CollectionDefinition("game", DisableParallelization = true)]
public class GameCollection : ICollectionFixture<ServerFixture> { }

public class ServerFixture : IDisposable
{
	public readonly GameServer.Server server;
	public readonly int port;

	public ServerFixture()
	{
		var probe = new TcpListener(IPAddress.Loopback, 0);
		probe.Start();
		port = ((IPEndPoint)probe.LocalEndpoint).Port;
		probe.Stop();
		Environment.SetEnvironmentVariable("GAME_SERVER", "http://127.0.0.1:" + port + "/");
		server = new GameServer.Server(Path.Combine(AppContext.BaseDirectory, "data"));
		server.Start(port);
	}

	public void Dispose() { server.Stop(); }
}

[Collection("game")]
public abstract class GameRun
{
	protected readonly ServerFixture fixture;
	protected readonly string save = Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N"));

	protected GameRun(ServerFixture fixture)
	{
		this.fixture = fixture;
		Engine.Reset();
		Program.Start(save);
	}

	// Typed commands, as a person types them to the Host; returns what the Host printed.
	protected string Type(params string[] lines)
	{
		var output = new StringWriter();
		TextWriter console = Console.Out;
		Console.SetOut(output);
		try
		{
			foreach (string line in lines) Program.Execute(line);
		}
		finally { Console.SetOut(console); }
		return output.ToString();
	}

	// A new guest from the splash through the cinema and the terms to the map.
	protected void ToMap()
	{
		Type("wait 6", "tap 320 568", "wait 2");
		Assert.Equal(ROOT_STATE.INTRO_PLAY, Root.Instance.State);
	}
}
