// Stands in for Google Analytics' GoogleAnalyticsV4 scene component: sessions, screens and events,
// each hit printed to the log instead of sent.
using UnityEngine;

/// <summary>
/// Put on an object in the scene; instance is the last one awakened.
/// </summary>
public class GoogleAnalyticsV4 : MonoBehaviour
{
    public static GoogleAnalyticsV4 instance;

    private void Awake()
    {
        instance = this;
    }

    public void StartSession()
    {
        Debug.Log("Google Analytics stand-in: session started");
    }

    public void StopSession()
    {
        Debug.Log("Google Analytics stand-in: session stopped");
    }

    public void LogScreen(string title)
    {
        Debug.Log("Google Analytics stand-in: screen " + title);
    }

    public void LogEvent(string eventCategory, string eventAction, string eventLabel, long value)
    {
        Debug.Log("Google Analytics stand-in: event " + eventCategory + " / " + eventAction + " / " + eventLabel + " / " + value);
    }
}
