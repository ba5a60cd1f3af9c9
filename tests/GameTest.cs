extern alias server;
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.IO;
using System.Text.Json.Nodes;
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
		m_Server.LogWriter = null;
		_Restart();
		m_Server.ResetAccounts();
		m_Server.ClearRequests();
	}

	// The game starts again: an empty scene, signed out of the plugins, fresh singletons; the server
	// keeps the accounts as they are.
	protected static void _Restart()
	{
		EngineHost.Reset();
		AndroidPlugins.Clear();
		_ResetSingletons();
	}

	// The game keeps its singletons, cached objects and flags in static fields; each test puts them
	// back to the values they had after the classes' own initialisation.
	static Dictionary<FieldInfo, object> ms_InitialStatics;

	protected static void _ResetSingletons()
	{
		if (ms_InitialStatics == null)
		{
			ms_InitialStatics = new Dictionary<FieldInfo, object>();
			Assembly game = typeof(CRSystem).Assembly;
			foreach (Type type in game.GetTypes())
			{
				if (type.IsGenericTypeDefinition)
				{
					continue;
				}
				RuntimeHelpers.RunClassConstructor(type.TypeHandle);
				foreach (FieldInfo field in type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (!field.IsLiteral && !field.IsInitOnly)
					{
						ms_InitialStatics[field] = field.GetValue(null);
					}
				}
			}
		}
		foreach (KeyValuePair<FieldInfo, object> initial in ms_InitialStatics)
		{
			initial.Key.SetValue(null, initial.Value);
		}
	}

	// Frames do not wait for the network: a reply may take many frames to arrive.
	protected static void RunUntil(Func<bool> condition, int maxFrames = 100000)
	{
		if (!EngineHost.RunUntil(condition, maxFrames))
		{
			// The game's last log lines tell where it stopped.
			Assert.Fail("condition not met after " + maxFrames + " frames:\n" + string.Join("\n", EngineHost.logs.GetRange(Math.Max(0, EngineHost.logs.Count - 20), Math.Min(20, EngineHost.logs.Count))));
		}
	}

	// Waits for the popup's button to show and come on, then presses it as the player does.
	protected static void PressPopup(PopUp.eButtonType type)
	{
		Func<UIButton> button = () => PopUp.GetCurrentPopUp() == null ? null : PopUp.GetCurrentPopUp().button[(int)type];
		RunUntil(() => button() != null && button().gameObject.activeInHierarchy && button().isEnabled);
		EngineHost.Press(button().gameObject);
	}

	// The records the game log posted to the settings' log address, by their form field "body".
	protected List<JsonNode> _GameLogs(int logId)
	{
		List<JsonNode> found = new List<JsonNode>();
		foreach (var request in m_Server.RequestsTo("/log"))
		{
			foreach (string field in request.json.Split('&'))
			{
				string[] pair = field.Split('=', 2);
				if (pair[0] != "body")
				{
					continue;
				}
				JsonNode body = JsonNode.Parse(Uri.UnescapeDataString(pair[1].Replace('+', ' ')));
				if ((int)body["I_LogId"] == logId)
				{
					found.Add(body);
				}
			}
		}
		return found;
	}
}
