using System;
using System.Globalization;
using System.IO;
using UnityEngine;

/// <summary>
/// File and value helpers shared by the save, combat and layout code.
/// </summary>
public class BBSystemHelper {
	
	/// <summary>
	/// The engine's persistent data folder, with a trailing slash so a file name can be appended.
	/// </summary>
	public static string documentsDirectory() {
		return Application.persistentDataPath + "/";
	}
	
	/// <summary>
	/// Returns null when the file does not exist.
	/// </summary>
	public static string stringWithContentsOfFile( string path ) {
		if (!File.Exists( path )) {
			return null;
		}
		return File.ReadAllText( path );
	}
	
	public static void saveStringToFile( string text, string path ) {
		Directory.CreateDirectory( Path.GetDirectoryName( path ) );
		File.WriteAllText( path, text );
	}
	
	/// <summary>
	/// A number decoded from JSON (double), an int, a long or a numeric string as an int, truncated;
	/// null gives 0.
	/// </summary>
	public static int intFromHashObject( object value ) {
		return (int)Convert.ToDouble( value, CultureInfo.InvariantCulture );
	}
	
	/// <summary>
	/// "art/cover.png" becomes "art/cover"; a name without an extension is returned unchanged.
	/// </summary>
	public static string stringByRemovingPathExtension( string name ) {
		return Path.ChangeExtension( name, null );
	}
}
