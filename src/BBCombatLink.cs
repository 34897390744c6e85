using UnityEngine;
using System.Collections;

// a combat link is the same as a roll link, but always runs the combat system first
public class BBCombatLink : BBRollLink {
	
	public BBCombatLink(Hashtable aRecord):base(aRecord){}
	
	override public BBLinkType activeLinkType(){
		return BBLinkType.COMBAT;
	}
}
