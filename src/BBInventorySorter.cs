/*
 * Sorts a character's inventory items by ascending pickupOrder and splits them into named category
 * lists, held in a hashtable that itemsInCategory reads back. A sort must run before any lookup,
 * and each sort clears and replaces every list. InventoryItemComparer supplies the ordering to
 * ArrayList.Sort.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class BBInventorySorter {
	/// <summary>
	/// Maps category names to ArrayLists. It is empty until the first sort.
	/// </summary>
	Hashtable sortedItems=new Hashtable();
	protected InventoryItemComparer itemComparer=new InventoryItemComparer();
	
	public void sortWithCharacter(BBCharacter character){
		ArrayList allItems=new ArrayList();
		// Copies the inventory values into a new list, which sortWithItems then sorts in place.
		allItems.AddRange(character.inventory.Values);
		sortWithItems(allItems); 
	}
	
	public void sortWithItems(ArrayList allItems){
		// Sorting first keeps each category in pickup order and decides which stats take the first
		// five stat slots.
		allItems.Sort(itemComparer);
		
		ArrayList stats=new ArrayList();
		ArrayList extendedStats=new ArrayList();
		
		ArrayList misc=new ArrayList();
		ArrayList equipped=new ArrayList();
		ArrayList healing=new ArrayList();
		ArrayList pages=new ArrayList();
		ArrayList hidden=new ArrayList();
		ArrayList knowledge=new ArrayList();
		ArrayList buffs=new ArrayList();
		ArrayList proxies=new ArrayList();
		ArrayList currency=new ArrayList();
		ArrayList awards=new ArrayList();
		ArrayList ailments=new ArrayList();
		ArrayList perks=new ArrayList();
		ArrayList metas=new ArrayList();
		
		//sort the items
		foreach(BBInventoryItem anItem in allItems){
			
			//sort into one category
			if(anItem.type=="proxy"){
				// Proxies and stats are kept even when their quantity is below 1, since the
				// quantity check only applies to the other branch.
				proxies.Add(anItem);
			}else if(anItem.type=="stat" || anItem.type=="lifeStat" || anItem.type=="talentStat"  || anItem.type=="attackStat"  || anItem.type=="defendStat" || anItem.type=="rangedAttackStat"){
				// The first five stat-type items by pickup order go to stats and the rest to
				// secondaryStats.
				if(stats.Count>=5){
					extendedStats.Add(anItem);
				}else{
				stats.Add(anItem);
				}
			}else{
				
				//if the item has been used up, completely remove it from the list
				if(anItem.quantity<1) continue;
				
				//otherwise categorize it appropriately
				if(anItem.equipped){
					// Equipped takes priority over type, so an equipped healing item lands in
					// equipped rather than healing.
					equipped.Add(anItem);
				}else if(anItem.type=="misc" || anItem.type=="melee" || anItem.type=="ranged" || anItem.type=="armour"  || anItem.type=="helmet"  || anItem.type=="gloves" ||
					anItem.type=="boots" ||  anItem.type=="legArmour" || anItem.type=="ring" || anItem.type=="trinket"  || anItem.type=="shield"){
					misc.Add(anItem);
				}else if(anItem.type=="healing"){
					healing.Add(anItem);
				}else if(anItem.type=="playerName"){
					hidden.Add(anItem);
				}else if(anItem.type=="currency"){
					currency.Add(anItem);
				}else if(anItem.type=="award"){
					awards.Add(anItem);
				}else if(anItem.type=="bookmark" || anItem.type=="placedBookmark"){
					pages.Add(anItem);
				}else if(anItem.type=="buff" || anItem.type=="debuff"){
					buffs.Add(anItem);
				}else if(anItem.type=="knowledge"){
					knowledge.Add(anItem);
				}else if(anItem.type=="ailment"){
					ailments.Add(anItem);
				}else if(anItem.type=="perk"){
					perks.Add(anItem);
				}else if(anItem.type=="misc" || anItem.type=="melee" || anItem.type=="ranged"){
					metas.Add(anItem);
				}else{
					// Any type not matched above ends up in hidden alongside playerName items.
					hidden.Add(anItem);
				}
			}
		}
		
		//add categorized items to a hash
		sortedItems.Clear();
		// Some keys differ from the local names: buffs is stored as feats, pages as bookmarks and
		// currency as cash.
		sortedItems["proxies"]=proxies;
		sortedItems["equipped"]=equipped;
		sortedItems["stats"]=stats;
		sortedItems["secondaryStats"]=extendedStats;
		sortedItems["misc"]=misc;
		sortedItems["healing"]=healing;
		sortedItems["hidden"]=hidden;
		sortedItems["perks"]=perks;
		sortedItems["awards"]=awards;
		sortedItems["ailments"]=ailments;
		sortedItems["knowledge"]=knowledge;
		sortedItems["feats"]=buffs;
		sortedItems["bookmarks"]=pages;
		sortedItems["cash"]=currency;
		sortedItems["meta"]=metas;
	}
	
	//used for pagination
	public ArrayList itemsInCategory(string category){
		// Returns null for an unknown category or before any sort has run.
		return sortedItems[category] as ArrayList;
	}
}

public class InventoryItemComparer: IComparer {
	static BBInventoryItem i1;
	static BBInventoryItem i2;
	
	/// <summary>
	/// Returns 1, -1 or 0 from pickupOrder alone. ArrayList.Sort is not stable, so items with equal
	/// pickupOrder have no guaranteed relative order.
	/// </summary>
	int IComparer.Compare(object a, object b) {
		i1=(BBInventoryItem)a;
		i2=(BBInventoryItem)b;
		
		if(i1.pickupOrder>i2.pickupOrder) return 1;
		if(i1.pickupOrder<i2.pickupOrder) return -1;
		return 0;
   }
}
