/*
 * Represents one inventory item with its quantity, capacity, stat, bonus and combat values, and
 * converts it to and from a Hashtable archive for saving. The quantity has a pre-bonus baseline
 * that setNoBonus restores and resetQuantity moves.
 */
using UnityEngine;
using System.Collections;

public class BBInventoryItem {
    public string gameID;
    public int quantity;
    public string type;
    public string name;
    public int slots;
	public int pickupOrder;
	
	// Stat
	public string statID;
	public int statValue;
	public bool equipped;
	
	// Bonus
	public string bonusID;
	public int bonusValue;
	
	// Damage
	public int attackValue;
	public int defendValue;

	// Pre-bonus quantity
	public int preBonusQuantity;

	// Initializers -----------------------------------
	public BBInventoryItem( Hashtable archive ) {
		// Archive keys here must match those written by archiveRepresentation. equipped is not
		// among them, so a restored item always starts unequipped.
		quantity = BBSystemHelper.intFromHashObject( archive["quantity"] );
		statValue = BBSystemHelper.intFromHashObject( archive["statValue"] );
		bonusValue = BBSystemHelper.intFromHashObject( archive["bonusValue"] );
		slots = BBSystemHelper.intFromHashObject( archive["slots"] );
		attackValue = BBSystemHelper.intFromHashObject( archive["attackValue"] );
		defendValue = BBSystemHelper.intFromHashObject( archive["defendValue"] );
		pickupOrder = BBSystemHelper.intFromHashObject( archive["pickupOrder"] );
		preBonusQuantity = BBSystemHelper.intFromHashObject( archive["preBonusQuantity"] );
		gameID = archive["gameID"] as string;
		type = archive["type"] as string;
		name = archive["name"] as string;
		// An absent ID leaves the field null, which matches archiveRepresentation omitting null
		// IDs.
		if (archive["statID"] != null) {
			statID = archive["statID"] as string;
		}
		if (archive["bonusID"] != null) {
			bonusID = archive["bonusID"] as string;
		}
	}

	public BBInventoryItem( string anID, string aType, string aName ) : this( anID, aType, aName, 1, 0 ) { 
	}
	
	/// <summary>
	/// A null type becomes hidden and a null name falls back to the ID. Attack and defend start at
	/// 1 rather than 0.
	/// </summary>
	public BBInventoryItem( string anID, string aType, string aName, int qty, int newSlots ) {
		gameID = anID;
		type = aType;
		if (type == null) {
			type = BBConstants.BBITEM_TYPE_HIDDEN;
		}
		name = aName;
		if (name == null) {
			name = gameID;
		}
		quantity = qty;
		preBonusQuantity = qty;
		slots = newSlots;
		statID = null;
		statValue = 0;
		bonusID = null;
		bonusValue = 0;
		equipped = false;
		attackValue = 1;
		defendValue = 1;
		pickupOrder = 0;
	}
	
	// Archive methods --------------------------------
	public Hashtable archiveRepresentation() {
		Hashtable archive = new Hashtable();
		
		archive["quantity"] = quantity;
		archive["statValue"] = statValue;
		archive["bonusValue"] = bonusValue;
		archive["slots"] = slots;
		archive["attackValue"] = attackValue;
		archive["defendValue"] = defendValue;
		archive["pickupOrder"] = pickupOrder;
		archive["preBonusQuantity"] = preBonusQuantity;
		archive["gameID"] = gameID;
		archive["type"] = type;
		archive["name"] = name;
		if (statID != null) {
			archive["statID"] = statID;
		}
		if (bonusID != null) {
			archive["bonusID"] = bonusID;
		}
		
		return archive;
	}
	
	public BBInventoryItem deepCopy() {
		// The copy goes through the five-argument constructor and then sets the remaining fields;
		// equipped is not carried over, so every copy starts unequipped.
		BBInventoryItem item = new BBInventoryItem( gameID, type, name, quantity, slots );
		item.statValue = statValue;
		item.bonusValue = bonusValue;
		item.attackValue = attackValue;
		item.defendValue = defendValue;
		item.pickupOrder = pickupOrder;
		item.preBonusQuantity = preBonusQuantity;		
		item.statID = statID;
		item.bonusID = bonusID;
		return item;
	}
		
	public void setNoBonus() {
		quantity = preBonusQuantity;
	}
	
	/// <summary>
	/// Moves the baseline together with the quantity. For example, quantity 7 over baseline 5
	/// becomes 3 over 3 after resetQuantity(3), so a later setNoBonus keeps 3.
	/// </summary>
	public void resetQuantity( int aQuantity ) {
		quantity = aQuantity;
		preBonusQuantity = aQuantity;
	}
	
	public string inventoryDescription() {
		if (type == BBConstants.BBITEM_TYPE_NAME) {
			return "Name:" + name;
		}
		if (type == BBConstants.BBITEM_TYPE_PROXY) {
			return name + " VIT:" + quantity;
		}
		// The checks run in order, and the name and proxy types are tested first. "Arrows" holding
		// 3 of 10 slots gives "Arrows:3/10", 5 gold with no slots gives "Gold x5", and a count of
		// 1 gives the bare name.
		if (slots > 0) {
			return name + ":" + quantity + "/" + slots;
		}
		if (quantity > 1 && slots == 0) {
			return name + " x" + quantity;
		}
		return name;		
	}
}
