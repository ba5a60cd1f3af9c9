extern alias server;
using System;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

/// <summary>
/// Starts the game-server stand-in once, at the address of the settings, for all the tests.
/// </summary>
public class ServerFixture : IDisposable
{
	public readonly server::GameServer server;

	public ServerFixture()
	{
		EngineHost.Reset();
		string url = Glocalization.instance.server.httpServerIP;
		server = new server::GameServer(new Uri(url).Port, Path.Combine(AppContext.BaseDirectory, "accounts.json"));
		server.LogWriter = null;
		server.Start();
	}

	public void Dispose()
	{
		server.Stop();
	}
}

[CollectionDefinition("game")]
public class GameCollection : ICollectionFixture<ServerFixture>
{
}

/// <summary>
/// Each test starts from an empty scene, fresh game singletons, the accounts as the file has them
/// and signed out of the plugins.
/// </summary>
[Collection("game")]
public abstract class GameTest
{
	protected readonly server::GameServer m_Server;

	protected GameTest(ServerFixture fixture)
	{
		m_Server = fixture.server;
		EngineHost.Reset();
		AndroidPlugins.Clear();
		_ResetSingletons();
		m_Server.ResetAccounts();
		m_Server.ClearRequests();
	}

	// The game keeps its singletons in static fields; the new scene needs them made again.
	static void _ResetSingletons()
	{
		Assembly game = typeof(CRSystem).Assembly;
		foreach (Type type in game.GetTypes())
		{
			// CustomRandom's generator is made once by its static initializer and holds no game state.
			if (type.IsGenericTypeDefinition || type == typeof(CustomRandom))
			{
				continue;
			}
			foreach (FieldInfo field in type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
			{
				if (field.IsLiteral || field.IsInitOnly || field.FieldType.IsValueType)
				{
					continue;
				}
				if (typeof(UnityEngine.Object).IsAssignableFrom(field.FieldType) || field.FieldType.Assembly == game)
				{
					field.SetValue(null, null);
				}
			}
		}
	}

	// Frames do not wait for the network: a reply may take many frames to arrive.
	protected static void RunUntil(Func<bool> condition, int maxFrames = 100000)
	{
		Assert.True(EngineHost.RunUntil(condition, maxFrames), "condition not met after " + maxFrames + " frames");
	}

	// Waits for the popup's buttons to come on, then presses one as the player does.
	protected static void PressPopup(PopUp.eButtonType type)
	{
		RunUntil(() => PopUp.GetCurrentPopUp() != null && PopUp.GetCurrentPopUp().button[(int)type].isEnabled);
		EngineHost.Press(PopUp.GetCurrentPopUp().button[(int)type].gameObject);
	}
}
