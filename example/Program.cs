extern alias server;
using System;
using System.IO;
using System.Net.Http;
using UnityEngine;

/// <summary>
/// The start: the engine's part. Starts the game-server stand-in unless one answers at the address
/// of the settings, builds the first scene, runs frames and prints the game's log until the game
/// loads its next level ("Lobby", or "Game" for a guest) or the frame limit is reached. It
/// taps the sign-in button when the title shows it, as the player does. With the argument "cn" it
/// runs the Chinese build: the settings System/Glocalization_cn (FenretoS360 sign-in and billing)
/// and the title scene with Title_cn.
/// </summary>
public static class Program
{
	const int MaxFrames = 6000;

	static bool _IsAnswering(string url)
	{
		using (HttpClient client = new HttpClient())
		{
			client.Timeout = TimeSpan.FromSeconds(2);
			try
			{
				client.GetAsync(url + "/").Result.Dispose();
				return true;
			}
			catch (Exception)
			{
				return false;
			}
		}
	}

	public static int Main(string[] args)
	{
		EngineHost.echoLog = true;
		bool cn = args.Length > 0 && args[0] == "cn";
		if (cn)
		{
			EngineHost.OverrideResource("System/Glocalization", "System/Glocalization_cn");
		}

		string url = Glocalization.instance.server.httpServerIP;
		server::GameServer gameServer = null;
		if (_IsAnswering(url) == false)
		{
			gameServer = new server::GameServer(new Uri(url).Port, Path.Combine(AppContext.BaseDirectory, "accounts.json"));
			gameServer.Start();
		}

		// Title_cn signs in by itself; the title of the default build waits for the sign-in button.
		Title title = cn ? null : TitleScene.Build();
		if (cn)
		{
			TitleCnScene.Build();
		}
		bool loaded = EngineHost.RunUntil(() =>
		{
			if (title != null && title.m_SocialLoginButton.gameObject.activeInHierarchy)
			{
				Console.WriteLine("[Start] the player taps " + title.m_SocialLoginButton.name);
				EngineHost.Press(title.m_SocialLoginButton.gameObject);
			}
			return EngineHost.loadedLevel != null;
		}, MaxFrames);
		Console.WriteLine(loaded ? "[Start] loaded level " + EngineHost.loadedLevel : "[Start] no level loaded after " + MaxFrames + " frames");

		if (gameServer != null)
		{
			gameServer.Stop();
		}
		return loaded ? 0 : 1;
	}
}
