using UnityEngine;
using System.Collections;

/// <summary>
/// GameController. Loads the BBBook, handles navigation within the game
/// Behaviors:
///		Load a gamebook from a file
///		Move from section to section
///		Handle modifications to the character and checks their results
/// Data interface:
///		Provides access to the selections/links on the current section (so we don't easily apply links on sections the player isn't in)
/// 	Provides access to the current section
///		Provides access to the character state
/// </summary>
public class BBGameController : MonoBehaviour {
	
	/* Character data */
	public string bookName;	
	public bool preRollCharacter;
	public bool nonGameBook;
    public BBBook book;
	public BBCharacter character;
	public BBSection section;
	public BBSaveGamesController saveGameController;
	
	private static BBGameController sharedInstance = null;
   	/// <summary>
   	/// Unlike BBConfigManager, this getter does not call DontDestroyOnLoad; Awake does that
   	/// instead.
   	/// </summary>
   	public static BBGameController instance {
      	get {
         	if (sharedInstance == null) {
				sharedInstance = FindObjectOfType( typeof(BBGameController) ) as BBGameController;
				if (sharedInstance == null) {
					Debug.Log( "Could not locate a BBGameController object. You have to have exactly one BBGameController in the scene." );					
				}
			}

			return sharedInstance;
		}
	}

	
    void OnApplicationQuit() {
		BBNotificationServer.instance.postNotification( "BBGameSaveNotification" );
	}
	
	void OnApplicationPause() {
		BBNotificationServer.instance.postNotification( "BBGameSaveNotification" );
	}
	
	/// <summary>
	/// An empty bookName in the inspector falls back to the "gamebookPrefix" config value.
	/// </summary>
	void Awake() {		
		// Game state
		DontDestroyOnLoad( gameObject );
		if (bookName != null && bookName != string.Empty) {
			book = new BBBook( bookName );
		}
		else {
			bookName = BBConfigManager.instance.stringForKey( "gamebookPrefix" );
			book = new BBBook( bookName );
		}
		saveGameController = new BBSaveGamesController();
		
		// The save notification reaches this object through BBGameSaveNotification below, which
		// triggers autoSave.
		BBNotificationServer.instance.addObserver( gameObject, "BBGameSaveNotification" );
	}
	
	public void BBGameSaveNotification() {
		autoSave();
	}
	
	public void loadCharacter() {
		// We may have multiple "saved characters" but the normal game serves up
		// the "autosave" version for a new instance of the game
		character = saveGameController.loadAutosavedCharacter();
        
        // perhaps the player has gone backward in a gamebook demo, make sure they're prerolled.
        if (character.currentSectionID == 1 && preRollCharacter && !character.carryingItem("vitality")) {
            // The book is set before pickups, presumably because pickupItemWithID uses it.
            character.book = book;
            character.pickupItemWithID( "vitality", 42, 42 );
            character.pickupItemWithID( "fitness", 10, 10 );
            character.pickupItemWithID( "offense", 1, 6 );
            character.pickupItemWithID( "defense", 1, 6 );
            BBInventoryItem nameItem = new BBInventoryItem( "playerName", "playerName", "The Iron Wanderer", 1, 0 );	
            character.pickupItem( nameItem );
        }
    }
	
	public bool hasPlacedBookmarks() {
		if (saveGameController.saveGameNames().Count > 0) {
			return true;
		}
		
		return false;
	}
	
	public void loadLastBookmark() {
		ArrayList namedBookmarks = saveGameController.saveGameNames();
		// Names are kept in save order, so the last entry is the most recent non-autosave save.
		// Throws if no bookmarks exist; callers check hasPlacedBookmarks first.
		loadSavedGame( namedBookmarks[namedBookmarks.Count - 1] as string );
	}

	public void loadSavedGame( string theName ) {
		BBCharacter ch = saveGameController.loadSavedCharacter( theName );
		character = ch;
		loadCurrentCharacterSection();
	}
	
	public void loadCurrentCharacterSection() {
		// Assumes a character already exists and has a current section
		if (character == null) {
			loadCharacter();
		}
        
        // Non-game books always open at section 1 and never change the character.
        if (nonGameBook) {
            changeSection( 1 );
            return;
        }

		changeSection( character.currentSectionID );
	}
	
	public void autoSave() {
		// Save any current character state as the autosave character state
		saveGameController.autosaveCharacter( character );
		saveGameController.writeSavesToDisk();
		BBAchievementController.instance.saveItems();
	}
	
	public void resetCharacter() {
		character = new BBCharacter();
        
        // perhaps the player has gone backward in a gamebook demo, make sure they're prerolled.
        if (character.currentSectionID == 1 && preRollCharacter && !character.carryingItem("vitality")) {
            character.book = book;
            character.pickupItemWithID( "vitality", 42, 42 );
            character.pickupItemWithID( "fitness", 10, 10 );
            character.pickupItemWithID( "offense", 1, 6 );
            character.pickupItemWithID( "defense", 1, 6 );
            BBInventoryItem nameItem = new BBInventoryItem( "playerName", "playerName", "The Iron Wanderer", 1, 0 );	
            character.pickupItem( nameItem );
        }

		loadCurrentCharacterSection();
	}
	
	public bool deadPlayer() {
		return character.isDead();
	}
	
	public void changeSection( int newSectionNumber ) {
        changeSection( newSectionNumber, true );
    }
    
	/// <summary>
	/// A section number of -1 means death: the character dies and is autosaved, and no section is
	/// loaded.
	/// </summary>
	public void changeSection( int newSectionNumber, bool doModifyCharacter ) {
        // Sanity check
        character.book = book;
        if (book == null) {
            return;
        }
		
        // Check for death:
        if (newSectionNumber == -1) {
            if (doModifyCharacter && !nonGameBook) {
                character.die();
                saveGameController.autosaveCharacter( character );
                BBAchievementController.instance.saveItems();
            }
            return;
        }
        
		// Load the section
		section = book.sectionWithID( newSectionNumber );
		
		// Move the character to the new section (and modify the character)
        if (doModifyCharacter && !nonGameBook) {
            // Section effects are applied before the autosave, so the save holds the post-section
            // state.
            character.modifyWithSection( section );
		
    		// Save the after-section state
    		saveGameController.autosaveCharacter( character );
    		BBAchievementController.instance.saveItems();
        }
	}
}
