/*
 * Passes named events between scripts that don't know each other: a script starts listening to an
 * event's name with a method, stops listening with the same method, and any script may trigger the
 * event with a BasicEvent or null, which calls every method listening to that name.
 */
using System;
using System.Collections.Generic;

public class EventManager
{
    private static Dictionary<string, Delegate> eventDictionary = new Dictionary<string, Delegate>();

    public static void StartListening<T>(string eventName, Action<T> listener)
    {
        Delegate thisEvent;
        eventDictionary.TryGetValue(eventName, out thisEvent);
        eventDictionary[eventName] = Delegate.Combine(thisEvent, listener);
    }

    public static void StopListening<T>(string eventName, Action<T> listener)
    {
        Delegate thisEvent;
        if (eventDictionary.TryGetValue(eventName, out thisEvent))
            eventDictionary[eventName] = Delegate.Remove(thisEvent, listener);
    }

    public static void TriggerEvent(string eventName, BasicEvent e)
    {
        Delegate thisEvent;
        if (eventDictionary.TryGetValue(eventName, out thisEvent) && thisEvent != null)
            ((Action<BasicEvent>)thisEvent)(e);
    }
}
