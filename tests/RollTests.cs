/*
 * Plays hero creation and dice, skill, stat and combat links through the screen. Each result is
 * read from what a popup or sheet camera draws and compared with the character's inventory
 * quantities. Scenes.items carries each item's camera name, which feeds seen, popup and dice.
 * Seeds set on Random before a tap fix the rolls, and a test that checks two outcomes starts a new
 * launch on the same data folder between them. Two checks need no screen: one combat side's rolls
 * and damage rules, and the achievement list and gallery rows before and after an achievement kept
 * across a launch.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;
using Random = UnityEngine.Random;

public class RollTests
{
	static List<string> seen(string camera)
	{
		// Matches on the camera name's prefix, so any camera whose name starts with the given text
		// counts.
		return Scenes.items().Where(i => i.camera.StartsWith(camera)).Select(i => i.content).ToList();
	}

	/// <summary>
	/// Items are joined with " | ", so the popup patterns below allow spaces and bars between
	/// words.
	/// </summary>
	static string popup() { return string.Join(" | ", seen("PopupCamera")); }

	static int[] dice(string camera)
	{
		// Only items exactly like "[4dice]" count, each giving its one digit, and the dice are
		// kept in screen item order.
		return seen(camera).Select(c => Regex.Match(c, @"^\[(\d)dice\]$")).Where(m => m.Success)
			.Select(m => int.Parse(m.Groups[1].Value)).ToArray();
	}

	static int qty(string id) { return Play.character.inventoryItemQuantity(id); }

	// As BBMasterLayout does after a turn-to.
	static void section(int n)
	{
		// The section is changed, laid out from page 0, then settled before any tap.
		BBGameController.instance.changeSection(n);
		Scenes.page.layout.layoutSection(0);
		Scenes.settle();
	}

	// An achievement row prefab and the list or gallery laid out with it, as a menu would; the rows' icon keys.
	static string[] icons(bool gallery)
	{
		GameObject item = Host.prefab("Item");
		BBSpriteController icon = Scenes.sprite(item, "icon", 0, 0, 64, 64);
		BBAutoSizeText title = Scenes.autoText(item, "Title", 0, 20, 200, "", TextAnchor.MiddleLeft);
		GameObject go = Scenes.obj("List", null, 0, 0, 0);
		if (gallery) {
			BBGalleryItem g = item.AddComponent<BBGalleryItem>();
			g.icon = icon; g.title = title;
			Scenes.on(item);
			BBArtGalleryList l = go.AddComponent<BBArtGalleryList>();
			l.achievementItemPrefab = item;
			Scenes.on(go);
			l.layoutSubviews();
		} else {
			BBAchievementItem a = item.AddComponent<BBAchievementItem>();
			a.icon = icon; a.title = title;
			a.description = Scenes.obj("Desc", item, 0, 0, 0).AddComponent<BBMultiLineText>();
			a.description.width = 200;
			Scenes.textMesh(a.description.gameObject, "", TextAnchor.UpperLeft);
			Scenes.on(item);
			BBAchievementList l = go.AddComponent<BBAchievementList>();
			l.achievementItemPrefab = item;
			Scenes.on(go);
			l.layoutSubviews();
		}
		BBSpriteController[] rows = go.GetComponentsInChildren<BBSpriteController>();
		// Each row must sit lower than the row before it. Zip pairs the rows next to each other,
		// so zero or one row always passes.
		Assert.True(rows.Zip(rows.Skip(1), (a, b) => a.transform.position.y > b.transform.position.y).All(down => down));
		return rows.Select(s => s.atlasKey).ToArray();
	}

	[Fact]
	public void createNoviceCharacter()
	{
		Play.start();
		// The difficulty is set before the name prompt, so creation uses the novice rules.
		PlayerPrefs.SetString("BBCharacterCreateDifficulty", "DifficultyLevelNovice");
		Play.tap("Choose a name");
		// An empty name makes creation pick one of the configured default names.
		Play.type("\n");
		Play.tap("Tap to roll");
		string name = Play.character.name();
		Assert.Contains(name, BBConfigManager.instance.stringForKey("unity default names").Split(','));
		List<string> sheet = seen("CreateSheetCamera");
		int[] life = dice("CreateSheetCamera");
		Assert.Equal(2, life.Length);
		// Novice vitality is 36 plus the two dice shown, so 3 and 5 give 44.
		Assert.Equal(36 + life.Sum(), qty("vitality"));
		Assert.Equal(12, qty("fitness"));
		// The novice hero gets 10 bookmarks, where a hero made by Play.createCharacter has 3.
		Assert.Equal(10, BBGameController.instance.saveGameController.availableBookmarkCount());
		Assert.Equal(3, qty("offense"));
		Assert.Equal("shortSword", Play.character.equippedItemOfType("melee").gameID);
		Assert.Equal("leatherArmour", Play.character.equippedItemOfType("armour").gameID);
		foreach (string s in new[] { name, "36+", "" + qty("vitality"), "12", "Novice: fixed", "3", "Short Sword", "2", "Leather Armour" })
			Assert.Contains(s, sheet);
		Assert.StartsWith("Welcome, " + name, popup());
		Scenes.GamePage creating = Scenes.page;
		Play.tap("Begin");
		// Begin replaces the creation page with a new page object.
		Assert.NotSame(creating, Scenes.page);
		Assert.True(Play.shows("GREYHOLLOW"));
		Assert.Equal(1, Play.character.currentSectionID);
	}

	[Fact]
	public void rollLinkRecordsTotal()
	{
		Play.createCharacter("Ann");
		Assert.Equal(3, BBGameController.instance.saveGameController.availableBookmarkCount());
		Play.turnPage();
		Play.tap("[linkArrowOff]");
		Assert.Equal(2, Play.character.currentSectionID);
		Play.tap("[linkRollOff]");
		Play.tap("Tap to roll");
		int[] rolled = dice("RollSheetCamera");
		Assert.Equal(2, rolled.Length);
		Assert.Contains("You rolled " + rolled.Sum() + ".", popup());
		Play.tap("Continue");
		// The two-dice total is stored as the diceGame quantity. The link then disappears and the
		// roll sheet shows no dice.
		Assert.Equal(rolled.Sum(), qty("diceGame"));
		Assert.False(Play.shows("[linkRollOff]"));
		Assert.Empty(dice("RollSheetCamera"));
	}

	[Fact]
	public void skillLinkPassesBelowStat()
	{
		Play.createCharacter("Ann");
		int fitness = qty("fitness");
		section(3);
		// Seed 18 passes and seed 31 fails. The second pass starts a new launch on the same data
		// folder, so it begins from what that folder holds and can tap the link again.
		foreach (var (seed, expected) in new[] { (18, "PASS"), (31, "FAIL") }) {
			if (expected == "FAIL") Play.start(true);
			Random.seed = seed;
			Play.tap("[linkSkillOff]");
			Play.tap("Tap to roll");
			int total = dice("RollSheetCamera").Sum();
			// Only a total strictly below fitness passes, so with fitness 12 a total of 12 fails.
			string outcome = total < fitness ? "PASS" : "FAIL";
			Assert.Equal(expected, outcome);
			Assert.Contains("You rolled " + total + (total < fitness ? ". Success!" : ". You failed."), popup());
			Play.tap("Continue");
			// Exactly one of the two climbCheck quantities is set to 1.
			Assert.Equal(1, qty("climbCheck" + outcome));
			Assert.Equal(0, qty("climbCheck" + (outcome == "PASS" ? "FAIL" : "PASS")));
			Assert.False(Play.shows("[linkSkillOff]"));
		}
	}

	[Fact]
	public void statRollSetsStat()
	{
		Play.createCharacter("Ann");
		// The quick-dice setting is on before the roll.
		PlayerPrefs.SetInt("BBQuickdiceOn", 1);
		section(4);
		Play.tap("[linkRollOff]");
		Assert.Contains("Roll the dice to set your Luck.", popup());
		Play.tap("Tap to roll");
		int[] rolled = dice("RollSheetCamera");
		Assert.Single(rolled);
		Assert.Contains("" + (rolled[0] + 6), seen("RollSheetCamera"));
		Play.tap("Continue");
		// Luck is the single die plus 6, so a 3 gives 9. luckRoll marks that the roll was made.
		Assert.Equal(rolled[0] + 6, qty("luck"));
		Assert.Equal(1, qty("luckRoll"));
	}

	// Seed 2 wins and seed 282 loses for any hero the creation rolls.
	[Fact]
	public void combatLinkWinsAndLoses()
	{
		Play.createCharacter("Ann");
		section(4);
		// Seed 282 fails, and combatEndsWhenRoundsRunOut reuses it.
		foreach (var (seed, expected) in new[] { (2, "PASS"), (282, "FAIL") }) {
			if (expected == "FAIL") Play.start(true);
			int life = qty("vitality"), taken = 0, dealt = 0;
			Random.seed = seed;
			Play.tap("[linkFightOff]");
			while (true) {
				string text = popup();
				// Adds up each side's damage from every "HIT! <name> takes <n>" in the popup,
				// however the words are split across items.
				foreach (Match m in Regex.Matches(text, @"HIT![ |]+(Ann|Cave Goblin)[ |]+takes[ |]+(\d+)"))
					if (m.Groups[1].Value == "Ann") taken += int.Parse(m.Groups[2].Value);
					else dealt += int.Parse(m.Groups[2].Value);
				if (Play.shows("Continue")) break;
				// Presses whichever of the three buttons is showing, checked in this order, until
				// Continue appears.
				Play.tap(new[] { "Tap to roll", "Fight!", "Great!" }.First(b => Play.shows(b)));
			}
			// The test counts the fight as won when the hero's hits add up to at least 10.
			Assert.Equal(expected, dealt >= 10 ? "PASS" : "FAIL");
			// Vitality drops by exactly the damage read from the popups.
			Assert.Equal(life - taken, qty("vitality"));
			Assert.Contains("" + qty("vitality"), seen("CombatSheetCamera"));
			Assert.Contains(expected == "PASS" ? "beaten" : "fallen", popup());
			Play.tap("Continue");
			Assert.Equal(1, qty("goblinFight" + expected));
			// Both the outcome quantity and the plain goblinFight quantity are set to 1.
			Assert.Equal(1, qty("goblinFight"));
			Assert.False(Play.shows("[linkFightOff]"));
		}
	}

	[Fact]
	public void combatRules()
	{
		bool hit = false, miss = false;
		// Thirty seeds are tried, so both a hit and a miss occur.
		for (int s = 0; s < 30; s++) {
			Random.seed = s;
			BBCombatant a = new BBCombatant(), d = new BBCombatant();
			a.attackBonus = 2;
			BBCombatSide side = new BBCombatSide { attacker = a, defender = d };
			// The first roll is the attacker's, after which the defender rolls next. Three rolls
			// complete the side.
			side.rollNext();
			Assert.Same(d, side.combatantForNextRoll());
			Assert.Contains("rolls", side.summary());
			side.rollNext();
			side.rollNext();
			Assert.True(side.isComplete());
			List<int> at = side.attackRoll.results.Cast<int>().ToList(), df = side.defendRoll.results.Cast<int>().ToList();
			Assert.Equal(4, at.Count);
			Assert.Equal(5, df.Count);
			Assert.Equal(at.Max(), side.attackRoll.bestValue());
			// A hit needs the attacker's best die strictly above the defender's best, so a tie
			// misses.
			bool h = at.Max() > df.Max();
			side.applyDamage();
			Assert.Equal(h, side.didHit);
			// The defender starts at 42 life. A hit takes the attacker's dice sum plus the attack
			// bonus of 2, so dice 3, 5, 1, 6 leave 42 - 17 = 25.
			Assert.Equal(42 - (h ? at.Sum() + 2 : 0), d.life);
			Assert.Contains(h ? "HIT! Test Fighter takes " + (at.Sum() + 2) : "MISS!", side.summary());
			hit |= h;
			miss |= !h;
		}
		Assert.True(hit && miss);
		BBCharacter nameless = new BBCharacter();
		foreach (string stat in new[] { "lifeStat", "attackStat", "defendStat" }) nameless.inventory[stat] = new BBInventoryItem(stat, stat, stat);
		BBCombatant player = new BBCombatant();
		// A character with the three stats but no name fights as "Player X".
		player.updateWithCharacter(nameless);
		Assert.Equal("Player X", player.combatantName);
	}

	// A fight of one round that nobody loses ends in FAIL after both sides' exchanges.
	[Fact]
	public void combatEndsWhenRoundsRunOut()
	{
		Random.seed = 0;
		Play.createCharacter("Ann");
		// rounds is a double, as a parsed JSON number would be.
		Hashtable record = new Hashtable { { "type", "combat" }, { "link", "Duel" }, { "gameID", "duel" }, { "enemyID", "goblin" }, { "rounds", 1.0 } };
		Random.seed = 282;
		Scenes.page.rollDispatch.startCombatRoll(new BBCombatLink(record));   // as BBMasterLayout.linkPressed does
		Scenes.settle();
		int exchanges = 0;
		while (!Play.shows("Continue")) {
			// Counts each side's exchange by its "to dodge" text, including the popup still open
			// when Continue appears.
			exchanges += Regex.Matches(popup(), @"to[ |]+dodge").Count;
			Play.tap(new[] { "Tap to roll", "Fight!", "Great!" }.First(b => Play.shows(b)));
		}
		exchanges += Regex.Matches(popup(), @"to[ |]+dodge").Count;
		Assert.Equal(2, exchanges);
		Assert.Contains("still stands", popup());
		Play.tap("Continue");
		Assert.Equal(1, qty("duelFAIL"));
		Assert.True(qty("vitality") > 0);
	}

	[Fact]
	public void achievementsGainedAndKept()
	{
		Play.start();
		// Before any gain, the list shows three blank rows and the gallery one blank cover.
		Assert.Equal(new[] { "achievementBlank", "achievementBlank", "achievementBlank" }, icons(false));
		Assert.Equal(new[] { "achievementCoverBlank" }, icons(true));
		// Switching on a cover achievement component and stepping one frame gains coverArt.
		Scenes.on(Scenes.obj("Cover", null, 0, 0, 0).AddComponent<BBBookCoverAchievement>().gameObject);
		Host.step();
		Assert.True(BBAchievementController.instance.hasGainedAchievement("coverArt"));
		Play.tap("Choose a name");
		Play.type("Ann\n");
		// Seed 6 makes the first creation roll earn Lucky Roller. Its popup comes before the
		// fitness prompt, and the sheet shows no dice until it is dismissed.
		Random.seed = 6;
		Play.tap("Tap to roll");
		Assert.Contains("Lucky Roller", popup());
		Assert.DoesNotContain("fitness", popup());
		Assert.Empty(dice("CreateSheetCamera"));
		Play.tap("Great!");
		Assert.Contains("Roll a die to find your fitness.", popup());
		Assert.Equal(new[] { 6, 6, 6, 4 }, dice("CreateSheetCamera"));
		Assert.Contains("46", seen("CreateSheetCamera"));
		Play.tap("Tap to roll");
		Play.tap("Begin");
		// A new launch on the same data folder still has the achievement. The first list row and
		// the gallery cover now show it.
		Play.start(true);
		Assert.True(BBAchievementController.instance.hasGainedAchievement("luckyRoller"));
		Assert.Equal(new[] { "luckyRoller", "achievementBlank", "achievementBlank" }, icons(false));
		Assert.Equal(new[] { "cover" }, icons(true));
	}
}
