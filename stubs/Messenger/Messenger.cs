// Stand-in for the Messenger event hub script: named events with 1 or 2 arguments, synchronous;
// a broadcast with no listener does nothing.
using System;
using System.Collections.Generic;

public static class Messenger
{
    static readonly Dictionary<string, Delegate> table = new Dictionary<string, Delegate>();

    static void Add(string name, Delegate handler)
    {
        table.TryGetValue(name, out Delegate d);
        table[name] = Delegate.Combine(d, handler);
    }
    static void Remove(string name, Delegate handler)
    {
        if (table.TryGetValue(name, out Delegate d)) table[name] = Delegate.Remove(d, handler);
    }

    public static void AddListener<T>(string name, Action<T> handler) { Add(name, handler); }
    public static void AddListener<T, U>(string name, Action<T, U> handler) { Add(name, handler); }
    public static void RemoveListener<T>(string name, Action<T> handler) { Remove(name, handler); }

    public static void Broadcast<T>(string name, T arg) { if (table.TryGetValue(name, out Delegate d)) (d as Action<T>)?.Invoke(arg); }
    public static void Broadcast<T, U>(string name, T a, U b) { if (table.TryGetValue(name, out Delegate d)) (d as Action<T, U>)?.Invoke(a, b); }

    public static void Cleanup() { table.Clear(); }
}
