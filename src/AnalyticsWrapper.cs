using System.Collections.Generic;
using UnityEngine.Analytics;

/// <summary>
/// Hands the app's custom events to the analytics service.
/// </summary>
public static class AnalyticsWrapper {
    public static void CustomEvent(string name) {
        CustomEvent(name, new Dictionary<string, object>());
    }

    public static void CustomEvent(string name, Dictionary<string, object> parameters) {
        Analytics.CustomEvent(name, parameters);
    }
}
