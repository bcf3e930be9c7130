// Stand-in for the Google Analytics plugin (not the plugin itself): nothing is sent; each hit is
// printed to the log.
using System;
using UnityEngine;
using Utils;

public class GoogleAnalytics : IDisposable, IDependency
{
    public void LogEvent(EventHitBuilder builder)
    {
        Debug.Log("[GoogleAnalytics] Event: " + builder.EventCategory + " / " + builder.EventAction);
    }

    public void LogScreen(AppViewHitBuilder builder)
    {
        Debug.Log("[GoogleAnalytics] Screen: " + builder.ScreenName);
    }

    public void Dispose()
    {
    }
}

/// <summary>
/// Holds only a category and an action. The plugin's builder also takes a label and a value, which
/// this stub cannot carry.
/// </summary>
public class EventHitBuilder
{
    public string EventCategory { get; private set; }
    public string EventAction { get; private set; }

    public EventHitBuilder SetEventCategory(string eventCategory)
    {
        EventCategory = eventCategory;
        return this;
    }

    public EventHitBuilder SetEventAction(string eventAction)
    {
        EventAction = eventAction;
        return this;
    }
}

public class AppViewHitBuilder
{
    public string ScreenName { get; private set; }

    public AppViewHitBuilder SetScreenName(string screenName)
    {
        ScreenName = screenName;
        return this;
    }
}
