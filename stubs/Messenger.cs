// Stand-in for the community "advanced C# messenger" script that Unity projects copy in: listeners
// by event name in one table shared by every signature, a broadcast calls each listener, a broadcast
// with no listener does nothing, and Cleanup drops every listener (as a new scene does).
using System;
using System.Collections.Generic;

public delegate void Callback();
public delegate void Callback<T>(T arg1);
public delegate void Callback<T, U>(T arg1, U arg2);

internal static class MessengerInternal {
	public static readonly Dictionary<string, Delegate> eventTable = new Dictionary<string, Delegate>();

	public static void Add(string eventType, Delegate listener) {
		Delegate d;
		eventTable.TryGetValue(eventType, out d);
		if (d != null && d.GetType() != listener.GetType()) {
			throw new InvalidOperationException("Listener for \"" + eventType + "\" has signature " + listener.GetType().Name + " but the event has " + d.GetType().Name);
		}
		eventTable[eventType] = Delegate.Combine(d, listener);
	}

	public static T Get<T>(string eventType) where T : class {
		Delegate d;
		if (!eventTable.TryGetValue(eventType, out d)) {
			return null;
		}
		T callback = d as T;
		if (callback == null) {
			throw new InvalidOperationException("Broadcast of \"" + eventType + "\" as " + typeof(T).Name + " but its listeners are " + d.GetType().Name);
		}
		return callback;
	}
}

public static class Messenger {
	public static void AddListener(string eventType, Callback handler) {
		MessengerInternal.Add(eventType, handler);
	}

	public static void Broadcast(string eventType) {
		Callback callback = MessengerInternal.Get<Callback>(eventType);
		if (callback != null) {
			callback();
		}
	}

	public static void Cleanup() {
		MessengerInternal.eventTable.Clear();
	}
}

public static class Messenger<T> {
	public static void AddListener(string eventType, Callback<T> handler) {
		MessengerInternal.Add(eventType, handler);
	}

	public static void Broadcast(string eventType, T arg1) {
		Callback<T> callback = MessengerInternal.Get<Callback<T>>(eventType);
		if (callback != null) {
			callback(arg1);
		}
	}
}

public static class Messenger<T, U> {
	public static void AddListener(string eventType, Callback<T, U> handler) {
		MessengerInternal.Add(eventType, handler);
	}

	public static void Broadcast(string eventType, T arg1, U arg2) {
		Callback<T, U> callback = MessengerInternal.Get<Callback<T, U>>(eventType);
		if (callback != null) {
			callback(arg1, arg2);
		}
	}
}
