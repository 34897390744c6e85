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

	// A tap at the right edge of the screen turns the page.
	public static void turnPage()
	{
		Host.tap(new Vector2(Screen.width - 10, Screen.height / 2));
		Scenes.settle();
	}

	public static bool shows(string content)
	{
		return Scenes.find(content).HasValue;
	}

	// A new hero, as a player makes one: the name popup, then the rolls (with any achievement popup a roll
	// brings), then the welcome.
	public static void createCharacter(string name)
	{
		start();
		makeHero(name);
	}

	public static void makeHero(string name)
	{
		tap("Choose a name");
		type(name + "\n");
		while (!shows("Begin"))
			tap(shows("Tap to roll") ? "Tap to roll" : BBConfigManager.instance.stringForKey("achievement finish"));
		tap("Begin");
	}

	public static BBCharacter character { get { return BBGameController.instance.character; } }
}
