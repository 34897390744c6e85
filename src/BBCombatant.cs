/*
 * Holds the values a fighter brings to combat: life, attack and defend dice counts, fitness, roll
 * bonuses and dice colour keys. It is built from defaults, from a player character's stat items,
 * from an enemy hashtable record or from an inventory item; updateWithCharacter can later refresh
 * the stats, and takeDamage lowers life during a fight.
 */
using System.Collections;

public class BBCombatant
{
	
	/** these will equal Skill totals from Gamebook
	*/
	public int life;
	public int attack;
	public int defend;
	public int fitness;
	public string combatantName = string.Empty;
	public string gameID = string.Empty;
	public bool isPlayer;
	public string defendDiceColorKey = string.Empty;
	public string attackDiceColorKey = string.Empty;
	
	public int attackBonus;
	public int defendBonus;
	public int damageModifier;
	
	public BBCombatant ()
	{
		life = 42;
		attack = 4;
		defend = 5;
		fitness = 9;
		combatantName = "Test Fighter";
	}
	
	public BBCombatant (BBCharacter character)
	{
		updateWithCharacter(character);
		// fitness comes only from this constructor or the default one; updateWithCharacter leaves
		// it as it was.
		fitness = character.firstItemOfType("talentStat").quantity;
	}
	
	public BBCombatant(Hashtable enemyRecord)
	{
		life = BBSystemHelper.intFromHashObject(enemyRecord["lifeValue"]);
		attack = BBSystemHelper.intFromHashObject(enemyRecord["attackValue"]);
		defend = BBSystemHelper.intFromHashObject(enemyRecord["defendValue"]);
		// A missing key or a non-string value leaves name or gameID null, replacing the
		// empty-string defaults.
		combatantName = enemyRecord["name"] as string;
		gameID = enemyRecord["gameID"] as string;
	}
	
	public BBCombatant(BBInventoryItem proxy)
	{
		life = proxy.quantity;
		attack = proxy.attackValue;
		defend = proxy.defendValue;
		combatantName = proxy.name;
		gameID = proxy.gameID;
		
	}
	
	public void updateWithCharacter(BBCharacter character)
	{
		life = character.firstItemOfType("lifeStat").quantity;
		attack = character.firstItemOfType("attackStat").quantity;
		defend = character.firstItemOfType("defendStat").quantity;
		combatantName = character.name();
		isPlayer = true;
		if (combatantName == null)
		{
			combatantName = "Player X";
		}
	}
	
	/// <summary>
	/// Life has no floor and can go below zero; BBCombatantView scratches out any combatant at zero
	/// or less.
	/// </summary>
	public void takeDamage(int damageAmount)
	{
		life -= damageAmount;
	}
}
