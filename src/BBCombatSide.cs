/// <summary>
/// Tracks one exchange in which an attacker rolls to hit and a defender rolls to dodge, with flags
/// recording which rolls have been made. rollNext always rolls attack before defence, and
/// combatantForNextRoll and isComplete follow the same order. applyDamage compares the two rolls
/// and subtracts the result from the defender's life. reset clears only the flags, so the two roll
/// objects made in the constructor are reused across exchanges.
/// </summary>
public class BBCombatSide
{
	public bool didAttack;
	public bool didDefend;
	public BBCombatant attacker;
	public BBCombatant defender;
	public BBCombatRoll attackRoll;
	public BBCombatRoll defendRoll;
	public bool didHit;
	
	public BBCombatSide()
	{
		attackRoll = new BBCombatRoll();
		defendRoll = new BBCombatRoll();
	}
	public string description()
	{
		return attacker.combatantName + " vs " + defender.combatantName;
	}
	
	public void reset()
	{
		didAttack = false;
		didDefend = false;
		didHit = false;
	}
	/// <summary>
	/// After the defence roll this returns the defend roll, even though the attack roll also
	/// exists.
	/// </summary>
	public BBCombatRoll lastRoll() // or null if no roll.
	{
		if(didAttack && !didDefend) 
		{ return attackRoll; }
		
		if(didDefend) 
		{ return defendRoll; }
		
		return null;
		
	}
	public bool isComplete()
	{
		if(didAttack && didDefend) { return true; }
		return false;		
	}
	
	public BBCombatant combatantForNextRoll()
	{
		if (!didAttack) { return attacker; }
		if (!didDefend) { return defender; }
		
		return null;
	}
	
	public void rollNext()
	{
		if (!didAttack)
		{
			rollAttack();
			return;
		}
		
		if (!didDefend)
		{
			rollDefend();
			return;
		}
	}
	
	public void rollAttack()
	{
		attackRoll.dice 			= attacker.attack;
		attackRoll.roller			= attacker;
		attackRoll.diceColorKey 	= attacker.attackDiceColorKey;
		attackRoll.bonus			= attacker.attackBonus;
		attackRoll.roll();
		didAttack 					= true;
	}
	
	public void rollDefend()
	{
		defendRoll.dice 			= defender.defend;
		defendRoll.roller 			= defender;
		defendRoll.diceColorKey 	= defender.defendDiceColorKey;
		defendRoll.bonus 			= defender.defendBonus;
		defendRoll.roll();
		didDefend 					= true;
		
	}
	
	/// <summary>
	/// The amount comes entirely from the attack roll's total plus its bonus; the defence roll only
	/// decides whether it lands.
	/// </summary>
	public int damage()
	{
		return attackRoll.rollTotal + attackRoll.bonus;
	}
	
	public int damageDone()
	{
		if(attackRoll.doesHitVs(defendRoll)) {
			return damage();
		}
		return 0;
		
	}
	
	/// <summary>
	/// didHit is true only for a positive amount, so a landed roll worth zero still counts as a
	/// miss; takeDamage is called either way.
	/// </summary>
	public void applyDamage()
	{
		int damageDone = this.damageDone();
		
		if (damageDone > 0)
		{
			didHit = true;
		}
		else
		{
			didHit = false;
		}
		defender.takeDamage(damageDone);
	}
		
	/// <summary>
	/// Recomputes damageDone instead of reading didHit, so the hit or miss text matches the rolls
	/// even before applyDamage runs.
	/// </summary>
	public string summary()
	{
		if(!didAttack && !didDefend) {
			return "----------\n";
		}
		
		string summary = string.Empty;
		if(!didDefend) {
			summary += attacker.combatantName + " attacks " + defender.combatantName + "\n";
			summary += attacker.combatantName + " rolls " + attackRoll.summary() + " to hit\n";
		}
		else {
			summary += defender.combatantName + " rolls " + defendRoll.summary() + " to dodge\n";
			int damageDone = this.damageDone();
			if(damageDone > 0) {
				summary += "!!! HIT! " + defender.combatantName + " takes " + damageDone + " damage\n";
			}
			else {
				summary += "*** MISS! " + defender.combatantName + " dodges!\n";					
			}	
		}

			return summary;
	}
}
