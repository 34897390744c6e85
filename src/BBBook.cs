using System.Collections;
using UnityEngine;

/// <summary>
/// A gamebook loaded from Resources GAML/&lt;name&gt;/book: its game objects, its sections and the
/// metadata of the images it names.
/// </summary>
public class BBBook {
	public string name;
	private ArrayList objects;
	private Hashtable sections = new Hashtable();
	/// <summary>
	/// Image name -> {imageName, width, height}, the map BBLayoutImageManager.imageMeta holds.
	/// </summary>
	public Hashtable images;
	
	public BBBook( string bookName ) {
		name = bookName;
		TextAsset bookFile = Resources.Load( resourceDirectory() + "book" ) as TextAsset;
		Hashtable book = BBJSONParser.JsonDecode( bookFile.text ) as Hashtable;
		
		objects = book["objects"] as ArrayList;
		images = book["images"] as Hashtable;
		foreach (Hashtable sectionRecord in book["sections"] as ArrayList) {
			BBSection section = new BBSection( sectionRecord );
			sections[section.sectionID] = section;
		}
	}
	
	/// <summary>
	/// The Resources folder the book and its images are in, e.g. "GAML/sample/".
	/// </summary>
	public string resourceDirectory() {
		return "GAML/" + name + "/";
	}
	
	public ArrayList gameObjectsOfType( string type ) {
		ArrayList results = new ArrayList();
		foreach (Hashtable gameObject in objects) {
			if ((gameObject[BBConstants.BBGAMLKEY_TYPE] as string) == type) {
				results.Add( gameObject );
			}
		}
		return results;
	}
	
	/// <summary>
	/// Returns null when the book has no object with this id.
	/// </summary>
	public Hashtable gameObjectWithID( string gameID ) {
		foreach (Hashtable gameObject in objects) {
			if ((gameObject[BBConstants.BBGAMLKEY_GAMEID] as string) == gameID) {
				return gameObject;
			}
		}
		return null;
	}
	
	public BBSection sectionWithID( int sectionID ) {
		return sections[sectionID] as BBSection;
	}
	
	/// <summary>
	/// Section id as a string -> section name, the map BBStoryLink.setDisplaySectionWithMap takes.
	/// </summary>
	public Hashtable sectionTitles() {
		Hashtable titles = new Hashtable();
		foreach (BBSection section in sections.Values) {
			titles["" + section.sectionID] = section.name;
		}
		return titles;
	}
}
