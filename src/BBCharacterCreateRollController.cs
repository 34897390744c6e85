/*
 * Runs character creation as a chain of popups, each of whose button names the next method to call
 * on this object: name entry, life roll, then either a talent roll or the novice fixed talent,
 * then setup of the book and character. The dice come from the inherited rollWithNumberOfDice,
 * which later sends the named completion method. The chosen name, life total and talent total are
 * kept in fields between these steps. The difficulty is read from the same PlayerPrefs key at each
 * point it matters, with Classic as the default. After the welcome popup, loadGame switches
 * scenes.
 */
using UnityEngine;
using System.Collections;

public class BBCharacterCreateRollController : BBGenericRollController
{
	public BBCharacterCreateSheetController createSheet;
	private int lifeTotal;
	private int talentTotal;
	private string nameValue;
	public string sceneToLoad="GamePage";
	
	/// <summary>
	/// Replaces the base startRoll completely, so no roll sheet or roll link is used; all results
	/// go to createSheet instead.
	/// </summary>
	public override void startRoll()
	{
		showFirstPopup();
		createSheet.reset();
		createSheet.showBase();
		createSheet.slideIn();
	}
	
	public void showFirstPopup()
	{
		string intro=BBConfigManager.instance.stringForKey("character create intro");
		string name=BBConfigManager.instance.stringForKey("character create name");
		// The "createName" string is the method the popup button calls back on this gameObject;
		// setupLifeRoll and setupTalentRoll use the same pattern.
		BBPopupController.instance.popupSingleButton(intro,name,"createName",gameObject,true);
	}
	
	public void createName()
	{
		string intro="Type in your name:";
		string goName="all done!";
		string method="setCharacterName";
		BBPopupController.instance.popupTextInput(intro,goName,method,gameObject);
	}
	
	public void setCharacterName(string inputString)
	{
		// An empty name is replaced by a random entry from a comma-separated config list; if the
		// setting is missing, one fixed name is used instead.
		if(inputString.Length==0)
		{
			string unityNames=BBConfigManager.instance.stringForKey("unity default names");
			if(unityNames==null || unityNames.Length ==0)
			{
				unityNames="The Tin Man";
				Debug.Log("Cannot find config setting: unity default names");
			}
			// `","[0]` is the char ','; a list of three names gives Random.Range(0,3), which
			// returns an index from 0 to 2 because the integer upper bound is exclusive.
			string[] names=unityNames.Split(","[0]);
			int randomIndex=Random.Range(0,names.Length);
			inputString=names[randomIndex];
		}
		nameValue=inputString;
		createSheet.characterName.setContent(inputString);
		setupLifeRoll();
	}
	
	public void setupLifeRoll()
	{
		string intro=BBConfigManager.instance.stringForKey("character create life");
		string name=BBConfigManager.instance.stringForKey("tap to roll");
		BBPopupController.instance.popupSingleButton(intro,name,"rollForLife",gameObject,true);
	}
	
	public void rollForLife()
	{
		// Classic and Bookworm roll four dice for life and Novice rolls two; lifeRollComplete
		// applies the matching base value.
		int numberOfDice=4;
		string difficulty=PlayerPrefs.GetString("BBCharacterCreateDifficulty","DifficultyLevelClassic");
		if(difficulty=="DifficultyLevelNovice")
		{
			numberOfDice=2;
		}
		rollWithNumberOfDice(numberOfDice,BBConstants.BBDICE_COLOR.BBDICE_COLOR_BLACK.ToString(),"lifeRollComplete");		
	}
	
	/// <summary>
	/// Left empty so the base class does not write to rollSheetController, which this controller
	/// never sets; the dice are shown through createSheet.setVitDice and setFitDice instead.
	/// </summary>
	public override void reportValuesToSheet()
	{
	}
	
	public void lifeRollComplete()
	{
		int base_value=24;
		string difficulty=PlayerPrefs.GetString("BBCharacterCreateDifficulty","DifficultyLevelClassic");
		if(difficulty=="DifficultyLevelNovice")
		{
			base_value=36;
		}
		// Classic: 4 dice of 3,5,2,6 give 16+24=40, in a range of 28 to 48; Novice: 2 dice
		// totalling 7 give 7+36=43, in a range of 38 to 48.
		lifeTotal=diceResultsTotal+base_value;
		createSheet.lifeValue.setContent(""+lifeTotal);
		createSheet.vitBase.setContent(""+base_value+"+");
		// diceResults has already been sorted into descending order by the base class.
		createSheet.setVitDice(diceResults);
		if(difficulty=="DifficultyLevelNovice")
		{
			applyNoviceFitness();
		}
		else
		{
			setupTalentRoll();
		}
	}
	
	/// <summary>
	/// Novice skips the talent roll and fixes talent at 12, the highest value a roll could give.
	/// </summary>
	public void applyNoviceFitness()
	{
		createSheet.noviceFitBase.setContent(BBConfigManager.instance.stringForKey("novice fitness note"));
		createSheet.talentValue.setContent("12");
		talentTotal=12;
		finishCharacterCreate();
	}
	
	public void setupTalentRoll()
	{
		string intro=BBConfigManager.instance.stringForKey("character create talent");
		string name=BBConfigManager.instance.stringForKey("tap to roll");
		BBPopupController.instance.popupSingleButton(intro,name,"rollForTalent",gameObject,true);
	}
	
	public void rollForTalent()
	{
		int numberOfDice=1;
		rollWithNumberOfDice(numberOfDice,BBConstants.BBDICE_COLOR.BBDICE_COLOR_BLACK.ToString(),"talentRollComplete");		
	}
	
	public void talentRollComplete()
	{
		int base_value=6;
		// One die plus 6 gives a talent from 7 to 12.
		talentTotal=diceResultsTotal+base_value;
		createSheet.talentValue.setContent(""+talentTotal);
		createSheet.fitBase.setContent(""+base_value+"+");
		createSheet.setFitDice(diceResults);
		finishCharacterCreate();
	}
	
	public void finishCharacterCreate()
	{
		string bookPrefix=BBConfigManager.instance.stringForKey("gamebookPrefix");
		// The book must be assigned before resetCharacter and before the gameIDforType lookups
		// that search it.
		BBBook book=new BBBook(bookPrefix);
		gameController.book=book; 
		gameController.resetCharacter();
		gameController.saveGameController.clearSaves();
		
		string lifeID=gameIDforType("lifeStat",book);
		string talentID=gameIDforType("talentStat",book);
		gameController.character.pickupItemWithID(lifeID,lifeTotal,lifeTotal);
		gameController.character.pickupItemWithID(talentID,talentTotal,talentTotal);
		// Marks the character as complete in its inventory.
		gameController.character.pickupItemWithID("CharacterFullyCreated",1,0);
		
		string attackID=gameIDforType("attackStat",book);
		string defendID=gameIDforType("defendStat",book);
		
		//cheater name
		string cheaterName=BBConfigManager.instance.stringForKey("cheaterName");
		// Compared against nameValue, which may be one of the randomly chosen default names.
		if(nameValue==cheaterName)
		{
			PlayerPrefs.SetInt("BBCheaterCheater",1);
		}
		
		BBInventoryItem playerNameItem=new BBInventoryItem("playerName","playerName",nameValue,1,0);
		gameController.character.pickupItem(playerNameItem);
		
	
		//default attack and def
		gameController.character.pickupItemWithID(defendID,1,6);
		gameController.character.pickupItemWithID(attackID,1,6);

		//handle bookmarks difficulty
		int itemCount=BBConfigManager.instance.intForKey("classicBookmarkCount");
		if(PlayerPrefs.GetString("BBCharacterCreateDifficulty","DifficultyLevelClassic")=="DifficultyLevelBookworm")
		{
			itemCount=BBConfigManager.instance.intForKey("bookwormBookmarkCount");
		}
		if(PlayerPrefs.GetString("BBCharacterCreateDifficulty","DifficultyLevelClassic")=="DifficultyLevelNovice")
		{
			itemCount=BBConfigManager.instance.intForKey("noviceBookmarkCount");
		}

		BBInventoryItem item=new BBInventoryItem("bookmark","bookmark",BBConfigManager.instance.stringForKey("bookmark item name"),itemCount,0);
		gameController.character.pickupItem(item);
		//difficulty is a counter for certain stats and metrics
		gameController.character.pickupItemWithID(PlayerPrefs.GetString("BBCharacterCreateDifficulty","DifficultyLevelClassic"),1,0);
		BBMetricsController.logEvent("Character_Difficulty","difficulty",PlayerPrefs.GetString("BBCharacterCreateDifficulty","DifficultyLevelClassic"));
		gameController.nonGameBook=false;
		
		// Section 1 is entered before the attack, defend and equipped items are read, so the sheet
		// shows their values as they stand afterwards.
		gameController.changeSection(1);
		
		BBInventoryItem offItem=gameController.character.inventoryItem(attackID);
		BBInventoryItem defItem=gameController.character.inventoryItem(defendID);
		createSheet.offValue.setContent(""+offItem.quantity);
		createSheet.defValue.setContent(""+defItem.quantity);
		BBInventoryItem weaponItem=gameController.character.equippedItemOfType("melee");
		BBInventoryItem armourItem=gameController.character.equippedItemOfType("armour");
		createSheet.offBase.setContent(weaponItem.name);
		createSheet.defBase.setContent(armourItem.name);
		
		string introMessage=BBConfigManager.instance.stringForKey("character create welcome");
		// The "<insert>" placeholder in the config text is replaced with the character name.
		introMessage=introMessage.Replace("<insert>",nameValue);
		string moreMessage=BBConfigManager.instance.stringForKey("character create start");
		BBPopupController.instance.popupSingleButton(introMessage,moreMessage,"loadGame",gameObject,true);
	}
	
	public void loadGame()
	{
		BBNotificationServer.instance.postNotification("BBCrossfadeToBackground");
		BBGameController.instance.nonGameBook=false;
		// The scene loader is found by type at call time rather than held in a field.
		BBSceneLoadController loadController=FindObjectOfType(typeof(BBSceneLoadController)) as BBSceneLoadController;
		loadController.loadLevelInBackground(sceneToLoad);
		
	}
		
	/// <summary>
	/// Returns the gameID of the first book object of the given type, or null with a log message
	/// when the book has none.
	/// </summary>
	private string gameIDforType(string itemType, BBBook book)
	{
		ArrayList items=book.gameObjectsOfType(itemType);
		if(items.Count==0)
		{
			Debug.Log("CANNOT FIND ITEMS OF TYPE "+itemType);
			return null;
		}
		Hashtable item=items[0] as Hashtable;
		return (item["gameID"] as string);
	}

}
