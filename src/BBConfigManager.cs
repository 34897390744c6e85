/*
 * Holds game settings as one Hashtable of JSON-decoded values and serves typed lookups over it. On
 * first access, the instance property finds the scene's object and loads the resource
 * Config/UnityConfig. It then merges each file named in that resource's unityConfigFiles list and
 * keeps the object across scene loads. Typed getters convert the stored value on every call. Start
 * separately seeds PlayerPrefs defaults and reports them as a metrics event.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Config manager.
/// Behaviors:
///		Load a config with name
///	Data interface:
///		Provides access to config values
/// </summary>
public class BBConfigManager: MonoBehaviour {
	/// <summary>
	/// Set before the root files are read, so they are read at most once per object, even when
	/// instance or loadRootConfig is called again.
	/// </summary>
	private bool didLoadRoot = false;
	public Hashtable configuration = new Hashtable();
	
	private static BBConfigManager sharedInstance = null;
   	public static BBConfigManager instance {
      	get {
         	if (sharedInstance == null) {
				sharedInstance = FindObjectOfType( typeof(BBConfigManager) ) as BBConfigManager;
				if (sharedInstance == null) {
					Debug.Log( "Could not locate a BBConfigManager object. You have to have exactly one BBConfigManager in the scene." );					
					return null;
				}
				sharedInstance.loadRootConfig();
				
				DontDestroyOnLoad( sharedInstance.gameObject );
			}

			return sharedInstance;
		}
	}
	
	public void Start() {
		// Each default is written only when its key is absent, so a stored choice survives
		// restarts; for example, BBMusicOn set to 0 stays 0.
		if (!PlayerPrefs.HasKey( "BBSkipIntro" )) {
			PlayerPrefs.SetInt( "BBSkipIntro", 0 );
		}
		if (!PlayerPrefs.HasKey( "BBRandomizeSectionNumbersKey" )) {
			PlayerPrefs.SetInt( "BBRandomizeSectionNumbersKey", 1 );
		}
		if (!PlayerPrefs.HasKey( "BBSoundEffectsOn" )) {
			PlayerPrefs.SetInt( "BBSoundEffectsOn", 1 );
		}
		if (!PlayerPrefs.HasKey( "BBMusicOn" )) {
			PlayerPrefs.SetInt( "BBMusicOn", 1 );
		}
		if (!PlayerPrefs.HasKey( "BBQuickdiceOn" )) {
			PlayerPrefs.SetInt( "BBQuickdiceOn", 0 );
		}
		if (!PlayerPrefs.HasKey( "BBCheatModeOn" )) {
			PlayerPrefs.SetInt( "BBCheatModeOn", 0 );
		}
		if (!PlayerPrefs.HasKey( "BBFontSize" )) {
			PlayerPrefs.SetFloat( "BBFontSize", 10f );
		}

		// Report the current settings to metrics
		Dictionary<string, string> dict = new Dictionary<string, string>();
		dict.Add ("BBCheatModeOn", "" + PlayerPrefs.GetInt( "BBCheatModeOn" ));
		dict.Add ("BBSkipIntro", "" + PlayerPrefs.GetInt( "BBSkipIntro" ));
		dict.Add ("BBSoundEffectsOn", "" + PlayerPrefs.GetInt( "BBSoundEffectsOn" ));
		dict.Add ("BBMusicOn", "" + PlayerPrefs.GetInt( "BBMusicOn" ));
		dict.Add ("BBQuickdiceOn", "" + PlayerPrefs.GetInt( "BBQuickdiceOn" ));
		dict.Add ("BBFontSize", "" + PlayerPrefs.GetFloat( "BBFontSize" ));
		BBMetricsController.logEvent( "Settings", dict );	
	}
	
	public bool containsKey( string key ) {
		if (configuration.Contains( key )) {
			return true;
		}
		
		return false;
	}
	
	public string[] stringArrayForKey( string key ) {
		if (configuration == null) {
			return null;
		}
		
		ArrayList list = configuration[key] as ArrayList;
		return list.ToArray( typeof(string) ) as string[];
	}
	
	public string stringForKey( string key ) {
		if (configuration == null) {
			return null;
		}
		
		// Returns null for a missing key or for any value that is not a string, such as a decoded
		// number or list.
		return configuration[key] as string;
	}
	
	public string atlasKeyForKey( string key ) {
		string imageKey = stringForKey( key );
		if (imageKey == null) {
			return imageKey;
		}
		
		// Strips only the last extension: "ui/icons.sword.png" gives "ui/icons.sword". A value
		// with no dot comes back unchanged.
		int idx = imageKey.LastIndexOf( '.' );
		if (idx < 0) {
			return imageKey;
		}
		
		return imageKey.Substring( 0, idx );
	}
	
	public int intForKey( string key ) {
		if (configuration == null) {
			return 0;
		}
		if (!configuration.Contains( key )) {
			return 0;
		}
		
		// Numbers decoded from JSON arrive as double and are truncated toward zero, so 3.9 gives 3
		// and -2.5 gives -2. String values go through int.Parse instead.
		if (configuration[key].GetType() == typeof(double)) {
			double value = (double)configuration[key];
			return (int)value;
		}
	
		return int.Parse( configuration[key] as string );
	}
	
	public float floatForKey( string key ) {
		if (configuration == null) {
			return 0f;
		}
		if (!configuration.Contains( key )) {
			return 0f;
		}
		
		if (configuration[key].GetType() == typeof(double)) {
			double value = (double)configuration[key];
			return (float)value;
		}
	
		return float.Parse( configuration[key] as string );
	}
	
	public Vector3 vector3ForKey( string key ) {
		if (configuration == null) {
			return Vector3.zero;
		}
		
		Vector3 result = Vector3.zero;
		string data = configuration[key] as string;
		// Reads the first three comma-separated numbers, so "1.5,0,-2" gives (1.5, 0, -2); any
		// further components are ignored.
		string[] components = data.Split( "," [0] );
		result.x = float.Parse( components[0] );
		result.y = float.Parse( components[1] );
		result.z = float.Parse( components[2] );
		
		return result;
	}
	
	public Vector3 vector2ForKey( string key ) {
		if (configuration == null) {
			return Vector3.zero;
		}
		
		Vector2 result = Vector2.zero;
		string data = configuration[key] as string;
		// Braces are trimmed, so "{4,5}" and "4,5" both give (4, 5). The Vector2 result widens to
		// a Vector3 with z = 0 on return.
		char[] trimChars = {'{', '}'};
		data = data.Trim( trimChars );
		string[] components = data.Split( "," [0] );
		result.x = float.Parse( components[0] );
		result.y = float.Parse( components[1] );

		return result;
	}
	
	public Color colorForKey( string key ) {
		Color result = Color.white;
		if (configuration == null) {
			return result;
		}
		
		string data = configuration[key] as string;
		string[] components = data.Split( "," [0] );
		// A component above 1 is read on the 0-255 scale and divided by 255; otherwise it is taken
		// as already normalized. For example, "255,128,0" gives r = 1, g ≈ 0.502 and b = 0. A
		// value of exactly 1 means full intensity either way.
		if (float.Parse( components[0] ) > 1f) {
			result.r = float.Parse( components[0] ) / 255f;
		}
		else {
			result.r = float.Parse( components[0] );
		}
		
		if (float.Parse( components[1] ) > 1f) {
			result.g = float.Parse( components[1] ) / 255f;
		}
		else {
			result.g = float.Parse( components[1] );
		}
		
		if (float.Parse( components[2] ) > 1f) {
			result.b = float.Parse( components[2] ) / 255f;
		}
		else {
			result.b = float.Parse( components[2] );
		}
		
		// Alpha follows the same rule when a fourth component is present and is opaque (1)
		// otherwise.
		if (components.Length > 3) {
			if (float.Parse( components[3] ) > 1f) {
				result.a = float.Parse( components[3] ) / 255f;
			}
			else {
				result.a = float.Parse( components[3] );
			}			
		}
		else {
			result.a = 1f;
		}
		
		return result;
	}
	
	public bool boolForKey( string key ) {
		if (configuration == null) {
			return false;
		}
		
		string value = configuration[key] as string;
		// Only the exact string "YES" is true. "yes", "true", a missing key and any non-string
		// value all give false.
		if (value == "YES") {
			return true;
		}
		
		return false;
	}
	
	// Developer utilities -------------------------------
	public void dumpConfig() {
		foreach (string key in configuration.Keys) {
			print( key + " -> " + configuration[key] );
		}
	}
	
	public void loadConfig( TextAsset configFile ) {
		Hashtable results = BBJSONParser.JsonDecode( configFile.text ) as Hashtable;
		foreach (string key in results.Keys) {
			configuration[key] = results[key];
		}
	}

	public void loadRootConfig() {
		if (didLoadRoot) {
			return;
		}
		didLoadRoot = true;
		
		// Assigns a new table rather than merging, so anything stored before the root load is
		// discarded.
		configuration = BBJSONParser.JsonDecode( (Resources.Load( "Config/UnityConfig" ) as TextAsset).text ) as Hashtable;
		
		// Load the configuration files
		ArrayList configFiles = configuration["unityConfigFiles"] as ArrayList;
		// Files merge in list order, so a key in a later file wins over the same key in earlier
		// files and in the root file.
		foreach (string configName in configFiles) {
    		loadConfigWithName( configName );
		}		
	}	
	
	public void loadConfigWithName( string configName ) {
		TextAsset configFile = Resources.Load( "Config/" + configName ) as TextAsset;
		loadConfigFromTextAsset( configFile );
	}
	
	public void loadConfigFromTextAsset( TextAsset config ) {
		Hashtable results = BBJSONParser.JsonDecode( config.text ) as Hashtable;
		foreach (string key in results.Keys) {
			configuration[key] = results[key];
		}
	}
}
