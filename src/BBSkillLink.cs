/*
 * Roll link that also reads a statID from its record, defaulting to fitness, and reports the SKILL
 * type.
 */
using UnityEngine;
using System.Collections;

public class BBSkillLink : BBRollLink {
	
	public string statID="fitness";
	
	public BBSkillLink(Hashtable aRecord):base(aRecord){
			if(record["statID"]!=null) statID=record["statID"] as string;
	}
	
	override public BBLinkType activeLinkType(){
		return BBLinkType.SKILL;
	}
}
