using System;
using System.Collections.Generic;

/// <summary>
/// Observers are kept by notification name. Posting calls every observer of that name with the
/// sender and the argument, in the order they were added.
/// </summary>
public static class NotificationExtensions
{
	static readonly Dictionary<string, List<Action<object, object>>> Observers = new Dictionary<string, List<Action<object, object>>> ();

	public static void AddObserver (this object obj, Action<object, object> handler, string notificationName)
	{
		List<Action<object, object>> list;
		if (!Observers.TryGetValue (notificationName, out list)) {
			list = new List<Action<object, object>> ();
			Observers.Add (notificationName, list);
		}
		list.Add (handler);
	}

	public static void RemoveObserver (this object obj, Action<object, object> handler, string notificationName)
	{
		List<Action<object, object>> list;
		if (Observers.TryGetValue (notificationName, out list)) {
			list.Remove (handler);
		}
	}

	public static void PostNotification (this object obj, string notificationName)
	{
		PostNotification (obj, notificationName, null);
	}

	public static void PostNotification (this object obj, string notificationName, object e)
	{
		List<Action<object, object>> list;
		if (Observers.TryGetValue (notificationName, out list)) {
			// A copy, so an observer may add or remove observers while being called.
			foreach (Action<object, object> handler in list.ToArray ()) {
				handler (obj, e);
			}
		}
	}
}
