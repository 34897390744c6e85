/*
 * Shows one stat item as quantity/slots beside its upper-cased name. It refreshes on setStat and,
 * once Start registers it, on the BBUpdateCharacterStats notification.
 */
using System;
using UnityEngine;

public class BBStatDisplay : MonoBehaviour {
	public BBAutoSizeText statValue;
	public BBAutoSizeText statName;
	public BBInventoryItem statItem;
	
	public void  Start (){
		BBNotificationServer.instance.addObserver(gameObject,"BBUpdateCharacterStats");
	}
	
	public void BBUpdateCharacterStats(){
		updateDisplay();
	}
	
	public void setStat(BBInventoryItem anItem){
		statItem=anItem;
		updateDisplay();
	}
	
	public void updateDisplay(){
		// Example: quantity 3 and slots 5 display as 3/5.
		statValue.setContent(""+statItem.quantity+"/"+statItem.slots);
		statName.setContent(statItem.name.ToUpper());
	}
}
