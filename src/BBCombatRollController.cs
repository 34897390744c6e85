using UnityEngine;
using System.Collections;

/// <summary>
/// Fights the combat link's enemy: a fitness roll on the fitness sheet decides who strikes first
/// (the total must be below the character's talent), then round by round each side attacks and the
/// other defends, one popup per roll, on the combat sheet. The character's life follows the
/// player's. The delegate gets "outcome" PASS when the enemy is beaten, FAIL when the player falls
/// or the link's rounds (if any) run out.
/// With noPlayer "YES" the inventory item attackID fights in the character's place and the character's
/// life is untouched; otherwise attackID, when given, names the item whose quantity is the attack.
/// </summary>
public class BBCombatRollController : BBGenericRollController
{
	public BBCombatSheetController combatSheet;
	public BBRollSheetController fitnessSheet;
	
	private BBCombatant player;
	private BBCombatant enemy;
	private BBCombatSide playerSide;
	private BBCombatSide enemySide;
	private BBCombatSide firstSide;
	private BBCombatSide currentSide;
	private BBInventoryItem fitnessItem;
	private int round;
	private int maxRounds;
	private bool noPlayer;
	
	public override void startRoll()
	{
		BBCharacter character=gameController.character;
		Hashtable record=rollLink.record;
		enemy=new BBCombatant(gameController.book.gameObjectWithID(record[BBConstants.BBGAMLKEY_ENEMYID] as string));
		maxRounds=BBSystemHelper.intFromHashObject(record[BBConstants.BBGAMLKEY_COMBAT_ROUNDS]);
		noPlayer=(record[BBConstants.BBGAMLKEY_COMBAT_NO_PLAYER] as string)=="YES";
		string attackID=record[BBConstants.BBGAMLKEY_COMBAT_ATTACK_ID] as string;
		if(noPlayer)
		{
			player=new BBCombatant(character.inventoryItem(attackID));
		}
		else
		{
			player=new BBCombatant(character);
			if(attackID!=null)
			{
				player.attack=character.inventoryItemQuantity(attackID);
			}
		}
		fitnessItem=character.firstItemOfType(BBConstants.BBITEM_TYPE_TALENT);
		
		// Each fighter keeps one dice colour, attacking and defending.
		string playerColor=BBConstants.BBDICE_COLOR.BBDICE_COLOR_GREEN.ToString();
		string enemyColor=BBConstants.BBDICE_COLOR.BBDICE_COLOR_RED.ToString();
		player.attackDiceColorKey=playerColor;
		player.defendDiceColorKey=playerColor;
		enemy.attackDiceColorKey=enemyColor;
		enemy.defendDiceColorKey=enemyColor;
		
		playerSide=new BBCombatSide();
		playerSide.attacker=player;
		playerSide.defender=enemy;
		enemySide=new BBCombatSide();
		enemySide.attacker=enemy;
		enemySide.defender=player;
		
		combatSheet.reset();
		combatSheet.setCombatants(player,enemy);
		combatSheet.slideIn();
		showFirstStatus();
	}
	
	public override void showFirstStatus()
	{
		string message=BBConfigManager.instance.stringForKey("combat intro");
		string buttonText=BBConfigManager.instance.stringForKey("tap to roll");
		message=message.Replace("<insert>",enemy.combatantName);
		BBPopupController.instance.popupSingleButton(message,buttonText,"firstTap",gameObject,true);
	}
	
	/// <summary>
	/// The fitness roll, two dice.
	/// </summary>
	public override void firstTap()
	{
		fitnessSheet.reset();
		string atlasKey=BBConfigManager.instance.atlasKeyForKey(fitnessItem.gameID+"SheetIcon");
		if(atlasKey==null)
		{
			atlasKey=BBConfigManager.instance.atlasKeyForKey("SheetIcon");
		}
		fitnessSheet.showBase(BBConfigManager.instance.stringForKey("combat fitness note"),atlasKey);
		fitnessSheet.showSkill(fitnessItem.name.ToUpper(),fitnessItem.quantity);
		fitnessSheet.slideIn();
		rollWithNumberOfDice(2,BBConstants.BBDICE_COLOR.BBDICE_COLOR_BLUE.ToString(),"fitnessRollComplete");
	}
	
	public override void reportValuesToSheet()
	{
		if(currentSide==null)
		{
			fitnessSheet.setDiceValues(diceResults);
			return;
		}
		combatSheet.showRoll(currentSide.lastRoll());
	}
	
	public void fitnessRollComplete()
	{
		string message;
		// Like a skill roll, the total must be below the talent.
		if(diceResultsTotal<fitnessItem.quantity)
		{
			firstSide=playerSide;
			message=BBConfigManager.instance.stringForKey("combat fitness pass");
		}
		else
		{
			firstSide=enemySide;
			message=BBConfigManager.instance.stringForKey("combat fitness fail");
		}
		message=message.Replace("<insert>",""+diceResultsTotal);
		string button=BBConfigManager.instance.stringForKey("combat fitness finish");
		BBPopupController.instance.popupSingleButton(message,button,"startCombat",gameObject,true);
	}
	
	public void startCombat()
	{
		fitnessSheet.slideOut();
		round=1;
		currentSide=firstSide;
		currentSide.reset();
		showNextRoll(string.Empty);
	}
	
	private void showNextRoll(string lastSummary)
	{
		string message=BBConfigManager.instance.stringForKey("combat next roll");
		message=message.Replace("<round>",""+round);
		message=message.Replace("<insert>",currentSide.combatantForNextRoll().combatantName);
		string buttonText=BBConfigManager.instance.stringForKey("tap to roll");
		BBPopupController.instance.popupSingleButton(lastSummary+message,buttonText,"combatTap",gameObject,true);
	}
	
	/// <summary>
	/// Rolls the side's next roll and reports it like any roll (sheet, lucky/unlucky achievements
	/// and their popups), then goes on in combatRollComplete.
	/// </summary>
	public void combatTap()
	{
		currentSide.rollNext();
		diceRollDidFinishAction="combatRollComplete";
		rollDidFinishWithValues(currentSide.lastRoll().results);
	}
	
	public void combatRollComplete()
	{
		if(!currentSide.isComplete())
		{
			showNextRoll(currentSide.summary());
			return;
		}
		currentSide.applyDamage();
		keepLifeInStep();
		combatSheet.updateStats();
		string summary=currentSide.summary();
		if(enemy.life<=0)
		{
			endCombat(summary,"PASS","combat win");
			return;
		}
		if(player.life<=0)
		{
			endCombat(summary,"FAIL","combat lose");
			return;
		}
		// A round is both sides' exchanges.
		if(currentSide!=firstSide)
		{
			round++;
			if(maxRounds>0 && round>maxRounds)
			{
				endCombat(summary,"FAIL","combat rounds over");
				return;
			}
		}
		if(currentSide==playerSide)
		{
			currentSide=enemySide;
		}
		else
		{
			currentSide=playerSide;
		}
		currentSide.reset();
		showNextRoll(summary);
	}
	
	/// <summary>
	/// The character's life stat follows the player's life; a bonus on it is kept.
	/// </summary>
	private void keepLifeInStep()
	{
		if(noPlayer)
		{
			return;
		}
		BBInventoryItem lifeItem=gameController.character.firstItemOfType(BBConstants.BBITEM_TYPE_LIFE);
		int change=player.life-lifeItem.quantity;
		lifeItem.quantity+=change;
		lifeItem.preBonusQuantity+=change;
		BBNotificationServer.instance.postNotification("BBUpdateCharacterStats");
	}
	
	private void endCombat(string lastSummary, string outcome, string messageKey)
	{
		rollInfo["outcome"]=outcome;
		string message=BBConfigManager.instance.stringForKey(messageKey);
		message=message.Replace("<insert>",enemy.combatantName);
		string button=BBConfigManager.instance.stringForKey("roll finish");
		BBPopupController.instance.popupSingleButton(lastSummary+message,button,"finalTap",gameObject,true);
	}
	
	public override void finalTap()
	{
		cleanupDice();
		notifyDelegate();
		combatSheet.slideOut();
		Destroy(gameObject);
	}
}
