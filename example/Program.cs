using System;
using System.Linq;
using UnityEngine;

/// <summary>
/// Does the host's part: loads the level, then steps one frame of 1/60 s for each line of standard
/// input, pressing the KeyCode names on it, and prints the player's state after each frame.
/// </summary>
public static class Program
{
	public static void Main()
	{
		GameEngine engine = Level.Load();
		LineRenderer beam = GameObject.FindObjectOfType<Moonbeam>().lineRenderer;
		string line;
		while ((line = Console.ReadLine()) != null)
		{
			Engine.Step(1 / 60f, line.Split(' ', StringSplitOptions.RemoveEmptyEntries).Select(Enum.Parse<KeyCode>).ToArray());
			Transform player = engine.GetPlayerTransform();
			Console.WriteLine(string.Format("{0:F2}s {1} at {2}, paused: {3}, hint: \"{4}\", beam ends at {5}",
				Time.time, player.name, player.position, engine.isPaused, engine.hint, beam.GetPosition(beam.positionCount - 1)));
		}
	}
}
