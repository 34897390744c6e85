/*
 * Roll link that also reads an integer base value and a statID from its record and reports the
 * STAT type. Base stays 0 when absent, and doubles are truncated.
 */
using UnityEngine;
using System.Collections;

public class BBStatRollLink : BBRollLink {
	
	public int baseValue;
	public string statID;
	
	public BBStatRollLink(Hashtable aRecord):base(aRecord){
		if(record["base"]!=null){
			if(record["base"].GetType()==typeof(double)){
				double x=(double)record["base"];
				baseValue=(int)x;
			}else{
				baseValue=int.Parse(record["base"] as string);
			}
		}
		
		if(record["statID"]!=null) statID=record["statID"] as string;
	}
	
	override public BBLinkType activeLinkType(){
		return BBLinkType.STAT;
	}
}
