using System.Collections;
using UnityEngine;

/// <summary>
/// Named notifications between game objects. An observer registers for a name; posting the name
/// sends the message of that name to each observer still alive, so the receiving method is named
/// after the notification.
/// </summary>
public class BBNotificationServer {
	
	private Hashtable observers = new Hashtable();
	
	private static BBNotificationServer sharedInstance = null;
	public static BBNotificationServer instance {
		get {
			if (sharedInstance == null) {
				sharedInstance = new BBNotificationServer();
			}
			return sharedInstance;
		}
	}
	
	public void addObserver( GameObject observer, string notificationName ) {
		ArrayList list = observers[notificationName] as ArrayList;
		if (list == null) {
			list = new ArrayList();
			observers[notificationName] = list;
		}
		if (!list.Contains( observer )) {
			list.Add( observer );
		}
	}
	
	/// <summary>
	/// Destroyed observers are dropped before the message goes out.
	/// </summary>
	public void postNotification( string notificationName ) {
		ArrayList list = observers[notificationName] as ArrayList;
		if (list == null) {
			return;
		}
		ArrayList live = new ArrayList();
		foreach (GameObject observer in list) {
			if (observer != null) {
				live.Add( observer );
			}
		}
		observers[notificationName] = live;
		foreach (GameObject observer in new ArrayList( live )) {
			if (observer != null) {
				observer.SendMessage( notificationName, SendMessageOptions.DontRequireReceiver );
			}
		}
	}
}
