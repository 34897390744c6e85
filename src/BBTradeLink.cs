/*
 * Trade link that reads from its record the item and quantity to give up, the item and quantity to
 * receive, a description and an optional cap. isActiveFor allows the trade while the character
 * holds enough of the required item and is below the cap. applyTrade rechecks this, swaps the
 * items and adds a traded marker item.
 */
using UnityEngine;
using System.Collections;

public class BBTradeLink : BBRollLink {

	public string requiredID;
	public int requiredQuantity;
	public string purchasedID;
	public int purchasedQuantity;
	public string tradeDescription;
	/// <summary>
	/// Zero, the value when maxAllowed is absent, means no cap.
	/// </summary>
	public int maximumAllowed;

		public BBTradeLink(Hashtable aRecord):base(aRecord){
		// Both quantities default to 1 when the record omits them. Doubles are truncated, and
		// strings go through int.Parse.
		requiredQuantity=1;
		purchasedQuantity=1;
		
	
		if(record["requiredID"]!=null) requiredID=record["requiredID"] as string;
		
		if(record["requiredQty"]!=null){
			if(record["requiredQty"].GetType()==typeof(double)){
				double x=(double)record["requiredQty"];
				requiredQuantity=(int)x;
			}else{
				requiredQuantity=int.Parse(record["requiredQty"] as string);
			}
		}
		
		//purchasedID
		if(record["purchasedID"]!=null) purchasedID=record["purchasedID"] as string;
		
		if(record["purchasedQty"]!=null){
			if(record["purchasedQty"].GetType()==typeof(double)){
				double x=(double)record["purchasedQty"];
				purchasedQuantity=(int)x;
			}else{
				purchasedQuantity=int.Parse(record["purchasedQty"] as string);
			}
		}
		
		//description
		if(record["description"]!=null) tradeDescription=record["description"] as string;
		
		//maximumAllowed
		if(record["maxAllowed"]!=null){
			if(record["maxAllowed"].GetType()==typeof(double)){
				double x=(double)record["maxAllowed"];
				maximumAllowed=(int)x;
			}else{
				maximumAllowed=int.Parse(record["maxAllowed"] as string);
			}
		}
	}
	
	override public BBLinkType activeLinkType(){
		return BBLinkType.TRADE;
	}
	
	override public bool isActiveFor(BBCharacter character){
		//if the user has already gainsed the item up to the allowed quantity
		if((maximumAllowed>0) && character.inventoryItemQuantity(purchasedID)>=maximumAllowed){
			return false;
		}
		
		//if the user has the trade item
		if(character.inventoryItemQuantity(requiredID)>=requiredQuantity){
			return true;
		}
		
		return false;
	}
	
	public void applyTrade(BBCharacter character){
		// Does nothing when the cap is reached or the required items are short.
		if(!isActiveFor(character)) return;
		
		character.dropItemWithID(requiredID,requiredQuantity);
		
		character.pickupItemWithID(purchasedID,purchasedQuantity);
		
		// Every successful trade adds a new BBInventoryItem built from the key traded plus the
		// inherited gameID, the string roll and gameID.
		string key="traded"+gameID;
		BBInventoryItem newItem=new BBInventoryItem(key,"roll",gameID);
		character.pickupItem(newItem);
	}
}
