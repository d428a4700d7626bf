using System;
using System.Collections.Generic;
using System.IO;
using GameSparks.Api.Requests;
using GameSparks.Core;
using UnityEngine;
using UnityEngine.UI;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts on a fresh engine, a fresh server store and this device ("player1"), and reads
/// what the game printed from output.
/// </summary>
public abstract class GameTest : IDisposable
{
	protected readonly StringWriter output = new StringWriter();
	readonly TextWriter console = Console.Out;
	readonly string store = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".json");

	protected GameTest()
	{
		Environment.SetEnvironmentVariable("GS_STORE", store);
		Environment.SetEnvironmentVariable("GS_DEVICE_ID", "player1");
		GS.Available = true;
		Engine.Reset();
		Console.SetOut(output);
	}

	public void Dispose()
	{
		Console.SetOut(console);
		File.Delete(store);
	}

	/// <summary>Starts the program as Main does and runs its first frame.</summary>
	protected static void StartGame()
	{
		Program.Start();
		Engine.Frame();
	}

	protected static void LoadLevel(int level)
	{
		Application.LoadLevel(level);
		Engine.Frame();
	}

	/// <summary>Builds a level of the test's own and runs its first frame.</summary>
	protected static void Level(Action build)
	{
		Engine.RegisterLevel(9, build);
		LoadLevel(9);
	}

	protected static string Text(string path) { return GameObject.Find(path).GetComponent<Text>().text; }

	protected static bool Shown(string path) { return GameObject.Find(path) != null; }

	/// <summary>The messages of the prompts open now, oldest first.</summary>
	protected static List<string> Prompts()
	{
		List<string> messages = new List<string>();
		foreach (Transform promt in PromtWindow.instance.transform)
			messages.Add(promt.Find("PromtBackground/BlackPanel/PromtText").GetComponent<Text>().text);
		return messages;
	}

	protected static void As(string device, Action send)
	{
		Environment.SetEnvironmentVariable("GS_DEVICE_ID", device);
		send();
		Environment.SetEnvironmentVariable("GS_DEVICE_ID", "player1");
	}

	/// <summary>Signs a player in on the server, with a school and, if a passage is given, a score.</summary>
	protected static void Seed(string device, string name, string school, string passage = null, long score = 0)
	{
		As(device, () => {
			new DeviceAuthenticationRequest().SetDisplayName(name).Send(r => { });
			new LogEventRequest_SetSchool().Set_schoolName(school).Send(r => { });
			if (passage != null)
				new LogEventRequest_PostScore().Set_passage(passage).Set_score(score).Send(r => { });
		});
	}

	protected static GameServer.Player Stored(string device) { return GameServer.Load()[device]; }
}
