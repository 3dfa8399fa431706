using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using BillingService;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Plays the game through the host's commands, in this process or in a launch of its own.
/// </summary>
public abstract class GameTest
{
	private static readonly string dataPath = NewDataPath();

	protected GameTest()
	{
		Environment.SetEnvironmentVariable("TANK_BATTLE_DATA", dataPath);
		Engine.SceneBuilder = Scenes.Build;
		ProfileManager.SetPlayerProfile(new PlayerProfile());
		Billing.acceptsPayment = false;
		Scenes.playerTank = "TigerTank";
		Time.timeScale = 1F;
	}

	protected static string NewDataPath()
	{
		return Directory.CreateTempSubdirectory("tank-battle-").FullName;
	}

	/// <summary>Types the commands into the host; returns what it printed.</summary>
	protected static string Play(params string[] commands)
	{
		StringWriter output = new StringWriter();
		TextWriter console = Console.Out;
		Console.SetOut(output);
		try
		{
			foreach (string command in commands)
			{
				Host.Execute(command);
			}
		}
		finally
		{
			Console.SetOut(console);
		}
		return output.ToString();
	}

	/// <summary>Starts the game as a player does, with its saves in dataFolder, and types the commands.</summary>
	protected static string Launch(string dataFolder, params string[] commands)
	{
		ProcessStartInfo start = new ProcessStartInfo("dotnet", Path.Combine(AppContext.BaseDirectory, "Example.dll"))
		{
			RedirectStandardInput = true,
			RedirectStandardOutput = true,
		};
		start.Environment["TANK_BATTLE_DATA"] = dataFolder;
		using Process game = Process.Start(start);
		game.StandardInput.Write(string.Join("\n", commands) + "\n");
		game.StandardInput.Close();
		string output = game.StandardOutput.ReadToEnd();
		game.WaitForExit();
		return output;
	}

	protected static T Find<T>(string name)
	{
		return GameObject.Find(name).GetComponent<T>();
	}

	protected static bool Shown(string name)
	{
		return GameObject.Find(name) != null;
	}

	protected static int Count(string name)
	{
		return Engine.Objects.Count(o => o.name == name);
	}

	protected static void Own(params string[] items)
	{
		foreach (string item in items)
		{
			ProfileManager.GetPlayerProfile().UpdateTank(item, ProfileManager.ENTITY_AVAILABLE);
		}
	}

	protected static double Heading(Transform t)
	{
		return Math.Atan2(t.forward.x, t.forward.z) * 180.0 / Math.PI;
	}
}
