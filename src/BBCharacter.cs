using System.Collections;
using UnityEngine;

/// <summary>
/// The player's state: the inventory (gameID -> BBInventoryItem, stats included), the items stashed
/// away, and the current section. Items picked up by id take their type, name and values from the
/// book's object of that id. Every change to the items re-applies the equipped items' bonuses and
/// posts BBUpdateCharacterStats.
/// </summary>
public class BBCharacter {
	public Hashtable inventory = new Hashtable();
	private Hashtable stash = new Hashtable();
	public BBBook book;
	public int currentSectionID = 1;
	
	private static string[] equippableTypes = {
		BBConstants.BBITEM_TYPE_MELEE, BBConstants.BBITEM_TYPE_RANGED, BBConstants.BBITEM_TYPE_ARMOUR,
		BBConstants.BBITEM_TYPE_HELMET, BBConstants.BBITEM_TYPE_GLOVES, BBConstants.BBITEM_TYPE_BOOTS,
		BBConstants.BBITEM_TYPE_LEGS, BBConstants.BBITEM_TYPE_RING, BBConstants.BBITEM_TYPE_TRINKET,
		BBConstants.BBITEM_TYPE_SHIELD
	};
	
	public BBCharacter() {
	}
	
	/// <summary>
	/// Rebuilds a character from archiveRepresentation's form.
	/// </summary>
	public BBCharacter( Hashtable archive ) {
		currentSectionID = BBSystemHelper.intFromHashObject( archive["currentSectionID"] );
		foreach (Hashtable itemArchive in archive["inventory"] as ArrayList) {
			BBInventoryItem item = new BBInventoryItem( itemArchive );
			inventory[item.gameID] = item;
		}
		foreach (Hashtable itemArchive in archive["stash"] as ArrayList) {
			BBInventoryItem item = new BBInventoryItem( itemArchive );
			stash[item.gameID] = item;
		}
		// The item archive has no equipped flag, so the character keeps the equipped ids.
		foreach (string gameID in archive["equipped"] as ArrayList) {
			inventoryItem( gameID ).equipped = true;
		}
	}
	
	public Hashtable archiveRepresentation() {
		ArrayList items = new ArrayList();
		ArrayList equipped = new ArrayList();
		foreach (BBInventoryItem item in inventory.Values) {
			items.Add( item.archiveRepresentation() );
			if (item.equipped) {
				equipped.Add( item.gameID );
			}
		}
		ArrayList stashed = new ArrayList();
		foreach (BBInventoryItem item in stash.Values) {
			stashed.Add( item.archiveRepresentation() );
		}
		
		Hashtable archive = new Hashtable();
		archive["currentSectionID"] = currentSectionID;
		archive["inventory"] = items;
		archive["equipped"] = equipped;
		archive["stash"] = stashed;
		return archive;
	}
	
	// Items ------------------------------------------
	
	/// <summary>
	/// Adds the item, or its quantity to the item of that id already held.
	/// </summary>
	public void pickupItem( BBInventoryItem item ) {
		addItem( item );
		itemsChanged();
	}
	
	/// <summary>
	/// A new item gets the slots of the book's object; an item already held keeps its slots.
	/// </summary>
	public void pickupItemWithID( string gameID, int quantity ) {
		addItem( itemFromBook( gameID, quantity ) );
		itemsChanged();
	}
	
	public void pickupItemWithID( string gameID, int quantity, int slots ) {
		addItem( itemFromBook( gameID, quantity ) );
		inventoryItem( gameID ).slots = slots;
		itemsChanged();
	}
	
	/// <summary>
	/// The quantity does not go below 0; an item used up stays in the inventory, unequipped.
	/// </summary>
	public void dropItemWithID( string gameID, int quantity ) {
		BBInventoryItem item = inventoryItem( gameID );
		if (item == null) {
			return;
		}
		int left = baseQuantity( item ) - quantity;
		if (left < 0) {
			left = 0;
		}
		item.resetQuantity( left );
		if (left == 0) {
			item.equipped = false;
		}
		itemsChanged();
	}
	
	public bool carryingItem( string gameID ) {
		return inventoryItemQuantity( gameID ) > 0;
	}
	
	public BBInventoryItem inventoryItem( string gameID ) {
		if (gameID == null) {
			return null;
		}
		return inventory[gameID] as BBInventoryItem;
	}
	
	public int inventoryItemQuantity( string gameID ) {
		BBInventoryItem item = inventoryItem( gameID );
		if (item == null) {
			return 0;
		}
		return item.quantity;
	}
	
	/// <summary>
	/// The earliest picked-up item of the type, or null.
	/// </summary>
	public BBInventoryItem firstItemOfType( string type ) {
		foreach (BBInventoryItem item in itemsInPickupOrder()) {
			if (item.type == type) {
				return item;
			}
		}
		return null;
	}
	
	public BBInventoryItem equippedItemOfType( string type ) {
		foreach (BBInventoryItem item in itemsInPickupOrder()) {
			if (item.type == type && item.equipped && item.quantity > 0) {
				return item;
			}
		}
		return null;
	}
	
	public ArrayList bookmarks() {
		ArrayList results = new ArrayList();
		foreach (BBInventoryItem item in itemsInPickupOrder()) {
			if (item.type == BBConstants.BBITEM_TYPE_BOOKMARK) {
				results.Add( item );
			}
		}
		return results;
	}
	
	public void clearBookmarks() {
		foreach (BBInventoryItem item in bookmarks()) {
			inventory.Remove( item.gameID );
		}
		itemsChanged();
	}
	
	public string name() {
		BBInventoryItem item = firstItemOfType( BBConstants.BBITEM_TYPE_NAME );
		return item == null ? null : item.name;
	}
	
	public bool isDead() {
		return carryingItem( BBConstants.BBGAML_ITEM_ID_CHARACTER_DEAD );
	}
	
	public void die() {
		pickupItemWithID( BBConstants.BBGAML_ITEM_ID_CHARACTER_DEAD, 1, 0 );
	}
	
	/// <summary>
	/// Moves the character to the section and, on the first visit only, applies its pickup, drop,
	/// stash, unstash and achievement records in order (a record without a qty counts as 1). The
	/// visit is kept as a "section" item, so entering the section again (a reload, the second
	/// changeSection of character creation) does not apply them twice.
	/// </summary>
	public void modifyWithSection( BBSection section ) {
		currentSectionID = section.sectionID;
		string visitID = BBConstants.BBITEM_TYPE_SECTION + section.sectionID;
		if (carryingItem( visitID )) {
			return;
		}
		pickupItem( new BBInventoryItem( visitID, BBConstants.BBITEM_TYPE_SECTION, section.name ) );
		foreach (Hashtable record in section.records) {
			string type = record[BBConstants.BBGAMLKEY_TYPE] as string;
			string itemID = record[BBConstants.BBGAMLKEY_ITEM_ID] as string;
			int quantity = 1;
			if (record[BBConstants.BBGAMLKEY_QUANTITY] != null) {
				quantity = BBSystemHelper.intFromHashObject( record[BBConstants.BBGAMLKEY_QUANTITY] );
			}
			
			if (type == BBConstants.BBGAMLKEY_PICKUP) {
				if (record[BBConstants.BBGAMLKEY_SLOTS] != null) {
					pickupItemWithID( itemID, quantity, BBSystemHelper.intFromHashObject( record[BBConstants.BBGAMLKEY_SLOTS] ) );
				}
				else {
					pickupItemWithID( itemID, quantity );
				}
			}
			else if (type == BBConstants.BBGAMLKEY_DROP) {
				dropItemWithID( itemID, quantity );
			}
			else if (type == BBConstants.BBGAMLKEY_STASH) {
				stashItemWithID( itemID );
			}
			else if (type == BBConstants.BBGAMLKEY_UNSTASH) {
				unstashItemWithID( itemID );
			}
			else if (type == BBConstants.BBITEM_TYPE_ACHIEVEMENT) {
				BBAchievementController.instance.gainAchievementWithID( record[BBConstants.BBGAMLKEY_ACHIEVEMENT_ID] as string, false );
			}
		}
	}
	
	/// <summary>
	/// Puts the held item away; unstashItemWithID gives it back.
	/// </summary>
	private void stashItemWithID( string gameID ) {
		BBInventoryItem item = inventoryItem( gameID );
		if (item == null) {
			return;
		}
		item.resetQuantity( baseQuantity( item ) );
		inventory.Remove( gameID );
		item.equipped = false;
		BBInventoryItem stashed = stash[gameID] as BBInventoryItem;
		if (stashed != null) {
			stashed.resetQuantity( stashed.quantity + item.quantity );
		}
		else {
			stash[gameID] = item;
		}
		itemsChanged();
	}
	
	private void unstashItemWithID( string gameID ) {
		BBInventoryItem item = stash[gameID] as BBInventoryItem;
		if (item == null) {
			return;
		}
		stash.Remove( gameID );
		pickupItem( item );
	}
	
	// Helpers ----------------------------------------
	
	/// <summary>
	/// A new item with the type, name, slots and values of the book's object of that id (hidden and
	/// named by its id when there is no book or it has none).
	/// </summary>
	private BBInventoryItem itemFromBook( string gameID, int quantity ) {
		Hashtable gameObject = null;
		if (book != null) {
			gameObject = book.gameObjectWithID( gameID );
		}
		if (gameObject == null) {
			return new BBInventoryItem( gameID, null, null, quantity, 0 );
		}
		BBInventoryItem item = new BBInventoryItem( gameID, gameObject[BBConstants.BBGAMLKEY_TYPE] as string, gameObject[BBConstants.BBGAMLKEY_NAME] as string, quantity, BBSystemHelper.intFromHashObject( gameObject[BBConstants.BBGAMLKEY_SLOTS] ) );
		item.bonusID = gameObject[BBConstants.BBGAMLKEY_BONUS_ID] as string;
		item.bonusValue = BBSystemHelper.intFromHashObject( gameObject[BBConstants.BBGAMLKEY_BONUS_VALUE] );
		item.statID = gameObject[BBConstants.BBGAMLKEY_STAT_ID] as string;
		item.statValue = BBSystemHelper.intFromHashObject( gameObject[BBConstants.BBGAMLKEY_STAT_VALUE] );
		if (gameObject[BBConstants.BBGAMLKEY_ATTACK_VALUE] != null) {
			item.attackValue = BBSystemHelper.intFromHashObject( gameObject[BBConstants.BBGAMLKEY_ATTACK_VALUE] );
		}
		if (gameObject[BBConstants.BBGAMLKEY_DEFEND_VALUE] != null) {
			item.defendValue = BBSystemHelper.intFromHashObject( gameObject[BBConstants.BBGAMLKEY_DEFEND_VALUE] );
		}
		return item;
	}
	
	private void addItem( BBInventoryItem item ) {
		BBInventoryItem held = inventoryItem( item.gameID );
		if (held != null) {
			held.resetQuantity( baseQuantity( held ) + item.quantity );
		}
		else {
			item.pickupOrder = nextPickupOrder();
			inventory[item.gameID] = item;
			held = item;
		}
		if (isEquippable( held ) && !held.equipped && held.quantity > 0 && equippedItemOfType( held.type ) == null) {
			held.equipped = true;
		}
	}
	
	/// <summary>
	/// The quantity without bonuses: the pre-bonus quantity of an item some held item gives a bonus
	/// to, else the quantity.
	/// </summary>
	private int baseQuantity( BBInventoryItem item ) {
		foreach (BBInventoryItem other in inventory.Values) {
			if (other.bonusID == item.gameID) {
				return item.preBonusQuantity;
			}
		}
		return item.quantity;
	}
	
	private bool isEquippable( BBInventoryItem item ) {
		return System.Array.IndexOf( equippableTypes, item.type ) >= 0;
	}
	
	private int nextPickupOrder() {
		int order = 0;
		foreach (BBInventoryItem item in inventory.Values) {
			if (item.pickupOrder >= order) {
				order = item.pickupOrder + 1;
			}
		}
		return order;
	}
	
	private ArrayList itemsInPickupOrder() {
		ArrayList items = new ArrayList( inventory.Values );
		items.Sort( new InventoryItemComparer() );
		return items;
	}
	
	/// <summary>
	/// Each stat some held item gives a bonus to is its pre-bonus quantity plus the bonuses of the
	/// equipped items; then the change is posted.
	/// </summary>
	private void itemsChanged() {
		foreach (BBInventoryItem item in inventory.Values) {
			BBInventoryItem target = inventoryItem( item.bonusID );
			if (target != null) {
				target.setNoBonus();
			}
		}
		foreach (BBInventoryItem item in inventory.Values) {
			BBInventoryItem target = inventoryItem( item.bonusID );
			if (target != null && item.equipped && item.quantity > 0) {
				target.quantity += item.bonusValue;
			}
		}
		BBNotificationServer.instance.postNotification( "BBUpdateCharacterStats" );
	}
}
