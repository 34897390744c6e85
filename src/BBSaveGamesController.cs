/*
 * Keeps the ordered list of save names, stored as JSON in the documents directory, and the count
 * of unused bookmarks, stored in PlayerPrefs. Saving a character first adds its carried bookmarks
 * to that count and clears them from the character. It then writes the game under a name and moves
 * that name to the end of the list. Loading a save that yields no character falls back to a new
 * character, which also resets the list and the count.
 */
using System;
using System.Collections;
using UnityEngine;

public class BBSaveGamesController 
{
	public ArrayList saveGames = new ArrayList();
	public ArrayList unusedBookmarks = new ArrayList();
	
	public BBSaveGamesController ()
	{
		// Loads the save-name list from disk at construction; a missing or unreadable file leaves
		// the list empty.
		loadSavesFromDisk();
		loadUnusedBookmarks();
	}

	public void clearSaves() {
		saveGames.Clear ();
		PlayerPrefs.SetInt( "BBUnusedBookmarkCount", 0 );
	}

	public void loadUnusedBookmarks() {
	}

	public void loadSavesFromDisk() {
		string savesFilename = BBSystemHelper.documentsDirectory () + BBConstants.BBFILENAME_SAVEGAMES;
		string JSONSavedNames = BBSystemHelper.stringWithContentsOfFile (savesFilename);
		if (JSONSavedNames == null) {
			return;
		}
		ArrayList savedSavegameNames = BBJSONParser.JsonDecode (JSONSavedNames) as ArrayList;
		if (savedSavegameNames == null) {
			return;
		}
		// Names are appended without a duplicate check, so a second call repeats every entry.
		foreach (string gameName in savedSavegameNames) {
			saveGames.Add (gameName);
		}
	}
	
	public void writeSavesToDisk() {
		string savesFilename = BBSystemHelper.documentsDirectory () + BBConstants.BBFILENAME_SAVEGAMES;
		BBSystemHelper.saveStringToFile (BBJSONParser.JsonEncode (saveGames), savesFilename);
	}
	
	public void writeBookmarksToDisk() {
		int unused = availableBookmarkCount ();
		foreach (BBInventoryItem bmark in unusedBookmarks) {
			unused += bmark.quantity;
		}
		PlayerPrefs.SetInt( "BBUnusedBookmarkCount", unused );
	}

	public void autosaveCharacter (BBCharacter theCharacter)
	{
		saveCharacterWithName (theCharacter, BBConstants.BB_AUTOSAVE_BOOKMARK_NAME_ENGINE2);
		writeSavesToDisk ();
	}
	
	public void saveBookmarks (BBCharacter theCharacter)
	{
		ArrayList bookmarks = theCharacter.bookmarks ();
		int unused = availableBookmarkCount ();
		foreach (BBInventoryItem bmark in bookmarks) {
			unused += bmark.quantity;
		}
		
		PlayerPrefs.SetInt( "BBUnusedBookmarkCount", unused );
	}

	public void saveCharacterWithName (
		BBCharacter theCharacter,
		string saveName)
	{
		// Save bookmarks
		saveBookmarks( theCharacter );
		// Clearing after counting keeps the same carried bookmarks from being added to the count
		// again on the next save.
		theCharacter.clearBookmarks();
		
		// Save the game
		BBSavedGame.saveGame (theCharacter, saveName);
		
		// Track the game's existence
		saveGames.Remove (saveName);
		saveGames.Add (saveName);
		writeSavesToDisk ();
	}
	
	public BBCharacter loadAutosavedCharacter() {
		BBCharacter character = loadSavedCharacter( BBConstants.BB_AUTOSAVE_BOOKMARK_NAME_ENGINE2 );
		if (character != null) {
			return character;
		}

		return brandNewCharacter();
	}
	
	public BBCharacter brandNewCharacter() {
        // Resets both the in-memory save list and the bookmark count, although nothing is written
        // to the save file here.
        clearSaves();
		BBCharacter character = new BBCharacter();
		
		return character;
	}
	
	public BBCharacter loadSavedCharacter( string saveName ) {
		BBSavedGame savedGame = new BBSavedGame( saveName );
		BBCharacter theCharacter = savedGame.savedCharacter();
		if (theCharacter == null) {
			return brandNewCharacter();
		}
		
		return theCharacter;
	}
	
	public ArrayList saveGameNames() {
		ArrayList names = new ArrayList();
		foreach (string name in saveGames) {
			// Skips the autosave entry, so the result holds only named saves, in save order.
			if (name == BBConstants.BB_AUTOSAVE_BOOKMARK_NAME_ENGINE2) {
				continue;
			}
			
			names.Add( name );
		}
		
		return names;
	}	

	public int availableBookmarkCount() {
		return PlayerPrefs.GetInt( "BBUnusedBookmarkCount", 0 );
	}

	public void useNextBookmarkForCharacter( BBCharacter theCharacter ) {
		// save the character to unique bookmark and move on
		useBookmark (theCharacter);
	}

	public void useBookmark (BBCharacter theCharacter)
	{
		int unused = availableBookmarkCount ();
		// Spends one bookmark before saving. A count of 3 becomes 2, and the save then adds back
		// any bookmarks the character carries.
		if (unused < 1) {
			return;
		}
		unused = unused - 1;
		PlayerPrefs.SetInt( "BBUnusedBookmarkCount", unused );

		// Save to a place-named file
		string bookmarkName = bookmarkNameForCharacter (theCharacter);
		saveCharacterWithName (theCharacter, bookmarkName);
	}
	
	private string bookmarkNameForCharacter( BBCharacter theCharacter ) {
		string dateFormatString = BBConfigManager.instance.stringForKey( "bookmark name" );
		// With the template "Section <insert>" and section 42, the name is "Section 42". While a
		// name is taken, it tries "Section 42 #2", "Section 42 #3" and so on; past #1000 it
		// returns the base name even though that name exists.
		dateFormatString = dateFormatString.Replace( "<insert>", "" + theCharacter.currentSectionID );
		string bookmarkName = dateFormatString;
		int refNumber = 2;
		while (saveGames.Contains( bookmarkName )) {
			bookmarkName = dateFormatString + " #" + refNumber;
			refNumber++;
			if (refNumber > 1000) {
				return dateFormatString;
			}
		}
		
		return bookmarkName;
	}
}
