// The start: the host's loop. Builds the scenes, runs the frames until the screen is still and prints
// it; a typed "x y" line taps that screen position, any other line is typed text. The loop ends when
// the engine has quit (the exit tab's Quit); the end of input quits it, as closing the window would.
using System;
using System.Globalization;
using UnityEngine;

static class Program
{
	static void Main()
	{
		Scenes.start();
		Console.Write(Scenes.screen());
		string line;
		while (!Host.quitCalled && (line = Console.ReadLine()) != null) {
			string[] parts = line.Split(new char[] { ' ', '\t', ',' }, StringSplitOptions.RemoveEmptyEntries);
			float x, y;
			if (parts.Length == 2 && float.TryParse(parts[0], NumberStyles.Float, CultureInfo.InvariantCulture, out x)
					&& float.TryParse(parts[1], NumberStyles.Float, CultureInfo.InvariantCulture, out y)) {
				Host.tap(new Vector2(x, y));
			} else {
				Host.type(line);
			}
			Scenes.settle();
			Console.Write("----\n" + Scenes.screen());
		}
		if (!Host.quitCalled)
			Application.Quit();
	}
}
