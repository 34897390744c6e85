/*
 * Plays the gamebook through its screen and checks how section text is laid out. The word objects
 * on each page are grouped into lines by height and column side, then compared with the words of
 * the section's records. The helpers read the current page layout through Scenes and the column
 * width from configuration, so they only work after Play has started the engine and a page is
 * shown. The tests cover whole-section layout and reflow, link taps that change section and save,
 * each kind of link's roll screen, the arithmetic of one line's alignments, and breaks to new
 * lines, columns and pages.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class LayoutTests
{
	static BBMasterLayout layout { get { return Scenes.page.layout; } }
	static float columnWidth { get { return BBConfigManager.instance.floatForKey("unityLayoutColumnWidth"); } }

	/// <summary>
	/// Taps the n-th item, counting from zero, whose content matches exactly, in the order
	/// Scenes.items yields them. ElementAt throws when fewer than n+1 items match, and settle lets
	/// the screen finish reacting before the next step.
	/// </summary>
	static void tapNth(string content, int n)
	{
		Host.tap(Scenes.items().Where(i => i.content == content).ElementAt(n).position);
		Scenes.settle();
	}

	static IEnumerable<BBLayoutWord> words(BBLayoutPage page)
	{
		// Page items without a BBLayoutWord component are dropped, so images and other items never
		// enter the word lists.
		return page.items.Cast<GameObject>().Select(g => (BBLayoutWord)g.GetComponent(typeof(BBLayoutWord))).Where(w => w != null);
	}

	// The laid-out lines of every page, in reading order: words of one column at one height.
	static List<List<BBLayoutWord>> lines()
	{
		List<List<BBLayoutWord>> all = new List<List<BBLayoutWord>>();
		foreach (BBLayoutPage page in layout.pages) {
			// A line is reset for each page, so no line spans two pages.
			List<BBLayoutWord> line = null;
			foreach (BBLayoutWord w in words(page)) {
				Vector3 p = w.transform.position;
				// A word joins the current line only when its y is within 0.5 of the line's first
				// word and its x is on the same side of zero, which separates the left and right
				// columns. For example, words at (-150, 40) and (120, 40) go into two lines.
				if (line == null || Math.Abs(line[0].transform.position.y - p.y) > 0.5f || (line[0].transform.position.x < 0) != (p.x < 0))
					all.Add(line = new List<BBLayoutWord>());
				line.Add(w);
			}
		}
		return all;
	}

	/// <summary>
	/// First throws when no line contains the text.
	/// </summary>
	static List<BBLayoutWord> lineOf(string text) { return lines().First(l => l.Any(w => w.textMesh.text == text)); }

	/// <summary>
	/// Allows 0.5 either way, so an expected 20 accepts any value from 19.5 to 20.5.
	/// </summary>
	static void near(float expected, float actual) { Assert.InRange(actual, expected - 0.5f, expected + 0.5f); }

	/// <summary>
	/// Picks the column whose x is closest to the word's x. With columns at -200 and 200, a word at
	/// -150 gets -200.
	/// </summary>
	static float columnCentre(BBLayoutWord w) { return layout.columns.Select(c => c.transform.position.x).OrderBy(x => Math.Abs(x - w.transform.position.x)).First(); }

	static void assertInColumns()
	{
		// Only words no wider than a column are checked, because a wider word cannot fit inside
		// one. Each renderer bound must lie within the column centre ± half the width, with 0.01
		// of slack, and within 300.01 of y zero.
		foreach (BBLayoutWord w in layout.pages.Cast<BBLayoutPage>().SelectMany(words).Where(w => w.wordWidth() <= columnWidth)) {
			Bounds b = w.gameObject.renderer.bounds;
			float centre = columnCentre(w);
			Assert.InRange(b.min.x, centre - columnWidth / 2 - 0.01f, b.max.x);
			Assert.InRange(b.max.x, b.min.x, centre + columnWidth / 2 + 0.01f);
			Assert.InRange(b.min.y, -300.01f, 300.01f);
		}
	}

	[Fact]
	public void aSectionIsLaidOutInPagesThatTurnAndReflowAtANewFontSize()
	{
		// A fixed seed makes the creation rolls, and so the hero, the same on every run.
		UnityEngine.Random.seed = 1;
		Play.createCharacter("Ann");
		BBBook book = BBGameController.instance.book;
		List<string> expected = new List<string>();
		foreach (Hashtable r in book.sectionWithID(1).records)
			expected.AddRange(((r["value"] as string ?? "") + " " + (r["pre"] as string ?? "")).Split(' ').Where(s => s.Length > 0 && (string)r["type"] != "align" && (string)r["type"] != "image"));
		// The section ends with a turn-to link whose words are "turn", "to" and the target
		// section's name.
		expected.AddRange(new[] { "turn", "to", book.sectionWithID(2).name });
		Assert.Equal(expected, lines().SelectMany(l => l).Select(w => w.textMesh.text));
		Assert.True(layout.pages.Count > 1);
		assertInColumns();

		Assert.Single(lineOf("GREYHOLLOW"));
		List<BBLayoutWord> first = lineOf("rain");
		float left = columnCentre(first[0]) - columnWidth / 2;
		// The first line of the paragraph with "rain" starts one indent width in from the column's
		// left edge and ends at its right edge.
		near(left + BBConfigManager.instance.intForKey("unityLayoutIndentWidth"), first[0].gameObject.renderer.bounds.min.x);
		near(left + columnWidth, first.Last().gameObject.renderer.bounds.max.x);
		Assert.True(Play.shows("[image map]"));
		Assert.False(Play.shows("[linkArrowOff]"));
		// The relative order of the items shown as "O" and "o" is checked here and again after the
		// turn, where it is reversed.
		Assert.True(Scenes.find("O").Value.x < Scenes.find("o").Value.x);

		Play.turnPage();
		Assert.Equal(1, layout.currentPageIndex);
		Assert.True(Play.shows("[linkArrowOff]") && !Play.shows("[image map]"));
		Assert.True(Scenes.find("O").Value.x > Scenes.find("o").Value.x);

		int pages = layout.pages.Count;
		PlayerPrefs.SetFloat("BBFontSize", 14f);
		BBNotificationServer.instance.postNotification("BBUpdateFont");
		Scenes.settle();
		// At a larger font the same line holds fewer words and the section needs more pages. The
		// word order stays the same, and the reader stays on the second page.
		Assert.True(lineOf("rain").Count < first.Count);
		Assert.True(layout.pages.Count > pages);
		Assert.Equal(expected, lines().SelectMany(l => l).Select(w => w.textMesh.text));
		assertInColumns();
		Assert.Equal(1, layout.currentPageIndex);
	}

	[Fact]
	public void aTapOnAnActiveLinkMovesAppliesTheSectionSavesAndLaysItOut()
	{
		UnityEngine.Random.seed = 1;
		Play.createCharacter("Ann");
		Play.turnPage();
		Play.tap("[linkArrowOff]");
		Assert.Equal(2, Play.character.currentSectionID);
		Assert.True(Play.shows("pedlar") && Play.shows("[linkBlockOff]") && !Play.shows("watchman"));
		// The line ending in "mine:" continues with section 4's name as its last word.
		Assert.Equal(BBGameController.instance.book.sectionWithID(4).name, lineOf("mine:").Last().textMesh.text);

		Vector2 blocked = Scenes.find("[linkBlockOff]").Value;
		// Pressing and stepping one frame shows the pressed state. Moving 100 units away before
		// release cancels the press.
		Host.mouseDown(blocked);
		Host.step();
		Assert.True(Play.shows("[linkBlockOn]"));
		Host.mouseMove(blocked + new Vector2(0, 100));
		Host.mouseUp(blocked + new Vector2(0, 100));
		Scenes.settle();
		Assert.True(Play.shows("[linkBlockOff]") && !Play.shows("[linkBlockOn]"));
		Play.tap("[linkBlockOff]");
		// A tap on a block link leaves it in the off state and the section unchanged.
		Assert.True(Play.shows("[linkBlockOff]") && !Play.shows("[linkBlockOn]"));
		Assert.Equal(2, Play.character.currentSectionID);

		// The free-read setting is set before the tap. The autosave then holds section 3 and one
		// silver coin fewer than the 5 the hero had.
		PlayerPrefs.SetInt("BBFreeReadActive", 1);
		Play.tap("[linkArrowOff]");
		BBCharacter saved = new BBSavedGame(BBConstants.BB_AUTOSAVE_BOOKMARK_NAME_ENGINE2).savedCharacter();
		Assert.Equal(3, saved.currentSectionID);
		Assert.Equal(5 - 1, saved.inventoryItemQuantity("silverCoin"));
		Assert.True(Play.shows("Darkness") && !Play.shows("pedlar"));

		tapNth("[linkArrowOff]", 0);
		Assert.Equal(4, Play.character.currentSectionID);
		Assert.Equal(0, Play.character.inventoryItemQuantity("silverCoin"));
		tapNth("[linkArrowOff]", 1);
		Assert.Equal(6, Play.character.currentSectionID);
		Assert.False(Play.character.isDead());
		// This link kills the hero, and the autosave records the death. A new launch on the same
		// data folder offers the name prompt again instead of resuming.
		Play.tap("[linkArrowOff]");
		Assert.True(Play.character.isDead());
		Assert.True(new BBSavedGame(BBConstants.BB_AUTOSAVE_BOOKMARK_NAME_ENGINE2).savedCharacter().isDead());
		Assert.True(Play.shows("Choose a name"));
		Play.start(true);
		Assert.True(Play.shows("Choose a name"));
	}

	static void rollStartsWith(string link, string header)
	{
		// Scenes.screen() is the failure message, so a failed check prints what was on screen.
		Play.tap(link);
		Assert.True(Play.shows("Tap to roll") && Play.shows(header), Scenes.screen());
	}

	static void finishRoll()
	{
		Play.tap("Tap to roll");
		Play.tap("Continue");
	}

	[Fact]
	public void eachKindOfLinkReachesItsRollOrTheTrade()
	{
		UnityEngine.Random.seed = 1;
		Play.createCharacter("Ann");
		Play.turnPage();
		PlayerPrefs.SetInt("BBFreeReadActive", 1);
		Play.tap("[linkArrowOff]");
		// The trade link gives one lantern for 3 of the 5 silver coins.
		Play.tap("[linkTradeOff]");
		Assert.Equal(1, Play.character.inventoryItemQuantity("lantern"));
		Assert.Equal(5 - 3, Play.character.inventoryItemQuantity("silverCoin"));
		rollStartsWith("[linkRollOff]", "Roll");
		finishRoll();
		tapNth("[linkArrowOff]", 1);
		rollStartsWith("[linkSkillOff]", "FITNESS");
		finishRoll();
		tapNth("[linkArrowOff]", 0);
		rollStartsWith("[linkRollOff]", "LUCK");
		finishRoll();
		rollStartsWith("[linkFightOff]", "Cave Goblin");
	}

	static BBLayoutWord word(string text)
	{
		GameObject go = Scenes.obj(text, null, 0, 0, 0);
		Scenes.textMesh(go, text, TextAnchor.UpperLeft);
		BBLayoutWord w = go.AddComponent<BBLayoutWord>();
		Scenes.on(go);
		// The word is switched on before setWord, so its component is running when the text is
		// set.
		w.setWord(text, 1f);
		return w;
	}

	// Words 8 units a character on a line 100 wide with spaces of 4: "aa", "bbb", "c" take 16, 24 and 8.
	static float[] laidOut(BBTextAlignment alignment, bool linebreak, int indent = 0)
	{
		BBLayoutLine line = new BBLayoutLine();
		line.width = 100;
		line.spaceWidth = 4;
		line.textAlignment = alignment;
		// Starts the line at the origin, so the returned x positions are offsets within the 100
		// units.
		line.clearToPoint(Vector3.zero);
		line.addIndent(indent);
		BBLayoutWord[] ws = { word("aa"), word("bbb"), word("c") };
		Assert.True(ws.All(w => line.addWord(w)));
		// "dddddd" is 48 wide. After 16+4+24+4+8 = 56 units it would need 4+48 more, giving 108,
		// which is over 100, so it is refused.
		Assert.False(line.addWord(word("dddddd")));
		line.linebreak = linebreak;
		// The && short-circuits, so "e" is only offered when the line is marked as broken, and
		// then it must be refused.
		Assert.False(linebreak && line.addWord(word("e")));
		line.layout();
		return ws.Select(w => w.transform.position.x).ToArray();
	}

	[Fact]
	public void lineAlignmentsPlaceTheWordsInTheWidth()
	{
		Play.start();
		// LEFT: 0, 16+4 = 20, 20+24+4 = 48. CENTER: 44 spare units, half before, so 22, 42, 70.
		// JUSTIFY: 22 extra per gap, so 0, 42, 92, and "c" ends at 100. A broken line is not
		// justified. With an indent of 10, the 34 spare units give 17 per gap: 10, 47, 92.
		Assert.Equal(new float[] { 0, 20, 48 }, laidOut(BBTextAlignment.LEFT, false));
		Assert.Equal(new float[] { 22, 42, 70 }, laidOut(BBTextAlignment.CENTER, false));
		Assert.Equal(new float[] { 0, 42, 92 }, laidOut(BBTextAlignment.JUSTIFY, false));
		Assert.Equal(new float[] { 0, 20, 48 }, laidOut(BBTextAlignment.JUSTIFY, true));
		Assert.Equal(new float[] { 10, 47, 92 }, laidOut(BBTextAlignment.JUSTIFY, false, 10));
	}

	[Fact]
	public void wordsThatDoNotFitStartANewLineColumnOrPage()
	{
		UnityEngine.Random.seed = 1;
		Play.createCharacter("Ann");
		// 900 short words, "w0" to "w899", so the section needs several columns and pages.
		string many = string.Join(" ", Enumerable.Range(0, 900).Select(n => "w" + n));
		string records = "[{'type':'align','value':'left'},{'type':'text','value':'a b'},{'type':'linebreak'},{'type':'linebreak'},"
			+ "{'type':'text','value':'" + new string('x', 60) + " c'},{'type':'image','value':'nosuch'},{'type':'pagebreak'},"
			+ "{'type':'text','value':'" + many + "'},{'type':'pagebreak'}]";
		// Single quotes keep the C# literal readable and are turned into JSON double quotes before
		// parsing.
		BBGameController.instance.section = new BBSection((Hashtable)BBJSONParser.JsonDecode(("{'sectionID':9,'name':'9','records':" + records + "}").Replace('\'', '"')));
		BBNotificationServer.instance.postNotification("BBUpdateFont");
		Scenes.settle();
		List<List<BBLayoutWord>> ls = lines();
		// The 60-letter word fills its own line, so "c" starts the next.
		Assert.Equal(new[] { "a b", new string('x', 60), "c" }, ls.Take(3).Select(l => string.Join(" ", l.Select(w => w.textMesh.text))));
		float space = Mathf.Round(ls[0][0].wordWidth());   // a space is as wide as the one letter of "a"
		// The step between the first two words equals the first word's width plus one space.
		near(ls[0][0].wordWidth() + space, ls[0][1].transform.position.x - ls[0][0].transform.position.x);
		float lineHeight = ls[2][0].transform.position.y - ls[1][0].transform.position.y;
		// Two linebreaks leave one empty line, so the gap is twice the spacing of adjacent lines.
		near(ls[1][0].transform.position.y - ls[0][0].transform.position.y, 2 * lineHeight);
		Assert.Equal(ls[0][0].transform.position.x, ls[1][0].transform.position.x);
		// After the pagebreak, the first of the many words is the first item of the second page.
		Assert.Equal(0, ((BBLayoutPage)layout.pages[1]).items.IndexOf(ls[3][0].gameObject));
		Assert.True(layout.pages.Count > 2 && ls.Any(l => l[0].transform.position.x > 0));
		// The trailing pagebreak leaves no empty last page.
		Assert.False(((BBLayoutPage)layout.pages[layout.pages.Count - 1]).isEmpty());
		Assert.Equal(900, ls.Skip(3).Sum(l => l.Count));
		assertInColumns();
	}
}
