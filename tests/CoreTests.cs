using System.Collections;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

public class CoreTests
{
	/// <summary>
	/// Valid only after a Play call has made the game controller, so every test that uses it starts
	/// the game first.
	/// </summary>
	static BBBook book { get { return BBGameController.instance.book; } }

	// The rest of a character creation, once its name popup is up.
	static string[] ids(ArrayList items) { return items.Cast<BBInventoryItem>().Select(i => i.gameID).ToArray(); }

	/// <summary>
	/// Every link made here is a turn-to for section 4 and differs from the others only in its
	/// conditions. The caller passes those conditions as raw JSON array text, which is spliced in
	/// as the value of "conditions".
	/// </summary>
	static BBStoryLink link(string conditions)
	{
		return new BBStoryLink((Hashtable)BBJSONParser.JsonDecode("{\"type\":\"turnto\",\"link\":\"turn to 4\",\"sectionID\":4,\"conditions\":" + conditions + "}"));
	}

	/// <summary>
	/// All links are updated against the hero before any is read. A link counts as true only when
	/// it is active and also has the ARROW type, so a blocked link reads false even if active is
	/// set.
	/// </summary>
	static bool[] states(BBCharacter hero, params BBStoryLink[] links)
	{
		foreach (BBStoryLink l in links) l.updateStateForCharacter(hero);
		return links.Select(l => l.active && l.type == BBLinkType.ARROW).ToArray();
	}

	/// <summary>
	/// The first start makes the stored settings. The font size is set and the recorded events are
	/// cleared between the two starts, so only the relaunch and the opening scene can produce the
	/// single Settings event checked below.
	/// </summary>
	[Fact]
	public void startUpMakesEachControllerOnceAndReportsTheSettings()
	{
		Play.start();
		PlayerPrefs.SetFloat("BBFontSize", 14f);
		FlurryAndroid.events.Clear();
		Play.start(keepData: true);
		Application.LoadLevel(Scenes.OPENING);
		Scenes.settle();
		// Exactly one of each controller must exist after the relaunch and the level load, so
		// neither one may make a second copy of itself.
		Assert.Single(Object.FindObjectsOfType(typeof(BBConfigManager)));
		Assert.Single(Object.FindObjectsOfType(typeof(BBGameController)));
		Assert.Equal(1, PlayerPrefs.GetInt("BBMusicOn"));
		FlurryAndroid.LoggedEvent settings = Assert.Single(FlurryAndroid.events, e => e.name == "Settings");
		// The stored float 14 must be reported as the text "14", with no decimal part.
		Assert.Equal("14", settings.parameters["BBFontSize"]);
		Assert.Equal("0", settings.parameters["BBQuickdiceOn"]);
	}

	[Fact]
	public void configValuesComeFromTheListedFilesInOrder()
	{
		Play.start();
		BBConfigManager c = BBConfigManager.instance;
		Assert.Equal(new[] { "GameConfig", "ScreenConfig", "RollConfig", "LayoutConfig" }, c.stringArrayForKey("unityConfigFiles"));
		Assert.Equal("Section <insert>", c.stringForKey("bookmark name"));
		Assert.Equal(6, c.intForKey("bookwormBookmarkCount"));
		Assert.Equal(1.3f, c.floatForKey("unityLayoutLineSpacing"));
		Assert.False(c.boolForKey("maskImages"));
		Assert.Equal(new Color(0.2f, 0.15f, 0.1f, 1f), c.colorForKey("quickstatsTextColorLandscape"));
		Assert.Equal(Color.white, c.colorForKey("quickstatsTextColorPortrait"));
		Assert.Equal(new Vector3(100, 0, -1), c.vector3ForKey("unityMenuSwitchOffset"));
		Assert.Equal("sheetIcon", c.atlasKeyForKey("SheetIcon"));
		// These two keys are set before GameConfig is loaded again. The reload must overwrite
		// gamebookPrefix, which the file defines, but keep earlierOnly, which the file does not
		// mention.
		c.configuration["gamebookPrefix"] = "earlier";
		c.configuration["earlierOnly"] = "{2.5,-4}";
		c.loadConfigFromTextAsset(Resources.Load("Config/GameConfig") as TextAsset);
		Assert.Equal("sample", c.stringForKey("gamebookPrefix"));
		// A two-number value read through vector2ForKey gives a Vector3 whose z is 0.
		Assert.Equal(new Vector3(2.5f, -4, 0), c.vector2ForKey("earlierOnly"));
	}

	[Fact]
	public void aNewHeroOpensTheBookAtSectionOne()
	{
		Play.createCharacter("Ada");
		BBCharacter hero = Play.character;
		Assert.Equal(BBConfigManager.instance.stringForKey("gamebookPrefix"), book.name);
		Assert.Equal(1, BBGameController.instance.section.sectionID);
		Assert.Equal(1, hero.currentSectionID);
		Assert.Equal("Ada", hero.name());
		Assert.Equal(5, hero.inventoryItemQuantity("silverCoin"));
		Assert.Equal("shortSword", hero.equippedItemOfType("melee").gameID);
		// The base offense of 1 plus the 2 given by the equipped short sword.
		Assert.Equal(1 + 2, hero.inventoryItemQuantity("offense"));
		Assert.True(Play.shows("GREYHOLLOW"));
	}

	[Fact]
	public void aDemoPreRollsItsHero()
	{
		Play.start();
		BBGameController gc = BBGameController.instance;
		// Clearing the character before loadCurrentCharacterSection makes the controller build the
		// pre-rolled demo hero instead of loading a saved one.
		gc.preRollCharacter = true;
		gc.character = null;
		gc.loadCurrentCharacterSection();
		Assert.Equal("The Iron Wanderer", gc.character.name());
		Assert.Equal(42, gc.character.inventoryItemQuantity("vitality"));
		Assert.Equal(1 + 2, gc.character.inventoryItemQuantity("offense"));
		Assert.Equal(5, gc.character.inventoryItemQuantity("silverCoin"));
	}

	[Fact]
	public void bookmarksAndTheAutosaveLoadOnALaterLaunch()
	{
		Play.createCharacter("Ada");
		BBSaveGamesController saves = BBGameController.instance.saveGameController;
		// Three bookmarks are used below: two at section 1 and one at section 2, so the count must
		// fall by exactly 3.
		int spare = saves.availableBookmarkCount();
		saves.useNextBookmarkForCharacter(Play.character);
		saves.useNextBookmarkForCharacter(Play.character);
		Play.turnPage();
		Play.tap("[linkArrowOff]");
		Assert.Equal(2, Play.character.currentSectionID);
		saves.useNextBookmarkForCharacter(Play.character);
		Assert.Equal(spare - 3, saves.availableBookmarkCount());
		// The lantern is picked up after the last bookmark, so it is in the state saved at quit
		// but not in any bookmark.
		Play.character.pickupItemWithID("lantern", 1);
		Application.Quit();

		Play.start(keepData: true);
		Assert.Equal(2, Play.character.currentSectionID);
		Assert.True(Play.character.carryingItem("lantern"));
		saves = BBGameController.instance.saveGameController;
		// The second bookmark taken at the same section gets the " #2" suffix, so the names stay
		// distinct.
		Assert.Equal(new ArrayList { "Section 1", "Section 1 #2", "Section 2" }, saves.saveGameNames());
		BBGameController.instance.loadLastBookmark();
		Assert.Equal(2, Play.character.currentSectionID);
		Assert.Equal("Ada", Play.character.name());
		// Loading the bookmark replaces the relaunched hero with the one saved at section 2, so
		// the lantern picked up later is gone.
		Assert.False(Play.character.carryingItem("lantern"));

		Scenes.page.rollDispatch.startCreateRoll();
		Scenes.settle();
		Play.makeHero("Bo");
		// Creating a new hero removes every bookmark and restores the full classic bookmark count.
		Assert.Empty(BBGameController.instance.saveGameController.saveGameNames());
		Assert.Equal(BBConfigManager.instance.intForKey("classicBookmarkCount"), saves.availableBookmarkCount());
	}

	[Fact]
	public void inventorySortsAndDescribesTheHerosItems()
	{
		Play.createCharacter("Ada");
		BBCharacter hero = Play.character;
		BBInventorySorter sorter = new BBInventorySorter();
		sorter.sortWithCharacter(hero);
		// Each category keeps a fixed order of items, and the test compares those orders exactly.
		Assert.Equal(new[] { "vitality", "fitness", "defense", "offense" }, ids(sorter.itemsInCategory("stats")));
		Assert.Equal(new[] { "shortSword", "leatherArmour" }, ids(sorter.itemsInCategory("equipped")));
		Assert.Equal(new[] { "silverCoin" }, ids(sorter.itemsInCategory("cash")));
		Assert.Contains("playerName", ids(sorter.itemsInCategory("hidden")));
		Assert.Equal("Silver Coin x5", hero.inventoryItem("silverCoin").inventoryDescription());
		// The description shows the current value and the maximum: 1 base plus 2 from the sword
		// gives 3, out of 6.
		Assert.Equal("Offense:3/6", hero.inventoryItem("offense").inventoryDescription());
		Assert.Equal("Short Sword", hero.inventoryItem("shortSword").inventoryDescription());
		Assert.Equal("Name:Ada", hero.firstItemOfType("playerName").inventoryDescription());
		hero.dropItemWithID("silverCoin", 5);
		// The sorter does not follow later inventory changes by itself, so it is sorted again
		// before the cash category is checked.
		sorter.sortWithCharacter(hero);
		Assert.Empty(sorter.itemsInCategory("cash"));
	}

	[Fact]
	public void inventoryLayoutIsBuiltOnceAndStatsRefresh()
	{
		Play.createCharacter("Ada");
		GameObject creator = Scenes.obj("InventoryCreator", null, 0, 0, 0);
		BBInventoryCreator ic = creator.AddComponent<BBInventoryCreator>();
		// The BBMenuButton placed on the landscape prefab marks each landscape copy, so counting
		// buttons counts how many inventory layouts were built.
		ic.landscapePrefab = Host.prefab("LandscapeInventory");
		ic.landscapePrefab.AddComponent<BBMenuButton>();
		ic.portraitPrefab = Host.prefab("PortraitInventory");
		GameObject go = Scenes.obj("StatDisplay", null, 300, -300, -5);
		BBStatDisplay display = go.AddComponent<BBStatDisplay>();
		display.statValue = Scenes.autoText(go, "Value", 0, 0, 80, "", TextAnchor.MiddleCenter);
		display.statName = Scenes.autoText(go, "Name", 0, -40, 160, "", TextAnchor.MiddleCenter);
		Scenes.on(creator);
		Scenes.on(go);
		Host.step();
		BBNotificationServer.instance.postNotification("BBShowInventory");
		Host.step();
		BBNotificationServer.instance.postNotification("BBShowInventory");
		Host.step();
		Assert.Single(Object.FindObjectsOfType(typeof(BBMenuButton)));
		Assert.Null(GameObject.Find("PortraitInventory(Clone)"));

		display.setStat(Play.character.inventoryItem("offense"));
		Assert.True(Play.shows("3/6") && Play.shows("OFFENSE"));
		Play.character.dropItemWithID("shortSword", 1);
		// Dropping the sword removes its 2 points of bonus, so the value falls from 3 to 1. The
		// display shows this without another setStat call.
		Assert.True(Play.shows("1/6"));
	}

	[Fact]
	public void metricsReachTheAnalytics()
	{
		// The events are cleared before the start, so every event checked below comes from this
		// run.
		FlurryAndroid.events.Clear();
		Play.start();
		Application.LoadLevel(Scenes.OPENING);
		Scenes.settle();
		PlayerPrefs.SetString("BBCharacterCreateDifficulty", "DifficultyLevelNovice");
		Play.makeHero("Bo");
		Assert.True(FlurryAndroid.sessionOpen);
		FlurryAndroid.LoggedEvent system = Assert.Single(FlurryAndroid.events, e => e.name == "System_Info");
		Assert.Equal(SystemInfo.deviceName, system.parameters["Device_Name"]);
		Assert.Equal("Desktop", system.parameters["Device_Type"]);
		Assert.Single(FlurryAndroid.events, e => e.name == "Settings");
		// The difficulty stored in PlayerPrefs before the hero is made is the value sent with the
		// difficulty event.
		Assert.Equal("DifficultyLevelNovice", FlurryAndroid.events.Single(e => e.name == "Character_Difficulty").parameters["difficulty"]);
	}

	[Fact]
	public void linkConditionsMakeALinkActiveOrBlocked()
	{
		Play.start();
		BBCharacter hero = new BBCharacter();
		hero.book = book;
		hero.pickupItemWithID("silverCoin", 2);
		BBStoryLink[] links = {
			link("[]"),
			link("[{\"required\":[\"lantern\"]}]"),
			link("[{\"required\":[\"lantern\",{\"gameID\":\"silverCoin\",\"qty\":3}]}]"),
			link("[{\"prohibited\":[\"lantern\"]},{\"prohibited\":[{\"gameID\":\"silverCoin\",\"qty\":1}]}]"),
			link("[{\"required\":[\"lantern\"]},{\"prohibited\":[\"silverCoin\"]}]"),
		};
		// Each expected row is checked after one change to the hero: 2 coins, then 3 coins, then 3
		// coins with a lantern, then the lantern with no coins.
		Assert.Equal(new[] { true, false, false, true, false }, states(hero, links));
		Assert.Equal(BBLinkType.BLOCK, links[1].type);
		hero.pickupItemWithID("silverCoin", 1);
		Assert.Equal(new[] { true, false, true, true, false }, states(hero, links));
		hero.pickupItemWithID("lantern", 1);
		Assert.Equal(new[] { true, true, true, false, false }, states(hero, links));
		hero.dropItemWithID("silverCoin", 3);
		Assert.Equal(new[] { true, true, true, true, true }, states(hero, links));
		// Even the link with no conditions is inactive when there is no character.
		Assert.False(links[0].isActiveFor(null));
		hero.dropItemWithID("lantern", 1);
		PlayerPrefs.SetInt("BBFreeReadActive", 1);
		// Link 1 needs the lantern, which has just been dropped. Every link still reads as active
		// once BBFreeReadActive is 1.
		Assert.Equal(new[] { true, true, true, true, true }, states(hero, links));
	}

	[Fact]
	public void aTradeNeedsEnoughOfTheItemAndStopsAtTheCap()
	{
		Play.start();
		BBSection shop = book.sectionWithID(2);
		// The test uses the first trade link among the records of section 2.
		BBTradeLink trade = shop.records.Cast<Hashtable>().Select(shop.linkForRecord).OfType<BBTradeLink>().First();
		BBCharacter hero = new BBCharacter();
		hero.book = book;
		hero.pickupItemWithID("silverCoin", 2);
		trade.updateStateForCharacter(hero);
		Assert.Equal(BBLinkType.BLOCK, trade.type);
		// While the link is blocked, applying the trade changes nothing: no lantern is given.
		trade.applyTrade(hero);
		Assert.False(hero.carryingItem("lantern"));
		hero.pickupItemWithID("silverCoin", 4);
		trade.updateStateForCharacter(hero);
		Assert.Equal(BBLinkType.TRADE, trade.type);
		trade.applyTrade(hero);
		// With 6 coins the trade takes 3 coins and gives one lantern. It also adds the
		// tradedbuyLantern item that records the trade.
		Assert.Equal(6 - 3, hero.inventoryItemQuantity("silverCoin"));
		Assert.Equal(1, hero.inventoryItemQuantity("lantern"));
		Assert.True(hero.carryingItem("tradedbuyLantern"));
		// After that one trade the link is no longer active, so the trade stops at its cap.
		Assert.False(trade.isActiveFor(hero));
	}

	[Fact]
	public void itemsEquipAndGiveTheirBonusOnlyWhileHeld()
	{
		Play.start();
		BBCharacter hero = new BBCharacter();
		hero.book = book;
		hero.pickupItemWithID("offense", 1, 6);
		hero.pickupItemWithID("shortSword", 1);
		BBInventoryItem sword = hero.inventoryItem("shortSword");
		Assert.Equal("Short Sword", sword.name);
		Assert.True(sword.equipped);
		Assert.Equal(1 + 2, hero.inventoryItemQuantity("offense"));
		hero.pickupItemWithID("shortSword", 1);
		hero.pickupItemWithID("offense", 2);
		Assert.Equal(2, sword.quantity);
		// The second sword joins the same item and its quantity becomes 2. The bonus stays +2
		// rather than doubling: 3 base plus 2 gives 5.
		Assert.Equal(3 + 2, hero.inventoryItemQuantity("offense"));
		hero.dropItemWithID("shortSword", 5);
		// Asking to drop 5 swords when 2 are held leaves 0, not a negative count, and the item is
		// unequipped.
		Assert.Equal(0, sword.quantity);
		Assert.False(sword.equipped);
		Assert.Equal(3, hero.inventoryItemQuantity("offense"));
		hero.pickupItemWithID("shortSword", 1);
		// The same item object is equipped again when a sword is picked up.
		Assert.True(sword.equipped);
		hero.pickupItemWithID("mystery", 1);
		// An ID that the book does not define still becomes an item, with the hidden type.
		Assert.Equal(BBConstants.BBITEM_TYPE_HIDDEN, hero.inventoryItem("mystery").type);
		Assert.Equal("offense", hero.firstItemOfType("attackStat").gameID);
		Assert.False(hero.carryingItem(null));
	}

	[Fact]
	public void sectionsApplyTheirRecordsOnTheFirstVisit()
	{
		Play.start();
		BBCharacter hero = new BBCharacter();
		hero.book = book;
		int[] coins = new[] { 1, 3, 4, 5, 1 }.Select(id => {
			hero.modifyWithSection(book.sectionWithID(id));
			return hero.inventoryItemQuantity("silverCoin");
		}).ToArray();
		// The coins after each visit, in order. Section 1 is visited again at the end, and the
		// count stays at 24: its records are not applied a second time.
		Assert.Equal(new[] { 5, 4, 0, 4 + 20, 24 }, coins);
		// The last visit, to section 1, still sets the current section even though its records are
		// skipped.
		Assert.Equal(1, hero.currentSectionID);
		Assert.True(BBAchievementController.instance.hasGainedAchievement("treasureFound"));
	}

	[Fact]
	public void turnToMinusOneKillsAndSavesTheHero()
	{
		Play.start();
		BBGameController.instance.changeSection(-1);
		Assert.True(Play.character.isDead());
		// Turning to -1 also writes the engine 2 autosave, and the hero stored in it is dead as
		// well.
		Assert.True(new BBSavedGame(BBConstants.BB_AUTOSAVE_BOOKMARK_NAME_ENGINE2).savedCharacter().isDead());
	}

	[Fact]
	public void jsonRoundTripKeepsTheKindsTheCodeUses()
	{
		Hashtable t = new Hashtable { { "name", "Ada \"the\" Bold\n\u00fc" }, { "qty", 3 }, { "scale", 1.5 }, { "on", true }, { "none", null },
			{ "list", new ArrayList { "a", 2.0, new Hashtable { { "x", false } } } } };
		Hashtable back = (Hashtable)BBJSONParser.JsonDecode(BBJSONParser.JsonEncode(t));
		Assert.Equal(t["name"], back["name"]);
		// The integer 3 comes back as the double 3.0, so code reading JSON numbers must expect
		// doubles.
		Assert.Equal(3.0, back["qty"]);
		Assert.Equal(1.5, back["scale"]);
		Assert.Equal(true, back["on"]);
		// A key whose value is null is kept, not dropped.
		Assert.True(back.ContainsKey("none") && back["none"] == null);
		ArrayList list = (ArrayList)back["list"];
		Assert.Equal("a", list[0]);
		Assert.Equal(2.0, list[1]);
		Assert.Equal(false, ((Hashtable)list[2])["x"]);
		// Truncated input decodes to null instead of throwing.
		Assert.Null(BBJSONParser.JsonDecode("{\"open\":"));
		Assert.Equal("null", BBJSONParser.JsonEncode(null));
	}

	[Fact]
	public void savedGamesKeepTheHeroAndBadFilesGiveNull()
	{
		Play.start();
		BBCharacter hero = new BBCharacter();
		hero.book = book;
		hero.pickupItemWithID("offense", 1, 6);
		hero.modifyWithSection(book.sectionWithID(1));
		hero.modifyWithSection(book.sectionWithID(4));
		BBSavedGame.saveGame(hero, "kept");
		BBCharacter back = new BBSavedGame("kept").savedCharacter();
		Assert.Equal(4, back.currentSectionID);
		// Loading keeps the sword equipped and keeps its bonus: offense is 1 plus 2.
		Assert.True(back.inventoryItem("shortSword").equipped);
		Assert.Equal(3, back.inventoryItemQuantity("offense"));
		back.modifyWithSection(book.sectionWithID(5));
		Assert.Equal(5 + 20, back.inventoryItemQuantity("silverCoin"));
		back.dropItemWithID("shortSword", 1);
		// Dropping the sword from the loaded hero takes its bonus away, so offense falls back to
		// 1.
		Assert.Equal(1, back.inventoryItemQuantity("offense"));

		Assert.Null(new BBSavedGame("missing").savedCharacter());
		// Malformed JSON, an array at the top level and an inventory that is not a list each load
		// as no character.
		foreach (string bad in new[] { "{oops", "[1,2]", "{\"inventory\":5}" }) {
			File.WriteAllText(BBSystemHelper.documentsDirectory() + BBConstants.BBSAVEGAMES_PREFIX + "bad", bad);
			Assert.Null(new BBSavedGame("bad").savedCharacter());
		}
		File.WriteAllText(BBSystemHelper.documentsDirectory() + BBConstants.BBFILENAME_SAVEGAMES, "");
		// An empty save-games list file gives no names, not an error.
		Assert.Empty(new BBSaveGamesController().saveGameNames());
	}
}
