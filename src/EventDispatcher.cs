/*
 * A static event bus for each type. Any value can call Broadcast on itself, which wraps it in an
 * Event and raises OnEvent for its compile-time type T.
 */
using System;
using UnityEngine;

public static class EventDispatcher<EventType>
{
    public static event Action<Event<EventType>> OnEvent;

    public static void Broadcast(EventType data)
    {
        if (OnEvent != null)
            OnEvent(new Event<EventType>() { data = data });
    }
}

public static class EventDispatcherExt
{
    public static void Broadcast<T>(this T data)
    {
        EventDispatcher<T>.Broadcast(data);
    }
}
