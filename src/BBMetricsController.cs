/*
 * Sends analytics events to Flurry through static logEvent overloads and keeps one persistent
 * instance that owns the session. The one-pair overloads wrap their key and value in a dictionary
 * and hand it to the dictionary overloads. Start keeps the first instance alive across scene
 * loads, starts the session and logs device details.
 */
using UnityEngine;
using System.Collections.Generic;

public class BBMetricsController : MonoBehaviour {


	public string flurryID = "YOUR_FLURRY_API_KEY";
	
	// parameterTracking.com stuff
	public long PT_gameID = 0;
	public string PT_gameguiID = "YOUR_GAME_GUID";
	public string PT_apiKey = "YOUR_API_KEY";
	
	
	static public void logEvent(string eventName) {

		FlurryAndroid.logEvent(eventName, false);
		
		Debug.Log("LOG EVENT! " + eventName);

	}
	
	/// <summary>
	/// Non-unique calls go through the three-argument overload; unique ones build the dictionary
	/// here.
	/// </summary>
	static public void logEvent(string eventName, string paramKey, string paramValue, bool unique) {
		if(!unique) {
			logEvent(eventName, paramKey, paramValue);
			return;
		} 
		
		Dictionary<string, string> parameters = new Dictionary<string, string>();
		parameters.Add(paramKey, paramValue);
		logEvent(eventName, parameters, unique);
	}
	
	static public void logEvent(string eventName, string paramKey, string paramValue) {
		Dictionary<string, string> parameters = new Dictionary<string, string>();
		parameters.Add(paramKey, paramValue);
		logEvent(eventName, parameters);
	}

	static public void logEvent(string eventName, Dictionary<string, string> parameters, bool unique) {
		if(!unique) {
			logEvent(eventName, parameters);
			return;
		} 
		
		FlurryAndroid.logEvent(eventName, parameters, false);
	}
	
	static public void logEvent(string eventName, Dictionary<string, string> parameters) {
		FlurryAndroid.logEvent(eventName, parameters, false);
	}

	void debugEvent(string eventName, Dictionary<string, string> parameters) {
		Debug.Log("LOG EVENT! " + eventName);
		Debug.Log ("WITH PARAMS");
		foreach(string theKey in parameters.Keys) {
			Debug.Log (theKey + " -> " + parameters[theKey]);
		}
	}
	
	void Start () {
		// getting rid of dupes
		
		string objectName = "MetricsController(persistent)";
		// The first instance renames itself to this name, so any later copy finds it and destroys
		// itself.
		GameObject theMetrics = GameObject.Find(objectName);
		if(theMetrics != null) {
			Destroy(gameObject);
			return;
		}
		
		gameObject.name = objectName;
		DontDestroyOnLoad(gameObject);
		
		FlurryAndroid.onStartSession(flurryID);
		
		Dictionary<string, string> aDevice = new Dictionary<string, string>();
 		aDevice.Add("Device_Name", SystemInfo.deviceName);
 		aDevice.Add("Device_Model", SystemInfo.deviceModel);
 		// Concatenating with an empty string turns the device type enum into its name.
 		aDevice.Add("Device_Type", string.Empty+SystemInfo.deviceType);

		logEvent("System_Info", aDevice, true);
	}
	
	/// <summary>
	/// Ends the session on every pause callback; the pause argument is not checked.
	/// </summary>
	void OnApplicationPause(bool pause) {
		FlurryAndroid.onEndSession();
	}
	
	void OnApplicationQuit() {
		FlurryAndroid.onEndSession();
	}
}
