using System;
using System.Collections;

/// <summary>
/// A character saved under a name, as JSON in the documents folder ("savegames" + name).
/// </summary>
public class BBSavedGame {
	private string saveName;
	
	public BBSavedGame( string aName ) {
		saveName = aName;
	}
	
	private static string pathForName( string aName ) {
		return BBSystemHelper.documentsDirectory() + BBConstants.BBSAVEGAMES_PREFIX + aName;
	}
	
	public static void saveGame( BBCharacter character, string aName ) {
		BBSystemHelper.saveStringToFile( BBJSONParser.JsonEncode( character.archiveRepresentation() ), pathForName( aName ) );
	}
	
	/// <summary>
	/// Returns null when the save is missing or cannot be read.
	/// </summary>
	public BBCharacter savedCharacter() {
		string json = BBSystemHelper.stringWithContentsOfFile( pathForName( saveName ) );
		if (json == null) {
			return null;
		}
		try {
			return new BBCharacter( BBJSONParser.JsonDecode( json ) as Hashtable );
		}
		catch (Exception) {
			return null;
		}
	}
}
