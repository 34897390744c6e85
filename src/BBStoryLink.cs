using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Builds a story link from a parsed record. The link text, the condition sets and the target
/// section come from the record.
/// </summary>
public class BBStoryLink {
	public Hashtable record;
	public BBLinkType type;
	public int sectionID;
	public bool active;
	public ArrayList linkWords=new ArrayList();
	private ArrayList conditions=new ArrayList();
	public string delegateAction=string.Empty;

	public BBStoryLink(Hashtable aRecord){
		record=aRecord;
		// This virtual call runs inside the base constructor, before any subclass constructor
		// body, so overrides must not depend on subclass fields.
		type=activeLinkType();
		
		if(record["link"]!=null){
			string linkString=record["link"] as string;
			// Link text is split on single spaces, so two spaces in a row leave an empty word.
			string[] words=linkString.Split(' ');
			linkWords.AddRange(words);
		}
		
		if(record["conditions"]!=null){
			conditions.AddRange(record["conditions"] as ArrayList);
		}
		
		if(record["sectionID"]!=null) {
			if(record["sectionID"].GetType()==typeof(double)){
				double x=(double)record["sectionID"];
				sectionID=(int)x;
			}else{
				sectionID=int.Parse(record["sectionID"] as string);
			}
		}
	}
	
	virtual public BBLinkType activeLinkType(){
		return BBLinkType.ARROW;
	}
	
	public bool isBlock(){
		if(type==BBLinkType.BLOCK){
			return true;
		}
		
		return false;
	}
	
	// update the state of the link based on the character
	public void updateStateForCharacter(BBCharacter character){
		bool overrideRequirements=false;
		// With free reading enabled in PlayerPrefs, every link is shown as active whatever its
		// conditions.
		if(PlayerPrefs.GetInt("BBFreeReadActive",0)==1) overrideRequirements=true;
		
		if(isActiveFor(character) || overrideRequirements){
			type=activeLinkType();
			active=true;
		}else{
			// Blocked links keep their record, but they display as BLOCK until a later update
			// finds them active.
			type=BBLinkType.BLOCK;
			active=false;
		}
	}
	
	// defines whether a link is available for the current character
	virtual public bool isActiveFor(BBCharacter character){
		// A null character blocks every link, even one that has no conditions.
		if(character==null) return false;
		if(conditions.Count==0) return true; //always active
		
		//to qualify for a condition, the character must meet one condition set (required(s) or prohibited(s)) in its entirety
		ArrayList resultArray=new ArrayList();
		
		//loop through all of the condition sets and evaluate them
		foreach(Hashtable aCondition in conditions){
			// Each condition set is read as either required or prohibited; when both keys are
			// present, only "required" is evaluated.
			bool result=false;
			
			if(aCondition["required"]!=null){ //required condition is present
				
				//get each required item or state and see if the character qualifies
				ArrayList requirements=aCondition["required"] as ArrayList;
				result=checkRequired(requirements,character);
				
				if(result==false){
					// Every required set must pass, and one failing set blocks the link straight
					// away.
					return false; // bail on the set as soon as one requiremnt is not met because all requirements must be met
				}
			
			}else if(aCondition["prohibited"]!=null){
				ArrayList requirements=aCondition["prohibited"] as ArrayList;
				result=checkProhibited(requirements,character);
				resultArray.Add(result);
			}
		}
		
		//run through the array of prohibited checks to make sure none are met
		if(resultArray.Count>0){
			// When prohibited sets exist, at least one of them must pass. It fails only when all
			// of them find a listed item.
			bool wasFound=true;
			foreach(bool testResult in resultArray){
				if(testResult==true) wasFound=false;
			}
			
			if(wasFound){
				return false;
			}
		}

		return true;
	}
	
	// check required values
	public bool checkRequired(ArrayList items,BBCharacter character){
		// Passes when any single entry is met. An entry is either a bare item ID, meaning carried,
		// or a {gameID, qty} table, meaning at least that quantity.
		foreach(object aRequirement in items){
				//simple string, meaning a required item
				if(aRequirement.GetType()==typeof(string)){
				if(character.carryingItem(aRequirement as string)){
					return true;
				}
				
			}else if(aRequirement.GetType()==typeof(Hashtable)){
				Hashtable details=aRequirement as Hashtable;
				string gameID=details["gameID"] as string;
				// qty is read through its string form, so both numeric and string values parse. A
				// missing or non-integer qty throws.
				int quantity=int.Parse("" + details["qty"]);
				
				if(character.inventoryItemQuantity(gameID)>=quantity){
					return true;
				}
			}
		}
		return false;
	}
	
	// check prohibited values
	public bool checkProhibited(ArrayList items,BBCharacter character){
		// Fails as soon as any listed item is carried or reaches its quantity, and passes only
		// when none match.
		foreach(object aRequirement in items){
			//simple string, meaning a required item
			if(aRequirement.GetType()==typeof(string)){
				if(character.carryingItem(aRequirement as string)){
					return false;
				}
				
			}else if(aRequirement.GetType()==typeof(Hashtable)){
				Hashtable details=aRequirement as Hashtable;
				string gameID=details["gameID"] as string;
				int quantity=int.Parse(""+details["qty"]);
				
				if(character.inventoryItemQuantity(gameID)>=quantity){
					return false;
				}
			}
		}
		return true;
	}
	
	/// <summary>
	/// Replaces the section number inside each link word with the section's title. Nothing changes
	/// when the map has no title for this section.
	/// </summary>
	public void setDisplaySectionWithMap(Hashtable sectionMap){
		string sectionKey=""+sectionID;
		string sectionTitle=sectionMap[sectionKey] as string;
		
		if(sectionTitle==null){
			return;
		}
		
		for(int i=0;i<linkWords.Count;i++){
			// The replacement matches substrings, so for section 1 a word such as "12" also
			// becomes title-plus-"2".
			linkWords[i]=((string)linkWords[i]).Replace(sectionKey,sectionTitle);
		}
	}
}
