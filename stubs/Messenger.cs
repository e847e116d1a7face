// Stand-in for the "Advanced C# Messenger" event hub: named events with 0-3 typed arguments.
using System;
using System.Collections.Generic;

public delegate void Callback();
public delegate void Callback<T>(T arg1);
public delegate void Callback<T, U>(T arg1, U arg2);
public delegate void Callback<T, U, V>(T arg1, U arg2, V arg3);

public static class Messenger
{
    static readonly Dictionary<string, Delegate> table = new Dictionary<string, Delegate>();

    public static void AddListener(string eventType, Callback handler) { Add(eventType, handler); }
    public static void AddListener<T>(string eventType, Callback<T> handler) { Add(eventType, handler); }
    public static void AddListener<T, U>(string eventType, Callback<T, U> handler) { Add(eventType, handler); }
    public static void AddListener<T, U, V>(string eventType, Callback<T, U, V> handler) { Add(eventType, handler); }

    public static void RemoveListener(string eventType, Callback handler) { Remove(eventType, handler); }
    public static void RemoveListener<T>(string eventType, Callback<T> handler) { Remove(eventType, handler); }
    public static void RemoveListener<T, U>(string eventType, Callback<T, U> handler) { Remove(eventType, handler); }
    public static void RemoveListener<T, U, V>(string eventType, Callback<T, U, V> handler) { Remove(eventType, handler); }

    /// <summary>
    /// A listener with another signature fails here with InvalidCastException from the cast, where
    /// the messenger library throws its BroadcastException.
    /// </summary>
    public static void Broadcast(string eventType) { ((Callback)Get(eventType))?.Invoke(); }
    public static void Broadcast<T>(string eventType, T arg1) { ((Callback<T>)Get(eventType))?.Invoke(arg1); }
    public static void Broadcast<T, U>(string eventType, T arg1, U arg2) { ((Callback<T, U>)Get(eventType))?.Invoke(arg1, arg2); }
    public static void Broadcast<T, U, V>(string eventType, T arg1, U arg2, V arg3) { ((Callback<T, U, V>)Get(eventType))?.Invoke(arg1, arg2, arg3); }

    // Host only: forgets every listener (Host.Reset).
    public static void Cleanup() { table.Clear(); }

    static Delegate Get(string eventType)
    {
        Delegate d;
        table.TryGetValue(eventType, out d);
        return d;
    }

    static void Add(string eventType, Delegate handler)
    {
        // A handler of another delegate type than the stored one makes Delegate.Combine throw
        // ArgumentException here, where the messenger library throws its ListenerException.
        table[eventType] = Delegate.Combine(Get(eventType), handler);
    }

    static void Remove(string eventType, Delegate handler)
    {
        Delegate d = Get(eventType);
        if (d == null || Array.IndexOf(d.GetInvocationList(), handler) < 0)
            throw new InvalidOperationException("Messenger: no such listener for \"" + eventType + "\"");
        d = Delegate.Remove(d, handler);
        if (d == null) table.Remove(eventType); else table[eventType] = d;
    }
}
