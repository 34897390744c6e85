// Starts the player as the engine would (the example's scenes), in a data folder of its own, and plays it
// through the screen: taps at what is shown, typed text.
using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public static class Play
{
	public static string dataPath;

	// A new start of the engine; a new data folder unless the last one is kept (a later launch).
	public static void start(bool keepData = false)
	{
		Host.reset();
		if (!keepData || dataPath == null) {
			dataPath = Path.Combine(Path.GetTempPath(), "gamebook-tests", Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(dataPath);
		}
		Host.setDataPath(dataPath);
		Scenes.start();
	}

	public static void tap(string content)
	{
		Vector2? at = Scenes.find(content);
		Assert.True(at.HasValue, "not on screen: " + content + "\n" + Scenes.screen());
		Host.tap(at.Value);
		Scenes.settle();
	}

	public static void type(string text)
	{
		Host.type(text);
		Scenes.settle();
	}

	public static bool shows(string content)
	{
		return Scenes.find(content).HasValue;
	}

	// A new hero, as a player makes one: the name popup, then the rolls, then the welcome.
	public static void createCharacter(string name)
	{
		start();
		tap("Choose a name");
		type(name + "\n");
		tap("Tap to roll");
		tap("Tap to roll");
		tap("Begin");
	}

	public static BBCharacter character { get { return BBGameController.instance.character; } }
}
