using System;
using System.Collections.Generic;

/// <summary>
///     A generic Messenger system that supports events with any number of parameters (up to 3)
///     and multiple listeners.
///     
///     Supports:
///         Zero parameters: Delegate Callback()
///         One parameter:   Delegate Callback(T arg1)
///         Two parameters:  Delegate Callback(T arg1, U arg2)
///         Three parameters:Delegate Callback(T arg1, U arg2, V arg3)
/// </summary>

/// <summary>
///     Manages listeners of various event types and dispatches messages to them.
///     
///     Messages are identified via their string event type name. Listeners are registered to
///     receive certain events via AddListener. Once they are done listening, they should unregister
///     via RemoveListener. Events can be sent via the Broadcast methods.
/// </summary>
public static class Messenger
{
    /// <summary>
    /// All four Messenger classes share one table. An event name is therefore tied to a single
    /// Callback signature, and using another arity for the same name fails on the casts below.
    /// </summary>
    static Dictionary<string, Delegate> eventTable = MessengerInternal.eventTable;

    /// <summary>
    /// Adds the listener.
    /// </summary>
    /// <param name="eventType">Event type.</param>
    /// <param name="handler">Handler.</param>
    public static void AddListener(string eventType, Callback handler)
    {
        // The table indexer below throws if the key is absent, so the entry must exist before the
        // read. The cast throws if the stored delegate has another Callback type.
        MessengerInternal.OnListenerAdding(eventType, handler);
        // Delegate addition does not check for duplicates. Adding the same handler twice makes it
        // run twice per broadcast.
        eventTable[eventType] = (Callback)eventTable[eventType] + handler;
    }

    /// <summary>
    /// Removes the listener.
    /// </summary>
    /// <param name="eventType">Event type.</param>
    /// <param name="handler">Handler.</param>
    public static void RemoveListener(string eventType, Callback handler)
    {
        MessengerInternal.OnListenerRemoving(eventType, handler);
        // Subtraction removes only the last matching registration, and it leaves null once the
        // final handler is gone.
        eventTable[eventType] = (Callback)eventTable[eventType] - handler;
        MessengerInternal.OnListenerRemoved(eventType);
    }

    // No parameters
    /// <summary>
    /// Broadcast the specified eventType.
    /// </summary>
    /// <param name="eventType">Event type.</param>
    public static void Broadcast(string eventType)
    {
        Broadcast(eventType, MessengerInternal.DEFAULT_MODE);
    }

    /// <summary>
    /// Broadcast the specified eventType and mode.
    /// </summary>
    /// <param name="eventType">Event type.</param>
    /// <param name="mode">Mode.</param>
    public static void Broadcast(string eventType, MessengerMode mode)
    {
        MessengerInternal.OnBroadcasting(eventType, mode);
        Delegate d;
        // An unknown event name does nothing here beyond OnBroadcasting. A known name whose stored
        // delegate is null or of another type reaches the throw below.
        if (eventTable.TryGetValue(eventType, out d))
        {
            Callback callback = d as Callback;
            if (callback != null)
            {
                // Handlers run synchronously in the order they were added. An exception in one
                // stops the ones after it.
                callback();
            }
            else
            {
                throw MessengerInternal.CreateBroadcastSignatureException(eventType);
            }
        }
    }
}

/// <summary>
///     Manages listeners of various event types and dispatches messages to them.
///     
///     Messages are identified via their string event type name. Listeners are registered to
///     receive certain events via AddListener. Once they are done listening, they should unregister
///     via RemoveListener. Events can be sent via the Broadcast methods.
/// </summary>
public static class Messenger<T>
{
    /// <summary>
    /// The same shared table as Messenger, so a name registered here must always be broadcast with
    /// one argument of type T.
    /// </summary>
    static Dictionary<string, Delegate> eventTable = MessengerInternal.eventTable;

    /// <summary>
    /// Adds the listener.
    /// </summary>
    /// <param name="eventType">Event type.</param>
    /// <param name="handler">Handler.</param>
    public static void AddListener(string eventType, Callback<T> handler)
    {
        MessengerInternal.OnListenerAdding(eventType, handler);
        eventTable[eventType] = (Callback<T>)eventTable[eventType] + handler;
    }

    /// <summary>
    /// Removes the listener.
    /// </summary>
    /// <param name="eventType">Event type.</param>
    /// <param name="handler">Handler.</param>
    public static void RemoveListener(string eventType, Callback<T> handler)
    {
        MessengerInternal.OnListenerRemoving(eventType, handler);
        eventTable[eventType] = (Callback<T>)eventTable[eventType] - handler;
        MessengerInternal.OnListenerRemoved(eventType);
    }

    // Single parameter
    /// <summary>
    /// Broadcast the specified eventType and arg1.
    /// </summary>
    /// <param name="eventType">Event type.</param>
    /// <param name="arg1">Arg1.</param>
    public static void Broadcast(string eventType, T arg1)
    {
        Broadcast(eventType, arg1, MessengerInternal.DEFAULT_MODE);
    }

    /// <summary>
    /// Broadcast the specified eventType, arg1 and mode.
    /// </summary>
    /// <param name="eventType">Event type.</param>
    /// <param name="arg1">Arg1.</param>
    /// <param name="mode">Mode.</param>
    public static void Broadcast(string eventType, T arg1, MessengerMode mode)
    {
        MessengerInternal.OnBroadcasting(eventType, mode);
        Delegate d;
        if (eventTable.TryGetValue(eventType, out d))
        {
            Callback<T> callback = d as Callback<T>;
            if (callback != null)
            {
                // Runs every handler with the same arg1.
                callback(arg1);
            }
            else
            {
                throw MessengerInternal.CreateBroadcastSignatureException(eventType);
            }
        }
    }
}

/// <summary>
///     Manages listeners of various event types and dispatches messages to them.
///     
///     Messages are identified via their string event type name. Listeners are registered to
///     receive certain events via AddListener. Once they are done listening, they should unregister
///     via RemoveListener. Events can be sent via the Broadcast methods.
/// </summary>
public static class Messenger<T, U>
{
    /// <summary>
    /// Shares the table with the other Messenger classes, so names must not clash with those of
    /// another arity.
    /// </summary>
    static Dictionary<string, Delegate> eventTable = MessengerInternal.eventTable;

    /// <summary>
    /// Adds the listener.
    /// </summary>
    /// <param name="eventType">Event type.</param>
    /// <param name="handler">Handler.</param>
    public static void AddListener(string eventType, Callback<T, U> handler)
    {
        MessengerInternal.OnListenerAdding(eventType, handler);
        eventTable[eventType] = (Callback<T, U>)eventTable[eventType] + handler;
    }

    /// <summary>
    /// Removes the listener.
    /// </summary>
    /// <param name="eventType">Event type.</param>
    /// <param name="handler">Handler.</param>
    public static void RemoveListener(string eventType, Callback<T, U> handler)
    {
        MessengerInternal.OnListenerRemoving(eventType, handler);
        eventTable[eventType] = (Callback<T, U>)eventTable[eventType] - handler;
        MessengerInternal.OnListenerRemoved(eventType);
    }

    // Two parameters
    /// <summary>
    /// Broadcast the specified eventType, arg1 and arg2.
    /// </summary>
    /// <param name="eventType">Event type.</param>
    /// <param name="arg1">Arg1.</param>
    /// <param name="arg2">Arg2.</param>
    public static void Broadcast(string eventType, T arg1, U arg2)
    {
        Broadcast(eventType, arg1, arg2, MessengerInternal.DEFAULT_MODE);
    }

    /// <summary>
    /// Broadcast the specified eventType, arg1, arg2 and mode.
    /// </summary>
    /// <param name="eventType">Event type.</param>
    /// <param name="arg1">Arg1.</param>
    /// <param name="arg2">Arg2.</param>
    /// <param name="mode">Mode.</param>
    public static void Broadcast(string eventType, T arg1, U arg2, MessengerMode mode)
    {
        MessengerInternal.OnBroadcasting(eventType, mode);
        Delegate d;
        if (eventTable.TryGetValue(eventType, out d))
        {
            Callback<T, U> callback = d as Callback<T, U>;
            if (callback != null)
            {
                callback(arg1, arg2);
            }
            else
            {
                throw MessengerInternal.CreateBroadcastSignatureException(eventType);
            }
        }
    }
}

/// <summary>
///     Manages listeners of various event types and dispatches messages to them.
///     
///     Messages are identified via their string event type name. Listeners are registered to
///     receive certain events via AddListener. Once they are done listening, they should unregister
///     via RemoveListener. Events can be sent via the Broadcast methods.
/// </summary>
public static class Messenger<T, U, V>
{
    /// <summary>
    /// Shares the table with the other Messenger classes, so names must not clash with those of
    /// another arity.
    /// </summary>
    static Dictionary<string, Delegate> eventTable = MessengerInternal.eventTable;

    /// <summary>
    /// Adds the listener.
    /// </summary>
    /// <param name="eventType">Event type.</param>
    /// <param name="handler">Handler.</param>
    public static void AddListener(string eventType, Callback<T, U, V> handler)
    {
        MessengerInternal.OnListenerAdding(eventType, handler);
        eventTable[eventType] = (Callback<T, U, V>)eventTable[eventType] + handler;
    }

    /// <summary>
    /// Removes the listener.
    /// </summary>
    /// <param name="eventType">Event type.</param>
    /// <param name="handler">Handler.</param>
    public static void RemoveListener(string eventType, Callback<T, U, V> handler)
    {
        MessengerInternal.OnListenerRemoving(eventType, handler);
        eventTable[eventType] = (Callback<T, U, V>)eventTable[eventType] - handler;
        MessengerInternal.OnListenerRemoved(eventType);
    }

    // Three parameters
    /// <summary>
    /// Broadcast the specified eventType, arg1, arg2 and arg3.
    /// </summary>
    /// <param name="eventType">Event type.</param>
    /// <param name="arg1">Arg1.</param>
    /// <param name="arg2">Arg2.</param>
    /// <param name="arg3">Arg3.</param>
    public static void Broadcast(string eventType, T arg1, U arg2, V arg3)
    {
        Broadcast(eventType, arg1, arg2, arg3, MessengerInternal.DEFAULT_MODE);
    }

    /// <summary>
    /// Broadcast the specified eventType, arg1, arg2, arg3 and mode.
    /// </summary>
    /// <param name="eventType">Event type.</param>
    /// <param name="arg1">Arg1.</param>
    /// <param name="arg2">Arg2.</param>
    /// <param name="arg3">Arg3.</param>
    /// <param name="mode">Mode.</param>
    public static void Broadcast(string eventType, T arg1, U arg2, V arg3, MessengerMode mode)
    {
        MessengerInternal.OnBroadcasting(eventType, mode);
        Delegate d;
        if (eventTable.TryGetValue(eventType, out d))
        {
            Callback<T, U, V> callback = d as Callback<T, U, V>;
            if (callback != null)
            {
                callback(arg1, arg2, arg3);
            }
            else
            {
                throw MessengerInternal.CreateBroadcastSignatureException(eventType);
            }
        }
    }
}
