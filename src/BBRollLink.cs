/*
 * Roll link that reads a dice count and a gameID from its record, with two dice by default. It is
 * active only while the character does not carry the item named by gameID.
 */
using UnityEngine;
using System.Collections;

public class BBRollLink : BBStoryLink {
	
	public string gameID;
	public int diceCount=2;
	
	public BBRollLink(Hashtable aRecord):base(aRecord){
		// Numeric values arrive as doubles and are truncated. Strings go through int.Parse.
		if(record["dice"]!=null){
			if(record["dice"].GetType()==typeof(double)){
				double x=(double)record["dice"];
				diceCount=(int)x;
			}else{
				diceCount=int.Parse(record["dice"] as string);
			}
		}
		
		if(record["gameID"]!=null) gameID=record["gameID"] as string;
	}
	
	override public BBLinkType activeLinkType(){
		return BBLinkType.ROLL;
	}
	
	// defines whether a link is available for the current character
	override public bool isActiveFor(BBCharacter character){
		if(character.carryingItem(gameID)){
			return false;
		}
		
		return true;
	}
}
