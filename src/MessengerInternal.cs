/*
 * Keeps one delegate per event name in a static table and checks each change to it: adding creates
 * the entry the first time a name is seen and rejects a delegate type that differs from the stored
 * one, removing rejects unknown names, null entries and mismatched types, and the removed hook
 * drops an entry once it holds null. Broadcasting fails only when the name has no entry and the
 * mode requires a listener.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// The event table shared by every Messenger arity, and the checks they make around it. An event
/// name keeps the one Callback signature it was first registered with.
/// </summary>
public static class MessengerInternal
{
    public static Dictionary<string, Delegate> eventTable = new Dictionary<string, Delegate>();

    // The game broadcasts events that nothing in it listens to (e.g. "ShowFirst"), so no listener
    // is required by default.
    public static readonly MessengerMode DEFAULT_MODE = MessengerMode.DONT_REQUIRE_LISTENER;

    /// <summary>
    /// The first listener for a name finds a null entry, so any delegate type passes; later ones
    /// must match the stored runtime type exactly, e.g. a Callback&lt;int&gt; added after a
    /// Callback throws.
    /// </summary>
    public static void OnListenerAdding(string eventType, Delegate listenerBeingAdded)
    {
        if (!eventTable.ContainsKey(eventType))
        {
            eventTable.Add(eventType, null);
        }

        Delegate d = eventTable[eventType];
        if (d != null && d.GetType() != listenerBeingAdded.GetType())
        {
            throw new ListenerException(string.Format("Attempting to add listener with inconsistent signature for event type {0}. Current listeners have type {1} and listener being added has type {2}", eventType, d.GetType().Name, listenerBeingAdded.GetType().Name));
        }
    }

    public static void OnListenerRemoving(string eventType, Delegate listenerBeingRemoved)
    {
        if (!eventTable.ContainsKey(eventType))
        {
            throw new ListenerException(string.Format("Attempting to remove listener for type {0} but Messenger doesn't know about this event type.", eventType));
        }

        Delegate d = eventTable[eventType];
        if (d == null)
        {
            throw new ListenerException(string.Format("Attempting to remove listener with for event type {0} but current listener is null.", eventType));
        }
        else if (d.GetType() != listenerBeingRemoved.GetType())
        {
            throw new ListenerException(string.Format("Attempting to remove listener with inconsistent signature for event type {0}. Current listeners have type {1} and listener being removed has type {2}", eventType, d.GetType().Name, listenerBeingRemoved.GetType().Name));
        }
    }

    /// <summary>
    /// The indexer throws KeyNotFoundException for a name never added; dropping a null entry here
    /// makes ContainsKey false again, which is what OnBroadcasting tests.
    /// </summary>
    public static void OnListenerRemoved(string eventType)
    {
        if (eventTable[eventType] == null)
        {
            eventTable.Remove(eventType);
        }
    }

    public static void OnBroadcasting(string eventType, MessengerMode mode)
    {
        if (mode == MessengerMode.REQUIRE_LISTENER && !eventTable.ContainsKey(eventType))
        {
            throw new MessengerInternal.BroadcastException(string.Format("Broadcasting message {0} but no listener found.", eventType));
        }
    }

    /// <summary>
    /// Builds the exception without throwing it; the caller throws it.
    /// </summary>
    public static BroadcastException CreateBroadcastSignatureException(string eventType)
    {
        return new BroadcastException(string.Format("Broadcasting message {0} but listeners have a different signature than the broadcaster.", eventType));
    }

    public class BroadcastException : Exception
    {
        public BroadcastException(string msg)
            : base(msg)
        {
        }
    }

    public class ListenerException : Exception
    {
        public ListenerException(string msg)
            : base(msg)
        {
        }
    }
}
