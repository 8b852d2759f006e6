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
		Engine.deviceId = Guid.NewGuid().ToString("N");	// a phone of its own: its own guest account on the shared server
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

	// From the splash through the cinema (a tap shows a slide's second caption, the next ends it) to the intro.
	protected void ToIntro()
	{
		Type("wait 4", "tap 320 568", "tap 320 568", "tap 320 568", "tap 320 568", "tap 320 568", "tap 320 568", "wait 1");
		Assert.Equal(ROOT_STATE.INTRO_PLAY, Root.Instance.State);
	}

	// A new guest from the splash through the cinema and the intro's terms to the map.
	protected void ToMap()
	{
		ToIntro();
		Type("press GUI_Intro_License.OnCheck_0", "press GUI_Intro_License.OnCheck_1", "tap GUI_Intro_Button#2", "wait 4");
		Assert.Equal(ROOT_STATE.MAP_PLAY, Root.Instance.State);
	}
}
