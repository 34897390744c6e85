using System.Collections;

/// <summary>
/// One section of the book: its id, name and ordered records. Each link record (turnto, roll,
/// statRoll, skill, combat, trade) gets its story link when the section is made.
/// </summary>
public class BBSection {
	public int sectionID;
	public string name;
	public ArrayList records;
	private Hashtable linksByRecord = new Hashtable();
	
	public BBSection( Hashtable sectionRecord ) {
		sectionID = BBSystemHelper.intFromHashObject( sectionRecord[BBConstants.BBGAMLKEY_SECTION_ID] );
		name = sectionRecord[BBConstants.BBGAMLKEY_NAME] as string;
		records = sectionRecord["records"] as ArrayList;
		foreach (Hashtable record in records) {
			linksByRecord[record] = linkWithRecord( record );
		}
	}
	
	/// <summary>
	/// The link made from a link record of this section, or null for any other record.
	/// </summary>
	public BBStoryLink linkForRecord( Hashtable record ) {
		return linksByRecord[record] as BBStoryLink;
	}
	
	private BBStoryLink linkWithRecord( Hashtable record ) {
		string type = record[BBConstants.BBGAMLKEY_TYPE] as string;
		if (type == BBConstants.BBGAMLKEY_TURNTO) {
			return new BBStoryLink( record );
		}
		if (type == BBConstants.BBGAMLKEY_ROLL_LINK) {
			return new BBRollLink( record );
		}
		if (type == BBConstants.BBGAMLKEY_STATROLL_LINK) {
			return new BBStatRollLink( record );
		}
		if (type == BBConstants.BBGAMLKEY_SKILL_LINK) {
			return new BBSkillLink( record );
		}
		if (type == BBConstants.BBGAMLKEY_COMBAT_LINK) {
			return new BBCombatLink( record );
		}
		if (type == BBConstants.BBGAMLKEY_TRADE_LINK) {
			return new BBTradeLink( record );
		}
		return null;
	}
}
