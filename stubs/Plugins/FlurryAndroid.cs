// Stand-in for the Flurry analytics plug-in (FlurryAndroid): an analytics service is not rebuilt;
// it logs the events it is sent.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public static class FlurryAndroid
{
    public static void logEvent(string eventName, bool isTimed) => Debug.Log($"Flurry: {eventName}");
    public static void logEvent(string eventName, Dictionary<string, string> parameters, bool isTimed) =>
        Debug.Log($"Flurry: {eventName} {{{string.Join(", ", parameters.Select(p => p.Key + "=" + p.Value))}}}");
    public static void endTimedEvent(string eventName) => Debug.Log($"Flurry: end {eventName}");
}
