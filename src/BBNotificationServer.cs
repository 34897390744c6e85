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
		list.Add( observer );
	}
	
	public void postNotification( string notificationName ) {
		ArrayList list = observers[notificationName] as ArrayList;
		if (list == null) {
			return;
		}
		foreach (GameObject observer in list) {
			if (observer != null) {
				observer.SendMessage( notificationName, SendMessageOptions.DontRequireReceiver );
			}
		}
	}
}
